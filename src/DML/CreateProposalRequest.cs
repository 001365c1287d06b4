/*
 * Body for creating a J17 proposal, carrying the customer's cpf, name, email and cellphone as
 * strings under the lowercase keys fixed by each DataMember Name.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// J17 CLT proposal creation request.
    /// </summary>
    [DataContract]
    public class CreateProposalRequest
    {
        [DataMember(Name = "cpf")]
        public string Cpf { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "email")]
        public string Email { get; set; }

        [DataMember(Name = "cellphone")]
        public string Cellphone { get; set; }
    }
}
