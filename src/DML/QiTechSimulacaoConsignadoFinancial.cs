/*
 * Carries a simulation's financial terms as a data contract, each property serialized under its
 * own snake_case name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechSimulacaoConsignadoFinancial

    {
        /// <summary>
        /// Dates stay plain strings; no format is checked here.
        /// </summary>
        [DataMember]
        public string first_due_date { get; set; }
        /// <summary>
        /// Only these two amounts are nullable; the other int and double fields default to zero
        /// when unset.
        /// </summary>
        [DataMember]
        public double? installment_face_value { get; set; }
        [DataMember]
        public double? disbursed_amount { get; set; }
        [DataMember]
        public string disbursement_date { get; set; }
        [DataMember]
        public int limit_days_to_disburse { get; set; }
        [DataMember]
        public int number_of_installments { get; set; }
        [DataMember]
        public double monthly_interest_rate { get; set; }
        [DataMember]
        public string interest_type { get; set; }
        [DataMember]
        public QiTechSimulacaoFinancialFineConfiguration fine_configuration { get; set; }
        [DataMember]
        public string credit_operation_type { get; set; }
        [DataMember]
        public int interest_grace_period { get; set; }
        [DataMember]
        public int principal_grace_period { get; set; }
        /// <summary>
        /// Rebate entries are untyped objects, accepting any element shape.
        /// </summary>
        [DataMember]
        public List<object> rebates { get; set; }
    }
}
