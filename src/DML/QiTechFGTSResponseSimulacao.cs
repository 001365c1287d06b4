/*
 * Carries fee entries and per-installment rows of a payment schedule as serializable data
 * contracts. No DataMember sets a Name, so each wire field name is the property name as written,
 * and renaming a property changes which field it binds to.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    #region QiTechFGTSResponseSimulacao Subclasses

    [DataContract]
    public class QiTechFGTSResponseSimulacaoFees
    {
        [DataMember]
        public double amount { get; set; }

        [DataMember]
        public double fee_amount { get; set; }

        [DataMember]
        public string amount_type { get; set; }

        [DataMember]
        public string fee_type { get; set; }
    }

    /// <summary>
    /// One installment row. Dates arrive as strings and amounts as doubles. Nothing here parses the
    /// dates or checks that the amount fields add up, so consumers must do that themselves.
    /// </summary>
    [DataContract]
    public class QiTechFGTSResponseSimulacaoInstallments
    {
        [DataMember]
        public string business_due_date { get; set; }

        [DataMember]
        public int calendar_days { get; set; }

        [DataMember]
        public string due_date { get; set; }

        [DataMember]
        public double due_principal { get; set; }

        [DataMember]
        public bool has_interest { get; set; }

        [DataMember]
        public int installment_number { get; set; }

        [DataMember]
        public double pre_fixed_amount { get; set; }

        [DataMember]
        public double principal_amortization_amount { get; set; }

        [DataMember]
        public double tax_amount { get; set; }

        [DataMember]
        public double total_amount { get; set; }

        [DataMember]
        public double workdays { get; set; }
    }
    #endregion
}
