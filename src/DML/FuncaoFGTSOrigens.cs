/*
 * Holds up to five origin codes of an FGTS simulation request as separate strings; with no
 * DataMember Name each property name is the wire key, so renaming one changes the payload.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Origin codes of an FGTS simulation request.
    /// </summary>
    [DataContract]
    public class FuncaoFGTSOrigens
    {
        [DataMember]
        public string CodigoOrigem1 { get; set; }

        [DataMember]
        public string CodigoOrigem2 { get; set; }

        [DataMember]
        public string CodigoOrigem3 { get; set; }

        [DataMember]
        public string CodigoOrigem4 { get; set; }

        [DataMember]
        public string CodigoOrigem5 { get; set; }
    }
}
