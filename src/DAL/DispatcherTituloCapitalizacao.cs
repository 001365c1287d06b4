/*
 * Reads and inserts capitalization-title rows for a proposal through two stored procedures, using
 * the BaseTabelas cached by the base dispatcher. The read maps each result row into a
 * TituloCapitalizacao by column name. The insert sends the model's fields as a positional array.
 */
using System;
using System.Data;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherTituloCapitalizacao : DispatcherBaseJD
    {
        /// <summary>
        /// Consultar Título Capitalizacao
        /// </summary>
        private const string PROC_TITULO_CAPITALIZACAO_CONSULTAR_LISTA = "IXTEREN_SP_TITULO_CAPITALIZACAO_CONSULTAR_LISTA_V1";
        /// <summary>
        /// Incluir Título Capitalizacao
        /// </summary>
        private const string PROC_TITULO_CAPITALIZACAO_INCLUIR = "IXTEREN_SP_TITULO_CAPITALIZACAO_INCLUIR_V1";

        /// <summary>
        /// ConsultarListaTituloCapitalizacao
        /// Consulta na tabela TituloCapitalizacao de acordo com numero proposta
        /// </summary>
        public TituloCapitalizacaoLista ConsultarListaTituloCapitalizacao(int pNrProp)
        {
            #region [ConsultarListaTituloCapitalizacao]

            object[] paramValues = new object[] { pNrProp };
            DataSet dados = this.AcessoTabelasJD.ObterRegistros(PROC_TITULO_CAPITALIZACAO_CONSULTAR_LISTA, ref paramValues);

            TituloCapitalizacaoLista lstTituloCapitalizacaoLista = null;
            // Assumes the procedure returns at least one table. With no rows the method returns
            // null rather than an empty list, so callers must check for null.
            if (dados.Tables[0].Rows.Count > 0)
            {
                lstTituloCapitalizacaoLista = new TituloCapitalizacaoLista();
                foreach (DataRow row in dados.Tables[0].Rows)
                {
                    // Convert.ToString turns a NULL text column into an empty string. A NULL in
                    // TCID, TCNRPROP or TCDATAEMISSAO makes Convert throw instead.
                    lstTituloCapitalizacaoLista.Add(new TituloCapitalizacao(){ID = Convert.ToInt32(row["TCID"]),
                                                                              NumeroProposta = Convert.ToInt32(row["TCNRPROP"]),
                                                                              DataEmissao = Convert.ToDateTime(row["TCDATAEMISSAO"]),
                                                                              NumeroTitulo = Convert.ToString(row["TCNUMEROTITULO"]),
                                                                              NumeroSerie = Convert.ToString(row["TCNUMEROSERIE"]),
                                                                              ChaveUnica = Convert.ToString(row["TCCHAVEUNICA"]),
                                                                              NumeroSorte = Convert.ToString(row["TCNUMEROSORTE"]),
                                                                              CodTipoNumero = Convert.ToString(row["TCCODTIPONUMERO"]),
                                                                              CodExterno = Convert.ToString(row["TCCODEXTERNO"]),});
                }
            }

            return lstTituloCapitalizacaoLista;

            #endregion [ConsultarListaTituloCapitalizacao]
        }

        /// <summary>
        /// IncluirTituloCapitalizacao
        /// Inclui TituloCapitalizacao na Tabela TituloCapitalizacao
        /// </summary>
        public void IncluirTituloCapitalizacao(TituloCapitalizacao pTituloCapitalizacao)
        {
            #region [IncluirTituloCapitalizacao]

            // ID is not among the values. The eight fields go in this order and are not passed
            // through TratarValoresNulos, so a null string property is sent as null.
            object[] paramValues = { pTituloCapitalizacao.NumeroProposta, pTituloCapitalizacao.DataEmissao,
                                     pTituloCapitalizacao.NumeroTitulo, pTituloCapitalizacao.NumeroSerie,
                                     pTituloCapitalizacao.ChaveUnica, pTituloCapitalizacao.NumeroSorte,
                                     pTituloCapitalizacao.CodTipoNumero, pTituloCapitalizacao.CodExterno};
            // The return code of ExecutarRequisicao is discarded, so a nonzero result does not
            // surface to the caller of this method.
            this.AcessoTabelasJD.ExecutarRequisicao(PROC_TITULO_CAPITALIZACAO_INCLUIR, ref paramValues);

            #endregion [IncluirTituloCapitalizacao]
        }
    }
}
