/*
 * Reply to a document call, carrying only a hash and a message text.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public sealed class BancoPaulistaResponseDocumento
    {
        [DataMember]
        public string hash { get; set; }

        [DataMember]
        public string mensagem { get; set; }
    }
}
