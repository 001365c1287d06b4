/*
 * One result entry, holding the keys it matched on as a single string and the basic personal data
 * that was found.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BigDataResponseDadosBasicosResult
    {
        [DataMember]
        public string MatchKeys { get; set; }

        [DataMember]
        public BigDataResponseDadosBasicosResultBasicData BasicData { get; set; }
    }
}
