/*
 * Balance query giving the number of periods to consider and the fees to apply.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BitCapitalRequestConsultaSaldo
    {
        [DataMember]
        public int number_of_periods { get; set; }

        [DataMember]
        public List<BitCapitalFees> fees { get; set; }
    }
}
