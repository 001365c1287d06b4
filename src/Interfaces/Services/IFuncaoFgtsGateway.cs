/*
 * Declares the FGTS simulation call on a separate gateway. Callers pass the client, the employer,
 * body, promoter and store codes, the table, the amount, and the withdrawal periods to simulate.
 */
using IXTEREN.Consig.DML;
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// Função Sistemas FGTS simulation (implemented by ConsigFuncaoFgtsGateway).
    /// </summary>
    public interface IFuncaoFgtsGateway
    {
        /// <summary>
        /// parcelas has the type that both IMargemConsignadoGateway.ConsultarSaldoFgts overloads
        /// return, so a balance lookup's result can be passed in as it stands.
        /// </summary>
        FuncaoFGTSResponseSimulacao SimularPropostaFgts(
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
            List<FuncaoFGTSRequestListaPeriodoSaque> parcelas);
    }
}
