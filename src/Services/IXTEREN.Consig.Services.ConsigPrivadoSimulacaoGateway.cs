/*
 * Offers three loan simulations, SimularQiTech, SimularCelCoin and SimularJ17, each handed to the
 * injected bridge and each returning a Simulacao. They share the employer, requested amount,
 * instalment value, instalment count and client rate inputs. SimularQiTech takes its disbursement
 * date as DateTime. SimularCelCoin and SimularJ17 take a DateTimeOffset together with the
 * financing table, and SimularJ17 also takes the client's cpf, name, e-mail and mobile number.
 */
namespace IXTEREN.Consig.Services
{
    using IXTEREN.Calculos.DML;
    using IXTEREN.Consig.DML;
    using IXTEREN.Consig.Interfaces.Services;
    using System;

    public sealed class ConsigPrivadoSimulacaoGateway : IPrivadoSimulacaoGateway
    {
        private readonly IConsigIntegrationBridge _bridge;

        public ConsigPrivadoSimulacaoGateway(IConsigIntegrationBridge bridge)
        {
            _bridge = bridge ?? throw new ArgumentNullException(nameof(bridge));
        }

        public Simulacao SimularQiTech(
            Empregador empregador,
            int codigoEmpregador,
            double valorSolicitado,
            double valorParcela,
            int quantidadeParcelas,
            double taxaCliente,
            DateTime dataDesembolso, DML.Produto produto, TabelaFinanciamento tabelaFinanciamento, int codigoPromotora, string cpfCliente)
        {
            return _bridge.SimularQiTech(empregador, codigoEmpregador, valorSolicitado, valorParcela, quantidadeParcelas, taxaCliente, dataDesembolso);
        }

        public Simulacao SimularCelCoin(
            Empregador empregador,
            int codigoEmpregador,
            double valorSolicitado,
            double valorParcela,
            int quantidadeParcelas,
            double taxaCliente,
            DateTimeOffset dataDesembolso,
            TabelaFinanciamento tabelaFinanciamento)
        {
            return _bridge.SimularCelCoin(empregador, codigoEmpregador, valorSolicitado, valorParcela, quantidadeParcelas, taxaCliente, dataDesembolso, tabelaFinanciamento);
        }

        public Simulacao SimularJ17(
            Empregador empregador,
            int codigoEmpregador,
            double valorSolicitado,
            double valorParcela,
            int quantidadeParcelas,
            double taxaCliente,
            DateTimeOffset dataDesembolso,
            TabelaFinanciamento tabelaFinanciamento,
            string cpfCliente,
            string nomeCliente,
            string emailCliente,
            string celularCliente)
        {
            // All twelve parameters are forwarded in declared order, so the client contact fields
            // reach the bridge along with the financial values.
            return _bridge.SimularJ17(empregador, codigoEmpregador, valorSolicitado, valorParcela, quantidadeParcelas, taxaCliente, dataDesembolso, tabelaFinanciamento, cpfCliente, nomeCliente, emailCliente, celularCliente);
        }
    }
}
