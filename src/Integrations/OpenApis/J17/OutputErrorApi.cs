namespace IXTEREN.Consig.Integrations.OpenApis.J17
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class OutputErrorApi 
    {
        [Newtonsoft.Json.JsonProperty("mensagem", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Mensagem { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("detalhes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Detalhes { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("stackTrace", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StackTrace { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("tipoExcecao", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TipoExcecao { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("apiParceiro", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ApiParceiro { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("acaoNecessaria", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AcaoNecessaria { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("fase", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Fase { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("urlRedirecionar", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UrlRedirecionar { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("statusCodeParceiro", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int StatusCodeParceiro { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("respostaParceiro", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RespostaParceiro { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("mensagemFormatadaErroApi", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.Obsolete]
        public string MensagemFormatadaErroApi { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("mensagemParceiroApi", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MensagemParceiroApi { get; set; } = default!;
    }
}
