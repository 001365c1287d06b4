namespace IXTEREN.Consig.Integrations.OpenApis.J17
{
    using System = global::System;

    /// <summary>Documents sent with the operation (Operacao.arquivos), each as base64 text.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class Arquivos
    {
        [Newtonsoft.Json.JsonProperty("documento_identificacao", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Documento_identificacao { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("comprovante_residencia", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Comprovante_residencia { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("ccb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Ccb { get; set; } = default!;
    }
}
