namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    using System = global::System;

    /// <summary>
    /// Parcela de reciboApiInput.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class Parcela
    {
        [Newtonsoft.Json.JsonProperty("controle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Controle { get; set; }
    
        [Newtonsoft.Json.JsonProperty("numero", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Numero { get; set; }
    
        [Newtonsoft.Json.JsonProperty("iocParcela", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double IocParcela { get; set; }
    
        [Newtonsoft.Json.JsonProperty("dataVencimento", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset DataVencimento { get; set; }
    
        [Newtonsoft.Json.JsonProperty("principalParcela", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PrincipalParcela { get; set; }
    
        [Newtonsoft.Json.JsonProperty("jurosParcela", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double JurosParcela { get; set; }
    
        [Newtonsoft.Json.JsonProperty("valorParcela", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorParcela { get; set; }
    
        [Newtonsoft.Json.JsonProperty("datajuros1", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset Datajuros1 { get; set; }
    
        [Newtonsoft.Json.JsonProperty("datajuros2", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset Datajuros2 { get; set; }
    
        [Newtonsoft.Json.JsonProperty("codigorecebedor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Codigorecebedor { get; set; }
    
        [Newtonsoft.Json.JsonProperty("valortarifacontratacao", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double Valortarifacontratacao { get; set; }
    
        [Newtonsoft.Json.JsonProperty("seunumero", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Seunumero { get; set; }
    
        /// <summary>
        /// Número da cessão na averbadora (Prestador). Reservado para
        ///             futuras integrações.
        /// 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numerocessao", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Numerocessao { get; set; }
    
        [Newtonsoft.Json.JsonProperty("formapagamento", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ParcelaFormapagamento Formapagamento { get; set; }
    
        [Newtonsoft.Json.JsonProperty("prazo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Prazo { get; set; }
    
        /// <summary>
        /// Valor da parcela arrendador.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("principalParcelaAntigo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PrincipalParcelaAntigo { get; set; }
    
        /// <summary>
        /// Valor total da parcela arrendador.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("valorParcelaAntigo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorParcelaAntigo { get; set; }
    
        /// <summary>
        /// Data de vencimento da parcela arrendador.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dataVencimentoAntigo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset DataVencimentoAntigo { get; set; }
    
        /// <summary>
        /// Valor de juros da parcela arrendador.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jurosParcelaAntigo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double JurosParcelaAntigo { get; set; }
    
        /// <summary>
        /// Tipo de parcela LEASING.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tipoDeParcela", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ParcelaTipoDeParcela TipoDeParcela { get; set; }
    
        /// <summary>
        /// Fator do aluguel.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fatorAluguel", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double FatorAluguel { get; set; }
    
        /// <summary>
        /// Fator residual.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fatorResidual", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double FatorResidual { get; set; }
    
        /// <summary>
        /// Fator total.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fatorTotal", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double FatorTotal { get; set; }
    
        /// <summary>
        /// Prestação com ISS.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("prestacaoComISS", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PrestacaoComISS { get; set; }
    
        /// <summary>
        /// Valor residual.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("valorResidual", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorResidual { get; set; }
    
        /// <summary>
        /// Valor do aluguel.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("valorAluguel", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorAluguel { get; set; }
    
        /// <summary>
        /// Valor da despesa.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("valorDespesa", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorDespesa { get; set; }
    
        /// <summary>
        /// Tipo de despesa.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tipoDeDespesa", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ParcelaTipoDeDespesa TipoDeDespesa { get; set; }
    
    }
}
