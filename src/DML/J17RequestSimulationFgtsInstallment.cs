using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// One installment of a J17 FGTS simulation request.
    /// </summary>
    [DataContract]
    public class J17RequestSimulationFgtsInstallment
    {
        [DataMember]
        public string expirationDate { get; set; }

        [DataMember]
        public double value { get; set; }

        [DataMember]
        public double anticipateValue { get; set; }
    }
}
