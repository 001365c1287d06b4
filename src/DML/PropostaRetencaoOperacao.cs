using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Balance and term snapshot of the contract under retention. The parcel counts and due dates
    /// are recorded values and are not recomputed here, so open, overdue and upcoming counts may
    /// not add up to QuantidadeParcelas. Each code field has an external-code twin; the two are set
    /// separately, and nothing here keeps them consistent, so any update to one side has to touch
    /// the other as well.
    /// </summary>
    [Serializable]
    public class PropostaRetencaoOperacao
    {
        /// <summary>
        ///  Número da Proposta de Retenção.
        /// </summary>
        public int NumeroPropostaRetencao { get; set; }

        /// <summary>
        ///  Número do Contrato.
        /// </summary>
        public string NumeroContrato { get; set; }

        /// <summary>
        ///  Valor do Saldo da Operação.
        /// </summary>
        public double SaldoOperacao { get; set; }

        /// <summary>
        ///  Data do Saldo.
        /// </summary>
        public DateTime DataSaldo { get; set; }

        /// <summary>
        ///  Data Base.
        /// </summary>
        public DateTime DataBase { get; set; }

        /// <summary>
        ///  Data da 1ª Parcela em Aberto.
        /// </summary>
        public DateTime Data1VctoAberto { get; set; }

        /// <summary>
        ///  Data do último Vencimento.
        /// </summary>
        public DateTime DataUltimoVencimento { get; set; }

        /// <summary>
        ///  Valor da Parcela.
        /// </summary>
        public double ValorParcela { get; set; }

        /// <summary>
        ///  Valor do IOF.
        /// </summary>
        public double ValorIOF { get; set; }

        /// <summary>
        ///  Taxa Efetiva Mensal.
        /// </summary>
        public double TaxaEfetivaAM { get; set; }

        /// <summary>
        ///  Taxa Efetiva Anual.
        /// </summary>
        public double TaxaEfetivaAA { get; set; }

        /// <summary>
        ///  Taxa CET Mensal.
        /// </summary>
        public double TaxaCETAM { get; set; }

        /// <summary>
        ///  Taxa CET Anual.
        /// </summary>
        public double TaxaCETAA { get; set; }

        /// <summary>
        ///  Quantidade de Parcelas.
        /// </summary>
        public int QuantidadeParcelas { get; set; }

        /// <summary>
        ///  Quantidade de Parcelas Em Aberto.
        /// </summary>
        public int QuantidadeParcelasAberto { get; set; }

        /// <summary>
        ///  Quantidade de Parcelas Vencidas.
        /// </summary>
        public int QuantidadeParcelasVencidas { get; set; }

        /// <summary>
        ///  Quantidade de Parcelas a Vencer.
        /// </summary>
        public int QuantidadeParcelasAVencer { get; set; }

        /// <summary>
        /// Promotora original do Contrato.
        /// </summary>
        public int CodigoPromotora { get; set; }

        /// <summary>
        /// Código Externo da Promotora original do Contrato.
        /// </summary>
        public string CodigoPromotoraExterno { get; set; }

        /// <summary>
        /// Empregador do Contrato.
        /// </summary>
        public int CodigoEmpregador { get; set; }

        /// <summary>
        /// Código Externo do Empregador do Contrato.
        /// </summary>
        public string CodigoEmpregadorExterno { get; set; }

        /// <summary>
        ///  Código da Consignatária.
        /// </summary>
        public int CodigoOrgao { get; set; }

        /// <summary>
        ///  Código Externo da Consignatária.
        /// </summary>
        public string CodigoOrgaoExterno { get; set; }

        /// <summary>
        ///  Observação.
        /// </summary>
        public string Observacao { get; set; }
    }
}
