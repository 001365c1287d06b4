namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    /// <summary>How the monthly rate converts to the yearly one (TaxaMesAno.tipoCalculo).</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum TaxaMesAnoTipoCalculo
    {
        [global::System.Runtime.Serialization.EnumMember(Value = @"Linear")]
        Linear = 0,

        [global::System.Runtime.Serialization.EnumMember(Value = @"Composta")]
        Composta = 1,
    }
}
