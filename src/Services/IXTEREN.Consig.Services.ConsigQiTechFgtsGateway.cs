/*
 * Exposes the QiTech FGTS operations of IQiTechFgtsGateway, each relayed to the injected bridge.
 * BaseToQiTechFGTSSimulacao returns a QiTechFGTSSimulacaoParcial from PropostaParcelas and an
 * instalment count. SimularPropostaFGTSTotal accepts that same type, so the two calls can be
 * chained to go from instalments to a full Simulacao.
 */
namespace IXTEREN.Consig.Services
{
    using IXTEREN.Calculos.DML;
    using IXTEREN.Consig.DML;
    using IXTEREN.Consig.Interfaces.Services;
    using System;

    public sealed class ConsigQiTechFgtsGateway : IQiTechFgtsGateway
    {
        private readonly IConsigIntegrationBridge _bridge;

        public ConsigQiTechFgtsGateway(IConsigIntegrationBridge bridge)
        {
            _bridge = bridge ?? throw new ArgumentNullException(nameof(bridge));
        }

        public bool ConsultarElegibilidadeTC(string cpf)
        {
            return _bridge.ConsultarElegibilidadeTC(cpf);
        }

        public QiTechFGTSSimulacaoParcial BaseToQiTechFGTSSimulacao(PropostaParcelas parcelasFgts, int quantidadeParcelas)
        {
            return _bridge.BaseToQiTechFGTSSimulacao(parcelasFgts, quantidadeParcelas);
        }

        public Simulacao SimularPropostaFGTSTotal(QiTechFGTSSimulacaoParcial simulacao)
        {
            return _bridge.SimularPropostaFGTSTotal(simulacao);
        }
    }
}
