using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IXTEREN.Integracoes.Models.ApiGrandino
{
    /// <summary>
    /// Company registration data answered by GET cnpj/{cnpj}. The usual fields are typed; anything
    /// else the partner sends is kept in <see cref="OutrosCampos"/>.
    /// </summary>
    public class CnpjCompletoResponse
    {
        [JsonProperty("cnpj")]
        public string Cnpj { get; set; }

        [JsonProperty("razao_social")]
        public string RazaoSocial { get; set; }

        [JsonProperty("nome_fantasia")]
        public string NomeFantasia { get; set; }

        [JsonProperty("situacao_cadastral")]
        public string SituacaoCadastral { get; set; }

        [JsonProperty("data_abertura")]
        public DateTime? DataAbertura { get; set; }

        [JsonProperty("natureza_juridica")]
        public string NaturezaJuridica { get; set; }

        [JsonProperty("cnae_principal")]
        public string CnaePrincipal { get; set; }

        [JsonProperty("capital_social")]
        public double? CapitalSocial { get; set; }

        [JsonExtensionData]
        public IDictionary<string, JToken> OutrosCampos { get; set; } = new Dictionary<string, JToken>();
    }
}
