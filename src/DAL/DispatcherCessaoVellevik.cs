using IXTEREN.Acesso;
using IXTEREN.Consig.DML;
using System;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Dispatcher para acesso às operações de cessão
    /// </summary>
    internal class DispatcherCessaoVellevik : DispatcherBaseJD
    {
        #region Nome de Procedures
        private const string PROC_CESSAO_VELLEVIK_INCLUIR = "IXTEREN_SP_CESSAO_VELLEVIK_INCLUIR_V1";
        #endregion

        /// <summary>
        /// Incluir a operação de cessão
        /// </summary>
        /// <param name="pCodigoRegistro">Registro da Operação</param>
        /// <param name="pCodigoCliente">Código do Cliente</param>
        /// <param name="pNumeroProposta">Número da Proposta</param>
        /// <param name="pNumeroContrato">Número do Contrato</param>
        /// <param name="pNumeroCessao">Número da Cessão</param>
        /// <param name="pCPF">CPF</param>
        /// <param name="pNumeroParcela">Número da Parcela</param>
        /// <param name="pDataParcela">Data da Parcela</param>
        /// <param name="pValorParcela">Valor da Parcela</param>
        /// <param name="pSomaValorParcela">Soma da Parcela</param>
        public void IncluirOperacaoCessaoVellevik(string pCodigoRegistro, string pCodigoCliente, int pNumeroProposta, string pNumeroContrato, string pNumeroCessao, string pCPF, int pNumeroParcela, DateTime pDataParcela, Double pValorParcela, Double pSomaValorParcela)
        {
            // The first argument is the local server time at the moment of the call, not a value
            // from the caller; the arguments are positional, so their order must match the
            // procedure.
            Object[] args = { DateTime.Now, pCodigoRegistro, pCodigoCliente, pNumeroProposta, pNumeroContrato, pNumeroCessao, pCPF, pNumeroParcela, pDataParcela, pValorParcela, pSomaValorParcela };

            // Each call records one instalment; a multi-instalment sale needs one call per
            // instalment, each carrying the same running sum in pSomaValorParcela as passed by the
            // caller.
            AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_VELLEVIK_INCLUIR, ref args);
        }
    }
}
