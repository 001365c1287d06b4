/*
 * Portability detail for the SIAPE collateral: a token and a single origin econsig id string.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechPropostaPortabilidadeSIAPEFinancialCollateralsDataPortability
    {
        [DataMember]
        public string token { get; set; }

        [DataMember]
        public string origin_econsig_id { get; set; }
    }
}
