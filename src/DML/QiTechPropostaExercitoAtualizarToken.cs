/*
 * Pairs a token with the debt key it belongs to, built through New, which takes the token first.
 * The members have no Name, so the wire keys are DebtKey and token exactly.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechPropostaExercitoAtualizarToken
    {
        [DataMember]
        public string DebtKey { get; set; }

        [DataMember]
        public string token { get; set; }

        public static QiTechPropostaExercitoAtualizarToken New(string token, string debtKey)
        {
            return new QiTechPropostaExercitoAtualizarToken()
            {
                DebtKey = debtKey,
                token = token
            };
        }

    }
}
