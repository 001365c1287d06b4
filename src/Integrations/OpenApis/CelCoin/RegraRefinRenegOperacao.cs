namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class RegraRefinRenegOperacao
    {
        [Newtonsoft.Json.JsonProperty("qtdeMinDiasAtrasoOper", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int QtdeMinDiasAtrasoOper { get; set; }

        [Newtonsoft.Json.JsonProperty("qtdeMaxDiasAtrasoOper", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int QtdeMaxDiasAtrasoOper { get; set; }

        [Newtonsoft.Json.JsonProperty("percMinParcPg", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercMinParcPg { get; set; }

        [Newtonsoft.Json.JsonProperty("permiteMaisDe1RefinRenegMesmaOper", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool PermiteMaisDe1RefinRenegMesmaOper { get; set; }

        [Newtonsoft.Json.JsonProperty("valorMinimoOperacao", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorMinimoOperacao { get; set; }

        [Newtonsoft.Json.JsonProperty("valorMaximoOperacao", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorMaximoOperacao { get; set; }
    }
}
