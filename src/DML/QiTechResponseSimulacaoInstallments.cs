/*
 * One schedule row: the installment number, due-date text, day count, and the principal, pre-fixed
 * and total amounts.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// One installment of a simulation or debt-inquiry schedule.
    /// </summary>
    [DataContract]
    public class QiTechResponseSimulacaoInstallments
    {
        [DataMember]
        public int installment_number { get; set; }

        [DataMember]
        public string due_date { get; set; }

        /// <summary>
        /// An integer day count as received; nothing here checks it against due_date.
        /// </summary>
        [DataMember]
        public int calendar_days { get; set; }

        [DataMember]
        public double principal_amortization_amount { get; set; }

        [DataMember]
        public double pre_fixed_amount { get; set; }

        [DataMember]
        public double total_amount { get; set; }
    }
}
