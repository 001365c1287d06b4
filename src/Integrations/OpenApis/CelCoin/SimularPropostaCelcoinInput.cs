using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    /// <summary>
    ///  Modelo de Body para a chamada API da Simulação de Proposta na Celcoin
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class SimularPropostaCelcoinInput
    {
        [Newtonsoft.Json.JsonProperty("valorSolicitado", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorSolicitado { get; set; }

        [Newtonsoft.Json.JsonProperty("valorParcela", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorParcela { get; set; }

        [Newtonsoft.Json.JsonProperty("quantidadeParcelas", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int QuantidadeParcelas { get; set; }

        [Newtonsoft.Json.JsonProperty("taxaCliente", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double TaxaCliente { get; set; }

        [Newtonsoft.Json.JsonProperty("dataDesembolso", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset DataDesembolso { get; set; }

        [Newtonsoft.Json.JsonProperty("dataPrimeiroVencimento", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset DataPrimeiroVencimento { get; set; }

        [Newtonsoft.Json.JsonProperty("valorTc", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorTc { get; set; }

        [Newtonsoft.Json.JsonProperty("valorDespesa", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorDespesa { get; set; }

        [Newtonsoft.Json.JsonProperty("tipoCredito", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SimularPropostaCelcoinInputTipoCredito TipoCredito { get; set; }

        [Newtonsoft.Json.JsonProperty("tipoValorSeguro", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TipoValor? TipoValorSeguro { get; set; }

        [Newtonsoft.Json.JsonProperty("valorRegraSeguro", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? ValorRegraSeguro { get; set; }

    }
}
