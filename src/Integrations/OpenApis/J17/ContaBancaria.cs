namespace IXTEREN.Consig.Integrations.OpenApis.J17
{
    using System = global::System;

    /// <summary>Bank account of the client (Operacao.conta_bancaria).</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class ContaBancaria
    {
        [Newtonsoft.Json.JsonProperty("banco", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Banco { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("agencia", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Agencia { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("conta", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Conta { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("digito", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Digito { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("tipo_conta", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Tipo_conta { get; set; } = default!;
    }
}
