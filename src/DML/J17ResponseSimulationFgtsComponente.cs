using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Cost component of a J17 FGTS simulation.
    /// </summary>
    [DataContract]
    public class J17ResponseSimulationFgtsComponente
    {
        [DataMember]
        public string codigo { get; set; }

        [DataMember]
        public double valor { get; set; }
    }
}
