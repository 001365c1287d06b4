namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class VRG
    {
        [Newtonsoft.Json.JsonProperty("percEntrada", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercEntrada { get; set; }

        [Newtonsoft.Json.JsonProperty("percDiluido", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercDiluido { get; set; }

        [Newtonsoft.Json.JsonProperty("percFinal", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercFinal { get; set; }

        [Newtonsoft.Json.JsonProperty("valorEntrada", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorEntrada { get; set; }

        [Newtonsoft.Json.JsonProperty("valorDiluido", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorDiluido { get; set; }

        [Newtonsoft.Json.JsonProperty("valorFinal", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorFinal { get; set; }
    }
}
