using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Late-payment fine and interest settings of a proposal financial block.
    /// </summary>
    [DataContract]
    public class QiTechPropostaFinancialFineConfiguration
    {
        [DataMember]
        public double contract_fine_rate { get; set; }

        [DataMember]
        public string interest_base { get; set; }

        [DataMember]
        public double monthly_rate { get; set; }
    }
}
