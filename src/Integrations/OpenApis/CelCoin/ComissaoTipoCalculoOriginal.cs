/*
 * Enumerates thirty-eight calculation kinds, numbered 0 through 37 without gaps, exchanged with
 * the CelCoin API as the member name text through EnumMember or as the integer. DespesaTipoCalculo
 * and DespesaTipoCalculoOriginal declare the same names with the same numbers, so an integer cast
 * between any two of these types keeps the member name. Reordering or renumbering any one of them
 * would break that correspondence and change the integers already sent or stored.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin {
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ComissaoTipoCalculoOriginal
    {
        /// <summary>
        /// Digitada is 0, so it is what default(ComissaoTipoCalculoOriginal) and any unassigned
        /// field of this type hold. A zero from the API therefore reads as Digitada rather than as
        /// a missing value.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"Digitada")]
        Digitada = 0,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Valor")]
        Valor = 1,
    
        /// <summary>
        /// The í in AlíquotaMaiorIgualTaxa belongs to both the identifier and the Value text. A
        /// payload spelled with a plain i is a different string and will not match this member.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"AlíquotaMaiorIgualTaxa")]
        AlíquotaMaiorIgualTaxa = 2,
    
        /// <summary>
        /// PercVezesVlrBruto (3) and PercVezesVlrBrutoOp (4) differ only by the Op suffix. String
        /// matching tells them apart by the full text, and numeric form by 3 versus 4.
        /// </summary>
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
        /// The VezesQtdParc members do not sit at a fixed distance from their base members.
        /// PercVezesVlrBruto 3 pairs with 8, PercVezesVlrPrincipal 6 with 9, and
        /// PercVezesVlrFinanciado 7 with 10, so no arithmetic on the numbers maps one to the other.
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
        /// The digits inside TcConformeresolucao3518Valor and TcConformeresolucao3518Percentual are
        /// part of the names and the wire text, not numeric values. The lower-case r in
        /// Conformeresolucao must also be kept for string matching.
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
    
        /// <summary>
        /// TaxaVsValorFipeConformeOrigem4 contains the same Origem4 text that names a member of
        /// ComissaoTipoOrigem. The two are separate types, and these enums define no conversion
        /// between them.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"TaxaVsValorFipeConformeOrigem4")]
        TaxaVsValorFipeConformeOrigem4 = 34,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"ValorEmbutidoNaTaxa")]
        ValorEmbutidoNaTaxa = 35,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"ValorDistribuidoDespesaParcela")]
        ValorDistribuidoDespesaParcela = 36,
    
        /// <summary>
        /// 37 is the last defined number. Any larger integer cast to this type is accepted by C#
        /// without error but matches no name; for example, (ComissaoTipoCalculoOriginal)38 returns
        /// "38" from ToString, and Enum.IsDefined returns false for it.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"SeguroPrestamista")]
        SeguroPrestamista = 37,
    }
}
