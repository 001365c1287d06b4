using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Withdrawal periods sent with an FGTS simulation.
    /// </summary>
    [DataContract]
    public class FuncaoFGTSRequestParcelas
    {
        [DataMember]
        public List<FuncaoFGTSRequestListaPeriodoSaque> ListaPeriodoSaque { get; set; }
    }
}
