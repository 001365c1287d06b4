using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// External fee of a simulation disbursement option.
    /// </summary>
    [DataContract]
    public class QiTechResponseSimulacaoExternalFees
    {
        [DataMember]
        public string fee_type { get; set; }

        [DataMember]
        public double fee_amount { get; set; }
    }
}
