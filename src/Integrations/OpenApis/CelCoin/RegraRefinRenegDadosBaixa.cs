namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class RegraRefinRenegDadosBaixa
    {
        [Newtonsoft.Json.JsonProperty("codHistFinBaixa", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CodHistFinBaixa { get; set; }

        [Newtonsoft.Json.JsonProperty("codLocalReceb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CodLocalReceb { get; set; }
    }
}
