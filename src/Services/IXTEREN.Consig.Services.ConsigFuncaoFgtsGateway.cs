/*
 * Forwards FGTS proposal simulation requests to an injected IConsigIntegrationBridge, so callers
 * can depend on IFuncaoFgtsGateway instead of the bridge. The constructor must receive a non-null
 * bridge. After that the gateway holds no other state, so one instance can be reused for any
 * number of simulations.
 */
namespace IXTEREN.Consig.Services
{
    using IXTEREN.Consig.DML;
    using IXTEREN.Consig.Interfaces.Services;
    using System;
    using System.Collections.Generic;

    public sealed class ConsigFuncaoFgtsGateway : IFuncaoFgtsGateway
    {
        private readonly IConsigIntegrationBridge _bridge;

        public ConsigFuncaoFgtsGateway(IConsigIntegrationBridge bridge)
        {
            _bridge = bridge ?? throw new ArgumentNullException(nameof(bridge));
        }

        public FuncaoFGTSResponseSimulacao SimularPropostaFgts(
            bool consultaWebService,
            string cpf,
            DateTime dataNascimento,
            int codigoEmpregador,
            int codigoOrgao,
            int codigoPromotora,
            int codigoLoja,
            int idTabela,
            string codigoTabela,
            double valorFinanciado,
            bool simularValorZero,
            int quantidadeParcelas,
            List<FuncaoFGTSRequestListaPeriodoSaque> parcelas)
        {
            // All thirteen arguments, including the parcelas list, are handed on in declared order
            // with no validation here, so empty or null inputs reach the bridge as given.
            return _bridge.SimularPropostaFgts(
                consultaWebService,
                cpf,
                dataNascimento,
                codigoEmpregador,
                codigoOrgao,
                codigoPromotora,
                codigoLoja,
                idTabela,
                codigoTabela,
                valorFinanciado,
                simularValorZero,
                quantidadeParcelas,
                parcelas);
        }
    }
}
