/*
 * Reads and writes the seven yes/no answers of a proposal's auxiliary questionnaire through stored
 * procedures. On writes, each boolean answer becomes the string "S" or "N". On reads, an answer is
 * true only when the column holds exactly "S". The insert and update calls send the same ten
 * positional parameters in the same order: proposal number, answers one to seven, user login and
 * the current time. The read returns the first matching row as an object, or null when nothing is
 * found.
 */
using System;
using IXTEREN.Consig.DML;
using IXTEREN.Util.DAL;
using System.Data;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// With no access modifier this top-level class is internal, so only its own assembly can use
    /// it.
    /// </summary>
    class DispatcherQuestionarioAuxBR : DispatcherBaseJD
    {
        #region Procedures próposta questionário auxiliar

            //Próposta questionário auxiliar

            private const string PROC_QUESTIONARIO_INCLUIR = "IXTEREN_SP_PROPOSTA_QUESTIONARIO_INCLUIR";
            private const string PROC_QUESTIONARIO_CONSULTAR = "IXTEREN_SP_PROPOSTA_QUESTIONARIO_CONSULTAR";
            private const string PROC_QUESTIONARIO_ALTERAR = "IXTEREN_SP_PROPOSTA_QUESTIONARIO_ALTERAR";

        #endregion

        #region Métodos próposta questionário auxiliar

        /// <summary>
        /// Adiciona um Questionario para uma proposta
        /// </summary>
        /// <param name="pQuestionario">Questionário da proposta</param>
        /// <param name="pLoginUsuario">Login do usuário</param>
        public void IncluirQuestionario(QuestionarioAuxBR pQuestionario, string pLoginUsuario)
        {
            // The position of each value is its only link to a procedure parameter, so this order
            // must match the procedure exactly. DateTime.Now is the server's local time at the
            // moment of the call, not a time supplied by the caller.
            Object[] objArrayParan = new Object[] { pQuestionario.NumeroProposta,
                                        pQuestionario.Resposta1 ? "S" : "N",
                                        pQuestionario.Resposta2 ? "S" : "N",
                                        pQuestionario.Resposta3 ? "S" : "N",
                                        pQuestionario.Resposta4 ? "S" : "N",
                                        pQuestionario.Resposta5 ? "S" : "N",
                                        pQuestionario.Resposta6 ? "S" : "N",
                                        pQuestionario.Resposta7 ? "S" : "N",
                                        pLoginUsuario,
                                        DateTime.Now
                                          };
            // The array is passed by reference, but nothing is read back from it after the call.
            AcessoTabelasJD.ExecutarRequisicao(PROC_QUESTIONARIO_INCLUIR, ref objArrayParan);
        }

        /// <summary>
        /// Altera o Questionario de uma proposta
        /// </summary>
        /// <param name="pQuestionario">Questionário da proposta</param>
        /// <param name="pLoginUsuario">Login do usuário</param>
        public void AlterarQuestionario(QuestionarioAuxBR pQuestionario, string pLoginUsuario)
        {
            // This has the same layout as the array in IncluirQuestionario, so changing the
            // parameter order in one method means changing it in the other as well.
            Object[] objArrayParan = new Object[] { pQuestionario.NumeroProposta,
                                        pQuestionario.Resposta1 ? "S" : "N",
                                        pQuestionario.Resposta2 ? "S" : "N",
                                        pQuestionario.Resposta3 ? "S" : "N",
                                        pQuestionario.Resposta4 ? "S" : "N",
                                        pQuestionario.Resposta5 ? "S" : "N",
                                        pQuestionario.Resposta6 ? "S" : "N",
                                        pQuestionario.Resposta7 ? "S" : "N",
                                        pLoginUsuario,
                                        DateTime.Now
                                          };
            AcessoTabelasJD.ExecutarRequisicao(PROC_QUESTIONARIO_ALTERAR, ref objArrayParan);
        }

        /// <summary>
        /// Returns null rather than an empty object when the procedure finds no row. If several
        /// rows come back, only the first is used.
        /// </summary>
        public QuestionarioAuxBR ConsultarQuestionario(int pNumeroProposta)
        {
            QuestionarioAuxBR objQuestionario = null;
            Object[] objArrayParan = new Object[] { pNumeroProposta };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_QUESTIONARIO_CONSULTAR, ref objArrayParan);

            // This assumes the result has at least one table; Tables[0] throws if it has none.
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow rowQuestionario = ds.Tables[0].Rows[0];

                objQuestionario = new QuestionarioAuxBR();
                // Convert.ToInt32 throws InvalidCastException when the column is DBNull, so a row
                // without a proposal number fails here.
                objQuestionario.NumeroProposta = Convert.ToInt32(rowQuestionario["PQNRPROP"]);
                // Convert.ToString turns DBNull into an empty string, so a null answer reads as
                // false, and so does a lowercase "s".
                objQuestionario.Resposta1  = Convert.ToString(rowQuestionario["PQRESP1"]) == "S" ? true : false;
                objQuestionario.Resposta2 = Convert.ToString(rowQuestionario["PQRESP2"]) == "S" ? true : false;
                objQuestionario.Resposta3 = Convert.ToString(rowQuestionario["PQRESP3"]) == "S" ? true : false;
                objQuestionario.Resposta4 = Convert.ToString(rowQuestionario["PQRESP4"]) == "S" ? true : false;
                objQuestionario.Resposta5 = Convert.ToString(rowQuestionario["PQRESP5"]) == "S" ? true : false;
                objQuestionario.Resposta6 = Convert.ToString(rowQuestionario["PQRESP6"]) == "S" ? true : false;
                objQuestionario.Resposta7 = Convert.ToString(rowQuestionario["PQRESP7"]) == "S" ? true : false;

            }

            return objQuestionario;
        }

        #endregion
    }
}
