namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class TaxaMesAno
    {
        [Newtonsoft.Json.JsonProperty("mes", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double Mes { get; set; }

        [Newtonsoft.Json.JsonProperty("ano", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double Ano { get; set; }

        [Newtonsoft.Json.JsonProperty("tipoCalculo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TaxaMesAnoTipoCalculo TipoCalculo { get; set; }
    }
}
