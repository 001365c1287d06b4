namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class TaxaJuros
    {
        [Newtonsoft.Json.JsonProperty("ap", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TaxaMesAno Ap { get; set; }

        [Newtonsoft.Json.JsonProperty("cl", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TaxaMesAno Cl { get; set; }

        [Newtonsoft.Json.JsonProperty("cet", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TaxaMesAno Cet { get; set; }

        [Newtonsoft.Json.JsonProperty("nominal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TaxaMesAno Nominal { get; set; }

        [Newtonsoft.Json.JsonProperty("rebate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TaxaMesAno Rebate { get; set; }

        [Newtonsoft.Json.JsonProperty("jurosMora", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TaxaMesAno JurosMora { get; set; }

        [Newtonsoft.Json.JsonProperty("controle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TaxaMesAno Controle { get; set; }
    }
}
