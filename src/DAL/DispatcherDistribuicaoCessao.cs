/*
 * Reads and writes DistribuicaoCessao records, each with a name, a status and a list of details
 * pairing a day count with a cession number and a rebate id. Queries use
 * AcessoTabelasJD.ObterRegistros and map rows by column name. Writes use ExecutarRequisicao, and
 * two methods read output values back from trailing slots of the ref array that were seeded with
 * 0. Status travels as an enum on this side and as its default value toward the procedures,
 * converted by ToDefaultValue and GetEnumValueFromDefaultValue. Details are removed for a whole
 * distribution in one call and added one detail per call.
 */
using System;
using System.Data;
using System.Collections.Generic;
using IXTEREN.Util.DAL;
using IXTEREN.Consig.DML;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherDistribuicaoCessao : DispatcherBaseJD
    {
        #region Procedures

        private const string PROC_DISTRIB_CESSAO_CONSULTAR = "IXTEREN_SP_DISTRIB_CESSAO_CONSULTAR";
        private const string PROC_DISTRIB_CESSAO_EXISTETABFINVINCULADA = "IXTEREN_SP_DISTRIB_CESSAO_EXISTETABFINVINCULADA";
        private const string PROC_DISTRIB_CESSAO_LISTA = "IXTEREN_SP_DISTRIB_CESSAO_LISTA";
        private const string PROC_DISTRIB_CESSAO_ATUALIZAR_NOME = "IXTEREN_SP_DISTRIB_CESSAO_ATUALIZAR_NOME";
        private const string PROC_DISTRIB_CESSAO_ATUALIZAR_STATUS = "IXTEREN_SP_DISTRIB_CESSAO_ATUALIZAR_STATUS";
        private const string PROC_DISTRIB_CESSAO_INCLUIR = "IXTEREN_SP_DISTRIB_CESSAO_INCLUIR";
        private const string PROC_DISTRIB_CESSAO_DETALHES_EXCLUIR = "IXTEREN_SP_DISTRIB_CESSAO_DETALHES_EXCLUIR";
        private const string PROC_DISTRIB_CESSAO_DETALHES_INCLUIR = "IXTEREN_SP_DISTRIB_CESSAO_DETALHES_INCLUIR_V2";
        private const string PROC_DISTRIB_CESSAO_RETORNA_REB_CESS_POR_DIAS_RECORR = "IXTEREN_SP_DISTRIB_CESSAO_RETORNA_REB_CESS_POR_DIAS_RECORR_V2";

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Retorna uma distribuicao cessao pelo id.
        /// </summary>
        /// <param name="pIDDistribuicaoCessao"></param>
        /// <returns>DistribuicaoCessao</returns>
        public DML.DistribuicaoCessao ConsultarDistribuicaoCessao(int pIDDistribuicaoCessao)
        {
            Object[] parametros = new Object[]
            {
                pIDDistribuicaoCessao
            };

            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_DISTRIB_CESSAO_CONSULTAR, ref parametros);

            // Stays null when the procedure returns no rows, so the caller receives null rather
            // than an empty object.
            DML.DistribuicaoCessao distribuicaoCessao = null;

            for (int i = 0; i < dsRetorno.Tables[0].Rows.Count; i++)
            {
                // The first row supplies the header fields, and every row, the first included,
                // adds one detail. For example, three rows give one object with three details,
                // each numbered from its own DDNRSEQ.
                if (i == 0)
                {
                    distribuicaoCessao = new DML.DistribuicaoCessao();

                    distribuicaoCessao.IDDistribuicaoCessao = Convert.ToInt32(dsRetorno.Tables[0].Rows[0]["DCIDDISTCESS"]);
                    distribuicaoCessao.NomeDistribuicaoCessao = Convert.ToString(dsRetorno.Tables[0].Rows[0]["DCNOMEDIST"]);
                    // DCSTATUS is read from row i, which is row 0 here because this block runs
                    // only when i is 0.
                    distribuicaoCessao.Status = Convert.ToString(dsRetorno.Tables[0].Rows[i]["DCSTATUS"]).GetEnumValueFromDefaultValue<DML.TiposConsig.DistribuicaoCessaoStatus>();
                    
                    distribuicaoCessao.DistribCessaoDetalhes = new List<DistribuicaoCessaoDetalhes>();
                }

                // Each detail takes the distribution id from its own row, not from the header.
                distribuicaoCessao.DistribCessaoDetalhes.Add(new DistribuicaoCessaoDetalhes()
                {
                    IDDistribuicaoCessao = Convert.ToInt32(dsRetorno.Tables[0].Rows[i]["DCIDDISTCESS"]),
                    NumeroSequencial = Convert.ToInt32(dsRetorno.Tables[0].Rows[i]["DDNRSEQ"]),
                    DiasRecorrencia = Convert.ToInt32(dsRetorno.Tables[0].Rows[i]["DDQTDEDIAS"]),
                    NumeroCessao = Convert.ToString(dsRetorno.Tables[0].Rows[i]["DDNRCESS"]),
                    IDRebate = Convert.ToInt32(dsRetorno.Tables[0].Rows[i]["DDIDREB"]),
                }); ;
            }

            return distribuicaoCessao;
        }

        /// <summary>
        /// Retorna lista de distribuicao cessao.
        /// </summary>
        /// <param name="pIDDistribuicaoCessao"></param>
        /// <param name="pNomeDistribuicaoCessao"></param>
        /// <param name="pStatus"></param>
        /// <returns>DistribuicaoCessaoLista</returns>
        public DML.DistribuicaoCessaoLista ConsultarDistribuicaoCessao_Lista(int pIDDistribuicaoCessao, string pNomeDistribuicaoCessao, DML.TiposConsig.DistribuicaoCessaoStatus pStatus)
        {
            // An empty DistribuicaoCessaoLista is returned when the table has no rows.
            DML.DistribuicaoCessaoLista distribuicaoCessaoLista = new DistribuicaoCessaoLista();

            // The filters are positional, and the status is sent as its default value, the same
            // form that is later read back from DCSTATUS.
            Object[] parametros = new Object[]
            {
                pIDDistribuicaoCessao,
                pNomeDistribuicaoCessao,
                pStatus.ToDefaultValue()
            };

            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_DISTRIB_CESSAO_LISTA, ref parametros);

            foreach (DataRow linha in dsRetorno.Tables[0].Rows)
            {
                // List entries carry only id, name and status; DistribCessaoDetalhes is left unset
                // here.
                distribuicaoCessaoLista.Add(new DML.DistribuicaoCessao()
                {
                    IDDistribuicaoCessao = Convert.ToInt32(linha["DCIDDISTCESS"]),
                    NomeDistribuicaoCessao = Convert.ToString(linha["DCNOMEDIST"]),
                    Status = Convert.ToString(linha["DCSTATUS"]).GetEnumValueFromDefaultValue<DML.TiposConsig.DistribuicaoCessaoStatus>()
                });
            }

            return distribuicaoCessaoLista;
        }

        /// <summary>
        /// Inclui uma distribuicao cessao e retorna o ID.
        /// </summary>
        /// <param name="pNomeDistribuicaoCessao"></param>
        /// <returns>int (ID)</returns>
        public int IncluirDistribuicaoCessao(string pNomeDistribuicaoCessao)
        {
            // The trailing 0 reserves the slot from which the new ID is read after the call.
            Object[] parametros = new Object[]
            {
                pNomeDistribuicaoCessao,
                0
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_DISTRIB_CESSAO_INCLUIR, ref parametros);

            // Reads the last element of the array as it stands after the ref call; with two
            // entries that is index 1.
            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

        /// <summary>
        /// Atualiza o nome de uma distribuicao cessao.
        /// </summary>
        /// <param name="pIDDistribuicaoCessao"></param>
        /// <param name="pNomeDistribuicaoCessao"></param>
        public void AtualizarNomeDistribuicaoCessao(int pIDDistribuicaoCessao, string pNomeDistribuicaoCessao)
        {
            Object[] parametros = new Object[]
            {
                pIDDistribuicaoCessao,
                pNomeDistribuicaoCessao
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_DISTRIB_CESSAO_ATUALIZAR_NOME, ref parametros);
        }

        /// <summary>
        /// Atualiza o status de uma distribuicao cessao.
        /// </summary>
        /// <param name="pIDDistribuicaoCessao"></param>
        /// <param name="pStatus"></param>
        public void AtualizarStatusDistribuicaoCessao(int pIDDistribuicaoCessao, DML.TiposConsig.DistribuicaoCessaoStatus pStatus)
        {
            // ToDefaultValue gives the form that GetEnumValueFromDefaultValue turns back into the
            // enum when reading.
            Object[] parametros = new Object[]
            {
                pIDDistribuicaoCessao,
                pStatus.ToDefaultValue()
            };


            AcessoTabelasJD.ExecutarRequisicao(PROC_DISTRIB_CESSAO_ATUALIZAR_STATUS, ref parametros);
        }

        /// <summary>
        /// Exclui as cessões de uma distribuicao cessao.
        /// </summary>
        /// <param name="pIDDistribuicaoCessao"></param>
        /// <param name="pUsuario"></param>
        public void ExcluirDistribuicaoCessaoDetalhes(int pIDDistribuicaoCessao, string pUsuario)
        {
            // DateTime.Now is taken here, in the process's local time, and sent with the user, so
            // the caller does not supply a timestamp.
            Object[] parametros = new Object[]
            {
                pIDDistribuicaoCessao,
                pUsuario,
                DateTime.Now
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_DISTRIB_CESSAO_DETALHES_EXCLUIR, ref parametros);
        }

        /// <summary>
        /// Inclui uma nova cessão de uma uma distribuicao cessao.
        /// </summary>
        /// <param name="pIDDistribuicaoCessao"></param>
        /// <param name="pDistribuicaoCessaoDetalhes"></param>
        public void AtualizarDistribuicaoCessao(int pIDDistribuicaoCessao, DML.DistribuicaoCessaoDetalhes pDistribuicaoCessaoDetalhes)
        {
            // Sends one detail to the detail-insert procedure. NumeroSequencial is not sent, and
            // the id comes from the pIDDistribuicaoCessao argument, not from the detail's own
            // IDDistribuicaoCessao.
            Object[] parametros = new Object[]
            {
                pIDDistribuicaoCessao,
                pDistribuicaoCessaoDetalhes.DiasRecorrencia,
                pDistribuicaoCessaoDetalhes.NumeroCessao,
                pDistribuicaoCessaoDetalhes.IDRebate
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_DISTRIB_CESSAO_DETALHES_INCLUIR, ref parametros);
        }

        /// <summary>
        /// Retorna o id rebate e o número da cessão de acordo com os dias de recorrência da distribuição cessão
        /// </summary>
        /// <param name="pCPF"></param>
        /// <param name="pCodEmpr"></param>
        /// <param name="pIDDistribCess"></param>
        /// <param name="pNrCessao"></param>
        /// <param name="pIDRebate"></param>
        public void RetornarRebateECessaoPorDiasRecorrencia(string pCPF, int pCodEmpr, int pIDDistribCess, ref string pNrCessao, ref int pIDRebate)
        {
            // The two trailing zeros reserve output slots: after the call, index 3 holds the
            // cession number and index 4 the rebate id, read below as Length - 2 and Length - 1.
            Object[] parametros = new Object[]
            {
                pCPF,
                pCodEmpr,
                pIDDistribCess,
                0,
                0
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_DISTRIB_CESSAO_RETORNA_REB_CESS_POR_DIAS_RECORR, ref parametros);

            // The cession number is read as text through Convert.ToString and the rebate id
            // through Convert.ToInt32. The caller's ref arguments change only once the call has
            // returned.
            pNrCessao = Convert.ToString(parametros[parametros.Length - 2]);
            pIDRebate = Convert.ToInt32(parametros[parametros.Length - 1]);
        }
        #endregion
    }
}
