/*
 * Serializable rule for one employer giving a financed value range, from ValorFinanciadoInicial to
 * ValorFinanciadoFinal, with a minimum troco amount and percentage for that range.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class EmpregadorRefinCompra
    {
        public int CodigoEmpregador { get; set; }

        public double ValorFinanciadoInicial { get; set; }

        public double ValorFinanciadoFinal { get; set; }

        public double ValorTrocoMinimo { get; set; }

        public double PercentualTrocoMinimo { get; set; }
    }
}
