/*
 * One period of a balance, with its total amount, its release date and the portion still
 * available.
 */
using System;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    [DataContract]
    public class BitCapitalPeriods
    {
        [DataMember]
        public double amount { get; set; }

        [DataMember]
        public DateTime release_date { get; set; }

        [DataMember]
        public double available_amount { get; set; }
    }
}
