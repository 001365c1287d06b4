/*
 * Groups the three parts of an FGTS simulation request (client, credit condition and origins),
 * each serialized as a nested object under its property name.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// FGTS simulation request.
    /// </summary>
    [DataContract]
    public class FuncaoFGTSRequestSimulacao
    {
        [DataMember]
        public FuncaoFGTSCliente Cliente { get; set; }

        [DataMember]
        public FuncaoFGTSRequestSimulacaoCondicaoCredito CondicaoCredito { get; set; }

        [DataMember]
        public FuncaoFGTSOrigens Origens { get; set; }
    }
}
