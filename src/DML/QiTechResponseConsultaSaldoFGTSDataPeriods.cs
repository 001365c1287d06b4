using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// One withdrawal period of an FGTS balance.
    /// </summary>
    [DataContract]
    public class QiTechResponseConsultaSaldoFGTSDataPeriods
    {
        [DataMember]
        public double amount { get; set; }

        [DataMember]
        public string due_date { get; set; }
    }
}
