/*
 * Serializable disbursement record for one proposal: base, simulation and release dates, loan,
 * TAC, IOF and released amounts, installment value, two CET rates, the club benefit value, a key
 * string and the first and last due dates.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class Desembolso
    {
        public int NumeroProposta { get; set; }

        public DateTime DataBase { get; set; }

        public DateTime DataSimulacao { get; set; }
        
        public DateTime DataLiberacao { get; set; }

        public double ValorEmprestimo { get; set; }

        public double ValorTAC { get; set; }

        public double ValorIOF { get; set; }

        public double ValorLiberado { get; set; }

        public double ValorParcela { get; set; }

        public double TaxaCETAM { get; set; }

        public double TaxaCETAA { get; set; }

        public double ValorClubeBeneficios { get; set; }

        /// <summary>
        /// The only reference-typed member, so it is the only one that is null on a new instance.
        /// </summary>
        public string KeyDesembolso { get; set; }
        public DateTime DataPrimeiroVencimento { get; set; }

        public DateTime DataUltimoVencimento { get; set; }

    }

}
