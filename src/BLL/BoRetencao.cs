/*
 * Business rules for retention proposals: each method creates the data-access dispatchers it needs
 * and forwards its arguments, and only a few methods add logic of their own. Inclusion first
 * normalizes the client fields, then writes the proposal, operation and client rows inside one
 * transaction shared by two dispatchers. The proposal number returned by the first insert is
 * copied into the operation and client so the three rows are linked. The proposal queries attach
 * the first client found to each proposal they return. The remaining methods pass straight through
 * to DispatcherRetencao for the workflow queue, situation, observations, documents, store lookup
 * and blocks.
 */
using System;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.DAL;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Util;

namespace IXTEREN.Consig.BLL
{
    public class BoRetencao
    {
        /// <summary>
        /// Returns the proposal number produced by the first insert. On any failure it rolls back
        /// and throws a new Exception carrying only the original message, so the inner exception's
        /// type and stack trace are not kept.
        /// </summary>
        public Int32 IncluirPropostaRetencao(PropostaRetencao pRetencao, Int32 pCodigoUsuario)
        {
            DispatcherRetencao myDispatcher = new DispatcherRetencao();
            DispatcherClienteRetencao myDispatcherClienteRetencao = new DispatcherClienteRetencao();
            DispatcherTransacionalJD myDispatcherTransacional = new DispatcherTransacionalJD();

            // Both dispatchers are registered before BeginTrans, so the later Commit or Rollback
            // covers inserts made through either of them.
            myDispatcherTransacional.AddDispatcher(myDispatcher);
            myDispatcherTransacional.AddDispatcher(myDispatcherClienteRetencao);

            myDispatcherTransacional.BeginTrans();

            // This stays 0 only when something before or during the first insert throws, and in
            // that case the method rethrows instead of returning it.
            Int32 resultado = 0;

            try
            {
                // Faz os ajustes de Formatação para os campos da Proposta
                AjustaFormatacaoCampos(ref pRetencao);

                // Inclui a Proposta
                resultado = myDispatcher.IncluirPropostaRetencao(pRetencao, pCodigoUsuario);

                // The operation and client reference the proposal by the number just returned, so
                // these assignments must come after the proposal insert and before their own
                // inserts.
                pRetencao.DadosOperacao.NumeroPropostaRetencao = resultado;
                // Inclui a Operação
                myDispatcher.IncluirPropostaRetencaoOperacao(pRetencao.DadosOperacao);

                pRetencao.DadosCliente.NumeroPropostaRetencao = resultado;
                // Inclui o Cliente
                myDispatcherClienteRetencao.IncluirClienteRetencao(pRetencao.DadosCliente);

                // Faz o Commit da Transação de Banco de Dados
                myDispatcherTransacional.Commit();
            }
            catch (Exception ex)
            {
                // Because the rollback sits in the catch, a failure in formatting, in any of the
                // three inserts or in the commit itself undoes whatever was already written.
                myDispatcherTransacional.Rollback();

                throw new Exception("Erro na Inclusão de Proposta de Retenção: " + ex.Message);
            }

            return resultado;
        }

