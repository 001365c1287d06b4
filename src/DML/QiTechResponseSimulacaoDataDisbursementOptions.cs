/*
 * One disbursement option of a simulation: text dates, issue and disbursed amounts, CET figures,
 * the installment schedule and two fee lists. A second class in this file holds one contract fee.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// One disbursement option of a simulation response.
    /// </summary>
    [DataContract]
    public class QiTechResponseSimulacaoDataDisbursementOptions
    {
        [DataMember]
        public string disbursement_date { get; set; }

        [DataMember]
        public string first_due_date { get; set; }

        [DataMember]
        public double issue_amount { get; set; }

        [DataMember]
        public double disbursed_issue_amount { get; set; }

        /// <summary>
        /// The only nullable amount: it stays null when the reply omits it or sends null, where the
        /// other doubles would read 0.
        /// </summary>
        [DataMember]
        public double? final_disbursement_amount { get; set; }

        [DataMember]
        public double annual_cet { get; set; }

        [DataMember]
        public double cet { get; set; }

        [DataMember]
        public double total_pre_fixed_amount { get; set; }

        [DataMember]
        public double iof_amount { get; set; }

        /// <summary>
        /// Kept in the order received; no sorting is done here.
        /// </summary>
        [DataMember]
        public List<QiTechResponseSimulacaoInstallments> installments { get; set; }

        [DataMember]
        public List<QiTechResponseSimulacaoContractFees> contract_fees { get; set; }

        [DataMember]
        public List<QiTechResponseSimulacaoExternalFees> external_contract_fees { get; set; }
    }

    /// <summary>
    /// A contract fee pair with the same shape as QiTechResponseSimulacaoExternalFees, but kept as
    /// a separate type.
    /// </summary>
    [DataContract]
    public class QiTechResponseSimulacaoContractFees
    {
        [DataMember]
        public string fee_type { get; set; }

        [DataMember]
        public double fee_amount { get; set; }
    }
}
