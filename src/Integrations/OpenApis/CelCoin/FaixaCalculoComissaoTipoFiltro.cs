/*
 * Lists ten filter kinds, numbered 0 through 9, exchanged with CelCoin as the EnumMember text,
 * which equals each member name, or as the integer.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin {
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum FaixaCalculoComissaoTipoFiltro
    {
        /// <summary>
        /// NaoDefinido (0) and SemFiltro (1) are different values. An unassigned field holds
        /// NaoDefinido, so a test for SemFiltro must compare against 1, not the default.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"NaoDefinido")]
        NaoDefinido = 0,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"SemFiltro")]
        SemFiltro = 1,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"ValorTaxaOriginal")]
        ValorTaxaOriginal = 2,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"ValorFinanciado")]
        ValorFinanciado = 3,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"ValorLiberadoTotal")]
        ValorLiberadoTotal = 4,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"ValorLiberadoNovo")]
        ValorLiberadoNovo = 5,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Plano")]
        Plano = 6,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"PercentualSaldo")]
        PercentualSaldo = 7,
    
        /// <summary>
        /// ValorTac and TaxaCL keep their mixed capitals in the wire text, which must match exactly
        /// when read as strings.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"ValorTac")]
        ValorTac = 8,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"TaxaCL")]
        TaxaCL = 9,
    }
}
