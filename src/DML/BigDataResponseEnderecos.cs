/*
 * Address reply holding the matched results, each with its extended addresses, and the same status
 * type used by the basic-data reply.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BigDataResponseEnderecos
    {
        [DataMember]
        public List<BigDataResponseEnderecosResult> Result { get; set; }

        [DataMember]
        public BigDataResponseStatus Status { get; set; }
    }
}
