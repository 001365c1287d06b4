/*
 * Carries a proposal's simulation inputs as settable, serializable values: grace period, simulated
 * amount, calculation type code and total margin.
 */
using IXTEREN.Padrao;
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class PropostaParametrosSimulacao
    {
        public int CarenciaSimulada { get; set; }

        public double ValorSimulado { get; set; }

        public int TpCalcSimulacao { get; set; }

        public double ValorMargemTotal { get; set; }
    }
}
