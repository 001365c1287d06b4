/*
 * Business layer for financing tables (TabFin). Every call creates a new DispatcherTabFin, so no
 * state is shared between calls except the static logger. Saves that touch several child sets run
 * inside a DispatcherTransacionalJD: the dispatcher is enlisted, BeginTrans is called, the writes
 * run, and then Commit; any exception causes Rollback and a rethrow. Replace-style saves delete
 * the table's existing child rows before inserting the items passed in, so the stored set matches
 * the given list. Single reads and writes go straight to the dispatcher without a transaction of
 * their own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Exceptions;
using NLog;

namespace IXTEREN.Consig.BLL
{
    public class BoTabFin : IExtrairDadosCSV
    {
        /// <summary>
        /// Used only by SincronizarTabelaFinanciamento, to log debug entries before and after the
        /// dispatcher call.
        /// </summary>
        private static readonly Logger _Logger = LogManager.GetCurrentClassLogger();

        public TabFin ConsultarTabelaFinanciamento_ID(int pIDTabela)
        {
            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();
            return lDispatcherTabFin.ConsultarTabelaFinanciamento_ID(pIDTabela);
        }

        public TabFin ConsultarTabelaFinanciamento_Codigo(string pCodigoTabela)
        {
            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();
            return lDispatcherTabFin.ConsultarTabelaFinanciamento_Codigo(pCodigoTabela);
        }

        /// <summary>
        /// Saves a financing table and its rate bands, products and eligibility rules in one
        /// transaction, then returns the ID that the dispatcher gives back. That returned ID, not
        /// pIDTabOriginal, keys every child write below. A null pTaxas, pProdutos or
        /// pCodRegrasElegibilidade throws inside the foreach, which is inside the try, so the whole
        /// save is rolled back. An empty list leaves that child set empty after its delete.
        /// </summary>
        public int IncluirTabelaFinanciamento(int pIDTabOriginal, string pCodigoTabela, string pNomeTabela, string pObservacao, int pCodigoEmpregador,
             TiposConsig.TipoCalculoOperacao pTipoCalculo, string pNumeroCessao, bool pExibirTelaSimulacao, int pIDRebates, int pIDDistribuicaoCessao, List<TabFinTaxas> pTaxas, List<TabFinProduto> pProdutos, string pLoginUsuario, double pValorTc,
             string pTipoVlrTc, double pValorMinOper, string pNumeroCessao2, List<int> pCodRegrasElegibilidade)
        {
            DispatcherTransacionalJD lDispatcherTransacional = new DispatcherTransacionalJD();
            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();
            // The dispatcher is added before BeginTrans, so it is enlisted when the transaction
            // starts; every transactional method in these classes uses this same order.
            lDispatcherTransacional.AddDispatcher(lDispatcherTabFin);
            lDispatcherTransacional.BeginTrans();
            try
            {
                int lIDTab = lDispatcherTabFin.IncluirTabelaFinanciamento(pIDTabOriginal, pCodigoTabela, pNomeTabela, pObservacao, pCodigoEmpregador, pTipoCalculo, pNumeroCessao, pExibirTelaSimulacao, pIDRebates, pIDDistribuicaoCessao, pLoginUsuario, pValorTc, pTipoVlrTc, pValorMinOper, pNumeroCessao2);

                // The rate bands stored under the returned ID are cleared before pTaxas is
                // re-inserted, so saving replaces the bands instead of adding to them. Products
                // and eligibility rules follow the same delete-then-insert pattern.
                lDispatcherTabFin.ExcluirTabelaFinanciamentoTaxas(lIDTab);
                foreach (TabFinTaxas lTaxa in pTaxas)
                {
                    // Band values pass through unchanged; this layer does not compare PrazoINI
                    // with PrazoFIM or check bands against each other.
                    lDispatcherTabFin.IncluirTabelaFinanciamentoTaxas(lIDTab, lTaxa.PrazoINI, lTaxa.PrazoFIM, lTaxa.Taxa,
                        lTaxa.TaxaCusto, lTaxa.PorcentagemComissao, lTaxa.PorcentagemCessao, lTaxa.PercentualAgioMinimo );
                }

                lDispatcherTabFin.ExcluirTabelaFinanciamentoProduto(lIDTab);
                foreach (TabFinProduto lProd in pProdutos)
                {
                    lDispatcherTabFin.IncluirTabelaFinanciamentoProduto(lIDTab, lProd.TipoProposta, lProd.CodigoProduto, lProd.TipoFormalizacao);
                }

                lDispatcherTabFin.ExcluirTabFinRegrasElegibilidade(lIDTab);
                foreach (int codRegra in pCodRegrasElegibilidade)
                {
                    lDispatcherTabFin.IncluirTabFinRegraElegibilidade(lIDTab, codRegra);
                }

                // Commit runs only after all three child sets are written, and the ID is returned
                // after the commit.
                lDispatcherTransacional.Commit();

                return lIDTab;
            }
            catch (Exception ex)
            {
                // A failure at any step, including Commit itself, rolls back the whole save. The
                // caller receives a plain Exception whose message is the context text followed by
                // the original message; the original exception object is not attached.
                lDispatcherTransacional.Rollback();
                throw new Exception("Erro na inclusão da Tabela de Financiamento: " + ex.Message);
            }
        }

        public void AlterarStatusTabelaFinanciamento(int pIDTabela, TiposConsig.TipoSituacao pStatus, string pLoginUsuario, string pObservacao)
        {
            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();
            lDispatcherTabFin.AlterarStatusTabelaFinanciamento(pIDTabela, pStatus, pLoginUsuario, pObservacao);
        }

        /// <summary>
        /// pStartRow and pMaxRows pass through unchanged. Call ConsultarTabFin_QtdListaPaginada
        /// with the same four filters to get the total row count for paging.
        /// </summary>
        public TabsFin ConsultarTabFin_ListaPaginada(string pCodigoTabela, string pNomeTabela, int pCodigoEmpregador, TiposConsig.TipoSituacao pStatus
            , int pStartRow, int pMaxRows)
        {
            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();
            return lDispatcherTabFin.ConsultarTabFin_ListaPaginada(pCodigoTabela, pNomeTabela, pCodigoEmpregador, pStatus, pStartRow, pMaxRows);
        }

        /// <summary>
        /// Returns the row count for the same filters as ConsultarTabFin_QtdListaPaginada's list
        /// partner; the page count only matches if both calls receive identical filter values.
        /// </summary>
        public int ConsultarTabFin_QtdListaPaginada(string pCodigoTabela, string pNomeTabela, int pCodigoEmpregador, TiposConsig.TipoSituacao pStatus)
        {
            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();
            return lDispatcherTabFin.ConsultarTabFin_QtdListaPaginada(pCodigoTabela, pNomeTabela, pCodigoEmpregador, pStatus);
        }

        public List<TabFinPromotoras> ConsultarTabelaFinanciamentoPromotoras(string pTipoConsulta, int pCodigo)
        {
            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();
            return lDispatcherTabFin.ConsultarTabelaFinanciamentoPromotoras(pTipoConsulta, pCodigo);
        }

        /// <summary>
        /// Replaces the promoter list of a table in one transaction. It first deletes with promoter
        /// code 0 and then inserts each item; only CodigoPromotora is read from each
        /// TabFinPromotoras.
        /// </summary>
        public void AtualizarListaPromotoras(int pIDTabela, List<TabFinPromotoras> pPromotoras)
        {
            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();

            DispatcherTransacionalJD lDispatcherTransacional = new DispatcherTransacionalJD();
            lDispatcherTransacional.AddDispatcher(lDispatcherTabFin);
            lDispatcherTransacional.BeginTrans();
            try
            {
                // This is the same delete that ExcluirTabelaFinanciamentoPromotoras exposes,
                // called here with promoter code 0.
                lDispatcherTabFin.ExcluirTabelaFinanciamentoPromotoras(pIDTabela, 0);
                foreach (TabFinPromotoras lItem in pPromotoras)
                {
                    lDispatcherTabFin.IncluirTabelaFinanciamentoPromotora(pIDTabela, lItem.CodigoPromotora);
                }
                lDispatcherTransacional.Commit();
            }
            catch (Exception ex)
            {
                lDispatcherTransacional.Rollback();
                // The caller receives a plain Exception carrying only the original message text.
                throw new Exception("Erro na atualização das Promotoras: " + ex.Message);
            }
        }

        /// <summary>
        /// Single insert on its own dispatcher, outside any transaction; AtualizarListaPromotoras
        /// is the transactional bulk path.
        /// </summary>
        public void IncluirTabelaFinanciamentoPromotora(int pIDTabela, int pCodigoPromotora)
        {
            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();
            lDispatcherTabFin.IncluirTabelaFinanciamentoPromotora(pIDTabela, pCodigoPromotora);
        }

        public void ExcluirTabelaFinanciamentoPromotoras(int pIDTabela, int pCodigoPromotora)
        {
            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();
            lDispatcherTabFin.ExcluirTabelaFinanciamentoPromotoras(pIDTabela, pCodigoPromotora);
        }

        /// <summary>
        /// Logs a start entry and an end entry at debug level. If the dispatcher throws, the end
        /// entry is not written, because there is no try/finally.
        /// </summary>
        public void SincronizarTabelaFinanciamento(int pIDTabela, string pLoginUsuario)
        {
            _Logger.Debug(@"[BoTabFin.SincronizarTabelaFinanciamento] - Início | TFIDTAB={0} | Usuario={1}", 
                          pIDTabela,
                          pLoginUsuario ?? String.Empty);

            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();
            lDispatcherTabFin.SincronizarTabelaFinanciamento(pIDTabela, pLoginUsuario);

            _Logger.Debug(@"[BoTabFin.SincronizarTabelaFinanciamento] - Fim | TFIDTAB={0}", pIDTabela);

        }

        public TabsFin ConsultarListaTabsFin()
        {
            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();
            return lDispatcherTabFin.ConsultarListaTabsFin();
        }

        #region Implementation of IExtrairDadosCSV
        /// <summary>
        /// Implements IExtrairDadosCSV by returning the dispatcher's DataSet as it is.
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            return new DispatcherTabFin().GetDataSetToCSV(pLoginUsuario);
        }
        #endregion

        /// <summary>
        /// Replaces the benefit-club codes of a table in one transaction: it deletes them all, then
        /// inserts each int from the list, including any duplicates.
        /// </summary>
        public void AtualizarListaClubeBeneficios(int pIdTabela, List<int> pClubesBeneficios)
        {
            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();

            DispatcherTransacionalJD lDispatcherTransacional = new DispatcherTransacionalJD();
            lDispatcherTransacional.AddDispatcher(lDispatcherTabFin);
            lDispatcherTransacional.BeginTrans();
            try
            {
                lDispatcherTabFin.ExcluirTabelaFinanciamentoClubeBeneficios(pIdTabela);
                foreach (int lItem in pClubesBeneficios)
                {
                    lDispatcherTabFin.IncluirTabelaFinanciamentoClubeBeneficios(pIdTabela, lItem);
                }
                lDispatcherTransacional.Commit();
            }
            catch (Exception ex)
            {
                lDispatcherTransacional.Rollback();
                throw new Exception("Erro na atualização dos Clubes de Benefícios: " + ex.Message);
            }
        }

        /// <summary>
        /// Inserts each special link inside one transaction. Unlike the other Atualizar methods,
        /// nothing is deleted first. Each item's IdTabela is set to pIdTabela before the insert, so
        /// the caller's objects are changed.
        /// </summary>
        public void AtualizarListaVinculosEspeciais(int pIdOrigem, int pIdTabela, List<TabFinVinculosEspeciais> pVinculosEspeciais)
        {
            DispatcherTabFin lDispatcherTabFin = new DispatcherTabFin();

            DispatcherTransacionalJD lDispatcherTransacional = new DispatcherTransacionalJD();
            lDispatcherTransacional.AddDispatcher(lDispatcherTabFin);
            lDispatcherTransacional.BeginTrans();
            try
            {
                foreach (TabFinVinculosEspeciais lItem in pVinculosEspeciais)
                {
                    lItem.IdTabela = pIdTabela;
                    lDispatcherTabFin.IncluirTabelaFinanciamentoVinculosEspeciais(lItem);
                }
                lDispatcherTransacional.Commit();
            }
            catch (Exception ex)
            {
                lDispatcherTransacional.Rollback();
                // Errors are rethrown as MsgErroException rather than a plain Exception.
                throw new MsgErroException("Erro na atualização dos Vínculos Especiais: " + ex.Message);
            }
        }

        #region Regras de Elegibilidade
        /// <summary>
        /// Each eligibility-rule method runs on its own dispatcher with no transaction. A separate
        /// Excluir call followed by Incluir calls is therefore not atomic, unlike the rule handling
        /// inside IncluirTabelaFinanciamento.
        /// </summary>
        public void AtualizarRegraElegibilidade(int pIdTabela, int pCodRegra)
        {
            new DispatcherTabFin().AtualizarRegraElegibilidade(pIdTabela, pCodRegra);
        }

        public List<TabFinRegraElegibilidade> ConsultarRegrasElegibilidade(int pIDTabela)
        {
            return new DispatcherTabFin().ConsultarRegrasElegibilidade(pIDTabela);
        }

        public void ExcluirTabFinRegrasElegibilidade(int pIDTabela)
        {
            new DispatcherTabFin().ExcluirTabFinRegrasElegibilidade(pIDTabela);
        }

        public void IncluirTabFinRegraElegibilidade(int pIDTabela, int pCodRegra)
        {
            new DispatcherTabFin().IncluirTabFinRegraElegibilidade(pIDTabela, pCodRegra);
        }
        #endregion
    }
}
