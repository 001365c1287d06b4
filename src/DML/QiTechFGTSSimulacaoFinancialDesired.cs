using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Desired installment of an FGTS simulation request.
    /// </summary>
    [DataContract]
    public class QiTechFGTSSimulacaoFinancialDesired
    {
        [DataMember]
        public string due_date { get; set; }

        [DataMember]
        public double total_amount { get; set; }
    }
}
