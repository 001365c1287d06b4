/*
 * Extends FinancialBase with the schedule, rate, grace and fine settings of an FGTS simulation
 * request. It is nested under QiTechFGTSSimulacaoParcial.financial.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Financial block of an FGTS simulation request.
    /// </summary>
    [DataContract]
    public class QiTechFGTSSimulacaoFinancial : FinancialBase
    {
        [DataMember]
        public int number_of_installments { get; set; }

        /// <summary>
        /// Each entry pairs a due date, as text, with a total amount.
        /// </summary>
        [DataMember]
        public List<QiTechFGTSSimulacaoFinancialDesired> desired_installments { get; set; }

        [DataMember]
        public string disbursement_date { get; set; }

        [DataMember]
        public string interest_type { get; set; }

        [DataMember]
        public string credit_operation_type { get; set; }

        [DataMember]
        public int interest_grace_period { get; set; }

        [DataMember]
        public int principal_grace_period { get; set; }

        /// <summary>
        /// Reuses the proposal fine class, not QiTechSimulacaoFinancialFineConfiguration.
        /// </summary>
        [DataMember]
        public QiTechPropostaFinancialFineConfiguration fine_configuration { get; set; }

        [DataMember]
        public double annual_interest_rate { get; set; }

        /// <summary>
        /// Typed as a list of object, so any item type can be placed in it;
        /// QiTechPropostaFinancialRebate is not referenced here.
        /// </summary>
        [DataMember]
        public List<object> rebates { get; set; }
    }
}
