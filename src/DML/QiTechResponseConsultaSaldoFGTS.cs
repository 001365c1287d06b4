/*
 * Webhook with an FGTS balance result: a status string and a data object that holds the error
 * fields and the list of withdrawal periods.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// FGTS balance webhook.
    /// </summary>
    [DataContract]
    public class QiTechResponseConsultaSaldoFGTS
    {
        [DataMember]
        public string status { get; set; }

        [DataMember]
        public QiTechResponseConsultaSaldoFGTSData data { get; set; }
    }

    [DataContract]
    public class QiTechResponseConsultaSaldoFGTSData
    {
        [DataMember]
        public string error_enumerator { get; set; }

        [DataMember]
        public string error_description { get; set; }

        /// <summary>
        /// Null when the webhook sends no periods; each item is one due date with its amount.
        /// </summary>
        [DataMember]
        public List<QiTechResponseConsultaSaldoFGTSDataPeriods> periods { get; set; }
    }
}
