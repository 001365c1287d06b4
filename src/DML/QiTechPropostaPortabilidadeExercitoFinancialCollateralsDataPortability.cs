/*
 * Portability detail for the Exercito collateral. origin_econsig_ids is typed as object, so its
 * shape follows whatever is assigned.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechPropostaPortabilidadeExercitoFinancialCollateralsDataPortability
    {
        [DataMember]
        public string token { get; set; }

        [DataMember]
        public object origin_econsig_ids { get; set; }
    }
}
