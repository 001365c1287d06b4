namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    using System = global::System;

    /// <summary>
    /// Objeto que representa uma regra de comissao.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class RegraComissao
    {
        [Newtonsoft.Json.JsonProperty("codigoComissionado", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CodigoComissionado { get; set; }
    
        [Newtonsoft.Json.JsonProperty("codigoRegra", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CodigoRegra { get; set; }
    
        [Newtonsoft.Json.JsonProperty("seqRegra", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int SeqRegra { get; set; }
    
        [Newtonsoft.Json.JsonProperty("seqTipoCalculo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int SeqTipoCalculo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("valorBaseCalculo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorBaseCalculo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("tipoCalculo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RegraComissaoTipoCalculo TipoCalculo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("backoffice", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Backoffice Backoffice { get; set; }
    
        [Newtonsoft.Json.JsonProperty("tipoValorBaseCalculo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RegraComissaoTipoValorBaseCalculo TipoValorBaseCalculo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("codigoMovimentacao", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CodigoMovimentacao { get; set; }
    
        [Newtonsoft.Json.JsonProperty("valorDeducao", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorDeducao { get; set; }
    
        [Newtonsoft.Json.JsonProperty("valorPercParaCalculo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double ValorPercParaCalculo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("faixas", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<FaixaCalculoComissao> Faixas { get; set; }
    
        [Newtonsoft.Json.JsonProperty("valorcalc", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double Valorcalc { get; set; }
    
        [Newtonsoft.Json.JsonProperty("calculado", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Calculado { get; set; }
    
        [Newtonsoft.Json.JsonProperty("possuiComissaoHistFin", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool PossuiComissaoHistFin { get; set; }
    
        [Newtonsoft.Json.JsonProperty("tipoPercVlrLibConfTxMax", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool TipoPercVlrLibConfTxMax { get; set; }
    }
}
