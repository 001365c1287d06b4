namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class RegraRefinRenegCriterioElegibilidade
    {
        [Newtonsoft.Json.JsonProperty("apuracaoOperacao", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RegraRefinRenegOperacao ApuracaoOperacao { get; set; }

        [Newtonsoft.Json.JsonProperty("apuracaoParcela", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RegraRefinRenegParcela ApuracaoParcela { get; set; }
    }
}
