using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    #pragma warning disable // Disable all warnings

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class Despesa 
    {
        [JsonProperty("codigo", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Codigo { get; set; }
    
        [JsonProperty("tipoDespesa", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DespesaTipo TipoDespesa { get; set; }
    
        [JsonProperty("item", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Item { get; set; }
    
        [JsonProperty("grupo", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Grupo { get; set; }
    
        [JsonProperty("valor", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Valor { get; set; }
    
        [JsonProperty("financia", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool Financia { get; set; }
    
        [JsonProperty("debita", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool Debita { get; set; }
    
        [JsonProperty("isentar", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool Isentar { get; set; }
    
        [JsonProperty("parametroCalculo", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double ParametroCalculo { get; set; }
    
        [JsonProperty("itemControle", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int ItemControle { get; set; }
    
        [JsonProperty("sequencia", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Sequencia { get; set; }
    
        [JsonProperty("data", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset Data { get; set; }
    
        [JsonProperty("tipoCalculo", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public DespesaTipoCalculo TipoCalculo { get; set; }
    
        [JsonProperty("tipoCalculoOriginal", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public DespesaTipoCalculoOriginal TipoCalculoOriginal { get; set; }
    
        [JsonProperty("tipoIntervaloCobranca", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public DespesaTipoIntervaloCobranca TipoIntervaloCobranca { get; set; }
    
        [JsonProperty("codigoBackoffice", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CodigoBackoffice { get; set; }
    
        [JsonProperty("exibe", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public DespesaExibe Exibe { get; set; }
    
        [JsonProperty("alteraDespesa", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public DespesaAlteraDespesa AlteraDespesa { get; set; }
    
        [JsonProperty("valorMinimo", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double ValorMinimo { get; set; }
    
        [JsonProperty("valorMaximo", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double ValorMaximo { get; set; }
    
        [JsonProperty("permiteIsentar", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool PermiteIsentar { get; set; }
    
        [JsonProperty("dadoBancarioSelecionado", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DadoBancarioSelecionado { get; set; }
    
        [JsonProperty("tipoOrigem", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public DespesaTipoOrigem TipoOrigem { get; set; }
    
        [JsonProperty("percMin1Parc", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double PercMin1Parc { get; set; }
    
        [JsonProperty("valorIOFDespesa", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double ValorIOFDespesa { get; set; }
    
    
    }


    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class DespesaTipo 
    {
        [JsonProperty("codigo", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Codigo { get; set; }
    
        [JsonProperty("descricao", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Descricao { get; set; }
    
    
    }




    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class FaixaCalculoComissao 
    {
        [JsonProperty("tipoFiltro", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public FaixaCalculoComissaoTipoFiltro TipoFiltro { get; set; }
    
        [JsonProperty("fxini", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Fxini { get; set; }
    
        [JsonProperty("fxfim", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Fxfim { get; set; }
    
    
    }


    /// <summary>
    /// IOC do simulador
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class IOC 
    {
        [JsonProperty("tipoIOC", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public IOCTipoIOC TipoIOC { get; set; }
    
        [JsonProperty("financia", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool Financia { get; set; }
    
        [JsonProperty("debita", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool Debita { get; set; }
    
        [JsonProperty("valor", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Valor { get; set; }
    
    
    }


    /// <summary>
    /// Response do endpoint utilitário responsável por simular o IOC complementar
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class IOCComplementarCalc 
    {
        [JsonProperty("parcelas", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Parcela> Parcelas { get; set; }
    
        [JsonProperty("database", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset Database { get; set; }
    
        [JsonProperty("taxaJurosCL", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double TaxaJurosCL { get; set; }
    
        [JsonProperty("taxaJurosAP", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double TaxaJurosAP { get; set; }
    
        [JsonProperty("valorSolicitado", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double ValorSolicitado { get; set; }
    
        [JsonProperty("valorPrincipalTotal", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double ValorPrincipalTotal { get; set; }
    
        [JsonProperty("valorPrincipalParcReneg", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double ValorPrincipalParcReneg { get; set; }
    
        [JsonProperty("valorIocCalc", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double ValorIocCalc { get; set; }
    
    
    }


    /// <summary>
    /// Parâmetros necessários para comunicação com a api parceira
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class IParametrosApi 
    {
        [JsonProperty("urlApi", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string UrlApi { get; set; }
    
        [JsonProperty("apiKey", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ApiKey { get; set; }
    
    
    }


    /// <summary>
    /// Dados do registro de consignado inserido na InputsConsignado processo de esteira
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class InputProcessaEsteira 
    {
        [JsonProperty("numeroProposta", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int NumeroProposta { get; set; }
    
        [JsonProperty("codigoUsuario", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int CodigoUsuario { get; set; }
    
        [JsonProperty("descricaoAtividadeEsteira", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string DescricaoAtividadeEsteira { get; set; }
    
        [JsonProperty("codigoAtividadeEsteira", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int CodigoAtividadeEsteira { get; set; }
    
    
    }


    /// <summary>
    /// Informações de código e mensagem da Celcoin
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class Int32CelcoinCodeDescription 
    {
        [JsonProperty("description", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }
    
        [JsonProperty("code", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Code { get; set; }
    
    
    }


    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class OperacaoOriginalRenegociacao 
    {
        [JsonProperty("numeroOperacao", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string NumeroOperacao { get; set; }
    
        [JsonProperty("database", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset Database { get; set; }
    
        [JsonProperty("taxaAP", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double TaxaAP { get; set; }
    
        [JsonProperty("quantidadeParcelas", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int QuantidadeParcelas { get; set; }
    
        [JsonProperty("parcelas", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ParcelaOriginalRenegociacao> Parcelas { get; set; }
    
        [JsonProperty("valorIocComplementar365", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double ValorIocComplementar365 { get; set; }
    
        [JsonProperty("codigoBackoffice", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CodigoBackoffice { get; set; }
    
        [JsonProperty("codigoInstalacao", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CodigoInstalacao { get; set; }
    
    
    }


    /// <summary>
    /// Retorno de uma exceção que ocorreu na API
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class OutputErrorApi 
    {
        [JsonProperty("mensagem", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Mensagem { get; set; }
    
        [JsonProperty("detalhes", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Detalhes { get; set; }
    
        [JsonProperty("stackTrace", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string StackTrace { get; set; }
    
        [JsonProperty("tipoExcecao", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string TipoExcecao { get; set; }
    
        [JsonProperty("apiParceiro", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ApiParceiro { get; set; }
    
        [JsonProperty("acaoNecessaria", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string AcaoNecessaria { get; set; }
    
        [JsonProperty("fase", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Fase { get; set; }
    
        [JsonProperty("urlRedirecionar", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string UrlRedirecionar { get; set; }
    
        [JsonProperty("statusCodeParceiro", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int StatusCodeParceiro { get; set; }
    
        [JsonProperty("respostaParceiro", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string RespostaParceiro { get; set; }
    
        [JsonProperty("mensagemFormatadaErroApi", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        [System.Obsolete]
        public string MensagemFormatadaErroApi { get; set; }
    
        [JsonProperty("mensagemParceiroApi", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string MensagemParceiroApi { get; set; }
    
    
    }


    /// <summary>
    /// Retorno padrão do Health check
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class OutputHealthCheck 
    {
        [JsonProperty("status", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }
    
        [JsonProperty("checks", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<OutputHealthCheckEntry> Checks { get; set; }
    
        [JsonProperty("parametrosApi", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public IParametrosApi ParametrosApi { get; set; }
    
    
    }


    /// <summary>
    /// Cada item do bloco Health check individual
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class OutputHealthCheckEntry 
    {
        [JsonProperty("key", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Key { get; set; }
    
        [JsonProperty("status", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }
    
        [JsonProperty("description", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }
    
        [JsonProperty("data", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.IDictionary<string, object> Data { get; set; }
    
    
    }


    /// <summary>
    /// Retorno com os dados da InputsConsignado processo de esteira
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class OutputProcessaEsteira 
    {
        [JsonProperty("sucesso", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool Sucesso { get; set; }
    
        [JsonProperty("mensagemErro", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string MensagemErro { get; set; }
    
        [JsonProperty("detalhesErro", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> DetalhesErro { get; set; }
    
        [JsonProperty("tipoAcaoProcessoEsteira", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public OutputProcessaEsteiraTipoAcaoProcessoEsteira TipoAcaoProcessoEsteira { get; set; }
    
    
    }
}
