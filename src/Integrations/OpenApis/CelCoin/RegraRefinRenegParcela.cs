namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class RegraRefinRenegParcela
    {
        [Newtonsoft.Json.JsonProperty("qtdeMinParc", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int QtdeMinParc { get; set; }

        [Newtonsoft.Json.JsonProperty("qtdeMaxParc", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int QtdeMaxParc { get; set; }

        [Newtonsoft.Json.JsonProperty("qtdeMinParcPagasAberto", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int QtdeMinParcPagasAberto { get; set; }

        [Newtonsoft.Json.JsonProperty("qtdeMinParcPagas", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int QtdeMinParcPagas { get; set; }

        [Newtonsoft.Json.JsonProperty("desconsiderarParcMesAtual", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool DesconsiderarParcMesAtual { get; set; }

        [Newtonsoft.Json.JsonProperty("desconsiderarParcVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool DesconsiderarParcVencida { get; set; }
    }
}
