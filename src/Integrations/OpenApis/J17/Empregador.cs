namespace IXTEREN.Consig.Integrations.OpenApis
{
    using System = global::System;

    /// <summary>
    /// Employer block of the J17 operation (J17.Operacao.dados_empregador).
    /// Declared in the parent namespace on purpose: J17 code still finds it, while files that import
    /// both IXTEREN.Consig.DML and ...OpenApis.J17 (ConsigIntegrationBridge) keep binding the bare
    /// name Empregador to IXTEREN.Consig.DML.Empregador instead of getting CS0104.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class Empregador
    {
        [Newtonsoft.Json.JsonProperty("cnpj", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Cnpj { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("nome", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Nome { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("data_admissao", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? Data_admissao { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("renda", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public float Renda { get; set; } = default!;
    }
}
