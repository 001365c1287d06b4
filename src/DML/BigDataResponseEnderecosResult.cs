/*
 * One address result, holding the matched keys and the extended address block found for them.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BigDataResponseEnderecosResult
    {
        [DataMember]
        public string MatchKeys { get; set; }

        [DataMember]
        public BigDataResponseEnderecosExtended ExtendedAddresses { get; set; }
    }
}
