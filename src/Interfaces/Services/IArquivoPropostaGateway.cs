using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// Files attached to a proposal (implemented by ConsigArquivoPropostaGateway). The document
    /// list itself is the proposal's document rows (BoProposta.ConsultarDocumentosProposta); this
    /// gateway stores and serves their content.
    /// </summary>
    public interface IArquivoPropostaGateway
    {
        /// <summary>
        /// Content of a document listed on the proposal, Base64-encoded.
        /// </summary>
        string BaixarDocumentoPropostaBase64(int numeroProposta, string nomeArquivo);

        /// <summary>
        /// Content of a document listed on the proposal.
        /// </summary>
        byte[] BaixarDocumentoProposta(int numeroProposta, string nomeArquivo);

        /// <summary>
        /// Stores the content and records the document on the proposal.
        /// </summary>
        void AnexarDocumentoProposta(
            int numeroProposta,
            byte[] arquivo,
            string nomeArquivo,
            TiposConsig.TipoDocumento tipoDocumento,
            string extensao,
            bool documentoInterno,
            int codigoUsuario);
    }
}
