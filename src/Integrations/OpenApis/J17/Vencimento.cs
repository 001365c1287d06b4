namespace IXTEREN.Consig.Integrations.OpenApis.J17
{
    using System = global::System;

    /// <summary>One instalment due date and amount (Operacao.vencimentos).</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class Vencimento
    {
        [Newtonsoft.Json.JsonProperty("data_vencimento", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset Data_vencimento { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("valor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public float Valor { get; set; } = default!;
    }
}
