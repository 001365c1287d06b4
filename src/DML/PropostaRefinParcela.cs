using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Classe que representa as informações da Parcela de uma Proposta Refin.
    /// </summary>
    [Serializable]
    public class PropostaRefinParcela
    {
        /// <summary>
        ///  Númedo do Contrato.
        /// </summary>
        public string NumeroContrato { get; set; }

        /// <summary>
        ///  Número da Parcela.
        /// </summary>
        public int NumeroParcela { get; set; }

        /// <summary>
        ///  Valor da Parcma Inteira.
        /// </summary>
        public double ValorParcela { get; set; }

        /// <summary>
        ///  Valor do Saldo da Parcela.
        /// </summary>
        public double SaldoParcela { get; set; }

        /// <summary>
        ///  Data de vencimento da Parcela.
        /// </summary>
        public DateTime DataDeVencimento { get; set; }

        /// <summary>
        ///  Valor da Parcela confirmado para pagamento.
        /// </summary>
        public double ValorConfirmado { get; set; }

        /// <summary>
        ///  Número do Título (parcela) no PROMO. 
        /// </summary>
        public string NumeroTitulo { get; set; }
    }

}
