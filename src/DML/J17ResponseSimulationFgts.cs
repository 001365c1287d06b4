/*
 * J17 simulation reply: the request id sits at the top level and every figure sits in the nested
 * data object.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// J17 FGTS simulation response.
    /// </summary>
    [DataContract]
    public class J17ResponseSimulationFgts
    {
        [DataMember]
        public string requestId { get; set; }

        [DataMember]
        public J17ResponseSimulationFgtsData data { get; set; }
    }
}
