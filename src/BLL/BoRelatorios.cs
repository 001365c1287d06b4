/*
 * Fetches report data as DataSets by passing each request's parameters unchanged to
 * DispatcherRelatorios. Each method makes its own dispatcher, so calls share no state and can be
 * made in any order. The class adds no validation, defaults or post-processing, so what each
 * report contains is decided entirely in the data layer.
 */
using IXTEREN.Acesso.DML;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using System;
using System.Data;

namespace IXTEREN.Consig.BLL
{
    using Clientes = IXTEREN.Clientes.Sigla.Clientes;
    /// <summary>
    /// Every method is a one-call pass-through, so a new parameter must be added both to this
    /// signature and to the matching dispatcher call.
    /// </summary>
    public class BoRelatorios
    {
        public DataSet ObterDemonstrativoProposta(int pNumeroProposta, string pLogin)
        {
            DispatcherRelatorios oDispatcher = new DispatcherRelatorios();
            // The proposal number and login are forwarded together, and the returned DataSet is
            // given back to the caller as it is.
            return oDispatcher.ObterDemonstrativoProposta(pNumeroProposta, pLogin);
        }

        public DataSet ObterPropostasCadastradas(string pLoginUsuario, DateTime pDataIni, DateTime pDataFim)
        {
            DispatcherRelatorios oDispatcher = new DispatcherRelatorios();
            // The date range is passed unchanged, so the dispatcher decides whether the bounds are
            // inclusive.
            return oDispatcher.ObterPropostasCadastradas(pLoginUsuario, pDataIni, pDataFim);
        }

        public DataSet ObterOrigensCadastradas(string pLoginUsuario, TiposAcesso.TipoOrigem pTipoOrigem, int pCodigoOrigem)
        {
            DispatcherRelatorios oDispatcher = new DispatcherRelatorios();
            // The origin type comes from the access module's enum, while the origin code is passed
            // as a plain integer.
            return oDispatcher.ObterOrigensCadastradas(pLoginUsuario, pTipoOrigem, pCodigoOrigem);
        }

        public DataSet ObterRelatorioDeProducao(string pLoginUsuario, TiposAcesso.TipoOrigem pTipoOrigem, int pCodigoOrigem, int pStatusOrigem, DateTime pDataIni,
                                                DateTime pDataFim, int pTpData, TiposConsig.TipoProduto pTipoProduto, Clientes pSiglaCliente)
        {
            DispatcherRelatorios oDispatcher = new DispatcherRelatorios();
            // The arguments keep the signature's order, with product type placed before the client
            // acronym.
            return oDispatcher.ObterRelatorioDeProducao(pLoginUsuario, pTipoOrigem, pCodigoOrigem, pStatusOrigem, pDataIni, pDataFim,
                                                        pTpData, pTipoProduto, pSiglaCliente);
        }

        public DataSet ObterRelatorioDeProducaoAnalitico(string pLoginUsuario, TiposAcesso.TipoOrigem pTipoOrigem, int pCodigoOrigem, int pStatusOrigem, DateTime pDataIni,
                                                DateTime pDataFim, int pTpData, Clientes pSiglaCliente, string pSituacaoProposta, string pNumeroAtividade)
        {
            DispatcherRelatorios oDispatcher = new DispatcherRelatorios();
            // Unlike the production report, this analytic version sends proposal status and
            // activity number instead of product type, and places the client acronym before them.
            return oDispatcher.ObterRelatorioDeProducaoAnalitico(pLoginUsuario, pTipoOrigem, pCodigoOrigem, pStatusOrigem, pDataIni, pDataFim,
                                                        pTpData, pSiglaCliente, pSituacaoProposta, pNumeroAtividade);
        }

        public DataSet ObterRelatorioDeRetencaoAnalitico(string pLoginUsuario,DateTime pDataIni, DateTime pDataFim, int pCodigoPromotora,  int pCodigoEmpregador, string pSituacaoRetencao)
        {
            DispatcherRelatorios oDispatcher = new DispatcherRelatorios();
            // The promoter and employer codes are passed before the retention status, as in the
            // signature.
            return oDispatcher.ObterRelatorioDeRetencaoAnalitico( pLoginUsuario, pDataIni, pDataFim, pCodigoPromotora, pCodigoEmpregador, pSituacaoRetencao);
        }

        public DataSet ObterRelatorioDeComissoes(string pLoginUsuario, DateTime pDataIni, DateTime pDataFim, int pTpData, int pCodigoMatriz, int pCodigoPromotora, int pCodigoUsuarioDigitador, Clientes pSiglaCliente, string pTipoRelatorio, int pTipoProposta, int pCodigoEmpregador)
        {
            DispatcherRelatorios oDispatcher = new DispatcherRelatorios();
            // Eleven arguments are passed in signature order, so a reordering here would swap
            // values of the same type without any compile error.
            return oDispatcher.ObterRelatorioDeComissoes(pLoginUsuario, pDataIni, pDataFim, pTpData, pCodigoMatriz, pCodigoPromotora, pCodigoUsuarioDigitador, pSiglaCliente, pTipoRelatorio, pTipoProposta, pCodigoEmpregador);
        }

        public DataSet ObterRelatorioDeLiberacoes(string pLoginUsuario, DateTime pDataIni, DateTime pDataFim, int pCodigoEmpregador, int pCodigoEsteira, string pNumeroAtividade, string pSituacaoProposta, Clientes pSiglaCliente)
        {
            DispatcherRelatorios oDispatcher = new DispatcherRelatorios();
            // Esteira code, activity number and proposal status come before the client acronym,
            // which is last here.
            return oDispatcher.ObterRelatorioDeLiberacoes(pLoginUsuario, pDataIni, pDataFim, pCodigoEmpregador, pCodigoEsteira, pNumeroAtividade, pSituacaoProposta ,pSiglaCliente);
        }

        public DataSet ObterRelatorioConsultaFGTS(string pLoginUsuario, DateTime pDataConsultaIni, DateTime pDataConsultaFim)
        {
            DispatcherRelatorios oDispatcher = new DispatcherRelatorios();
            // Takes only the login and a query date range.
            return oDispatcher.ObterRelatorioConsultaFGTS(pLoginUsuario, pDataConsultaIni, pDataConsultaFim);
        }

        public DataSet ObterRelatorioConsultaCLT(string pLoginUsuario, DateTime pDataConsultaIni, DateTime pDataConsultaFim)
        {
            DispatcherRelatorios oDispatcher = new DispatcherRelatorios();
            // Has the same shape as the FGTS query report, but calls a different dispatcher
            // method.
            return oDispatcher.ObterRelatorioConsultaCLT(pLoginUsuario, pDataConsultaIni, pDataConsultaFim);
        }

        public DataSet ObterRelatorioTabelaFinanciamento(DateTime pDataReferencia, int pCodigoPromotora, int pCodigoEmpregador)
        {
            DispatcherRelatorios oDispatcher = new DispatcherRelatorios();
            // This is the only report here without a login argument; it uses a reference date with
            // promoter and employer codes.
            return oDispatcher.ObterRelatorioTabelaFinanciamento(pDataReferencia, pCodigoPromotora, pCodigoEmpregador);
        }
    }
}
