/*
 * Adapts the J17 CLT proposal operations to IJ17CltGateway by relaying each of its four methods to
 * the injected bridge. ObterTermoHtml and AssinarTermos take a string proposalId, while
 * CriarPropostaExterna and AvancarStatusProposta take the numeric proposal number. The gateway
 * does not map between the two.
 */
namespace IXTEREN.Consig.Services
{
    using IXTEREN.Consig.Interfaces.Services;
    using System;

    public sealed class ConsigJ17CltGateway : IJ17CltGateway
    {
        private readonly IConsigIntegrationBridge _bridge;

        public ConsigJ17CltGateway(IConsigIntegrationBridge bridge)
        {
            _bridge = bridge ?? throw new ArgumentNullException(nameof(bridge));
        }

        public string CriarPropostaExterna(int numeroProposta, string cpfCliente, string nomeCliente, string emailCliente, string celularCliente)
        {
            return _bridge.CriarPropostaExterna(numeroProposta, cpfCliente, nomeCliente, emailCliente, celularCliente);
        }

        public string ObterTermoHtml(string proposalId)
        {
            return _bridge.ObterTermoHtml(proposalId);
        }

        public void AssinarTermos(string proposalId)
        {
            _bridge.AssinarTermos(proposalId);
        }

        public void AvancarStatusProposta(int numeroProposta)
        {
            _bridge.AvancarStatusProposta(numeroProposta);
        }
    }
}
