namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    using System = global::System;

    /// <summary>
    /// Objeto do tipo RegraRefinReneg.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class RegraRefinReneg
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("descricao", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Descricao { get; set; }
    
        [Newtonsoft.Json.JsonProperty("criterioElegibilidade", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RegraRefinRenegCriterioElegibilidade CriterioElegibilidade { get; set; }
    
        [Newtonsoft.Json.JsonProperty("criterioCalculo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RegraRefinRenegCriterioCalculo CriterioCalculo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("codigoProdutoOriginal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CodigoProdutoOriginal { get; set; }
    
        [Newtonsoft.Json.JsonProperty("manterOrigensOriginais", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool ManterOrigensOriginais { get; set; }
    
        [Newtonsoft.Json.JsonProperty("manterCodigoProdutoOriginal", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool ManterCodigoProdutoOriginal { get; set; }
    
        [Newtonsoft.Json.JsonProperty("dadosBaixa", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RegraRefinRenegDadosBaixa DadosBaixa { get; set; }
    
        [Newtonsoft.Json.JsonProperty("codigoHistFinLiberacao", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CodigoHistFinLiberacao { get; set; }
    }
}
