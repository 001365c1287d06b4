/*
 * Describes an event payload reporting a CCB proposal. It has an event header (time, key, status,
 * type) wrapping data with the borrower, a contract number with its URLs, and the disbursement
 * options.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechResponsePropostaCCB 
    {
        /// <summary>
        /// A DateTime, so an incoming value must be readable as a date by the serializer. An absent
        /// value leaves DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime event_datetime { get; set; }
        [DataMember]
        public string key { get; set; }
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public string webhook_type { get; set; }
        [DataMember]
        public QiTechResponsePropostaDataCCB data { get; set; }
    }

    [DataContract]
    public class QiTechResponsePropostaDataCCB
    {
        [DataMember]
        public QiTechResponsePropostaBorrower borrower { get; set; }
        [DataMember]
        public QiTechResponsePropostaContractCCB contract { get; set; }
        /// <summary>
        /// Stays null when the key is absent, so readers should check before iterating.
        /// </summary>
        [DataMember]
        public List<QiTechResponsePropostaDisbursementOptions> disbursement_options { get; set; }
    }

    [DataContract]
    public class QiTechResponsePropostaContractCCB
    {
        [DataMember]
        public string number { get; set; }
        /// <summary>
        /// Stays null when absent; the count of URLs is not fixed by this class.
        /// </summary>
        [DataMember]
        public List<string> urls { get; set; }
    }
}
