/*
 * Contracts for a refinancing or transfer collateral: an authority described by text and a
 * document number, and a portability block that nests the origin contract's number and its
 * institution's document number. Property names are used as keys exactly as written.
 */
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechPropostaRefinTransferFinancialCollateralsDataAuthority
    {
        [DataMember]
        public string description { get; set; }


        [DataMember]
        public string authority_document_number { get; set; }

    }

    [DataContract]
    public class QiTechPropostaRefinTransferFinancialCollateralsDataPortability
    {
        /// <summary>
        /// Dates are plain strings here, so nothing enforces their format.
        /// </summary>
        [DataMember]
        public string start_date { get; set; }
        [DataMember]
        public string control_number { get; set; }
        [DataMember]
        public QiTechPropostaRefinTransferFinancialCollateralsDataPortabilityOrigin origin_contract { get; set; }        

    }

    [DataContract]
    public class QiTechPropostaRefinTransferFinancialCollateralsDataPortabilityOrigin
    {
        [DataMember]
        public string contract_number { get; set; }
        [DataMember]
        public string financial_institution_document_number { get; set; }

    }
}
