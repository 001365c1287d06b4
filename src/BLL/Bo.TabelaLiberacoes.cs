/*
 * Business layer for release histories keyed by proposal type, promoter and employer; each call
 * goes to a new DispatcherTabelaLiberacoes. Reads pass straight through.
 * IncluirHistoricosLiberacao replaces the whole set for a key inside one DispatcherTransacionalJD
 * transaction, deleting the existing rows and inserting each given entry.
 */
using System;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Consig.BLL
{
    public class BoTabelaLiberacoes
    {
        /// <summary>
        /// Looks up a single history by its code string.
        /// </summary>
        public TabelaLiberacoes ConsultarHistoricoLiberacao(TiposConsig.TipoProposta pTipoProposta, int pCodigoPromotora, int pCodigoEmpregador, string pCodigoHistorico)
        {
            DispatcherTabelaLiberacoes lDispatcherTabelaLiberacoes = new DispatcherTabelaLiberacoes();
            return lDispatcherTabelaLiberacoes.ConsultarHistoricoLiberacao(pTipoProposta, pCodigoPromotora, pCodigoEmpregador, pCodigoHistorico);
        }

        /// <summary>
        /// Variant that looks up by a TiposBack.TipoHistoricoLiberacao value instead of a code
        /// string.
        /// </summary>
        public TabelaLiberacoes ConsultarHistoricoLiberacaoPorTipoHistFin(TiposConsig.TipoProposta pTipoProposta, int pCodigoPromotora, int pCodigoEmpregador, TiposBack.TipoHistoricoLiberacao pTipoHistorico)
        {
            DispatcherTabelaLiberacoes lDispatcherTabelaLiberacoes = new DispatcherTabelaLiberacoes();
            return lDispatcherTabelaLiberacoes.ConsultarHistoricoLiberacaoPorTipoHistFin(pTipoProposta, pCodigoPromotora, pCodigoEmpregador, pTipoHistorico);
        }

        public TabelasLiberacoes ConsultarTabelasLiberacoes(TiposConsig.TipoProposta pTipoProposta, int pCodigoPromotora, int pCodigoEmpregador)
        {
            DispatcherTabelaLiberacoes lDispatcherTabelaLiberacoes = new DispatcherTabelaLiberacoes();
            return lDispatcherTabelaLiberacoes.ConsultarTabelasLiberacoes(pTipoProposta, pCodigoPromotora, pCodigoEmpregador);
        }

        public TabelasLiberacoes ConsultarTabelasLiberacoesEsteira(TiposConsig.TipoProposta pTipoProposta, int pCodigoPromotora, int pCodigoEmpregador)
        {
            DispatcherTabelaLiberacoes lDispatcherTabelaLiberacoes = new DispatcherTabelaLiberacoes();
            return lDispatcherTabelaLiberacoes.ConsultarTabelasLiberacoesEsteira(pTipoProposta, pCodigoPromotora, pCodigoEmpregador);
        }

        /// <summary>
        /// Replaces all release histories for the key in one transaction. Each entry contributes
        /// its CodigoHistorico, TipoHistorico and DescricaoHistorico; an empty list leaves only the
        /// delete.
        /// </summary>
        public void IncluirHistoricosLiberacao(TiposConsig.TipoProposta pTipoProposta, int pCodigoPromotora, int pCodigoEmpregador, TabelasLiberacoes pHistoricosLiberacao)
        {
            DispatcherTabelaLiberacoes lDispatcherTabelaLiberacoes = new DispatcherTabelaLiberacoes();

            DispatcherTransacionalJD lDispatcherTransacional = new DispatcherTransacionalJD();
            lDispatcherTransacional.AddDispatcher(lDispatcherTabelaLiberacoes);
            lDispatcherTransacional.BeginTrans();
            try
            {
                // The delete comes first and uses the same three key values as the inserts, so
                // saving replaces rather than appends.
                lDispatcherTabelaLiberacoes.ExcluirTabelaLiberacoes(pTipoProposta, pCodigoPromotora, pCodigoEmpregador);
                foreach (TabelaLiberacoes lTabelaLiberacao in pHistoricosLiberacao)
                {
                    lDispatcherTabelaLiberacoes.IncluirTabelaLiberacoes(pTipoProposta, pCodigoPromotora, pCodigoEmpregador, lTabelaLiberacao.CodigoHistorico, lTabelaLiberacao.TipoHistorico, lTabelaLiberacao.DescricaoHistorico);
                }
                lDispatcherTransacional.Commit();
            }
            catch (Exception ex)
            {
                // Any failure, including during Commit, rolls back the delete and the inserts. The
                // caller receives a plain Exception carrying the original message text.
                lDispatcherTransacional.Rollback();
                throw new Exception("Erro na inclusão dos históricos de liberação: " + ex.Message);
            }
        }
    }
}
