/*
 * SIAPE counterpart of the Exercito collateral data, with the same reservation and registration
 * fields but no top-level token. Its nested portability block holds a single origin_econsig_id
 * string.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechPropostaPortabilidadeSIAPEFinancialCollateralsData
    {
        [DataMember]
        public string reservation_type { get; set; }

        [DataMember]
        public string reservation_method { get; set; }

        [DataMember]
        public string registration_code { get; set; }

        [DataMember]
        public QiTechPropostaPortabilidadeSIAPEFinancialCollateralsDataPortability portability_data { get; set; }

        public QiTechPropostaPortabilidadeSIAPEFinancialCollateralsData() { }
    }
}
