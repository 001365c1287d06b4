/*
 * Query for a single basic-data record: only q can be set, while Limit and Datasets come from
 * fixed getters.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BigDataRequestDadosBasicos
    {
        [DataMember]
        public int Limit { get => 1; }

        [DataMember]
        public string q { get; set; }

        [DataMember]
        public string Datasets { get => "basic_data"; }
    }
}
