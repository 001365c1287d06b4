/*
 * Collateral data for an Exercito portability proposal. The properties are already snake_case and
 * carry no Name, so those exact names become the keys. A token sits both here and inside the
 * nested portability_data.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechPropostaPortabilidadeExercitoFinancialCollateralsData
    {
        [DataMember]
        public string reservation_type { get; set; }

        [DataMember]
        public string reservation_method { get; set; }

        [DataMember]
        public string registration_code { get; set; }
        [DataMember]
        public string token { get; set; }

        [DataMember]
        public QiTechPropostaPortabilidadeExercitoFinancialCollateralsDataPortability portability_data { get; set; }

        public QiTechPropostaPortabilidadeExercitoFinancialCollateralsData() { }
    }
}
