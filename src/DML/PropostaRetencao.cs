/*
 * Describes a retention proposal as a serializable record. It holds identifiers, the interested
 * institution and correspondent, rates, installment terms and dates, with complementary operation
 * and client data kept in nested objects.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class PropostaRetencao
    {
        #region Campos DML - Proposta

        /// <summary>
        ///  Número da Proposta de Retenção.
        /// </summary>
        public int NumeroPropostaRetencao { get; set; }

        public string IdentificadorBPO { get; set; }

        public string NUCTC { get; set; }

        public string NumeroContrato { get; set; }

        public string CNPJIFInteressada { get; set; }

        public string CodigoIFInteressada { get; set; }

        public string NomeIFInteressada { get; set; }

        public int CodigoCorrespondente { get; set; }

        public int CodigoLoja { get; set; }

        public string CodigoCorrespondenteExterno { get; set; }

        public string CNPJCorrespondente { get; set; }

        public double TaxaJurosNominal { get; set; }

        public double TaxaJurosEfetiva { get; set; }

        public double TaxaJurosCET { get; set; }

        public int QuantidadeDeParcelas { get; set; }

        public double ValorParcela { get; set; }

        public double ValorOperacao { get; set; }

        public DateTime DataDeCadastro { get; set; }

        public DateTime DataDeSolicitacao { get; set; }

        public DateTime DataLimite { get; set; }

        #endregion Campos DML - Proposta

        #region Dados Complementares

        /// <summary>
        /// DadosOperacao and DadosCliente have no initializer, so they stay null until assigned,
        /// and readers must check them before use.
        /// </summary>
        public PropostaRetencaoOperacao DadosOperacao { get; set; }

        public ClienteRetencao DadosCliente { get; set; }

        /// <summary>
        /// NumeroPropostaOriginal is kept apart from NumeroPropostaRetencao, and this class does
        /// not relate the two values.
        /// </summary>
        public int NumeroPropostaOriginal { get; set; }

        #endregion Dados Complementares
    }
}
