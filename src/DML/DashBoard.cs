/*
 * Plain data shapes for a dashboard: DashBoard groups two lists of per-situation proposal totals
 * with a store summary, and DashBoard_TopLojas describes one store with its proposal count and
 * value. Unlike most classes in this namespace, none of them carries the Serializable attribute.
 */
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    public class DashBoard
    {
        /// <summary>
        /// Both lists stay null until assigned.
        /// </summary>
        public List<DashBoard_PropostasCadastradas> PropostasCadastradas { get; set; }

        public List<DashBoard_PropostasCadastradas> PropostasCadastradas2 { get; set; }

        public DashBoard_Lojas Lojas { get; set; }
    }

    /// <summary>
    /// One row per proposal situation with its count, total value and percentage.
    /// </summary>
    public class DashBoard_PropostasCadastradas
    {
        public string SituacaoProposta { get; set; }
        public int Quantidade { get; set; }
        public double Valor { get; set; }
        public double Percentual { get; set; }
    }

    public class DashBoard_Lojas
    {
        /// <summary>
        /// Store counts are doubles here, unlike the int counts in the proposal rows.
        /// </summary>
        public double QuantidadeTotal { get; set; }

        public double QuantidadeAtivas { get; set; }

        public double QuantidadeProspeccao { get; set; }

        public double Quantidade30Dias { get; set; }

        public double Quantidade60Dias { get; set; }

        public double Quantidade90Dias { get; set; }
    }

    public class DashBoard_TopLojas
    {
        public int CodigoLoja { get; set; }
        public string NomeLoja { get; set; }
        public int QuantidadePropostas { get; set; }

        public double ValorPropostas { get; set; }
    }
}
