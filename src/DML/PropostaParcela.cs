/*
 * Holds one installment of a proposal as a serializable record implementing IPropostaParcela. It
 * carries the installment number, due date, total value, the principal and interest amounts, the
 * title number and the number of the proposal it belongs to.
 */
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Interfaces;
using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Classe que representa as informações da Parcela da Proposta.
    /// </summary>
    [Serializable]
    public class PropostaParcela : IPropostaParcela
    {
        public int NumeroParcela { get; set; }
        public double ValorParcela { get; set; }

        public DateTime DataVencimento { get; set; }

        public double ValorPrincipal { get; set; }

        public double ValorJuros { get; set; }

        public string NumeroTitulo { get; set; }

        public int NumeroProposta { get; set; }
        public double ValorFee1 { get; set; }
    }
}
