/*
 * Reads and writes formalization settings and their tag keys through stored procedures. Each call
 * passes its arguments as a positional object array whose order must match the procedure's
 * parameters. Reads map result rows into DML objects through PreencherDataSetFormalizacao, and
 * ConsultarFormalizacao runs a second query to attach the tags. Booleans travel as "S"/"N" flags,
 * and the insert reads the new ID back from the last slot of the ref array.
 */
using System;
using System.Data;
using System.Data.Common;

using IXTEREN.Consig.DML;
using IXTEREN.Util;
using IXTEREN.Padrao.Tipos;

using AcessoTabelasJD = IXTEREN.Dados.AcessoTabelas;


namespace IXTEREN.Consig.DAL
{
    internal class DispatcherFormalizacao : DispatcherBaseJD
    {
        /// <summary>
        /// Each constant names one stored procedure. The argument arrays below are positional, so
        /// adding or reordering a procedure parameter means changing the matching array in the same
        /// order.
        /// </summary>
        private const string PROC_FORMALIZACAO_INCLUIR = "IXTEREN_SP_FORMALIZACAO_INCLUIR";
        private const string PROC_FORMALIZACAO_ALTERAR = "IXTEREN_SP_FORMALIZACAO_ALTERAR";
        private const string PROC_FORMALIZACAO_LISTA = "IXTEREN_SP_FORMALIZACAO_LISTA";
        private const string PROC_FORMALIZACAO_CONSULTAR = "IXTEREN_SP_FORMALIZACAO_CONSULTAR";
        private const string PROC_FORMALIZACAO_TAGS_INCLUIR = "IXTEREN_SP_FORMALIZACAO_TAGS_INCLUIR";
        private const string PROC_FORMALIZACAO_TAGS_EXCLUIR = "IXTEREN_SP_FORMALIZACAO_TAGS_EXCLUIR";
        private const string PROC_FORMALIZACAO_TAGS_CONSULTAR = "IXTEREN_SP_FORMALIZACAO_TAGS_CONSULTAR";

        /// <summary>
        /// Returns null when the query yields no table or no rows, so callers must check before
        /// use. Otherwise the formalization is filled from the result rows, and its TAGs come from
        /// a separate ConsultarTAGsFormalizacao call with the same ID.
        /// </summary>
        public DML.Formalizacao ConsultarFormalizacao(int pIDFormalizacao)
        {
            object[] lParameters = new object[] { pIDFormalizacao };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_FORMALIZACAO_CONSULTAR, ref lParameters);
            DML.Formalizacao lFormalizacao = null;
            if (lRetorno.Tables.Count > 0 && lRetorno.Tables[0].Rows.Count > 0)
            {
                lFormalizacao = new DML.Formalizacao();
                // Each pass replaces lFormalizacao, so if several rows come back, the values of
                // the last row are the ones returned.
                foreach (DataRow dr in lRetorno.Tables[0].Rows)
                {
                    lFormalizacao = this.PreencherDataSetFormalizacao(dr);
                }

                lFormalizacao.TAGs = this.ConsultarTAGsFormalizacao(pIDFormalizacao);
            }

            return lFormalizacao;
        }

