/*
 * Maps an FGTS simulation response: the credit conditions, wrapped in a holder around
 * ListaCondicaoCredito, and an upper-case STATUS block whose property name is also its wire key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// FGTS simulation response.
    /// </summary>
    [DataContract]
    public class FuncaoFGTSResponseSimulacao
    {
        [DataMember]
        public FuncaoFGTSResponseCondicoesCredito CondicoesCredito { get; set; }

        [DataMember]
        public FuncaoFGTSStatus STATUS { get; set; }
    }

    [DataContract]
    public class FuncaoFGTSResponseCondicoesCredito
    {
        [DataMember]
        public List<FuncaoFGTSResponseCondicaoCredito> ListaCondicaoCredito { get; set; }
    }
}
