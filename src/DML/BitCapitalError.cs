/*
 * Error reply holding a numeric code and its description, marked both Serializable and
 * DataContract.
 */
using System;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    [DataContract]
    public class BitCapitalError
    {
        [DataMember]
        public int code { get; set; }

        [DataMember]
        public string description { get; set; }
    }
}
