/*
 * Maps a J17 FGTS balance response as a message plus a data object holding the query id, an error
 * string and the periods list. A missing data key leaves data null, so check it before reading id,
 * error or periodos.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// J17 FGTS balance response (first answer and callback).
    /// </summary>
    [DataContract]
    public class J17ResponseConsultaSaldo
    {
        [DataMember]
        public string message { get; set; }

        [DataMember]
        public J17ResponseConsultaSaldoData data { get; set; }
    }

    [DataContract]
    public class J17ResponseConsultaSaldoData
    {
        [DataMember]
        public string id { get; set; }

        [DataMember]
        public string error { get; set; }

        [DataMember]
        public List<J17ResponseConsultaSaldoDataPeriodos> periodos { get; set; }
    }
}
