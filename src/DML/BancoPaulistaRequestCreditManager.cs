/*
 * Request body that pairs one applicant with one operation, each held as a nested data-contract
 * object.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public sealed class BancoPaulistaRequestCreditManager
    {
        [DataMember]
        public BancoPaulistaProponente Proponente { get; set; }

        [DataMember]
        public BancoPaulistaOperacoes Operacoes { get; set; }
    }
}
