/*
 * Reads and writes BPO averbação situation records for a proposal through stored procedures. One
 * method inserts a situation row stamped with the current local time. Three read methods fetch the
 * current situation, the history by proposal number, or the rows for a loan code. All three map
 * rows through the shared private mapper at the end of the class.
 */
using System;
using System.Data;
using IXTEREN.AcessoTabelasBD.PersistManager;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherBPO : DispatcherBaseJD
    {
        #region Constantes

        //PROC BPO
        private const String PROC_BPO_INCLUIR            = "IXTEREN_SP_PROPOSTA_BPO_INCLUIR";
        private const String PROC_BPO_CONSULTAR_SITUACAO = "IXTEREN_SP_PROPOSTA_BPO_CONSULTAR_SITUACAO";
        private const String PROC_BPO_CONSULTAR_HISTORICO = "IXTEREN_SP_PROPOSTA_BPO_CONSULTAR_HISTORICO";
        private const String PROC_BPO_CONSULTAR_CODEMPREST = "IXTEREN_SP_PROPOSTA_BPO_CONSULTAR_CODEMPREST";

        #endregion

        #region Métodos Públicos

        public void IncluirSituacaoPropostaBPO(Int32 pNumeroProposta, String pLogin, BPOSituacaoAverbacao pSituacaoAverbacao, Double pValorAverbado, String pMensagem, String pCodigoEmprestimo, String pADE)
        {
            // Values are positional and must match the procedure's parameter order. The situation
            // enum is converted by TiposConsig before sending. DateTime.Now supplies the server's
            // local time as the registration timestamp, so callers cannot set it.
            Object[] args = { pNumeroProposta, pLogin, TiposConsig.ConverterBPOSituacaoAverbacao(pSituacaoAverbacao), pValorAverbado, pMensagem, pCodigoEmprestimo, pADE, DateTime.Now };
            AcessoTabelasJD.ExecutarRequisicao(PROC_BPO_INCLUIR, ref args);
        }

        public PropostaBPO ConsultarSituacaoPropostaBPO(Int32 pNumeroProposta)
        {
            Object[] args = { pNumeroProposta };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_BPO_CONSULTAR_SITUACAO, ref args);

            // Starts as an empty PropostaBPO, so a null DataSet or zero rows returns a default
            // object rather than null. Callers cannot detect "not found" with a null check.
            PropostaBPO propostaBPO = new PropostaBPO();

            // Preenchendo o DataSet de retorno
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is mapped; any further rows returned are ignored.
                    propostaBPO = PreencherDataSetPropostaBPO(ds.Tables[0].Rows[0]);
                }
            }
            return propostaBPO;
        }

        public PropostasBPO ConsultarHistoricoPropostaBPO(Int32 pNumeroProposta)
        {
            Object[] args = { pNumeroProposta };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_BPO_CONSULTAR_HISTORICO, ref args);

            PropostasBPO propostaBPO = new PropostasBPO();
            // Preenchendo o DataSet de retorno
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Rows are added in the order the procedure returns them; with no rows the result
                // is an empty collection.
                propostaBPO.Add(PreencherDataSetPropostaBPO(ds.Tables[0].Rows[i]));
            }
            return propostaBPO;
        }

        public PropostasBPO ConsultarPropostaBPO(String pCodigoEmprestimo)
        {
            Object[] args = { pCodigoEmprestimo };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_BPO_CONSULTAR_CODEMPREST, ref args);

            PropostasBPO propostaBPO = new PropostasBPO();
            // Preenchendo o DataSet de retorno
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Same mapping as the history query, but selected by loan code, so rows for
                // several proposals can appear together.
                propostaBPO.Add(PreencherDataSetPropostaBPO(ds.Tables[0].Rows[i]));
            }
            return propostaBPO;
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Maps one row by column name, and a missing column throws. A DBNull in an Int32, Double
        /// or DateTime column makes Convert throw, while DBNull in a text column becomes an empty
        /// string. SituacaoAverbacao is rebuilt from its stored integer by TiposConsig.
        /// </summary>
        private PropostaBPO PreencherDataSetPropostaBPO(DataRow dr)
        {
            return new PropostaBPO()
            {
                NumeroProposta = Convert.ToInt32(dr["PBNRPROP"]),
                Sequencial = Convert.ToInt32(dr["PBNRSEQ"]),
                Login = Convert.ToString(dr["PBLOGIN"]),
                SituacaoAverbacao = TiposConsig.ConverterBPOSituacaoAverbacao(Convert.ToInt32(dr["PBSITAVB"])),
                ValorAverbado = Convert.ToDouble(dr["PBVLRAVB"]),
                Mensagem = Convert.ToString(dr["PBMENSAGEM"]),
                ADE = Convert.ToString(dr["PBADE"]),
                CodigoEmprestimo = Convert.ToString(dr["PBCODEMPREST"]),
                DataHoraSolicitacao = Convert.ToDateTime(dr["PBDTCAD"])
            };
        }

        #endregion
    }
}
