/*
 * Account-creation payload made of type and role strings, one nested object each for general,
 * address, financial, job, bank and contact data, and lists of documents and archives.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BitCapitalCreateAccount
    {
        /// <summary>
        /// The lower-case property names are used as the wire field names, because no DataMember
        /// sets a Name.
        /// </summary>
        [DataMember]
        public string type { get; set; }

        [DataMember]
        public string role { get; set; }

        [DataMember]
        public BitCapitalCreateAccountGeneral general { get; set; }

        [DataMember]
        public BitCapitalCreateAccountAddress address { get; set; }

        [DataMember]
        public BitCapitalCreateAccountFinancial financial { get; set; }

        [DataMember]
        public BitCapitalCreateAccountJob job { get; set; }

        [DataMember]
        public BitCapitalCreateAccountBank bank { get; set; }

        [DataMember]
        public BitCapitalCreateAccountContact contact { get; set; }

        [DataMember]
        public List<BitCapitalCreateAccountDocuments> documents { get; set; }

        [DataMember]
        public List<BitCapitalCreateAccountArchives> archives { get; set; }
    }
}
