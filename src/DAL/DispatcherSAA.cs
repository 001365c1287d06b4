using System;
using System.Data;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Data access for the SAA (SIAPE/Exército) registration status history of proposals; each
    /// inclusion adds a history row instead of replacing one.
    /// </summary>
    internal class DispatcherSAA : DispatcherBaseJD
    {
        #region Constantes

        //PROC SAA
        private const String PROC_SAA_INCLUIR              = "IXTEREN_SP_PROPOSTA_SAA_INCLUIR_V1";
        private const String PROC_SAA_CONSULTAR_SITUACAO   = "IXTEREN_SP_PROPOSTA_SAA_CONSULTAR_SITUACAO_V1";
        private const String PROC_SAA_CONSULTAR_HISTORICO  = "IXTEREN_SP_PROPOSTA_SAA_CONSULTAR_HISTORICO_V1";
        private const String PROC_SAA_CONSULTAR_IDSAA      = "IXTEREN_SP_PROPOSTA_SAA_CONSULTAR_IDSAA_V1";
        private const String PROC_SAA_CONSULTAR_CODDESC    = "IXTEREN_SP_PROPOSTA_SAA_CONSULTAR_CODDESC_V1";

        #endregion

        #region Métodos Públicos

        public void IncluirSituacaoPropostaSAA(Int32 pNumeroProposta, String pLogin, SAASituacaoAverbacao pSituacaoAverbacao, Double pValorAverbado, String pMensagem, String pIDSaa, String pADE)
        {
            // The request timestamp is taken from the application server clock; the situation is
            // sent as its converted code.
            Object[] args = { pNumeroProposta, pLogin, TiposConsig.ConverterSaaSituacaoAverbacao(pSituacaoAverbacao), pValorAverbado, pMensagem, pIDSaa, pADE, DateTime.Now };
            args = TratarValoresNulos(args);
            AcessoTabelasJD.ExecutarRequisicao(PROC_SAA_INCLUIR, ref args);
        }

        /// <summary>
        /// Current registration status of the proposal (the procedure returns the latest history
        /// row first). Returns an empty object rather than null when nothing is found, like the
        /// BPO dispatcher.
        /// </summary>
        public PropostaSAA ConsultarSituacaoPropostaSAA(Int32 pNumeroProposta)
        {
            Object[] args = { pNumeroProposta };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_SAA_CONSULTAR_SITUACAO, ref args);

            return PreencherPrimeiraLinha(ds);
        }

        public PropostasSAA ConsultarHistoricoPropostaSAA(Int32 pNumeroProposta)
        {
            Object[] args = { pNumeroProposta };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_SAA_CONSULTAR_HISTORICO, ref args);

            // Always returns a collection, empty when the proposal has no history.
            PropostasSAA propostasSAA = new PropostasSAA();
            if (ds != null && ds.Tables.Count > 0)
            {
                // Rows are added in the order the procedure returns them.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    propostasSAA.Add(PreencherDataSetPropostaSAA(ds.Tables[0].Rows[i]));
                }
            }
            return propostasSAA;
        }

        /// <summary>
        /// Looks a proposal up by the identifier the registration service returned. An empty
        /// object (NumeroProposta 0) means not found; BoEsteiraWorkflow checks for that.
        /// </summary>
        public PropostaSAA ConsultarIDPropostaSAA(String pIDSAA)
        {
            Object[] args = { pIDSAA };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_SAA_CONSULTAR_IDSAA, ref args);

            return PreencherPrimeiraLinha(ds);
        }

        /// <summary>
        /// True when the procedure returns at least one row for the discount code.
        /// </summary>
        public bool ConsultarCodigoDesconto(String pCodigoDesconto)
        {
            Object[] args = { pCodigoDesconto };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_SAA_CONSULTAR_CODDESC, ref args);

            return ValidaConteudoDataSet(ds);
        }

        #endregion

        #region Métodos Privados

        private PropostaSAA PreencherPrimeiraLinha(DataSet ds)
        {
            PropostaSAA propostaSAA = new PropostaSAA();

            // Only the first row is used; which row that is depends on the procedure's ordering.
            if (ValidaConteudoDataSet(ds))
            {
                propostaSAA = PreencherDataSetPropostaSAA(ds.Tables[0].Rows[0]);
            }
            return propostaSAA;
        }

        private PropostaSAA PreencherDataSetPropostaSAA(DataRow dr)
        {
            return new PropostaSAA()
            {
                NumeroProposta = Convert.ToInt32(dr["SANRPROP"]),
                Sequencial = Convert.ToInt32(dr["SANRSEQ"]),
                Login = Convert.ToString(dr["SALOGIN"]),
                SituacaoAverbacao = TiposConsig.ConverterSaaSituacaoAverbacao(Convert.ToInt32(dr["SASITAVB"])),
                ValorAverbado = Convert.ToDouble(dr["SAVLRAVB"]),
                Mensagem = Convert.ToString(dr["SAMENSAGEM"]),
                IDSAA = Convert.ToString(dr["SAIDSAA"]),
                NumeroADE = Convert.ToString(dr["SAADE"]),
                DataHoraSolicitacao = Convert.ToDateTime(dr["SADTCAD"])
            };
        }

        #endregion
    }
}