        /// <summary>
        /// Unlike ConsultarFormalizacao, this never returns null: with no rows it returns an empty
        /// collection. Each tag gets the requested ID rather than one read from the row, and only
        /// the FTCHAVE column is read.
        /// </summary>
        public DML.FormalizacaoTAGs ConsultarTAGsFormalizacao(int pIDFormalizacao)
        {
            DML.FormalizacaoTAGs lTAGs = new DML.FormalizacaoTAGs();

            object[] lParameters = new object[] { pIDFormalizacao };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_FORMALIZACAO_TAGS_CONSULTAR, ref lParameters);
            if (lRetorno.Tables.Count > 0 && lRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in lRetorno.Tables[0].Rows)
                {
                    lTAGs.Add(new DML.FormalizacaoTAG()
                    {
                        IDFormalizacao = pIDFormalizacao,
                        Chave = Convert.ToString(dr["FTCHAVE"])
                    });
                }
            }

            return lTAGs;
        }


        /// <summary>
        /// Returns an empty collection, not null, when nothing is found. Every row goes through the
        /// same mapping as the single lookup, but tags are not loaded here.
        /// </summary>
        public DML.Formalizacoes ConsultarListaFormalizacao()
        {
            DML.Formalizacoes lFormalizacoes = new DML.Formalizacoes();

            object[] lParameters = new object[] { };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_FORMALIZACAO_LISTA, ref lParameters);
            if (lRetorno.Tables.Count > 0 && lRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in lRetorno.Tables[0].Rows)
                {
                    lFormalizacoes.Add(this.PreencherDataSetFormalizacao(dr));
                }
            }

            return lFormalizacoes;
        }

        public int IncluirFormalizacao(string pNomeFormalizacao, string pNomeDocumento, string pTipoDocumento, string pIDTemplate, string pIDPasta, bool pSelfie, bool pDocumentoIdentificacao, bool pLiveness, string pLoginUsuario)
        {
            // The three capture options are sent as "S" or "N", which PreencherDataSetFormalizacao
            // turns back into booleans. The timestamp comes from the local clock of the machine
            // running this code. The trailing 0 only fills the slot the new ID is read from.
            object[] lParameters = new object[] { pNomeFormalizacao, pNomeDocumento, pTipoDocumento, pIDTemplate, pIDPasta, (pSelfie ? "S" : "N"), (pDocumentoIdentificacao ? "S" : "N"), (pLiveness ? "S" : "N"), pLoginUsuario, DateTime.Now, 0 };
            this.AcessoTabelasJD.ExecutarRequisicao(PROC_FORMALIZACAO_INCLUIR, ref lParameters);
            // Example: if the last element holds 42 after the call, the method returns 42. A
            // non-numeric value there makes Convert.ToInt32 throw.
            return Convert.ToInt32(lParameters[lParameters.Length - 1]);
        }

        public void AlterarFormalizacao(int pIDFormalizacao, string pNomeFormalizacao, string pNomeDocumento, string pTipoDocumento, string pIDTemplate, bool pSelfie, bool pDocumentoIdentificacao, bool pLiveness, string pLoginUsuario)
        {
            // Same layout as the insert, but led by the ID and without IDPasta or an output slot,
            // so the folder cannot be changed through this method.
            object[] lParameters = new object[] { pIDFormalizacao, pNomeFormalizacao, pNomeDocumento, pTipoDocumento, pIDTemplate, (pSelfie ? "S" : "N"), (pDocumentoIdentificacao ? "S" : "N"), (pLiveness ? "S" : "N"), pLoginUsuario, DateTime.Now };
            this.AcessoTabelasJD.ExecutarRequisicao(PROC_FORMALIZACAO_ALTERAR, ref lParameters);
        }

        /// <summary>
        /// A tag is addressed by the pair of formalization ID and key, and ExcluirFormalizacaoTAG
        /// takes the same pair.
        /// </summary>
        public void IncluirFormalizacaoTAG(int pIDFormalizacao, string pChave)
        {
            object[] lParameters = new object[] { pIDFormalizacao, pChave };
            this.AcessoTabelasJD.ExecutarRequisicao(PROC_FORMALIZACAO_TAGS_INCLUIR, ref lParameters);
        }

        public void ExcluirFormalizacaoTAG(int pIDFormalizacao, string pChave)
        {
            object[] lParameters = new object[] { pIDFormalizacao, pChave };
            this.AcessoTabelasJD.ExecutarRequisicao(PROC_FORMALIZACAO_TAGS_EXCLUIR, ref lParameters);
        }



        #region Funções privadas de Conversão

        private DML.Formalizacao PreencherDataSetFormalizacao(DataRow dr)
        {
            // A flag column holding anything other than exactly "S" gives false, including a
            // database null, which Convert.ToString turns into an empty string. A null FRIDFORM
            // makes Convert.ToInt32 throw, while null text columns become empty strings.
            DML.Formalizacao lFormalizacao = new DML.Formalizacao()
            {
                IDFormalizacao = Convert.ToInt32(dr["FRIDFORM"]),
                NomeFormalizacao = Convert.ToString(dr["FRNOMEFORM"]),
                NomeDocumento = Convert.ToString(dr["FRNOMEDOC"]),
                TipoDocumento = Convert.ToString(dr["FRTIPODOC"]),
                IDTemplate = Convert.ToString(dr["FRIDTEMPLATE"]),
                IDPasta = Convert.ToString(dr["FRIDPASTA"]),
                CapturarSelfie = Convert.ToString(dr["FRSELFIE"]) == "S",
                CapturarDocumentoIdentificacao = Convert.ToString(dr["FRDOCIDENT"]) == "S",
                CapturarLiveness = Convert.ToString(dr["FRLIVENESS"]) == "S",
                LoginUsuario = Convert.ToString(dr["FRUSUCAD"])
            };

            return lFormalizacao;
        }

        #endregion //Funções privadas de Conversão
    }
}
