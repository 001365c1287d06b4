/*
 * One installment in a schedule, with its due date and its amount.
 */
using System;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BitCapitalInstallments
    {
        [DataMember]
        public DateTime due_date { get; set; }

        [DataMember]
        public double amount { get; set; }

    }
}
