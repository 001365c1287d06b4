using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Client of an FGTS simulation request.
    /// </summary>
    [DataContract]
    public class FuncaoFGTSCliente
    {
        [DataMember]
        public string CPF { get; set; }

        [DataMember]
        public string DataNascimento { get; set; }
    }
}
