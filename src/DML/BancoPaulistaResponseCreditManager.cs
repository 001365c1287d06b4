/*
 * Reply to a credit request, carrying a hash, a message text and the proposal identifier as a
 * string.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public sealed class BancoPaulistaResponseCreditManager
    {
        [DataMember]
        public string hash { get; set; }

        [DataMember]
        public string mensagem { get; set; }

        [DataMember]
        public string Proposta { get; set; }

    }
}
