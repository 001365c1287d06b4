using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// FGTS balance (and TC eligibility) query request.
    /// </summary>
    [DataContract]
    public class QiTechFGTSConsultaSaldo
    {
        [DataMember]
        public string document_number { get; set; }
    }
}
