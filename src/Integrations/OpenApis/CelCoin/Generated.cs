namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin {
    #pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
    #pragma warning disable 114 // Disable "CS0114 'RefitInternalGenerated.{controllerName}.ToJson()' hides inherited member 'Object.ToJson()'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
    #pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
    #pragma warning disable 1573 // Disable "CS1573: Parameter '...' has no matching param tag in the XML comment for ...
#pragma warning disable 1591 // Disable "CS1591: Missing XML comment for publicly visible type or member ..."
#pragma warning disable 8073 // Disable "CS8073: The result of the comparison is always 'false' since a value of type 'int' is never null"
#pragma warning disable 3016 // Disable "CS3016: Arrays as attribute arguments is not CLS-compliant"
#pragma warning disable 8603 // Disable "CS8603: Possible null reference return"

    using System = global::System;

    /// <summary>
    /// Possíveis ações quando clicar no botão de despesas de operação(P/A/N/O/X)
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ComissaoAlteraDespesa
    {
        /// <summary>
        /// ComissaoAlteraDespesa has four members, numbered 0 to 3. An integer outside that range
        /// still casts to this enum type in C#, but it matches no named member, so code switching
        /// on the value must handle that case.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"Cadastro")]
        Cadastro = 0,
        [global::System.Runtime.Serialization.EnumMember(Value = @"Nao")]
        Nao = 1,
        [global::System.Runtime.Serialization.EnumMember(Value = @"Outros")]
        Outros = 2,
        [global::System.Runtime.Serialization.EnumMember(Value = @"CadastroOutros")]
        CadastroOutros = 3,
    }

    /// <summary>
    /// Quando exibe botão de despésas de operação(A\\C\\H\\D\\P
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ComissaoExibe
    {
        /// <summary>
        /// The same names reappear here with different numbers: Cadastro is 1 here but 0 in
        /// ComissaoAlteraDespesa, and CadastroOutros is 0 here but 3 there. Converting between the
        /// two enums by integer cast mixes them up; for example, ComissaoAlteraDespesa.Cadastro (0)
        /// cast to ComissaoExibe becomes CadastroOutros, so map them by name instead.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"CadastroOutros")]
        CadastroOutros = 0,
        [global::System.Runtime.Serialization.EnumMember(Value = @"Cadastro")]
        Cadastro = 1,
        [global::System.Runtime.Serialization.EnumMember(Value = @"Outros")]
        Outros = 2,
        /// <summary>
        /// NaoExibir has no same-named counterpart in ComissaoAlteraDespesa, whose member with
        /// value 3 is CadastroOutros and whose negative option is Nao at 1.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"NaoExibir")]
        NaoExibir = 3,
    }

    /// <summary>
    /// Verificar SistemaFinanceiro/Processos/ProcessaComissaoRetornaMOV.cs
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ComissaoTipoCalculo
    {
        /// <summary>
        /// ComissaoTipoCalculo numbers its 38 members contiguously from 0 to 37, so inserting or
        /// reordering members would shift every later number and change the meaning of any integer
        /// already stored or exchanged.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"Digitada")]
        Digitada = 0,
        [global::System.Runtime.Serialization.EnumMember(Value = @"Valor")]
        Valor = 1,
        /// <summary>
        /// The Value keeps the accented í, so a text form of this member written without the accent
        /// will not match it by exact string comparison.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"AlíquotaMaiorIgualTaxa")]
        AlíquotaMaiorIgualTaxa = 2,
        /// <summary>
        /// Members from 3 to 10 are named as a percentage multiplied by a base (gross value,
        /// operation gross value, requested amount, principal or financed amount), some also by the
        /// installment count; member 11 multiplies a fixed value by the installment count. The enum
        /// holds only the choice and does no arithmetic itself.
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
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrBrutoVezesQtdParc")]
        PercVezesVlrBrutoVezesQtdParc = 8,
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrPrincipalVezesQtdParc")]
        PercVezesVlrPrincipalVezesQtdParc = 9,
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercVezesVlrFinanciadoVezesQtdParc")]
        PercVezesVlrFinanciadoVezesQtdParc = 10,
        [global::System.Runtime.Serialization.EnumMember(Value = @"VlrFixoVezesQtdParcAteAFaixa")]
        VlrFixoVezesQtdParcAteAFaixa = 11,
        /// <summary>
        /// Members 12 to 14 choose the TAC source by table kind (relationship, product or rules),
        /// and 15 and 16 differ only in the Valor versus Percentual suffix.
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
        /// Members 20 and 21 differ only in Sem versus Com, that is, whether financed expenses are
        /// left out of or included in the comparison of client rate against total rate.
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
        /// <summary>
        /// Members 30 to 32 are rebates: 30 and 31 are percentages for the automaker and the
        /// dealership, while 32 is a fixed dealership value.
        /// </summary>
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
        /// SeguroPrestamista (37) is the last member; a new member appended after it keeps every
        /// existing number unchanged.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"SeguroPrestamista")]
        SeguroPrestamista = 37,
    }

    #pragma warning restore  1591
    #pragma warning restore  1573
    #pragma warning restore  472
    #pragma warning restore  114
    #pragma warning restore  108
    #pragma warning restore 3016
    #pragma warning restore 8603
    #pragma warning restore 8073
}