        /// <summary>
        /// Edits the client data in place and needs DadosCliente to be non-null. A
        /// NullReferenceException here reaches the caller's catch and is rethrown as the generic
        /// inclusion error.
        /// </summary>
        private void AjustaFormatacaoCampos(ref PropostaRetencao pRetencao)
        {
            // Faz a Formatação do CPF da Tabela Proposta
            pRetencao.DadosCliente.CPF = CpfCNPJ.FormataCpfCNPJ(pRetencao.DadosCliente.CPF, CpfCNPJ.TipoCPFCNPJ.CPF);

            #region Formatação do Telefone do Cliente

            // Trata o DDD incorreto do Celular
            if (String.IsNullOrWhiteSpace(pRetencao.DadosCliente.DDDCEL) || pRetencao.DadosCliente.DDDCEL == "0")
            {
                // A blank phone is left untouched, and the DDD then stays blank or "0".
                if (!String.IsNullOrWhiteSpace(pRetencao.DadosCliente.FoneCEL))
                {
                    // Verifica se ainda vem com formatação de "Caracteres"
                    if (pRetencao.DadosCliente.FoneCEL.IndexOf('(') > -1 && pRetencao.DadosCliente.FoneCEL.IndexOf(')') > -1)
                    {
                        // Only the first '(' and the first ')' are used. For "(11) 98765-4321",
                        // start is 0 and stop is 3, so the DDD becomes "11" and the phone becomes
                        // " 98765-4321" before the digits-only pass below.
                        Int32 posicaoStartDDD = pRetencao.DadosCliente.FoneCEL.IndexOf('(');
                        Int32 posicaoStopDDD = pRetencao.DadosCliente.FoneCEL.IndexOf(')');

                        // At least one character must lie between the parentheses. For "()" or
                        // ")1(", no DDD is extracted and only the digits of the phone are kept.
                        if (posicaoStopDDD - 1 > posicaoStartDDD)
                        {
                            // Armazena o DDD em seu campo específico
                            pRetencao.DadosCliente.DDDCEL = pRetencao.DadosCliente.FoneCEL.Substring((posicaoStartDDD + 1), (posicaoStopDDD - (posicaoStartDDD + 1)));

                            if (pRetencao.DadosCliente.FoneCEL.Length > posicaoStopDDD + 1)
                            {
                                // Ainda há caracteres a serem removidos
                                pRetencao.DadosCliente.FoneCEL = pRetencao.DadosCliente.FoneCEL.Substring(posicaoStopDDD + 1);
                            }
                            else
                            {
                                // Os caracteres de máscara acabaram, limpa o campo de Celular
                                pRetencao.DadosCliente.FoneCEL = String.Empty;
                            }
                        }
                        else
                        {
                            // Remove quaisquer caracteres de máscara do Celular
                            pRetencao.DadosCliente.FoneCEL = Caracter.OnlyNr(pRetencao.DadosCliente.FoneCEL);
                        }
                    }

                    // Remove quaisquer caracteres de máscara do Celular
                    pRetencao.DadosCliente.FoneCEL = Caracter.OnlyNr(pRetencao.DadosCliente.FoneCEL);
                }
            }
            #endregion

            // This check runs whether or not the phone was handled. A blank birth date is replaced
            // by Constantes.DataIndeterminada written as yyyy-MM-dd, so the stored field is not
            // left blank.
            if (String.IsNullOrWhiteSpace(pRetencao.DadosCliente.DataDeNascimento))
            {
                pRetencao.DadosCliente.DataDeNascimento = Constantes.DataIndeterminada.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Loads the proposal and operation, then adds the first client found (sequential 0 = every
        /// client of the proposal).
        /// </summary>
        public PropostaRetencao ConsultarPropostaRetencao(Int32 pNumeroProposta)
        {
            DispatcherRetencao myDispatcherRetencao = new DispatcherRetencao();
            DispatcherClienteRetencao myDispatcherClienteRetencao = new DispatcherClienteRetencao();

            // Consulta os dados de Proposta e Operação
            PropostaRetencao retorno = myDispatcherRetencao.ConsultarPropostaRetencao(pNumeroProposta);

            // Consulta os dados do Cliente
            ClientesRetencao lstClientes = myDispatcherClienteRetencao.ConsultarClienteRetencao(pNumeroProposta, 0);

            // When no client comes back, retorno keeps whatever DadosCliente the proposal query
            // gave it. Any clients after the first are dropped.
            if (lstClientes != null && lstClientes.Count > 0)
            {
                // Aloca os dados de Cliente na mesma classe de Proposta de retorno
                retorno.DadosCliente = lstClientes[0];
            }

            return retorno;
        }

        /// <summary>
        /// Gives the same client enrichment as ConsultarPropostaRetencao, but for every proposal
        /// matching the CPF and registration. This costs one client query per proposal, so three
        /// proposals mean three extra queries.
        /// </summary>
        public PropostasRetencao ConsultarPropostaRetencaoCliente(string pCPF, string pMatricula)
        {
            DispatcherRetencao myDispatcherRetencao = new DispatcherRetencao();
            DispatcherClienteRetencao myDispatcherClienteRetencao = new DispatcherClienteRetencao();

            // Consulta os dados de Proposta e Operação
            PropostasRetencao retorno = myDispatcherRetencao.ConsultarPropostaRetencaoCliente(pCPF, pMatricula);

            // Relies on the dispatcher returning a non-null collection, because Count is read
            // without a check.
            for (int i = 0; i < retorno.Count; i++)
            {
                // Consulta os dados do Cliente
                ClientesRetencao lstClientes = myDispatcherClienteRetencao.ConsultarClienteRetencao(retorno[i].NumeroPropostaRetencao, 0);

                if (lstClientes != null && lstClientes.Count > 0)
                {
                    // Aloca os dados de Cliente na mesma classe de Proposta de retorno
                    retorno[i].DadosCliente = lstClientes[0];
                }
            }

            return retorno;
        }

        /// <summary>
        /// Passes the filters and the paging window (pStartRow, pMaxRows) through unchanged. How
        /// zero or empty filter values are treated is decided by the dispatcher.
        /// </summary>
        public PropostasRetencaoEsteira ConsultarEsteiraRetencaoProposta(string pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, Int32 pNumeroProposta, string pCPF, string pNomeCliente, Int32 pCodigoPromotora, Int32 pCodigoLoja, Int32 pCodigoEmpregador, string pSituacaoProposta, Int32 pNumeroPropostaOriginal, int pStartRow, int pMaxRows)
        {
            //Carrega o Dispatcher
            DispatcherRetencao myDispatcher = new DispatcherRetencao();

            return myDispatcher.ConsultarEsteiraRetencaoProposta(pLoginUsuario, pDataInicio, pDataFim, pNumeroProposta, pCPF, pNomeCliente, pCodigoPromotora, pCodigoLoja, pCodigoEmpregador, pSituacaoProposta, pNumeroPropostaOriginal, pStartRow, pMaxRows);
        }

        /// <summary>
        /// Takes the same filters as ConsultarEsteiraRetencaoProposta but without the paging pair,
        /// so it returns a count for the whole filtered set rather than for one page.
        /// </summary>
        public Int32 ConsultarEsteiraRetencaoQtdProposta(string pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, Int32 pNumeroProposta, string pCPF, string pNomeCliente, Int32 pCodigoPromotora, Int32 pCodigoLoja, Int32 pCodigoEmpregador, string pSituacaoProposta, Int32 pNumeroPropostaOriginal)
        {
            //Carrega o Dispatcher
            DispatcherRetencao myDispatcher = new DispatcherRetencao();

            return myDispatcher.ConsultarEsteiraRetencaoQtdProposta(pLoginUsuario, pDataInicio, pDataFim, pNumeroProposta, pCPF, pNomeCliente, pCodigoPromotora, pCodigoLoja, pCodigoEmpregador, pSituacaoProposta, pNumeroPropostaOriginal);
        }

        /// <summary>
        /// The argument order changes on the way down: the dispatcher receives
        /// pNumeroPropostaOriginal second, ahead of the situation. Both dates default to null when
        /// omitted.
        /// </summary>
        public void IncluirEsteiraPropostaRetencao(Int32 pNumeroProposta, DML.TiposConsig.TipoSituacaoPropostaRetencao pTipoSituacaoProposta, Int32 pCodigoMotivo, Int32 pCodigoUsuario, Int32 pNumeroAtividade, Int32 pNumeroPropostaOriginal, DateTime? pDataSolicitacao = null, DateTime? pDataLimite = null)
        {
            //Carrega o Dispatcher
            DispatcherRetencao myDispatcher = new DispatcherRetencao();

            // CancelarPropostaRetencao in the workflow class calls this with activity and original
            // number both set to 0.
            myDispatcher.IncluirEsteiraPropostaRetencao(pNumeroProposta, pNumeroPropostaOriginal, pTipoSituacaoProposta, pCodigoMotivo, pCodigoUsuario, pNumeroAtividade, pDataSolicitacao, pDataLimite);
        }

        public PropostaRetencaoEsteira ConsultarSituacaoProposta(Int32 pNumeroProposta)
        {
            //Carrega o Dispatcher
            DispatcherRetencao myDispatcher = new DispatcherRetencao();

            return myDispatcher.ConsultarSituacaoProposta(pNumeroProposta);
        }

        public PropostaRetencaoEsteira ConsultarSituacaoPropostaNumeroPropostaOriginal(Int32 pNumeroPropostaOriginal, DateTime pDataLimite)
        {
            //Carrega o Dispatcher
            DispatcherRetencao myDispatcher = new DispatcherRetencao();

            return myDispatcher.ConsultarSituacaoPropostaNumeroPropostaOriginal(pNumeroPropostaOriginal, pDataLimite);
        }

        public void IncluirObservacaoProposta(Int32 pNumeroProposta, String pObservacao, Int32 pCodigoUsuario, bool pObservacaoInterna)
        {
            //Carrega o Dispatcher
            DispatcherRetencao myDispatcher = new DispatcherRetencao();

            myDispatcher.IncluirObservacaoProposta(pNumeroProposta, pObservacao, pCodigoUsuario, pObservacaoInterna);
        }

        public PropostasObservacao ConsultarObservacaoProposta(Int32 pNumeroProposta, Int32 pCodigoUsuario)
        {
            //Carrega o Dispatcher
            DispatcherRetencao myDispatcher = new DispatcherRetencao();

            return myDispatcher.ConsultarObservacaoProposta(pNumeroProposta, pCodigoUsuario);
        }

        public void IncluirDocumento(Int32 pNumeroProposta, String pNomeArquivo, TipoDocumento pTipoDocumento, String pExtensao, Int32 pTamanho, Int32 pCodigoUsuario)
        {
            //Carrega o Dispatcher
            DispatcherRetencao myDispatcher = new DispatcherRetencao();

            myDispatcher.IncluirDocumento(pNumeroProposta, pNomeArquivo, pTipoDocumento, pExtensao, pTamanho, pCodigoUsuario);
        }

        public void ExcluirDocumento(int pIDArquivo, Int32 pCodigoUsuario)
        {
            //Carrega o Dispatcher
            DispatcherRetencao myDispatcher = new DispatcherRetencao();

            myDispatcher.ExcluirDocumento(pIDArquivo, pCodigoUsuario);
        }

        /// <summary>
        /// ValidarPropostaRetencao uses this to find the store that a retention's original contract
        /// belongs to, keyed by the resolved correspondent code and the contract number.
        /// </summary>
        public int ConsultarLojaRetencaoOperacao(int pCodigoPromotora, string pNumeroContrato)
        {
            //Carrega o Dispatcher
            DispatcherRetencao myDispatcher = new DispatcherRetencao();

            return myDispatcher.ConsultarLojaRetencaoOperacao(pCodigoPromotora, pNumeroContrato);
        }

        public PropostaDocumentos ConsultarDocumentosProposta(Int32 pNumeroProposta)
        {
            //Carrega o Dispatcher
            DispatcherRetencao myDispatcher = new DispatcherRetencao();

            return myDispatcher.ConsultarDocumentosProposta(pNumeroProposta);
        }

        public PropostaBloqueios ConsultarBloqueioPropostaCPF(string pCPF)
        {
            //Carrega o Dispatcher
            DispatcherRetencao myDispatcher = new DispatcherRetencao();

            return myDispatcher.ConsultarBloqueioPropostaCPF(pCPF);
        }
    }
}
