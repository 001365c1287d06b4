/*
 * Body of a J17 FGTS simulation request: cpf, date and type as strings, the installments as a
 * list, and the TC charge as an object, each keyed by its property name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// J17 FGTS simulation request.
    /// </summary>
    [DataContract]
    public class J17RequestSimulationFgts
    {
        [DataMember]
        public string Cpf { get; set; }

        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public List<J17RequestSimulationFgtsInstallment> Installment { get; set; }

        [DataMember]
        public J17RequestOperationFgtsTC Tc { get; set; }
    }
}
