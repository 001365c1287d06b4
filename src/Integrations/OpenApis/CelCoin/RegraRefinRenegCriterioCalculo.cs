namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class RegraRefinRenegCriterioCalculo
    {
        [Newtonsoft.Json.JsonProperty("tpTaxaClcSaldoDevedorPos3516", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RegraRefinRenegCriterioCalculoTpTaxaClcSaldoDevedorPos3516 TpTaxaClcSaldoDevedorPos3516 { get; set; }

        [Newtonsoft.Json.JsonProperty("tpTaxaClcSaldoDevedorAntes3516", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RegraRefinRenegCriterioCalculoTpTaxaClcSaldoDevedorAntes3516 TpTaxaClcSaldoDevedorAntes3516 { get; set; }

        [Newtonsoft.Json.JsonProperty("clcSaldoParc3516", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool ClcSaldoParc3516 { get; set; }

        [Newtonsoft.Json.JsonProperty("qtdMaxDiasRetroEspecifDtCalc", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int QtdMaxDiasRetroEspecifDtCalc { get; set; }

        [Newtonsoft.Json.JsonProperty("tipoDescParcsVencer", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RegraRefinRenegCriterioCalculoTipoDescParcsVencer TipoDescParcsVencer { get; set; }

        [Newtonsoft.Json.JsonProperty("tipoCalcIOFNovaOper", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RegraRefinRenegCriterioCalculoTipoCalcIOFNovaOper TipoCalcIOFNovaOper { get; set; }

        [Newtonsoft.Json.JsonProperty("percMinDescParcsVencer", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercMinDescParcsVencer { get; set; }

        [Newtonsoft.Json.JsonProperty("percMaxDescParcsVencer", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercMaxDescParcsVencer { get; set; }

        [Newtonsoft.Json.JsonProperty("percDefParcsVencer", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercDefParcsVencer { get; set; }

        [Newtonsoft.Json.JsonProperty("alteraDefDescParcsVencer", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool AlteraDefDescParcsVencer { get; set; }

        [Newtonsoft.Json.JsonProperty("ocultarTaxaParcsVencer", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool OcultarTaxaParcsVencer { get; set; }

        [Newtonsoft.Json.JsonProperty("percMinDescJurosMoraParcsVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercMinDescJurosMoraParcsVencida { get; set; }

        [Newtonsoft.Json.JsonProperty("percMaxDescJurosMoraParcsVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercMaxDescJurosMoraParcsVencida { get; set; }

        [Newtonsoft.Json.JsonProperty("percDefDescJurosMoraParcsVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercDefDescJurosMoraParcsVencida { get; set; }

        [Newtonsoft.Json.JsonProperty("alteraDescPadraoJurosMoraParcsVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool AlteraDescPadraoJurosMoraParcsVencida { get; set; }

        [Newtonsoft.Json.JsonProperty("ocultaTxDescJurosMoraParcsVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool OcultaTxDescJurosMoraParcsVencida { get; set; }

        [Newtonsoft.Json.JsonProperty("descontaIocAtrasoParcsVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool DescontaIocAtrasoParcsVencida { get; set; }

        [Newtonsoft.Json.JsonProperty("alteraDescIocPadraoAtrasoParcsVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool AlteraDescIocPadraoAtrasoParcsVencida { get; set; }

        [Newtonsoft.Json.JsonProperty("ocultarOpDescIocAtrasoParcsVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool OcultarOpDescIocAtrasoParcsVencida { get; set; }

        [Newtonsoft.Json.JsonProperty("percMinDescMultaParcsVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercMinDescMultaParcsVencida { get; set; }

        [Newtonsoft.Json.JsonProperty("percMaxDescMultaParcsVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercMaxDescMultaParcsVencida { get; set; }

        [Newtonsoft.Json.JsonProperty("percDefDescMultaParcsVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercDefDescMultaParcsVencida { get; set; }

        [Newtonsoft.Json.JsonProperty("alteraDescDefMultaParcsVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool AlteraDescDefMultaParcsVencida { get; set; }

        [Newtonsoft.Json.JsonProperty("ocultaTxDescDefMultaParcsVencida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool OcultaTxDescDefMultaParcsVencida { get; set; }

        [Newtonsoft.Json.JsonProperty("qtdParcNovaOperacao", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int QtdParcNovaOperacao { get; set; }

        [Newtonsoft.Json.JsonProperty("qtdLimiteParcNovaOperacao", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int QtdLimiteParcNovaOperacao { get; set; }

        [Newtonsoft.Json.JsonProperty("percQtdeParcProporconalPrzOriginal", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercQtdeParcProporconalPrzOriginal { get; set; }

        [Newtonsoft.Json.JsonProperty("percEntrada1ParcTotDivida", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercEntrada1ParcTotDivida { get; set; }

        [Newtonsoft.Json.JsonProperty("percDescPrincipalMaisJuros", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercDescPrincipalMaisJuros { get; set; }

        [Newtonsoft.Json.JsonProperty("percDescDespesa", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercDescDespesa { get; set; }

        [Newtonsoft.Json.JsonProperty("percDescTLA", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double PercDescTLA { get; set; }

        [Newtonsoft.Json.JsonProperty("codigoPoliticaDespesa", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CodigoPoliticaDespesa { get; set; }

        [Newtonsoft.Json.JsonProperty("przMinNovaOperacao", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PrzMinNovaOperacao { get; set; }

        [Newtonsoft.Json.JsonProperty("przMaxNovaOperacao", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PrzMaxNovaOperacao { get; set; }

        [Newtonsoft.Json.JsonProperty("vlrMinTotAcordo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double VlrMinTotAcordo { get; set; }

        [Newtonsoft.Json.JsonProperty("vlrMaxTotAcordo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double VlrMaxTotAcordo { get; set; }

        [Newtonsoft.Json.JsonProperty("carenciaMinima", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CarenciaMinima { get; set; }

        [Newtonsoft.Json.JsonProperty("carenciaMaxima", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CarenciaMaxima { get; set; }

        [Newtonsoft.Json.JsonProperty("tipoCarencia", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RegraRefinRenegCriterioCalculoTipoCarencia TipoCarencia { get; set; }
    }
}
