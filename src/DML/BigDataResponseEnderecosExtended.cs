/*
 * Wraps the address list of one result, so a single match can carry several addresses.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BigDataResponseEnderecosExtended
    {
        [DataMember]
        public List<BigDataResponseEnderecosExtendedAddresses> Addresses { get; set; }
    }
}
