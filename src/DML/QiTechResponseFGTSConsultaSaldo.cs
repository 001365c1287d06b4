using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Immediate answer to an FGTS balance query: the key of the later webhook.
    /// </summary>
    [DataContract]
    public class QiTechResponseFGTSConsultaSaldo
    {
        [DataMember]
        public string available_balance_key { get; set; }
    }
}
