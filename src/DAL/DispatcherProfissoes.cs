/*
 * Reads and inserts professions through stored procedures and exposes them through
 * IDispatcherProfissoes. The explicit interface block at the end only forwards to the class
 * members, widening the concrete Profissao and Profissoes results to the interface types. Every
 * row, whether it comes from the list or from a single lookup, is mapped by Preencher.
 */
using System;
using System.Data;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.Interfaces.Models;
using IXTEREN.Back.DML;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherProfissoes : DispatcherBaseJD,IDispatcherProfissoes
    {
        #region ## NOME DAS PROCEDURES ##
        private const string PROC_PROFISSOES_LISTA = "IXTEREN_SP_PROFISSOES_LISTA_V1";
        private const string PROC_PROFISSAO_INCLUIR = "IXTEREN_SP_PROFISSAO_INCLUIR_V1";
        private const string PROC_PROFISSAO_CONSULTAR = "IXTEREN_SP_PROFISSAO_CONSULTAR_V1";
        #endregion


        /// <summary>
        /// Converts the occupation nature into the procedure's code and maps every row of the first
        /// table. A null DataSet, or one without tables, yields an empty Profissoes rather than
        /// null.
        /// </summary>
        private Profissoes ObterListaDeProfissao(NaturezaOcupacao pNaturezaOcupacao)
        {
            Object[] vParametros = new Object[] { TiposConsig.ConverterNaturezaOcupacao(pNaturezaOcupacao) };
            DataSet vRegistros = AcessoTabelasJD.ObterRegistros(PROC_PROFISSOES_LISTA, ref vParametros);

            Profissoes vProfissoes = new Profissoes();

            if (vRegistros != null && vRegistros.Tables.Count > 0)
            {
                foreach (DataRow vRow in vRegistros.Tables[0].Rows)
                    vProfissoes.Add(Preencher(vRow));
            }
            return vProfissoes;
        }



        /// <summary>
        /// The array places pIdExterno ahead of pCodigo, the reverse of the parameter list, and
        /// this positional order is what reaches the procedure. The trailing 0 reserves the slot
        /// from which the returned int is read. Both optional strings default to empty.
        /// </summary>
        public int IncluirProfissao(int pNaturezaOcupacao, string pDescricao, string pCodigo = "", string pIdExterno = "")
        {
            Object[] vParametros = new Object[] { pNaturezaOcupacao,
                                                  pDescricao,
                                                  pIdExterno,
                                                  pCodigo,
                                                  0
                                                };

           AcessoTabelasJD.ExecutarRequisicao(PROC_PROFISSAO_INCLUIR, ref vParametros);

            return Convert.ToInt32(vParametros[vParametros.Length - 1]);
        }

        /// <summary>
        /// Consultar and ConsultarPorIdExterno share one procedure and differ only in which
        /// argument carries the key. Here the id is sent with DBNull.Value in place of the external
        /// id; below, 0 is sent in place of the id alongside the external id. Each returns null
        /// when the first table has no rows, and otherwise uses only the first row.
        /// </summary>
        private IProfissao Consultar(Int32 pIdProfissao)
        {
            Object[] vParametros = new Object[] { pIdProfissao
                                                  ,DBNull.Value
                                                 };

            DataSet vRegistros = AcessoTabelasJD.ObterRegistros(PROC_PROFISSAO_CONSULTAR, ref vParametros);

            if (vRegistros.Tables[0].Rows.Count == 0)
                return null;
            return Preencher(vRegistros.Tables[0].Rows[0]);
        }

        private IProfissao ConsultarPorIdExterno(String pIdExterno)
        {
            Object[] vParametros = new Object[] { 0
                                                    ,pIdExterno
                                                 };

            DataSet vRegistros = AcessoTabelasJD.ObterRegistros(PROC_PROFISSAO_CONSULTAR, ref vParametros);

            if (vRegistros.Tables[0].Rows.Count == 0)
                return null;
            return Preencher(vRegistros.Tables[0].Rows[0]);
        }


        /// <summary>
        /// Convert.ToString turns a DBNull in the text columns into an empty string. A DBNull in
        /// PFCODPROF or PFCODCLASSE makes Convert.ToInt32 throw InvalidCastException.
        /// </summary>
        private Profissao Preencher(DataRow dr)
        {
            Profissao vProfissao = new Profissao()
            {
                Id = Convert.ToInt32(dr["PFCODPROF"]),
                NaturezaOcupacao = TiposConsig.ConverterNaturezaOcupacao(Convert.ToInt32(dr["PFCODCLASSE"])),
                Codigo = Convert.ToString(dr["PFCODIGO"]),
                Descricao = Convert.ToString(dr["PFDESCRICAO"]),
                IdExterno = Convert.ToString(dr["PFIDEXT"])
            };

            return vProfissao;
        }

        #region [ interface ] 

        /// <summary>
        /// These explicit interface members are reachable only through an IDispatcherProfissoes
        /// reference. Each forwards its arguments unchanged to the class member of the same name.
        /// </summary>
        IProfissoes IDispatcherProfissoes.ObterListaDeProfissao(NaturezaOcupacao pNaturezaOcupacao)
        {
            return ObterListaDeProfissao(pNaturezaOcupacao);
        }

        IProfissao IDispatcherProfissoes.Consultar(int pIdProfissao)
        {
            return Consultar(pIdProfissao);
        }

        IProfissao IDispatcherProfissoes.ConsultarPorIdExterno(string pIdExterno)
        {
            return ConsultarPorIdExterno(pIdExterno);
        }

        int IDispatcherProfissoes.IncluirProfissao(int pNaturezaOcupacao, string pDescricao, string pCodigo, string pIdExterno) 
        {
            return IncluirProfissao(pNaturezaOcupacao, pDescricao, pCodigo,pIdExterno);
        }

        #endregion
    }
}
