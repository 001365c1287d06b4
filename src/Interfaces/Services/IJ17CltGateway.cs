namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// J17 CLT external proposal steps (implemented by ConsigJ17CltGateway): create, fetch the
    /// term, sign, then advance status.
    /// </summary>
    public interface IJ17CltGateway
    {
        /// <summary>
        /// Returns the identifier that ObterTermoHtml and AssinarTermos take as proposalId.
        /// </summary>
        string CriarPropostaExterna(int numeroProposta, string cpfCliente, string nomeCliente, string emailCliente, string celularCliente);

        string ObterTermoHtml(string proposalId);

        void AssinarTermos(string proposalId);

        void AvancarStatusProposta(int numeroProposta);
    }
}
