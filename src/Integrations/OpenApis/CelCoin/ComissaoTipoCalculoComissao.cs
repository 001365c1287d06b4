/*
 * Lists sixteen commission calculation kinds, numbered 0 through 15, exchanged with the CelCoin
 * API. Each member's EnumMember Value repeats its name. A serializer that reads EnumMember, such
 * as Newtonsoft.Json's StringEnumConverter, sends and accepts that text, while numeric
 * serialization uses the explicit integer.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin {
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ComissaoTipoCalculoComissao
    {
        /// <summary>
        /// NaoDefinido is 0, so it is the value of default(ComissaoTipoCalculoComissao) and of any
        /// field of this type that is never assigned.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"NaoDefinido")]
        NaoDefinido = 0,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Financiado")]
        Financiado = 1,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Seguro")]
        Seguro = 2,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"TAC")]
        TAC = 3,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"ValorFixoPorTAC")]
        ValorFixoPorTAC = 4,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Flat2")]
        Flat2 = 5,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"EqualizacaoPorTAC")]
        EqualizacaoPorTAC = 6,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"BonusPorOperacao")]
        BonusPorOperacao = 7,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"LiberadoConformeTaxaOperacao")]
        LiberadoConformeTaxaOperacao = 8,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"FaixaDeTaxa")]
        FaixaDeTaxa = 9,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"LiberadoPorFaixaDeIdade")]
        LiberadoPorFaixaDeIdade = 10,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercentualDeTACComissionamento")]
        PercentualDeTACComissionamento = 11,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"DiferencialTACMinima")]
        DiferencialTACMinima = 12,
    
        /// <summary>
        /// The underscores in this name and the next two, and the lower-case e in
        /// PercentSobreVlrLib_e_TxCusto, are part of the exchanged text, so the Value must keep
        /// them exactly.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"Perc_VlrLiberadoConfQtdeParcTaxa")]
        Perc_VlrLiberadoConfQtdeParcTaxa = 13,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercentSobreVlrLib_e_TxCusto")]
        PercentSobreVlrLib_e_TxCusto = 14,
    
        /// <summary>
        /// 15 is the highest defined number. A cast such as (ComissaoTipoCalculoComissao)16 still
        /// compiles and runs, but it yields an unnamed value that Enum.IsDefined reports as false.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercentSobreVlrFinanc_Conf_PrazoDiferenciado")]
        PercentSobreVlrFinanc_Conf_PrazoDiferenciado = 15,
    }
}
