/*
 * Same shape as the basic-data query, but fixed to the extended-addresses dataset, so only the
 * search term q varies.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BigDataRequestEnderecos
    {
        [DataMember]
        public int Limit { get => 1; }

        [DataMember]
        public string q { get; set; }

        [DataMember]
        public string Datasets { get => "addresses_extended"; }
    }
}
