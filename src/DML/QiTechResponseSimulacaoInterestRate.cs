using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Pre-fixed interest rate, as fractions.
    /// </summary>
    [DataContract]
    public class QiTechResponseSimulacaoInterestRate
    {
        [DataMember]
        public double annual_rate { get; set; }

        [DataMember]
        public double monthly_rate { get; set; }
    }
}
