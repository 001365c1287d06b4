/*
 * Top-level FGTS simulation request: the borrower and financial blocks, plus the target amount to
 * disburse.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// FGTS simulation request.
    /// </summary>
    [DataContract]
    public class QiTechFGTSSimulacaoParcial
    {
        [DataMember]
        public QiTechFGTSSimulacaoBorrower borrower { get; set; }

        [DataMember]
        public QiTechFGTSSimulacaoFinancial financial { get; set; }

        /// <summary>
        /// A double, so 0 is sent when it is never set.
        /// </summary>
        [DataMember]
        public double target_disbursed_amount { get; set; }
    }
}
