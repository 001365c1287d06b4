/*
 * Borrower block of the FGTS simulation request. All three values are strings, so person_type and
 * birth_date go out in whatever format the caller set.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Borrower of an FGTS simulation request.
    /// </summary>
    [DataContract]
    public class QiTechFGTSSimulacaoBorrower
    {
        [DataMember]
        public string person_type { get; set; }

        [DataMember]
        public string individual_document_number { get; set; }

        [DataMember]
        public string birth_date { get; set; }
    }
}
