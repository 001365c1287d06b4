using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Payment-transfer data for a proposal's release: the bank slip, the destination account and
    /// the installments being purchased. Both the slip and the account fields are present, so which
    /// payment path applies depends on the caller, not on this class. The slip value and the slip
    /// balance are kept separately, so a partial payment can be reflected in SaldoBoleto.
    /// LinhaDigitavel and QRCode represent the same slip in two forms.
    /// </summary>
    [Serializable]
    public class PropostaTransfer
    {
        /// <summary>
        ///  Número da Proposta Transfer.
        /// </summary>
        public int NumeroProposta { get; set; }

        /// <summary>
        ///  Número da Liberação.
        /// </summary>
        public int NumeroLiberacao { get; set; }

        /// <summary>
        ///  Código do Banco.
        /// </summary>
        public string CodigoBanco { get; set; }

        /// <summary>
        ///  Código do Desconto.
        /// </summary>
        public string CodigoDesconto { get; set; }

        /// <summary>
        ///  Número do contrato.
        /// </summary>
        public string NumeroContrato { get; set; }

        /// <summary>
        ///  Número do ID do contrato no Simulador.
        /// </summary>
        public string IDContrato { get; set; }

        /// <summary>
        ///  Valor da Parcela do contrato.
        /// </summary>
        public double ValorPMT { get; set; }

        /// <summary>
        ///  Linha Digitavel de pagto do boleto.
        /// </summary>
        public string LinhaDigitavel { get; set; }

        /// <summary>
        ///  QR Code de pagto do boleto.
        /// </summary>
        public string QRCode { get; set; }

        /// <summary>
        ///  Data de vencimento do boleto.
        /// </summary>
        public DateTime DataVencimentoBoleto { get; set; }

        /// <summary>
        ///  Valor do Boleto.
        /// </summary>
        public double ValorBoleto { get; set; }

        /// <summary>
        ///  Saldo do Boleto.
        /// </summary>
        public double SaldoBoleto { get; set; }

        /// <summary>
        ///  Tipo do Histórico da Liberação.
        /// </summary>
        public string TipoHistoricoLiberacao { get; set; }

        /// <summary>
        ///  Cçodigo do Histórico da Liberação.
        /// </summary>
        public string CodigoHistoricoLiberacao { get; set; }

        /// <summary>
        /// Descrição do Histórico da Liberação.
        /// </summary>
        public string DescricaoHistoricoLiberacao { get; set; }

        /// <summary>
        /// Data CTC da Proposta.
        /// </summary>
        public DateTime DataCTC { get; set; }

        /// <summary>
        /// NUCTC da Proposta.
        /// </summary>
        public string NUCTC { get; set; }

        /// <summary>
        /// Prazo da Proposta.
        /// </summary>
        public int Prazo { get; set; }

        /// <summary>
        /// Bank, branch, account and check digit of the transfer destination, stored as strings so
        /// leading zeros are preserved.
        /// </summary>
        public string TransfBanco { get; set; }

        public string TransfAgencia { get; set; }

        public string TransfConta { get; set; }

        public string TransfDVConta { get; set; }

        /// <summary>
        /// CNPJ of the destination account holder.
        /// </summary>
        public string CNPJConta { get; set; }

        /// <summary>
        /// Raw JSON of the query that produced this data.
        /// </summary>
        public string JSONConsulta { get; set; }

        public IXTEREN.Consig.DML.TiposConsig.TipoProposta TipoProposta { get; set; }

        /// <summary>
        ///  Lista de Parcelas Refin Compra.
        /// </summary>
        public PropostaRefinParcelas ParcelasRefinCompra { get; set; }

        /// <summary>
        ///  Código ID externo da Proposta.
        /// </summary>
        public string IDExterno { get; set; }
    }

    /// <summary>
    /// List of transfer records.
    /// </summary>
    [Serializable]
    public class PropostasTransfer : List<PropostaTransfer>
    {
        public PropostasTransfer() { }

        public PropostasTransfer(List<PropostaTransfer> pList) : base(pList) { }
    }
}
