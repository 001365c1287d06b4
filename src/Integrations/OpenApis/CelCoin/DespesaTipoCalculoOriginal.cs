/*
 * Defines thirty-eight calculation kinds, 0 through 37, identical in name, number and EnumMember
 * text to DespesaTipoCalculo and ComissaoTipoCalculoOriginal. Because it is a distinct type, it
 * cannot be assigned to either of them without a cast, even though the integers line up. The cast
 * checks nothing, so the match relies on the three lists staying in step. Each Value equals its
 * member name, so serializing by name or by number gives the same member on the other side.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin {
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum DespesaTipoCalculoOriginal
    {
        /// <summary>
        /// Digitada is 0, so Enum.Parse of "0", a serializer reading the number 0, and the default
        /// value of the type all yield Digitada.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"Digitada")]
        Digitada = 0,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Valor")]
        Valor = 1,
    
        /// <summary>
        /// String comparison treats í as distinct from i, so only the accented spelling in this
        /// Value matches AlíquotaMaiorIgualTaxa.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"AlíquotaMaiorIgualTaxa")]
        AlíquotaMaiorIgualTaxa = 2,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrBruto")]
        PercVezesVlrBruto = 3,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrBrutoOp")]
        PercVezesVlrBrutoOp = 4,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesSolVezesQtdParc")]
        PercVezesSolVezesQtdParc = 5,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrPrincipal")]
        PercVezesVlrPrincipal = 6,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrFinanciado")]
        PercVezesVlrFinanciado = 7,
    
        /// <summary>
        /// Each VezesQtdParc member is its own number rather than an offset from its base:
        /// PercVezesVlrBruto 3 pairs with 8, PercVezesVlrPrincipal 6 with 9, and
        /// PercVezesVlrFinanciado 7 with 10. The gaps differ, so no fixed arithmetic converts one
        /// to the other.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrBrutoVezesQtdParc")]
        PercVezesVlrBrutoVezesQtdParc = 8,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrPrincipalVezesQtdParc")]
        PercVezesVlrPrincipalVezesQtdParc = 9,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrFinanciadoVezesQtdParc")]
        PercVezesVlrFinanciadoVezesQtdParc = 10,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"VlrFixoVezesQtdParcAteAFaixa")]
        VlrFixoVezesQtdParcAteAFaixa = 11,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"TcPorTabelaDeRelacionamentoTAC")]
        TcPorTabelaDeRelacionamentoTAC = 12,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"TcPorTabelaDeProdutoTAC")]
        TcPorTabelaDeProdutoTAC = 13,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"TcPorTabelaDeRegrasTAC")]
        TcPorTabelaDeRegrasTAC = 14,
    
        /// <summary>
        /// The digit run 3518 is part of the names of members 15 and 16 and of their wire text. It
        /// has no numeric role in the enum.
        /// </summary>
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
    
        /// <summary>
        /// Members 25 through 29 run from HonorariosJuridicosValorDivida to
        /// NaoReembolsaveisInformativo. Matching by text must keep each one's exact capitalization,
        /// since the Value strings carry it unchanged.
        /// </summary>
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
        /// 37 is the highest number. Casting 38 or more gives a value that Enum.IsDefined rejects
        /// and that no member name covers.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"SeguroPrestamista")]
        SeguroPrestamista = 37,
    }
}
