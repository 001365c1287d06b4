/*
 * Implements IJ17FgtsGateway by passing the matrix code and the J17 simulation request object to
 * the injected bridge and returning its response as is; the request is neither checked nor altered
 * here.
 */
namespace IXTEREN.Consig.Services
{
    using IXTEREN.Consig.DML;
    using IXTEREN.Consig.Interfaces.Services;
    using System;

    public sealed class ConsigJ17FgtsGateway : IJ17FgtsGateway
    {
        private readonly IConsigIntegrationBridge _bridge;

        public ConsigJ17FgtsGateway(IConsigIntegrationBridge bridge)
        {
            _bridge = bridge ?? throw new ArgumentNullException(nameof(bridge));
        }

        public J17ResponseSimulationFgts CriarSimulacaoFgts(int codigoMatriz, J17RequestSimulationFgts request)
        {
            return _bridge.CriarSimulacaoFgts(codigoMatriz, request);
        }
    }
}
