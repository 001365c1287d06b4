/*
 * Relays the single check of ILanlaLorSimulacaoGateway, which takes a cpf string, to the injected
 * bridge and returns the bridge's boolean unchanged; the constructor rejects a null bridge, so
 * every call has a target.
 */
namespace IXTEREN.Consig.Services
{
    using IXTEREN.Consig.Interfaces.Services;
    using System;

    public sealed class ConsigLanlaLorSimulacaoGateway : ILanlaLorSimulacaoGateway
    {
        private readonly IConsigIntegrationBridge _bridge;

        public ConsigLanlaLorSimulacaoGateway(IConsigIntegrationBridge bridge)
        {
            _bridge = bridge ?? throw new ArgumentNullException(nameof(bridge));
        }

        public bool DefineConsultaCobrancaTC(string cpf)
        {
            return _bridge.DefineConsultaCobrancaTC(cpf);
        }
    }
}
