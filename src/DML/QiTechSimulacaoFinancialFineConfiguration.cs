using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Late-payment fine settings of a payroll loan simulation request.
    /// </summary>
    [DataContract]
    public class QiTechSimulacaoFinancialFineConfiguration
    {
        [DataMember]
        public string interest_base { get; set; }

        [DataMember]
        public double monthly_rate { get; set; }

        [DataMember]
        public double contract_fine_rate { get; set; }
    }
}
