/*
 * Describes the loan operation sent in a credit request: product type, IOF, insurance and TAC
 * amounts, term, installment, issue and first due dates, total value, and the bank, branch and
 * account. Money and rate values are doubles, so they carry binary floating-point rounding.
 */
using System;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public sealed class BancoPaulistaOperacoes
    {
        [DataMember]
        public string TipoProduto { get; set; }

        [DataMember]
        public double ValorIOF { get; set; }

        /// <summary>
        /// TaxaMes is a plain double, and this class does not fix whether it holds a percent or a
        /// fraction.
        /// </summary>
        [DataMember]
        public double TaxaMes { get; set; }

        [DataMember]
        public int Prazo { get; set; }

        [DataMember]
        public double ValorParcela { get; set; }

        [DataMember]
        public DateTime DataEmissao { get; set; }

        [DataMember]
        public DateTime DataPrimeiroVencimento { get; set; }

        [DataMember]
        public double ValorOperacao { get; set; }

        [DataMember]
        public string Banco { get; set; }

        [DataMember]
        public string Agencia { get; set; }

        [DataMember]
        public string Conta { get; set; }

        [DataMember]
        public double ValorSeguro { get; set; }

        [DataMember]
        public double ValorTAC { get; set; }
    }
}
