using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Data access for the system parameters (telas Parametros / Geral e Parametros / TI). The
    /// parameters are stored as key/value rows, the key being "Group.Property" after the
    /// DML.Parametros property names (e.g. "QiTech.URLQiTech"); the maximum-risk brackets live in
    /// their own table. Numbers are stored in invariant culture and flags as "S"/"N".
    /// </summary>
    internal class DispatcherParametros : DispatcherBaseJD
    {
        #region Constantes

        private const string PROC_PARAMETROS_CONSULTAR = "IXTEREN_SP_PARAMETROS_CONSULTAR_V1";
        private const string PROC_PARAMETROS_ATUALIZAR = "IXTEREN_SP_PARAMETROS_ATUALIZAR_V1";
        private const string PROC_PARAMETROS_RISCO_MAXIMO_CONSULTAR = "IXTEREN_SP_PARAMETROS_RISCO_MAXIMO_CONSULTAR_V1";
        private const string PROC_PARAMETROS_RISCO_MAXIMO_EXCLUIR = "IXTEREN_SP_PARAMETROS_RISCO_MAXIMO_EXCLUIR_V1";
        private const string PROC_PARAMETROS_RISCO_MAXIMO_INCLUIR = "IXTEREN_SP_PARAMETROS_RISCO_MAXIMO_INCLUIR_V1";

        #endregion

        public DispatcherParametros()
        {
        }

        #region Consultas

        /// <summary>
        /// Consulta os parâmetros de integração (TI) e os gerais. The maximum-risk brackets are
        /// not loaded here; see ConsultarParametrosGerais.
        /// </summary>
        public Parametros ConsultarParametros()
        {
            Dictionary<string, string> lValores = ConsultarValores();

            Parametros lParametros = new Parametros();
            PreencherParametrosTI(lParametros, lValores);
            lParametros.Gerais = PreencherParametrosGerais(lValores);

            return lParametros;
        }

        /// <summary>
        /// Consulta os parâmetros gerais e os limites de risco máximo por idade. The brackets come
        /// ordered by ascending maximum age, which LanlaLorSimulacao.ValidarRiscoCPF relies on;
        /// an empty list (never null) means no bracket is configured.
        /// </summary>
        public Parametros ConsultarParametrosGerais()
        {
            Parametros lParametros = new Parametros();
            lParametros.Gerais = PreencherParametrosGerais(ConsultarValores());
            lParametros.LimitesRiscoMaximo = new List<ParametroRiscoMaximo>();

            object[] lParms = new object[] { };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_PARAMETROS_RISCO_MAXIMO_CONSULTAR, ref lParms);
            if (lRetorno.Tables.Count > 0 && lRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in lRetorno.Tables[0].Rows)
                {
                    lParametros.LimitesRiscoMaximo.Add(new ParametroRiscoMaximo()
                    {
                        IdadeMaxima = Convert.ToInt32(dr["IDADEMAX"]),
                        ValorMaximoOperacao = Convert.ToDouble(dr["VAMAXOPR"])
                    });
                }
            }

            return lParametros;
        }

        #endregion

        #region Atualizações

        /// <summary>
        /// Replaces the whole set of maximum-risk brackets: every bracket is deleted, then each
        /// one given is inserted. The calls are separate, so a failure midway can leave the set
        /// partly written.
        /// </summary>
        public void AtualizarParametrosGerais(List<ParametroRiscoMaximo> pParametros)
        {
            object[] lParms = new object[] { };
            AcessoTabelasJD.ExecutarRequisicao(PROC_PARAMETROS_RISCO_MAXIMO_EXCLUIR, ref lParms);

            foreach (ParametroRiscoMaximo lRisco in pParametros)
            {
                object[] lParmsAdd = new object[] { lRisco.IdadeMaxima, lRisco.ValorMaximoOperacao, DateTime.Now };
                AcessoTabelasJD.ExecutarRequisicao(PROC_PARAMETROS_RISCO_MAXIMO_INCLUIR, ref lParmsAdd);
            }
        }

        /// <summary>
        /// Grava os parâmetros de integração (TI), one key per call. A null group is skipped, so
        /// its stored values stay as they are; the general parameters are not written here.
        /// </summary>
        public void AtualizarParametrosTI(Parametros pParametros)
        {
            if (pParametros.ContaCorrente != null)
            {
                GravarParametro("ContaCorrente.UrlAPIBancoMaxima", pParametros.ContaCorrente.UrlAPIBancoMaxima);
                GravarParametro("ContaCorrente.UrlAPIContaCorrente", pParametros.ContaCorrente.UrlAPIContaCorrente);
                GravarParametro("ContaCorrente.UrlAPICliente", pParametros.ContaCorrente.UrlAPICliente);
                GravarParametro("ContaCorrente.UrlAPIPagamento", pParametros.ContaCorrente.UrlAPIPagamento);
                GravarParametro("ContaCorrente.UsuarioToken", pParametros.ContaCorrente.UsuarioToken);
                GravarParametro("ContaCorrente.SenhaToken", pParametros.ContaCorrente.SenhaToken);
                GravarParametro("ContaCorrente.Coligada", pParametros.ContaCorrente.Coligada);
                GravarParametro("ContaCorrente.AgenciaDebito", pParametros.ContaCorrente.AgenciaDebito);
                GravarParametro("ContaCorrente.ContaDebito", pParametros.ContaCorrente.ContaDebito);
                GravarParametro("ContaCorrente.CodigoUsuarioTransferencia", pParametros.ContaCorrente.CodigoUsuarioTransferencia);
                GravarParametro("ContaCorrente.OrigemTransferencia", pParametros.ContaCorrente.OrigemTransferencia);
                GravarParametro("ContaCorrente.SistemaOrigemTransferencia", pParametros.ContaCorrente.SistemaOrigemTransferencia);
                GravarParametro("ContaCorrente.CodigoGerente", pParametros.ContaCorrente.CodigoGerente);
                GravarParametro("ContaCorrente.CodigoDeposito", pParametros.ContaCorrente.CodigoDeposito);
                GravarParametro("ContaCorrente.CodigoModalidade", pParametros.ContaCorrente.CodigoModalidade);
            }

            if (pParametros.Safeweb != null)
            {
                GravarParametro("Safeweb.URLSafeweb", pParametros.Safeweb.URLSafeweb);
                GravarParametro("Safeweb.APIKEYSafeweb", pParametros.Safeweb.APIKEYSafeweb);
            }

            if (pParametros.MiteTia != null)
            {
                GravarParametro("MiteTia.UrlMiteTia", pParametros.MiteTia.UrlMiteTia);
            }

            if (pParametros.Peak != null)
            {
                GravarParametro("Peak.UrlPeak", pParametros.Peak.UrlPeak);
                GravarParametro("Peak.UsuarioPeak", pParametros.Peak.UsuarioPeak);
                GravarParametro("Peak.SenhaPeak", pParametros.Peak.SenhaPeak);
                GravarParametro("Peak.UrlAPIPEAK", pParametros.Peak.UrlAPIPEAK);
                GravarParametro("Peak.ApiKey", pParametros.Peak.ApiKey);
            }

            if (pParametros.PartnerOne != null)
            {
                GravarParametro("PartnerOne.URLPartnerOne", pParametros.PartnerOne.URLPartnerOne);
                GravarParametro("PartnerOne.PartnerOneUsuario", pParametros.PartnerOne.PartnerOneUsuario);
                GravarParametro("PartnerOne.PartnerOneSenha", pParametros.PartnerOne.PartnerOneSenha);
                GravarParametro("PartnerOne.PartnerOneApiKey", pParametros.PartnerOne.PartnerOneApiKey);
                GravarParametro("PartnerOne.PartnerOneGrantType", pParametros.PartnerOne.PartnerOneGrantType);
            }

            if (pParametros.Cabure != null)
            {
                GravarParametro("Cabure.UrlCabure", pParametros.Cabure.UrlCabure);
                GravarParametro("Cabure.CabureUsuario", pParametros.Cabure.CabureUsuario);
                GravarParametro("Cabure.CabureClientID", pParametros.Cabure.CabureClientID);
                GravarParametro("Cabure.CabureClientSecret", pParametros.Cabure.CabureClientSecret);
                GravarParametro("Cabure.CabureCodigoProduto", pParametros.Cabure.CabureCodigoProduto);
                GravarParametro("Cabure.CabureApiKey", pParametros.Cabure.CabureApiKey);
            }

            if (pParametros.J17 != null)
            {
                GravarParametro("J17.URLJ17", pParametros.J17.URLJ17);
                GravarParametro("J17.J17Usuario", pParametros.J17.J17Usuario);
                GravarParametro("J17.J17Senha", pParametros.J17.J17Senha);
                GravarParametro("J17.J17ApiKey", pParametros.J17.J17ApiKey);
            }

            if (pParametros.HivePlace != null)
            {
                GravarParametro("HivePlace.URLHivePlace", pParametros.HivePlace.URLHivePlace);
                GravarParametro("HivePlace.HivePlaceBasicToken", pParametros.HivePlace.HivePlaceBasicToken);
                GravarParametro("HivePlace.HivePlaceTemplate", pParametros.HivePlace.HivePlaceTemplate);
            }

            if (pParametros.Unico != null)
            {
                GravarParametro("Unico.URLUnicoAccessToken", pParametros.Unico.URLUnicoAccessToken);
                GravarParametro("Unico.URLUnicoAccessTokenFlow", pParametros.Unico.URLUnicoAccessTokenFlow);
                GravarParametro("Unico.URLUnicoApi", pParametros.Unico.URLUnicoApi);
                GravarParametro("Unico.URLUnicoApiFlow", pParametros.Unico.URLUnicoApiFlow);
                GravarParametro("Unico.URLJWTApi", pParametros.Unico.URLJWTApi);
                GravarParametro("Unico.URLJWTApiFlow", pParametros.Unico.URLJWTApiFlow);
                GravarParametro("Unico.ApiKeyUnico", pParametros.Unico.ApiKeyUnico);
                GravarParametro("Unico.ApiKeyUnicoFlow", pParametros.Unico.ApiKeyUnicoFlow);
                GravarParametro("Unico.TemplateUnico", pParametros.Unico.TemplateUnico);
                GravarParametro("Unico.CompanyBranchId", pParametros.Unico.CompanyBranchId);
                GravarParametro("Unico.UrlUnicoSign", pParametros.Unico.UrlUnicoSign);
            }

            if (pParametros.QiTech != null)
            {
                GravarParametro("QiTech.URLQiTech", pParametros.QiTech.URLQiTech);
                GravarParametro("QiTech.ApiKeyQiTech", pParametros.QiTech.ApiKeyQiTech);
            }

            if (pParametros.Rbm != null)
            {
                GravarParametro("Rbm.UrlRbm", pParametros.Rbm.UrlRbm);
                GravarParametro("Rbm.ApiKeyRbm", pParametros.Rbm.ApiKeyRbm);
            }

            if (pParametros.Uy3 != null)
            {
                GravarParametro("Uy3.UrlUy3", pParametros.Uy3.UrlUy3);
                GravarParametro("Uy3.ApiKeyUy3", pParametros.Uy3.ApiKeyUy3);
                GravarParametro("Uy3.TaxaTransfer", TextoDouble(pParametros.Uy3.TaxaTransfer));
                GravarParametro("Uy3.BankAccountId", pParametros.Uy3.BankAccountId);
            }

            if (pParametros.QiSign != null)
            {
                GravarParametro("QiSign.URLQiSign", pParametros.QiSign.URLQiSign);
                GravarParametro("QiSign.ApiKeyQiSign", pParametros.QiSign.ApiKeyQiSign);
                GravarParametro("QiSign.ApiKeyQiSign2", pParametros.QiSign.ApiKeyQiSign2);
            }

            if (pParametros.D4Sign != null)
            {
                GravarParametro("D4Sign.URLD4Sign", pParametros.D4Sign.URLD4Sign);
                GravarParametro("D4Sign.APIKEYD4Sign", pParametros.D4Sign.APIKEYD4Sign);
                GravarParametro("D4Sign.CryptKeyD4Sign", pParametros.D4Sign.CryptKeyD4Sign);
                GravarParametro("D4Sign.IDCofreD4Sign", pParametros.D4Sign.IDCofreD4Sign);
            }

            if (pParametros.Caixa != null)
            {
                GravarParametro("Caixa.URLApiCaixa", pParametros.Caixa.URLApiCaixa);
                GravarParametro("Caixa.ApiKeyCaixa", pParametros.Caixa.ApiKeyCaixa);
            }

            if (pParametros.CaixaV1 != null)
            {
                GravarParametro("CaixaV1.URLServicoCaixa", pParametros.CaixaV1.URLServicoCaixa);
                GravarParametro("CaixaV1.URLTokenCaixa", pParametros.CaixaV1.URLTokenCaixa);
                GravarParametro("CaixaV1.ClientIDCaixa", pParametros.CaixaV1.ClientIDCaixa);
                GravarParametro("CaixaV1.ClientSecretCaixa", pParametros.CaixaV1.ClientSecretCaixa);
                GravarParametro("CaixaV1.APIKEYCaixa", pParametros.CaixaV1.APIKEYCaixa);
            }

            if (pParametros.Bigdata != null)
            {
                GravarParametro("Bigdata.URLBigData", pParametros.Bigdata.URLBigData);
                GravarParametro("Bigdata.UsuarioBigData", pParametros.Bigdata.UsuarioBigData);
                GravarParametro("Bigdata.SenhaBigData", pParametros.Bigdata.SenhaBigData);
                GravarParametro("Bigdata.TokenBigData", pParametros.Bigdata.TokenBigData);
            }

            if (pParametros.Kdb != null)
            {
                GravarParametro("Kdb.URLKMargem", pParametros.Kdb.URLKMargem);
                GravarParametro("Kdb.URLKDB", pParametros.Kdb.URLKDB);
                GravarParametro("Kdb.ClientIDKDB", pParametros.Kdb.ClientIDKDB);
                GravarParametro("Kdb.UsuarioKDB", pParametros.Kdb.UsuarioKDB);
                GravarParametro("Kdb.SenhaKDB", pParametros.Kdb.SenhaKDB);
                GravarParametro("Kdb.URLPWAKDB", pParametros.Kdb.URLPWAKDB);
                GravarParametro("Kdb.ApiKeyPWAKDB", pParametros.Kdb.ApiKeyPWAKDB);
            }

            if (pParametros.Vellevik != null)
            {
                GravarParametro("Vellevik.URLApiVellevik", pParametros.Vellevik.URLApiVellevik);
                GravarParametro("Vellevik.TokenVellevik", pParametros.Vellevik.TokenVellevik);
            }

            if (pParametros.Fgts != null)
            {
                GravarParametro("Fgts.UrlFGTS", pParametros.Fgts.UrlFGTS);
                GravarParametro("Fgts.FGTSClientID", pParametros.Fgts.FGTSClientID);
                GravarParametro("Fgts.FGTSClientSecret", pParametros.Fgts.FGTSClientSecret);
                GravarParametro("Fgts.FGTSUser", pParametros.Fgts.FGTSUser);
                GravarParametro("Fgts.FGTSSenha", pParametros.Fgts.FGTSSenha);
            }

            if (pParametros.NaoPerturbe != null)
            {
                GravarParametro("NaoPerturbe.DiretorioArquivoNaoPerturbeCaptura", pParametros.NaoPerturbe.DiretorioArquivoNaoPerturbeCaptura);
                GravarParametro("NaoPerturbe.DiretorioArquivoNaoPerturbeExtracao", pParametros.NaoPerturbe.DiretorioArquivoNaoPerturbeExtracao);
            }

            if (pParametros.Credilink != null)
            {
                GravarParametro("Credilink.URLCrediLink", pParametros.Credilink.URLCrediLink);
                GravarParametro("Credilink.UsuarioCrediLink", pParametros.Credilink.UsuarioCrediLink);
                GravarParametro("Credilink.SenhaCrediLink", pParametros.Credilink.SenhaCrediLink);
                GravarParametro("Credilink.SiglaCrediLink", pParametros.Credilink.SiglaCrediLink);
                GravarParametro("Credilink.ApiKeyCrediLink", pParametros.Credilink.ApiKeyCrediLink);
            }

            if (pParametros.KapMug != null)
            {
                GravarParametro("KapMug.URLKapMug", pParametros.KapMug.URLKapMug);
                GravarParametro("KapMug.UsuarioKapMug", pParametros.KapMug.UsuarioKapMug);
                GravarParametro("KapMug.SenhaKapMug", pParametros.KapMug.SenhaKapMug);
            }

            if (pParametros.SaaSiape != null)
            {
                GravarParametro("SaaSiape.URLSAASiape", pParametros.SaaSiape.URLSAASiape);
                GravarParametro("SaaSiape.UsuarioSAASiape", pParametros.SaaSiape.UsuarioSAASiape);
                GravarParametro("SaaSiape.SenhaSAASiape", pParametros.SaaSiape.SenhaSAASiape);
                GravarParametro("SaaSiape.URLSAAExercito", pParametros.SaaSiape.URLSAAExercito);
                GravarParametro("SaaSiape.UsuarioSAAExercito", pParametros.SaaSiape.UsuarioSAAExercito);
                GravarParametro("SaaSiape.SenhaSAAExercito", pParametros.SaaSiape.SenhaSAAExercito);
            }

            if (pParametros.Bpo != null)
            {
                GravarParametro("Bpo.NomeBancoBPO", pParametros.Bpo.NomeBancoBPO);
                GravarParametro("Bpo.URLDigitalBPO", pParametros.Bpo.URLDigitalBPO);
                GravarParametro("Bpo.URLBPO", pParametros.Bpo.URLBPO);
                GravarParametro("Bpo.UsuarioBPO", pParametros.Bpo.UsuarioBPO);
                GravarParametro("Bpo.SenhaBPO", pParametros.Bpo.SenhaBPO);
            }

            if (pParametros.CodigoLiberacao != null)
            {
                GravarParametro("CodigoLiberacao.CodigoLiberacaoCliente", pParametros.CodigoLiberacao.CodigoLiberacaoCliente);
                GravarParametro("CodigoLiberacao.CodigoLiberacaoTransf", pParametros.CodigoLiberacao.CodigoLiberacaoTransf);
                GravarParametro("CodigoLiberacao.CodigoLiberacaoTransfCartaSaldo", pParametros.CodigoLiberacao.CodigoLiberacaoTransfCartaSaldo);
                GravarParametro("CodigoLiberacao.CodigoLiberacaoRefin", pParametros.CodigoLiberacao.CodigoLiberacaoRefin);
                GravarParametro("CodigoLiberacao.CodigoLiberacaoClienteTransf", pParametros.CodigoLiberacao.CodigoLiberacaoClienteTransf);
                GravarParametro("CodigoLiberacao.CodigoLiberacaoPortabilidade", pParametros.CodigoLiberacao.CodigoLiberacaoPortabilidade);
                GravarParametro("CodigoLiberacao.CodigoLiberacaoRefinPortabilidade", pParametros.CodigoLiberacao.CodigoLiberacaoRefinPortabilidade);
                GravarParametro("CodigoLiberacao.CodigoBaixaRefin", pParametros.CodigoLiberacao.CodigoBaixaRefin);
            }

            if (pParametros.WebServiceFuncao != null)
            {
                GravarParametro("WebServiceFuncao.URLWsAutorizador", pParametros.WebServiceFuncao.URLWsAutorizador);
                GravarParametro("WebServiceFuncao.UsuarioWsAutorizador", pParametros.WebServiceFuncao.UsuarioWsAutorizador);
                GravarParametro("WebServiceFuncao.TokenWsAutorizador", pParametros.WebServiceFuncao.TokenWsAutorizador);
                GravarParametro("WebServiceFuncao.URLWsFormalizacaoCartao", pParametros.WebServiceFuncao.URLWsFormalizacaoCartao);
                GravarParametro("WebServiceFuncao.OperadorCertificadoWsAutorizador", (pParametros.WebServiceFuncao.OperadorCertificadoWsAutorizador ? "S" : "N"));
            }

            if (pParametros.EsteiraGeral != null)
            {
                GravarParametro("EsteiraGeral.UrlEsteira", pParametros.EsteiraGeral.UrlEsteira);
                GravarParametro("EsteiraGeral.UsuarioEsteira", pParametros.EsteiraGeral.UsuarioEsteira);
                GravarParametro("EsteiraGeral.SenhaEsteira", pParametros.EsteiraGeral.SenhaEsteira);
                GravarParametro("EsteiraGeral.NrAtivFormalizacao", Convert.ToString(pParametros.EsteiraGeral.NrAtivFormalizacao));
                GravarParametro("EsteiraGeral.NrAtivAutAuxBr", Convert.ToString(pParametros.EsteiraGeral.NrAtivAutAuxBr));
            }
        }

        #endregion

        #region Funções privadas

        /// <summary>
        /// Reads every key/value row into a dictionary; a NULL value reads as an empty string.
        /// </summary>
        private Dictionary<string, string> ConsultarValores()
        {
            Dictionary<string, string> lValores = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            object[] lParms = new object[] { };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_PARAMETROS_CONSULTAR, ref lParms);
            if (lRetorno.Tables.Count > 0 && lRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in lRetorno.Tables[0].Rows)
                {
                    lValores[Convert.ToString(dr["PACHAVE"])] = Convert.ToString(dr["PAVALOR"]);
                }
            }

            return lValores;
        }

        private void GravarParametro(string pChave, string pValor)
        {
            object[] lParms = new object[] { pChave, pValor, DateTime.Now };
            lParms = TratarValoresNulos(lParms);
            AcessoTabelasJD.ExecutarRequisicao(PROC_PARAMETROS_ATUALIZAR, ref lParms);
        }

        /// <summary>
        /// A missing key reads as null.
        /// </summary>
        private static string ValorTexto(Dictionary<string, string> pValores, string pChave)
        {
            string lValor;
            return pValores.TryGetValue(pChave, out lValor) ? lValor : null;
        }

        /// <summary>
        /// A missing or blank key reads as 0.
        /// </summary>
        private static double ValorDouble(Dictionary<string, string> pValores, string pChave)
        {
            string lValor = ValorTexto(pValores, pChave);
            return string.IsNullOrWhiteSpace(lValor) ? 0 : Convert.ToDouble(lValor, CultureInfo.InvariantCulture);
        }

        private static int ValorInt(Dictionary<string, string> pValores, string pChave)
        {
            string lValor = ValorTexto(pValores, pChave);
            return string.IsNullOrWhiteSpace(lValor) ? 0 : Convert.ToInt32(lValor, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only "S" reads as true.
        /// </summary>
        private static bool ValorBool(Dictionary<string, string> pValores, string pChave)
        {
            return ValorTexto(pValores, pChave) == "S";
        }

        private static string TextoDouble(double pValor)
        {
            return pValor.ToString(CultureInfo.InvariantCulture);
        }

        private ParametrosGerais PreencherParametrosGerais(Dictionary<string, string> pValores)
        {
            return new ParametrosGerais()
            {
                TipoIntegracaoFuncaoTransfer = ValorTexto(pValores, "Gerais.TipoIntegracaoFuncaoTransfer"),
                ValorMaximoCPF = ValorDouble(pValores, "Gerais.ValorMaximoCPF"),
                TaxaTransfer = ValorDouble(pValores, "Gerais.TaxaTransfer"),
                IntegraBPOOnline = ValorBool(pValores, "Gerais.IntegraBPOOnline"),
                DescricaoEmpregador = ValorTexto(pValores, "Gerais.DescricaoEmpregador"),
                DescricaoOrgao = ValorTexto(pValores, "Gerais.DescricaoOrgao"),
                DescricaoMatriz = ValorTexto(pValores, "Gerais.DescricaoMatriz"),
                DescricaoPromotora = ValorTexto(pValores, "Gerais.DescricaoPromotora"),
                DescricaoGerente = ValorTexto(pValores, "Gerais.DescricaoGerente"),
                DescricaoOperador = ValorTexto(pValores, "Gerais.DescricaoOperador"),
                DescricaoPontoDeVenda = ValorTexto(pValores, "Gerais.DescricaoPontoDeVenda"),
                QtdPeriodoFGTS = ValorInt(pValores, "Gerais.QtdPeriodoFGTS"),
                SaldoMinimoFGTS = ValorDouble(pValores, "Gerais.SaldoMinimoFGTS"),
                SistemaConsultaFGTS = ValorTexto(pValores, "Gerais.SistemaConsultaFGTS"),
                QtdCelularPorCPF = ValorInt(pValores, "Gerais.QtdCelularPorCPF"),
                BloquearVariasCPsSIAPE = ValorBool(pValores, "Gerais.BloquearVariasCPsSIAPE"),
                ChavePIXConsig = ValorTexto(pValores, "Gerais.ChavePIXConsig"),
                AccountKeyPIXConsig = ValorTexto(pValores, "Gerais.AccountKeyPIXConsig"),
                ChavePIXPJ = ValorTexto(pValores, "Gerais.ChavePIXPJ"),
                AccountKeyPIXPJ = ValorTexto(pValores, "Gerais.AccountKeyPIXPJ"),
                NomeBucketAWS = ValorTexto(pValores, "Gerais.NomeBucketAWS"),
                DiretorioBCP = ValorTexto(pValores, "Gerais.DiretorioBCP"),
                DiretorioCCBAssinada = ValorTexto(pValores, "Gerais.DiretorioCCBAssinada"),
                PermiteOrigemDuplicada = ValorTexto(pValores, "Gerais.PermiteOrigemDuplicada"),
                TokenUsuarioObrigatorio = ValorTexto(pValores, "Gerais.TokenUsuarioObrigatorio")
            };
        }

        private void PreencherParametrosTI(Parametros pParametros, Dictionary<string, string> pValores)
        {
            pParametros.ContaCorrente = new ParametrosContaCorrente()
            {
                UrlAPIBancoMaxima = ValorTexto(pValores, "ContaCorrente.UrlAPIBancoMaxima"),
                UrlAPIContaCorrente = ValorTexto(pValores, "ContaCorrente.UrlAPIContaCorrente"),
                UrlAPICliente = ValorTexto(pValores, "ContaCorrente.UrlAPICliente"),
                UrlAPIPagamento = ValorTexto(pValores, "ContaCorrente.UrlAPIPagamento"),
                UsuarioToken = ValorTexto(pValores, "ContaCorrente.UsuarioToken"),
                SenhaToken = ValorTexto(pValores, "ContaCorrente.SenhaToken"),
                Coligada = ValorTexto(pValores, "ContaCorrente.Coligada"),
                AgenciaDebito = ValorTexto(pValores, "ContaCorrente.AgenciaDebito"),
                ContaDebito = ValorTexto(pValores, "ContaCorrente.ContaDebito"),
                CodigoUsuarioTransferencia = ValorTexto(pValores, "ContaCorrente.CodigoUsuarioTransferencia"),
                OrigemTransferencia = ValorTexto(pValores, "ContaCorrente.OrigemTransferencia"),
                SistemaOrigemTransferencia = ValorTexto(pValores, "ContaCorrente.SistemaOrigemTransferencia"),
                CodigoGerente = ValorTexto(pValores, "ContaCorrente.CodigoGerente"),
                CodigoDeposito = ValorTexto(pValores, "ContaCorrente.CodigoDeposito"),
                CodigoModalidade = ValorTexto(pValores, "ContaCorrente.CodigoModalidade")
            };

            pParametros.Safeweb = new ParametrosSafeweb()
            {
                URLSafeweb = ValorTexto(pValores, "Safeweb.URLSafeweb"),
                APIKEYSafeweb = ValorTexto(pValores, "Safeweb.APIKEYSafeweb")
            };

            pParametros.MiteTia = new ParametrosMiteTia()
            {
                UrlMiteTia = ValorTexto(pValores, "MiteTia.UrlMiteTia")
            };

            pParametros.Peak = new ParametrosPeak()
            {
                UrlPeak = ValorTexto(pValores, "Peak.UrlPeak"),
                UsuarioPeak = ValorTexto(pValores, "Peak.UsuarioPeak"),
                SenhaPeak = ValorTexto(pValores, "Peak.SenhaPeak"),
                UrlAPIPEAK = ValorTexto(pValores, "Peak.UrlAPIPEAK"),
                ApiKey = ValorTexto(pValores, "Peak.ApiKey")
            };

            pParametros.PartnerOne = new ParametrosParterOne()
            {
                URLPartnerOne = ValorTexto(pValores, "PartnerOne.URLPartnerOne"),
                PartnerOneUsuario = ValorTexto(pValores, "PartnerOne.PartnerOneUsuario"),
                PartnerOneSenha = ValorTexto(pValores, "PartnerOne.PartnerOneSenha"),
                PartnerOneApiKey = ValorTexto(pValores, "PartnerOne.PartnerOneApiKey"),
                PartnerOneGrantType = ValorTexto(pValores, "PartnerOne.PartnerOneGrantType")
            };

            pParametros.Cabure = new ParametrosCabure()
            {
                UrlCabure = ValorTexto(pValores, "Cabure.UrlCabure"),
                CabureUsuario = ValorTexto(pValores, "Cabure.CabureUsuario"),
                CabureClientID = ValorTexto(pValores, "Cabure.CabureClientID"),
                CabureClientSecret = ValorTexto(pValores, "Cabure.CabureClientSecret"),
                CabureCodigoProduto = ValorTexto(pValores, "Cabure.CabureCodigoProduto"),
                CabureApiKey = ValorTexto(pValores, "Cabure.CabureApiKey")
            };

            pParametros.J17 = new ParametrosJ17()
            {
                URLJ17 = ValorTexto(pValores, "J17.URLJ17"),
                J17Usuario = ValorTexto(pValores, "J17.J17Usuario"),
                J17Senha = ValorTexto(pValores, "J17.J17Senha"),
                J17ApiKey = ValorTexto(pValores, "J17.J17ApiKey")
            };

            pParametros.HivePlace = new ParametrosHivePlace()
            {
                URLHivePlace = ValorTexto(pValores, "HivePlace.URLHivePlace"),
                HivePlaceBasicToken = ValorTexto(pValores, "HivePlace.HivePlaceBasicToken"),
                HivePlaceTemplate = ValorTexto(pValores, "HivePlace.HivePlaceTemplate")
            };

            pParametros.Unico = new ParametrosUnico()
            {
                URLUnicoAccessToken = ValorTexto(pValores, "Unico.URLUnicoAccessToken"),
                URLUnicoAccessTokenFlow = ValorTexto(pValores, "Unico.URLUnicoAccessTokenFlow"),
                URLUnicoApi = ValorTexto(pValores, "Unico.URLUnicoApi"),
                URLUnicoApiFlow = ValorTexto(pValores, "Unico.URLUnicoApiFlow"),
                URLJWTApi = ValorTexto(pValores, "Unico.URLJWTApi"),
                URLJWTApiFlow = ValorTexto(pValores, "Unico.URLJWTApiFlow"),
                ApiKeyUnico = ValorTexto(pValores, "Unico.ApiKeyUnico"),
                ApiKeyUnicoFlow = ValorTexto(pValores, "Unico.ApiKeyUnicoFlow"),
                TemplateUnico = ValorTexto(pValores, "Unico.TemplateUnico"),
                CompanyBranchId = ValorTexto(pValores, "Unico.CompanyBranchId"),
                UrlUnicoSign = ValorTexto(pValores, "Unico.UrlUnicoSign")
            };

            pParametros.QiTech = new ParametrosQiTech()
            {
                URLQiTech = ValorTexto(pValores, "QiTech.URLQiTech"),
                ApiKeyQiTech = ValorTexto(pValores, "QiTech.ApiKeyQiTech")
            };

            pParametros.Rbm = new ParametrosRbm()
            {
                UrlRbm = ValorTexto(pValores, "Rbm.UrlRbm"),
                ApiKeyRbm = ValorTexto(pValores, "Rbm.ApiKeyRbm")
            };

            pParametros.Uy3 = new ParametrosUy3()
            {
                UrlUy3 = ValorTexto(pValores, "Uy3.UrlUy3"),
                ApiKeyUy3 = ValorTexto(pValores, "Uy3.ApiKeyUy3"),
                TaxaTransfer = ValorDouble(pValores, "Uy3.TaxaTransfer"),
                BankAccountId = ValorTexto(pValores, "Uy3.BankAccountId")
            };

            pParametros.QiSign = new ParametrosQiSign()
            {
                URLQiSign = ValorTexto(pValores, "QiSign.URLQiSign"),
                ApiKeyQiSign = ValorTexto(pValores, "QiSign.ApiKeyQiSign"),
                ApiKeyQiSign2 = ValorTexto(pValores, "QiSign.ApiKeyQiSign2")
            };

            pParametros.D4Sign = new ParametrosD4sign()
            {
                URLD4Sign = ValorTexto(pValores, "D4Sign.URLD4Sign"),
                APIKEYD4Sign = ValorTexto(pValores, "D4Sign.APIKEYD4Sign"),
                CryptKeyD4Sign = ValorTexto(pValores, "D4Sign.CryptKeyD4Sign"),
                IDCofreD4Sign = ValorTexto(pValores, "D4Sign.IDCofreD4Sign")
            };

            pParametros.Caixa = new ParametrosCaixa()
            {
                URLApiCaixa = ValorTexto(pValores, "Caixa.URLApiCaixa"),
                ApiKeyCaixa = ValorTexto(pValores, "Caixa.ApiKeyCaixa")
            };

            pParametros.CaixaV1 = new ParametrosCaixaV1()
            {
                URLServicoCaixa = ValorTexto(pValores, "CaixaV1.URLServicoCaixa"),
                URLTokenCaixa = ValorTexto(pValores, "CaixaV1.URLTokenCaixa"),
                ClientIDCaixa = ValorTexto(pValores, "CaixaV1.ClientIDCaixa"),
                ClientSecretCaixa = ValorTexto(pValores, "CaixaV1.ClientSecretCaixa"),
                APIKEYCaixa = ValorTexto(pValores, "CaixaV1.APIKEYCaixa")
            };

            pParametros.Bigdata = new ParametrosBigData()
            {
                URLBigData = ValorTexto(pValores, "Bigdata.URLBigData"),
                UsuarioBigData = ValorTexto(pValores, "Bigdata.UsuarioBigData"),
                SenhaBigData = ValorTexto(pValores, "Bigdata.SenhaBigData"),
                TokenBigData = ValorTexto(pValores, "Bigdata.TokenBigData")
            };

            pParametros.Kdb = new ParametrosKdb()
            {
                URLKMargem = ValorTexto(pValores, "Kdb.URLKMargem"),
                URLKDB = ValorTexto(pValores, "Kdb.URLKDB"),
                ClientIDKDB = ValorTexto(pValores, "Kdb.ClientIDKDB"),
                UsuarioKDB = ValorTexto(pValores, "Kdb.UsuarioKDB"),
                SenhaKDB = ValorTexto(pValores, "Kdb.SenhaKDB"),
                URLPWAKDB = ValorTexto(pValores, "Kdb.URLPWAKDB"),
                ApiKeyPWAKDB = ValorTexto(pValores, "Kdb.ApiKeyPWAKDB")
            };

            pParametros.Vellevik = new ParametrosVellevik()
            {
                URLApiVellevik = ValorTexto(pValores, "Vellevik.URLApiVellevik"),
                TokenVellevik = ValorTexto(pValores, "Vellevik.TokenVellevik")
            };

            pParametros.Fgts = new ParametrosFgts()
            {
                UrlFGTS = ValorTexto(pValores, "Fgts.UrlFGTS"),
                FGTSClientID = ValorTexto(pValores, "Fgts.FGTSClientID"),
                FGTSClientSecret = ValorTexto(pValores, "Fgts.FGTSClientSecret"),
                FGTSUser = ValorTexto(pValores, "Fgts.FGTSUser"),
                FGTSSenha = ValorTexto(pValores, "Fgts.FGTSSenha")
            };

            pParametros.NaoPerturbe = new ParametrosNaoPerturbe()
            {
                DiretorioArquivoNaoPerturbeCaptura = ValorTexto(pValores, "NaoPerturbe.DiretorioArquivoNaoPerturbeCaptura"),
                DiretorioArquivoNaoPerturbeExtracao = ValorTexto(pValores, "NaoPerturbe.DiretorioArquivoNaoPerturbeExtracao")
            };

            pParametros.Credilink = new ParametrosCredilink()
            {
                URLCrediLink = ValorTexto(pValores, "Credilink.URLCrediLink"),
                UsuarioCrediLink = ValorTexto(pValores, "Credilink.UsuarioCrediLink"),
                SenhaCrediLink = ValorTexto(pValores, "Credilink.SenhaCrediLink"),
                SiglaCrediLink = ValorTexto(pValores, "Credilink.SiglaCrediLink"),
                ApiKeyCrediLink = ValorTexto(pValores, "Credilink.ApiKeyCrediLink")
            };

            pParametros.KapMug = new ParametrosKapMug()
            {
                URLKapMug = ValorTexto(pValores, "KapMug.URLKapMug"),
                UsuarioKapMug = ValorTexto(pValores, "KapMug.UsuarioKapMug"),
                SenhaKapMug = ValorTexto(pValores, "KapMug.SenhaKapMug")
            };

            pParametros.SaaSiape = new ParametrosSaaSiape()
            {
                URLSAASiape = ValorTexto(pValores, "SaaSiape.URLSAASiape"),
                UsuarioSAASiape = ValorTexto(pValores, "SaaSiape.UsuarioSAASiape"),
                SenhaSAASiape = ValorTexto(pValores, "SaaSiape.SenhaSAASiape"),
                URLSAAExercito = ValorTexto(pValores, "SaaSiape.URLSAAExercito"),
                UsuarioSAAExercito = ValorTexto(pValores, "SaaSiape.UsuarioSAAExercito"),
                SenhaSAAExercito = ValorTexto(pValores, "SaaSiape.SenhaSAAExercito")
            };

            pParametros.Bpo = new ParametrosBpo()
            {
                NomeBancoBPO = ValorTexto(pValores, "Bpo.NomeBancoBPO"),
                URLDigitalBPO = ValorTexto(pValores, "Bpo.URLDigitalBPO"),
                URLBPO = ValorTexto(pValores, "Bpo.URLBPO"),
                UsuarioBPO = ValorTexto(pValores, "Bpo.UsuarioBPO"),
                SenhaBPO = ValorTexto(pValores, "Bpo.SenhaBPO")
            };

            pParametros.CodigoLiberacao = new ParametrosCodigoLiberacao()
            {
                CodigoLiberacaoCliente = ValorTexto(pValores, "CodigoLiberacao.CodigoLiberacaoCliente"),
                CodigoLiberacaoTransf = ValorTexto(pValores, "CodigoLiberacao.CodigoLiberacaoTransf"),
                CodigoLiberacaoTransfCartaSaldo = ValorTexto(pValores, "CodigoLiberacao.CodigoLiberacaoTransfCartaSaldo"),
                CodigoLiberacaoRefin = ValorTexto(pValores, "CodigoLiberacao.CodigoLiberacaoRefin"),
                CodigoLiberacaoClienteTransf = ValorTexto(pValores, "CodigoLiberacao.CodigoLiberacaoClienteTransf"),
                CodigoLiberacaoPortabilidade = ValorTexto(pValores, "CodigoLiberacao.CodigoLiberacaoPortabilidade"),
                CodigoLiberacaoRefinPortabilidade = ValorTexto(pValores, "CodigoLiberacao.CodigoLiberacaoRefinPortabilidade"),
                CodigoBaixaRefin = ValorTexto(pValores, "CodigoLiberacao.CodigoBaixaRefin")
            };

            pParametros.WebServiceFuncao = new ParametrosWebServiceFuncao()
            {
                URLWsAutorizador = ValorTexto(pValores, "WebServiceFuncao.URLWsAutorizador"),
                UsuarioWsAutorizador = ValorTexto(pValores, "WebServiceFuncao.UsuarioWsAutorizador"),
                TokenWsAutorizador = ValorTexto(pValores, "WebServiceFuncao.TokenWsAutorizador"),
                URLWsFormalizacaoCartao = ValorTexto(pValores, "WebServiceFuncao.URLWsFormalizacaoCartao"),
                OperadorCertificadoWsAutorizador = ValorBool(pValores, "WebServiceFuncao.OperadorCertificadoWsAutorizador")
            };

            pParametros.EsteiraGeral = new ParametrosEsteiraGeral()
            {
                UrlEsteira = ValorTexto(pValores, "EsteiraGeral.UrlEsteira"),
                UsuarioEsteira = ValorTexto(pValores, "EsteiraGeral.UsuarioEsteira"),
                SenhaEsteira = ValorTexto(pValores, "EsteiraGeral.SenhaEsteira"),
                NrAtivFormalizacao = ValorInt(pValores, "EsteiraGeral.NrAtivFormalizacao"),
                NrAtivAutAuxBr = ValorInt(pValores, "EsteiraGeral.NrAtivAutAuxBr")
            };
        }

        #endregion
    }
}
