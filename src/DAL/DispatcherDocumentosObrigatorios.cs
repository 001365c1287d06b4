using IXTEREN.Consig.DML;
using System;
using System.Data;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Dispatcher para acesso aos documentos obrigatórios (checklist de documentos por produto)
    /// </summary>
    internal class DispatcherDocumentosObrigatorios : DispatcherBaseJD
    {
        #region Nome de Procedures

        private const string PROC_DOCUMENTOS_OBRIGATORIOS_LISTA = "IXTEREN_SP_DOCUMENTOS_OBRIGATORIOS_LISTA_V1";
        private const string PROC_DOCUMENTOS_OBRIGATORIOS_CONSULTAR = "IXTEREN_SP_DOCUMENTOS_OBRIGATORIOS_CONSULTAR_V1";
        private const string PROC_DOCUMENTOS_OBRIGATORIOS_INCLUIR = "IXTEREN_SP_DOCUMENTOS_OBRIGATORIOS_INCLUIR_V1";
        private const string PROC_DOCUMENTOS_OBRIGATORIOS_ALTERAR = "IXTEREN_SP_DOCUMENTOS_OBRIGATORIOS_ALTERAR_V1";
        private const string PROC_DOCUMENTOS_OBRIGATORIOS_HIST_INCLUIR = "IXTEREN_SP_DOCUMENTOS_OBRIGATORIOS_HIST_INCLUIR_V1";
        private const string PROC_DOCUMENTOS_OBRIGATORIOS_DETALHES_CONSULTAR = "IXTEREN_SP_DOCUMENTOS_OBRIGATORIOS_DETALHES_CONSULTAR_V1";
        private const string PROC_DOCUMENTOS_OBRIGATORIOS_DETALHES_INCLUIR = "IXTEREN_SP_DOCUMENTOS_OBRIGATORIOS_DETALHES_INCLUIR_V1";
        private const string PROC_DOCUMENTOS_OBRIGATORIOS_DETALHES_EXCLUIR = "IXTEREN_SP_DOCUMENTOS_OBRIGATORIOS_DETALHES_EXCLUIR_V1";
        private const string PROC_DOCUMENTOS_OBRIGATORIOS_DETALHES_HIST_INCLUIR = "IXTEREN_SP_DOCUMENTOS_OBRIGATORIOS_DETALHES_HIST_INCLUIR_V1";

        #endregion

        /// <summary>
        /// Consultar um documento obrigatório com o seu checklist
        /// </summary>
        /// <returns><see cref="DocumentoObrigatorio"/></returns>
        public DocumentoObrigatorio ConsultarDocumentoObrigatorio(int pID)
        {
            object[] args = { pID };

            var registros = AcessoTabelasJD.ObterRegistros(
               PROC_DOCUMENTOS_OBRIGATORIOS_CONSULTAR,
               ref args);

            // Returns null when no header row exists for that id.
            DocumentoObrigatorio documentoObrigatorio = null;
            if (registros.Tables.Count > 0 && registros.Tables[0].Rows.Count > 0)
            {
                documentoObrigatorio = PreencherDataSetDocumentoObrigatorio(registros.Tables[0].Rows[0]);
                // The checklist is loaded by a second procedure call.
                documentoObrigatorio.Detalhes = ConsultarDocumentoDetalhes(pID);
            }

            return documentoObrigatorio;
        }

        /// <summary>
        /// Consultar a lista dos documentos obrigatórios, filtrada pelo nome (vazio traz todos)
        /// </summary>
        /// <returns><see cref="DocumentosObrigatorios"/></returns>
        public DocumentosObrigatorios ConsultarListaDocumentosObrigatorios(string pNome)
        {
            object[] args = { pNome };
            args = TratarValoresNulos(args);

            var registros = AcessoTabelasJD.ObterRegistros(
               PROC_DOCUMENTOS_OBRIGATORIOS_LISTA,
               ref args);

            // An empty list rather than null when there are no rows.
            var lista = new DocumentosObrigatorios();
            if (registros.Tables.Count > 0 && registros.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in registros.Tables[0].Rows)
                {
                    lista.Add(PreencherDataSetDocumentoObrigatorio(dr));
                }
            }

            return lista;
        }

        /// <summary>
        /// Incluir a lista de documentos obrigatórios
        /// </summary>
        /// <returns>ID inserido</returns>
        public int IncluirDocumentosObrigatorios(string pNome, int pCodigoUsuario)
        {
            // The trailing 0 is the slot for the output value; after the call the procedure has
            // written the new id into the last element of the array.
            object[] args = { pNome, pCodigoUsuario, DateTime.Now, 0 };

            AcessoTabelasJD.ExecutarRequisicao(PROC_DOCUMENTOS_OBRIGATORIOS_INCLUIR, ref args);

            return Convert.ToInt32(args[args.Length - 1]);
        }

        /// <summary>
        /// Alterar o nome da lista de documentos obrigatórios
        /// </summary>
        public void AlterarDocumentosObrigatorios(int pID, string pNome)
        {
            object[] args = { pID, pNome };

            AcessoTabelasJD.ExecutarRequisicao(PROC_DOCUMENTOS_OBRIGATORIOS_ALTERAR, ref args);
        }

        /// <summary>
        /// Incluir o Historico dos documentos obrigatórios (copia o cabeçalho atual)
        /// </summary>
        /// <returns>N.º sequencial do histórico</returns>
        public int IncluirHistoricoDocumentosObrigatorios(int pID, int pCodigoUsuario)
        {
            // As with the insert above, the final 0 is the output slot for the new history
            // sequence number, read back from the last element.
            object[] args = { pID, pCodigoUsuario, DateTime.Now, 0 };

            AcessoTabelasJD.ExecutarRequisicao(PROC_DOCUMENTOS_OBRIGATORIOS_HIST_INCLUIR, ref args);

            return Convert.ToInt32(args[args.Length - 1]);
        }

        /// <summary>
        /// Incluir o Historico dos documentos obrigatórios (Detalhes)
        /// </summary>
        public void IncluirHistoricoDocumentosObrigatoriosDetalhes(int pID, int pNrSeqHist)
        {
            // Copies the current checklist to history under the sequence number returned by
            // IncluirHistoricoDocumentosObrigatorios.
            object[] args = { pID, pNrSeqHist };

            AcessoTabelasJD.ExecutarRequisicao(PROC_DOCUMENTOS_OBRIGATORIOS_DETALHES_HIST_INCLUIR, ref args);
        }

        /// <summary>
        /// Excluir o checklist da lista de documentos obrigatórios
        /// </summary>
        public void ExcluirDocumentosObrigatoriosDetalhes(int pID)
        {
            object[] args = { pID };

            AcessoTabelasJD.ExecutarRequisicao(PROC_DOCUMENTOS_OBRIGATORIOS_DETALHES_EXCLUIR, ref args);
        }

        /// <summary>
        /// Incluir um item (tipo de documento) do checklist
        /// </summary>
        public void IncluirDocumentosObrigatoriosDetalhes(int pID, TiposConsig.TipoDocumento pTipoDocumento, bool pObrigatorio, string pSituacaoEsteira)
        {
            // The document type goes as its numeric code and the flag as "S"/"N", which the detail
            // mapper reads back with the same converters.
            object[] args = { pID, TiposConsig.ConverterTipoDocumentoInt(pTipoDocumento), pObrigatorio ? "S" : "N", pSituacaoEsteira };
            args = TratarValoresNulos(args);

            AcessoTabelasJD.ExecutarRequisicao(PROC_DOCUMENTOS_OBRIGATORIOS_DETALHES_INCLUIR, ref args);
        }

        /// <summary>
        /// Consultar o checklist (detalhes) da lista de documentos obrigatórios
        /// </summary>
        public DocumentoDetalhes ConsultarDocumentoDetalhes(int pID)
        {
            object[] args = { pID };

            var registros = AcessoTabelasJD.ObterRegistros(
               PROC_DOCUMENTOS_OBRIGATORIOS_DETALHES_CONSULTAR,
               ref args);

            var lista = new DocumentoDetalhes();
            if (registros.Tables.Count > 0 && registros.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in registros.Tables[0].Rows)
                {
                    lista.Add(PreencherDataSetDocumentoDetalhe(dr));
                }
            }

            return lista;
        }

        /// <summary>
        /// Dados do documento obrigatório (cabeçalho)
        /// </summary>
        private DocumentoObrigatorio PreencherDataSetDocumentoObrigatorio(DataRow dr)
        {
            return new DocumentoObrigatorio
            {
                ID = Convert.ToInt32(dr["DOID"]),
                Nome = Convert.ToString(dr["DONOME"]),
                DataCadastro = Convert.ToDateTime(dr["DODTCAD"]),
                CodigoUsuarioCadastro = Convert.ToInt32(dr["DOUSUCAD"])
            };
        }

        /// <summary>
        /// Dados do item do checklist
        /// </summary>
        private DocumentoDetalhe PreencherDataSetDocumentoDetalhe(DataRow dr)
        {
            return new DocumentoDetalhe
            {
                ID = Convert.ToInt32(dr["DIID"]),
                TipoDocumento = TiposConsig.ConverterTipoDocumento(Convert.ToInt32(dr["DITIPODOC"])),
                Obrigatorio = Convert.ToString(dr["DIOBRIGATORIO"]) == "S",
                // Stored as the proposal situation code (e.g. "AND", "APR"); BoDocumentosObrigatorios
                // converts it with ConverterTipoSituacaoProposta.
                SituacaoEsteira = Convert.ToString(dr["DISITESTEIRA"])
            };
        }
    }
}
