/*
 * Exposes FGTS rebate calculation through IFgtsRebateGateway by handing every call to an injected
 * IConsigIntegrationBridge, adding no logic of its own.
 */
namespace IXTEREN.Consig.Services
{
    using IXTEREN.Consig.DML;
    using IXTEREN.Consig.Interfaces.Services;
    using System;
    using System.Collections.Generic;

    public sealed class ConsigFgtsRebateGateway : IFgtsRebateGateway
    {
        private readonly IConsigIntegrationBridge _bridge;

        public ConsigFgtsRebateGateway(IConsigIntegrationBridge bridge)
        {
            _bridge = bridge ?? throw new ArgumentNullException(nameof(bridge));
        }

        public List<object> CalcularRebateFgts(
            Produto produto,
            TabelaFinanciamento tabelaFinanciamento,
            double valorPrincipal,
            int codigoPromotora,
            Empregador empregador,
            string cpf,
            ref string numeroCessao)
        {
            // numeroCessao is passed by ref, so any value the bridge assigns is visible to the
            // caller after return; the returned list is the bridge's result as is.
            return _bridge.CalcularRebateFgts(produto, tabelaFinanciamento, valorPrincipal, codigoPromotora, empregador, cpf, ref numeroCessao);
        }
    }
}
