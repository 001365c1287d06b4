using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// One withdrawal period of a J17 FGTS balance.
    /// </summary>
    [DataContract]
    public class J17ResponseConsultaSaldoDataPeriodos
    {
        [DataMember]
        public double valorAntecipar { get; set; }

        [DataMember]
        public string dataVencimento { get; set; }
    }
}
