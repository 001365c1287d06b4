namespace IXTEREN.Consig.Integrations.OpenApis.J17
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class OutputProcessaEsteira 
    {
        [Newtonsoft.Json.JsonProperty("sucesso", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Sucesso { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("mensagemErro", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MensagemErro { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("detalhesErro", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> DetalhesErro { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("tipoAcaoProcessoEsteira", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OutputProcessaEsteiraTipoAcaoProcessoEsteira TipoAcaoProcessoEsteira { get; set; } = default!;
    }
}
