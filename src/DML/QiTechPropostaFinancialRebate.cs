using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Fee rebate of a proposal financial block.
    /// </summary>
    [DataContract]
    public class QiTechPropostaFinancialRebate
    {
        [DataMember]
        public string fee_type { get; set; }

        [DataMember]
        public string amount_type { get; set; }

        [DataMember]
        public double amount { get; set; }
    }
}
