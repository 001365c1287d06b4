namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    using System = global::System;

    /// <summary>
    /// ParcelaOriginalRenegociacao.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class ParcelaOriginalRenegociacao
    {
        [Newtonsoft.Json.JsonProperty("numeroParcela", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumeroParcela { get; set; }
    
        [Newtonsoft.Json.JsonProperty("valorPrincipal", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorPrincipal { get; set; }
    
        [Newtonsoft.Json.JsonProperty("valorParcela", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorParcela { get; set; }
    
        [Newtonsoft.Json.JsonProperty("dataVencimento", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset DataVencimento { get; set; }
    
    }
}
