using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Classe que representa as informações da Proposta.
    /// </summary>
    [Serializable]
    public class PropostaRefin
    {
        /// <summary>
        ///  Número da Proposta Refin.
        /// </summary>
        public int NumeroProposta { get; set; }

        /// <summary>
        ///  Código do Cliente.
        /// </summary>
        public string CodigoCliente { get; set; }

        /// <summary>
        ///  CPF do cliente.
        /// </summary>
        public string CPF { get; set; }

        /// <summary>
        ///  Matrícula do cliente.
        /// </summary>
        public string Matricula { get; set; }

        /// <summary>
        ///  Número do contrato.
        /// </summary>
        public string NumeroContrato { get; set; }

        /// <summary>
        ///  Valor do Saldo Devedor da operação.
        /// </summary>
        public double Saldo { get; set; }

        /// <summary>
        ///  Valor da Parcela do contrato.
        /// </summary>
        public double ValorParcela { get; set; }

        /// <summary>
        ///  Quantidade total de Parcelas do contrato.
        /// </summary>
        public int QuantidadeDeParcelas { get; set; }

        /// <summary>
        ///  Quantidade de Parcelas Em Aberto.
        /// </summary>
        public int QuantidadeParcAbertas { get; set; }

        /// <summary>
        ///  Quantidade de Parcelas Vencidas.
        /// </summary>
        public int QuantidadeParcVencidas { get; set; }

        /// <summary>
        ///  Quantidade de Parcelas a Vencer.
        /// </summary>
        public int QuantidadeParcAVencer { get; set; }

        /// <summary>
        ///  Código ID externo para geração de Token QR Code.
        /// </summary>
        public string IDExterno { get; set; }

        /// <summary>
        ///  Código ADE do contrato.
        /// </summary>
        public string ADE { get; set; }

        /// <summary>
        /// Codigo do Banco Original.
        /// </summary>
        public string CodigoBancoOriginal { get; set; }

        /// <summary>
        /// Taxa Efetiva Mensal.
        /// </summary>
        public double TaxaOpMes { get; set; }

        /// <summary>
        /// Taxa Efetiva Anual.
        /// </summary>
        public double TaxaOpAno { get; set; }

        /// <summary>
        /// Informa se será gerado o QRCode de liquidação.
        /// </summary>
        public bool GeraQrCode { get; set; }

        /// <summary>
        /// Informa se será Intencionado a compra.
        /// </summary>
        public bool IntencionarCompra { get; set; }

        /// <summary>
        /// Origem da proposta
        /// </summary>
        public TiposConsig.OrigemProposta OrigemProposta { get; set; }

        /// <summary>
        /// Lista de Parcelas Refin.
        /// </summary>
        public PropostaRefinParcelas ParcelasRefin { get; set; }
    }
}
