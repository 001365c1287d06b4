/*
 * Business layer for cession distributions that hands every call to a new
 * DispatcherDistribuicaoCessao. Queries and the status update go straight through.
 * AtualizarDistribuicaoCessao saves a distribution header and its detail list inside one
 * transaction: it either renames an existing header and replaces its details, or inserts a new
 * header and attaches the details to the ID that comes back.
 * RetornarRebateECessaoPorDiasRecorrencia gives its results only through its ref arguments.
 */
using System;
using System.Collections.Generic;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.BLL
{
    /// <summary>BO de Distribuição de Cessão.</summary>
    public class BoDistribuicaoCessao
    {
        /// <summary>Consulta distribuição de cessão por ID.</summary>
        public DML.DistribuicaoCessao ConsultarDistribuicaoCessao(int pIDDistribuicaoCessao)
        {
            DispatcherDistribuicaoCessao DistribuicaoCessao = new DispatcherDistribuicaoCessao();
            return DistribuicaoCessao.ConsultarDistribuicaoCessao(pIDDistribuicaoCessao);
        }

        /// <summary>Consulta lista de distribuições de cessão.</summary>
        public DML.DistribuicaoCessaoLista ConsultarDistribuicaoCessao_Lista(int pIDDistribuicaoCessao, string pNomeDistribuicaoCessao, DML.TiposConsig.DistribuicaoCessaoStatus pStatus)
        {
            DispatcherDistribuicaoCessao DistribuicaoCessao = new DispatcherDistribuicaoCessao();
            return DistribuicaoCessao.ConsultarDistribuicaoCessao_Lista(pIDDistribuicaoCessao, pNomeDistribuicaoCessao, pStatus);
        }

        /// <summary>Atualiza distribuição de cessão (inclusão ou alteração) com detalhes.</summary>
        public int AtualizarDistribuicaoCessao(int pIDDistribuicaoCessao, string pNomeDistribuicaoCessao, string pUsuario, List<DistribuicaoCessaoDetalhes> pDistrCessDetalhes)
        {
            DispatcherDistribuicaoCessao distribuicaoCessao = new DispatcherDistribuicaoCessao();
            DispatcherTransacionalJD dispatcher = new DispatcherTransacionalJD();

            // The dispatcher is registered before BeginTrans, and every write below goes through
            // it, so Commit or Rollback settles all of them together.
            dispatcher.AddDispatcher(distribuicaoCessao);
            dispatcher.BeginTrans();

            try
            {
                // On the update path this keeps the caller's ID. Only the insert branch replaces
                // it with the ID the new header returns.
                int idRetorno = pIDDistribuicaoCessao;

                if (pIDDistribuicaoCessao > 0)
                {
                    distribuicaoCessao.AtualizarNomeDistribuicaoCessao(pIDDistribuicaoCessao, pNomeDistribuicaoCessao);
                    // Existing details are deleted before the loop re-adds them, so the passed
                    // list becomes the whole detail set. An empty list leaves the distribution
                    // with no details.
                    distribuicaoCessao.ExcluirDistribuicaoCessaoDetalhes(pIDDistribuicaoCessao, pUsuario);
                }
                else
                    idRetorno = distribuicaoCessao.IncluirDistribuicaoCessao(pNomeDistribuicaoCessao);

                // Each detail is written against idRetorno. For example, an input ID of 0 that the
                // insert turns into 57 makes every item go under 57.
                foreach (DistribuicaoCessaoDetalhes item in pDistrCessDetalhes)
                    distribuicaoCessao.AtualizarDistribuicaoCessao(idRetorno, item);

                dispatcher.Commit();

                return idRetorno;
            }
            catch (Exception exc)
            {
                dispatcher.Rollback();
                // Any failure, including one from Commit, rolls everything back. The new exception
                // carries only the inner message, not the inner exception.
                throw new Exception("Erro na atualização da Distribuição de Cessão: " + exc.Message);
            }
        }

        /// <summary>Atualiza status de distribuição de cessão.</summary>
        public void AtualizarStatusDistribuicaoCessao(int pIDDistribuicaoCessao, DML.TiposConsig.DistribuicaoCessaoStatus pStatus)
        {
            DispatcherDistribuicaoCessao distribuicaoCessao = new DispatcherDistribuicaoCessao();
            distribuicaoCessao.AtualizarStatusDistribuicaoCessao(pIDDistribuicaoCessao, pStatus);
        }

        /// <summary>Retorna rebate e cessão por dias de recorrência conforme distribuição de cessão.</summary>
        public void RetornarRebateECessaoPorDiasRecorrencia(string pCPF, int pCodEmpr, int pIDDistribCess, ref string pNrCessao, ref int pIDRebate)
        {
            DispatcherDistribuicaoCessao distribuicaoCessao = new DispatcherDistribuicaoCessao();
            // pNrCessao and pIDRebate are filled in by the dispatcher.
            distribuicaoCessao.RetornarRebateECessaoPorDiasRecorrencia(pCPF, pCodEmpr, pIDDistribCess, ref pNrCessao, ref pIDRebate);
        }
    }
}
