/*
 * Enumerates thirty-eight calculation kinds, 0 through 37, each with an EnumMember Value equal to
 * its member name. Its names and numbers match ComissaoTipoCalculoOriginal and
 * DespesaTipoCalculoOriginal member for member, so a value can move between these types with an
 * integer cast. For example, (DespesaTipoCalculo)(int)DespesaTipoCalculoOriginal.SeguroPrestamista
 * gives SeguroPrestamista, 37. Adding a member to one of the three without the others breaks that
 * one-to-one match.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin {
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum DespesaTipoCalculo
    {
        /// <summary>
        /// Digitada at 0 is the default, so a field of this type that is never assigned holds
        /// Digitada. An explicit Digitada and an absent one cannot be told apart from the value
        /// alone.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"Digitada")]
        Digitada = 0,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Valor")]
        Valor = 1,
    
        /// <summary>
        /// This Value contains the accented í, so the JSON text must carry that exact character.
        /// AliquotaMaiorIgualTaxa spelled with a plain i is not the same string.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"AlíquotaMaiorIgualTaxa")]
        AlíquotaMaiorIgualTaxa = 2,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrBruto")]
        PercVezesVlrBruto = 3,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrBrutoOp")]
        PercVezesVlrBrutoOp = 4,
    
        /// <summary>
        /// PercVezesSolVezesQtdParc, number 5, sits between the Bruto and Principal variants.
        /// Inserting a member above it would shift every following number, so explicit values keep
        /// the integers fixed.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesSolVezesQtdParc")]
        PercVezesSolVezesQtdParc = 5,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrPrincipal")]
        PercVezesVlrPrincipal = 6,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrFinanciado")]
        PercVezesVlrFinanciado = 7,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrBrutoVezesQtdParc")]
        PercVezesVlrBrutoVezesQtdParc = 8,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrPrincipalVezesQtdParc")]
        PercVezesVlrPrincipalVezesQtdParc = 9,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrFinanciadoVezesQtdParc")]
        PercVezesVlrFinanciadoVezesQtdParc = 10,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"VlrFixoVezesQtdParcAteAFaixa")]
        VlrFixoVezesQtdParcAteAFaixa = 11,
    
        /// <summary>
        /// TcPorTabelaDeRelacionamentoTAC, TcPorTabelaDeProdutoTAC and TcPorTabelaDeRegrasTAC are
        /// 12, 13 and 14. The TAC suffix is upper case in both the name and the wire text.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"TcPorTabelaDeRelacionamentoTAC")]
        TcPorTabelaDeRelacionamentoTAC = 12,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"TcPorTabelaDeProdutoTAC")]
        TcPorTabelaDeProdutoTAC = 13,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"TcPorTabelaDeRegrasTAC")]
        TcPorTabelaDeRegrasTAC = 14,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"TcConformeresolucao3518Valor")]
        TcConformeresolucao3518Valor = 15,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"TcConformeresolucao3518Percentual")]
        TcConformeresolucao3518Percentual = 16,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"RetornoPorTabelaDeFinanciamento")]
        RetornoPorTabelaDeFinanciamento = 17,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"HistoricoFinanceiro")]
        HistoricoFinanceiro = 18,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"SistemaDeComissoes")]
        SistemaDeComissoes = 19,
    
        /// <summary>
        /// Members 20 and 21 differ only in Sem versus Com inside a long name. A string serializer
        /// compares the whole text, so a truncated or retyped name will not map to either one.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"CalculoDeRetencaoTxClienteVsTxTotalSemDespesasFinanciadas")]
        CalculoDeRetencaoTxClienteVsTxTotalSemDespesasFinanciadas = 20,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"CalculoDeRetencaoTxClienteVsTxTotalComDespesasFinanciadas")]
        CalculoDeRetencaoTxClienteVsTxTotalComDespesasFinanciadas = 21,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"RetencaoPorDiferencialDeTaxaDebitaDoLiberado")]
        RetencaoPorDiferencialDeTaxaDebitaDoLiberado = 22,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"RebatePorDiferencialDeTaxaRetorno")]
        RebatePorDiferencialDeTaxaRetorno = 23,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"VlrFixoVezesQtdBem")]
        VlrFixoVezesQtdBem = 24,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"HonorariosJuridicosValorDivida")]
        HonorariosJuridicosValorDivida = 25,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"HonorariosJuridicosValorBruto")]
        HonorariosJuridicosValorBruto = 26,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"HonorariosTarifaParcela")]
        HonorariosTarifaParcela = 27,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"ReembolsaveisDespesaParcela")]
        ReembolsaveisDespesaParcela = 28,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"NaoReembolsaveisInformativo")]
        NaoReembolsaveisInformativo = 29,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"RebateMontadoraPercentual")]
        RebateMontadoraPercentual = 30,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"RebateConcessionariaPercentual")]
        RebateConcessionariaPercentual = 31,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"RebateConcessionariaValorFixo")]
        RebateConcessionariaValorFixo = 32,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"ServicosMenuSelling")]
        ServicosMenuSelling = 33,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"TaxaVsValorFipeConformeOrigem4")]
        TaxaVsValorFipeConformeOrigem4 = 34,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"ValorEmbutidoNaTaxa")]
        ValorEmbutidoNaTaxa = 35,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"ValorDistribuidoDespesaParcela")]
        ValorDistribuidoDespesaParcela = 36,
    
        /// <summary>
        /// SeguroPrestamista is 37 here, as in the other two calculation-kind types. An integer
        /// above 37 casts to DespesaTipoCalculo without error but has no name, and ToString returns
        /// just the digits, for example "40".
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"SeguroPrestamista")]
        SeguroPrestamista = 37,
    }
}
