/*
 * Implements IFgtsWsGateway as a thin pass-through: the single simulation call goes straight to
 * the injected bridge with its arguments unchanged.
 */
namespace IXTEREN.Consig.Services
{
    using IXTEREN.Consig.Interfaces.Services;
    using System;

    public sealed class ConsigFgtsWsGateway : IFgtsWsGateway
    {
        private readonly IConsigIntegrationBridge _bridge;

        public ConsigFgtsWsGateway(IConsigIntegrationBridge bridge)
        {
            // Rejecting null here means SimularPropostaWsFgts can call the bridge without its own
            // null check.
            _bridge = bridge ?? throw new ArgumentNullException(nameof(bridge));
        }

        public DML.FgtsWsSimulacaoResultado SimularPropostaWsFgts(string cpf, DateTime dataNascimento, string codigoTabela, int codigoProduto, int quantidadeParcelas)
        {
            return _bridge.SimularPropostaWsFgts(cpf, dataNascimento, codigoTabela, codigoProduto, quantidadeParcelas);
        }
    }
}
