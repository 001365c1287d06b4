/*
 * Declares three partner simulations, one per partner, all returning Simulacao. Each takes the
 * same first seven arguments: employer, employer code, requested amount, instalment value,
 * instalment count, client rate and disbursement date. They differ only in the date type and in
 * the extra arguments each partner needs after those seven.
 */
using IXTEREN.Calculos.DML;
using IXTEREN.Consig.DML;
using System;
using Produto = IXTEREN.Consig.DML.Produto;

namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// Partner simulations for payroll loans (implemented by ConsigPrivadoSimulacaoGateway).
    /// </summary>
    public interface IPrivadoSimulacaoGateway
    {
        /// <summary>
        /// produto, tabelaFinanciamento, codigoPromotora and cpfCliente are what the callers pass;
        /// the QiTech simulation itself uses only the first seven arguments.
        /// </summary>
        Simulacao SimularQiTech(
            Empregador empregador,
            int codigoEmpregador,
            double valorSolicitado,
            double valorParcela,
            int quantidadeParcelas,
            double taxaCliente,
            DateTime dataDesembolso,
            Produto produto,
            TabelaFinanciamento tabelaFinanciamento,
            int codigoPromotora,
            string cpfCliente);

        /// <summary>
        /// CelCoin takes the disbursement date as a DateTimeOffset, where QiTech takes a DateTime.
        /// Beyond the shared arguments it needs only the table, with no product, promoter or
        /// client.
        /// </summary>
        Simulacao SimularCelCoin(
            Empregador empregador,
            int codigoEmpregador,
            double valorSolicitado,
            double valorParcela,
            int quantidadeParcelas,
            double taxaCliente,
            DateTimeOffset dataDesembolso,
            TabelaFinanciamento tabelaFinanciamento);

        /// <summary>
        /// J17 also takes the client's CPF, name, e-mail and mobile number, the same contact fields
        /// that IJ17CltGateway.CriarPropostaExterna takes.
        /// </summary>
        Simulacao SimularJ17(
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
            string celularCliente);
    }
}
