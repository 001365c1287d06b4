/*
 * One fee, with its type, an amount that may be null, and a flag saying whether it is embedded.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BitCapitalFees
    {
        [DataMember]
        public string type { get; set; }

        [DataMember]
        public double? amount { get; set; }

        [DataMember]
        public bool embedded { get; set; }
    }
}
