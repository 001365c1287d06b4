using IXTEREN.Consig.DML;
using System.Collections.Generic;

namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// Card formalization web service (implemented by ConsigFormalizacaoGateway).
    /// </summary>
    public interface IFormalizacaoGateway
    {
        /// <summary>
        /// Posts the formalization result and documents to urlWsFormalizacaoCartao. A refusal or an
        /// unreachable service comes back as Status false with MensagemErro.
        /// </summary>
        FormalizacaoCartaoResultado AnexarDocumentosCartao(
            string urlWsFormalizacaoCartao,
            string loginUsuario,
            string senha,
            int numeroPropostaKapMug,
            TiposConsig.StatusFormalizacao statusFormalizacao,
            string observacao,
            IList<DocumentoPropostaArquivo> documentos);
    }
}
