/*
 * Basic-data reply holding a list of matched results and a status object whose per-dataset lists
 * report codes and messages.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BigDataResponseDadosBasicos
    {
        [DataMember]
        public List<BigDataResponseDadosBasicosResult> Result { get; set; }

        [DataMember]
        public BigDataResponseStatus Status { get; set; }
    }
}
