/*
 * Withdrawal simulation request with the amount, installment count, periods and fees, plus release
 * and first due dates. Those dates are strings, unlike the DateTime fields of BitCapitalPeriods,
 * so the caller sets their text format.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BitCapitalRequestSimularSaque
    {
        [DataMember]
        public double amount { get; set; }

        [DataMember]
        public string loan_release_date { get; set; }

        [DataMember]
        public string first_installment_due_date { get; set; }

        [DataMember]
        public int number_of_installments { get; set; }

        [DataMember]
        public List<BitCapitalPeriods> periods { get; set; }

        [DataMember]
        public List<BitCapitalFees> fees { get; set; }
    }
}
