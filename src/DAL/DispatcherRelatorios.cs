/*
 * Gives report screens raw data from stored procedures. Each method packs its arguments into a
 * positional array in the procedure's parameter order and returns the DataSet from
 * AcessoTabelasJD.ObterRegistros unchanged, with no mapping and no transaction. Enum arguments are
 * converted before sending: origin types through TiposAcesso.ConverterTipoOrigem, the client code
 * through SiglaExtensions.GetTema and the product type through ToDefaultValue. Every procedure
 * name lives in a constant, so changing a procedure means updating both its constant and the order
 * of the array that feeds it.
 */
using System;
using System.Data;
using IXTEREN.Acesso.DML;
using IXTEREN.Clientes;
using IXTEREN.Util.Tipos;
using static IXTEREN.Acesso.DML.TiposAcesso;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// With no access modifier this class is internal to its assembly.
    /// </summary>
    class DispatcherRelatorios : DispatcherBaseJD
    {
        #region Procedimentos armazenados

        private const string PROC_DEMONSTRATIVOPROPOSTA = "IXTEREN_SP_RDL_DEMONSTRATIVOPROPOSTA_V10";
        private const string PROC_PROPOSTASCADASTRADAS = "IXTEREN_SP_RDL_PROPOSTASCADASTRADAS_V4";
        private const string PROC_ORIGENSCADASTRADAS = "IXTEREN_SP_RL_ORIGENSCADASTRADAS";
        private const string PROC_PRODUCAO = "IXTEREN_SP_RL_PRODUCAO_V10";
        private const string PROC_PRODUCAOANALITICO = "IXTEREN_SP_RL_PRODUCAOANALITICO_V44";
        private const string PROC_RETENCAOANALITICO = "IXTEREN_SP_RL_RETENCAOANALITICO_V2";
        private const string PROC_COMISSOES = "IXTEREN_SP_RL_COMISSOES_V19";
        private const string PROC_LIBERACOES = "IXTEREN_SP_RL_LIBERACOES_V9";
        private const string PROC_CONSULTA_FGTS_QITECH = "IXTEREN_SP_RL_CONSULTA_FGTS_QITECH_V10";
        private const string PROC_CONSULTA_CLT_QITECH = "IXTEREN_SP_RL_CONSULTA_CLT_QITECH_V1";
        private const string PROC_RELATORIO_TABELA_FINANCIAMENTO = "IXTEREN_SP_RL_TABELA_FINANCIAMENTO_V4";

        #endregion

        /// <summary>
        /// Traz o demonstrativo da próposta.
        /// </summary>
        /// <param name="pNumeroProposta">Número da Proposta</param>
        /// <param name="pLogin">Login do usuario</param>
        public DataSet ObterDemonstrativoProposta(int pNumeroProposta, string pLogin)
        {
            // The proposal number goes first and the login second, the reverse of most methods
            // here, which start with the login.
            Object[] objArrayParan = new Object[] { pNumeroProposta, pLogin };

            return AcessoTabelasJD.ObterRegistros(PROC_DEMONSTRATIVOPROPOSTA, ref objArrayParan);
        }

        public DataSet ObterPropostasCadastradas(string pLoginUsuario, DateTime pDataIni, DateTime pDataFim)
        {
            Object[] objArrayParan = new Object[] { pLoginUsuario, pDataIni, pDataFim };

            return AcessoTabelasJD.ObterRegistros(PROC_PROPOSTASCADASTRADAS, ref objArrayParan);
        }

        /// <summary>
        /// The fully qualified enum is the same type as the TipoOrigem that the using static
        /// directive imports for the methods below.
        /// </summary>
        public DataSet ObterOrigensCadastradas(string pLoginUsuario, Acesso.DML.TiposAcesso.TipoOrigem pTipoOrigem, int pCodigoOrigem)
        {
            Object[] objArrayParan = new Object[] { pLoginUsuario, TiposAcesso.ConverterTipoOrigem(pTipoOrigem), pCodigoOrigem };

            return AcessoTabelasJD.ObterRegistros(PROC_ORIGENSCADASTRADAS, ref objArrayParan);
        }

        public DataSet ObterRelatorioDeProducao(string pLoginUsuario, TipoOrigem pTipoOrigem, int pCodigoOrigem, Int32 pStatusOrigem, DateTime pDataIni,
            DateTime pDataFim, Int32 pTpData, TiposConsig.TipoProduto pTipoProduto, IXTEREN.Clientes.Sigla.Clientes pSiglaCliente)
        {
            // The origin type and product type are sent as converted values, not as enum objects.
            // The client code goes last, in the form returned by GetTema.
            Object[] objArrayParan = new Object[] { pLoginUsuario, TiposAcesso.ConverterTipoOrigem(pTipoOrigem),pCodigoOrigem,pStatusOrigem,pDataIni,
                                            pDataFim,pTpData,pTipoProduto.ToDefaultValue(),SiglaExtensions.GetTema(pSiglaCliente)};

            return AcessoTabelasJD.ObterRegistros(PROC_PRODUCAO, ref objArrayParan);
        }

        public DataSet ObterRelatorioDeProducaoAnalitico(string pLoginUsuario, TipoOrigem pTipoOrigem, int pCodigoOrigem, Int32 pStatusOrigem,
            DateTime pDataIni, DateTime pDataFim, Int32 pTpData, Sigla.Clientes pSiglaCliente, String pSituacaoProposta, String pNumeroAtividade)
        {
            // Unlike the production report, there is no product type here. The converted client
            // code comes before the proposal situation and the activity number.
            Object[] objArrayParan = new Object[] { pLoginUsuario, TiposAcesso.ConverterTipoOrigem(pTipoOrigem),pCodigoOrigem ,pStatusOrigem,pDataIni,
                                            pDataFim,pTpData,SiglaExtensions.GetTema(pSiglaCliente),pSituacaoProposta,pNumeroAtividade};

            return AcessoTabelasJD.ObterRegistros(PROC_PRODUCAOANALITICO, ref objArrayParan);
        }

        public DataSet ObterRelatorioDeRetencaoAnalitico(string pLoginUsuario, DateTime pDataIni, DateTime pDataFim, int pCodigoPromotora, 
            int pCodigoEmpregador, string pSituacaoRetencao)
        {
            // Every argument is sent exactly as given, with no conversion.
            Object[] objArrayParan = new Object[] { pLoginUsuario, pDataIni, pDataFim, pCodigoPromotora, pCodigoEmpregador, pSituacaoRetencao};

            return AcessoTabelasJD.ObterRegistros(PROC_RETENCAOANALITICO, ref objArrayParan);
        }

        /// <summary>
        /// Para o relatório de Comissão, este poderá ser o resumido (RL) ou o detalhado (RD)
        /// </summary>
        public DataSet ObterRelatorioDeComissoes(string pLoginUsuario, DateTime pDataIni, DateTime pDataFim, Int32 pTpData,
            Int32 pCodigoMatriz, Int32 pCodigoPromotora, Int32 pCodigoUsuarioDigitador, Sigla.Clientes pSiglaCliente, string pTipoRelatorio, 
            int pTipoProposta, int pCodigoEmpregador)
        {
            // pTipoRelatorio is passed through unchecked, so any string other than the summarised
            // or detailed code reaches the procedure as it is. The client code sits between the
            // typist code and the report type.
            Object[] objArrayParan = new Object[] { pLoginUsuario, pDataIni, pDataFim, pTpData, pCodigoMatriz, pCodigoPromotora,
                                                pCodigoUsuarioDigitador, SiglaExtensions.GetTema(pSiglaCliente), pTipoRelatorio, pTipoProposta, pCodigoEmpregador};

            return AcessoTabelasJD.ObterRegistros(PROC_COMISSOES, ref objArrayParan);
        }

        public DataSet ObterRelatorioDeLiberacoes(string pLoginUsuario, DateTime pDataIni, DateTime pDataFim,
                                       Int32 pCodigoEmpregador, Int32 pCodigoEsteira,
                                       String pNumeroAtividade, String pSituacaoProposta, Sigla.Clientes pSiglaCliente)
        {
            // Here the activity number comes before the situation, while the analytic production
            // report sends the situation first. Both are strings, so swapping them would not cause
            // a compile error.
            Object[] objArrayParan = new Object[] { pLoginUsuario, pDataIni, pDataFim,
                                            pCodigoEmpregador, pCodigoEsteira, pNumeroAtividade,pSituacaoProposta, SiglaExtensions.GetTema(pSiglaCliente)};

            return AcessoTabelasJD.ObterRegistros(PROC_LIBERACOES, ref objArrayParan);
        }

        public DataSet ObterRelatorioConsultaFGTS(string pLoginUsuario, DateTime pDataConsultaIni, DateTime pDataConsultaFim)
        {
            // The FGTS and CLT consultation reports take identical parameters and differ only in
            // the procedure they call.
            Object[] objArrayParan = new Object[] { pLoginUsuario, pDataConsultaIni, pDataConsultaFim};

            return AcessoTabelasJD.ObterRegistros(PROC_CONSULTA_FGTS_QITECH, ref objArrayParan);
        }

        public DataSet ObterRelatorioConsultaCLT(string pLoginUsuario, DateTime pDataConsultaIni, DateTime pDataConsultaFim)
        {
            Object[] objArrayParan = new Object[] { pLoginUsuario, pDataConsultaIni, pDataConsultaFim };

            return AcessoTabelasJD.ObterRegistros(PROC_CONSULTA_CLT_QITECH, ref objArrayParan);
        }

        public DataSet ObterRelatorioTabelaFinanciamento(DateTime pDataReferencia, Int32 pCodigoPromotora, Int32 pCodigoEmpregador)
        {
            // This is the only method here that sends no user login. The report is keyed only by
            // reference date, promoter and employer.
            Object[] objArrayParan = new Object[] { pDataReferencia, pCodigoPromotora, pCodigoEmpregador };

            return AcessoTabelasJD.ObterRegistros(PROC_RELATORIO_TABELA_FINANCIAMENTO, ref objArrayParan);
        }
    }
}
