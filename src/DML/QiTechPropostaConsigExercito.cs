/*
 * Root of the Exercito proposal payload, assembled from the shared Consig financial and
 * additional-data classes plus the shared borrower, bank account and after-disbursement types. Its
 * members match QiTechPropostaConsigSiape one for one except for the collateral element type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechPropostaConsigExercito 
    {
        [DataMember] public QiTechPropostaBorrower borrower { get; set; }
        [DataMember] public QiTechPropostaConsigFinancial financial { get; set; }
        [DataMember] public QiTechPropostaConsigAdditionalData additional_data { get; set; }
        [DataMember] public bool simplified { get; set; }
        /// <summary>
        /// The same collateral type the CCB payload uses; this is the one member whose type differs
        /// from the Siape payload.
        /// </summary>
        [DataMember] public List<QiTechPropostaExercitoFinancialCollaterals> collaterals { get; set; }
        [DataMember] public string requester_identifier_key { get; set; }
        [DataMember] public string document_template_key { get; set; }
        [DataMember] public QiTechPropostaBankAccount disbursement_bank_account { get; set; }
        [DataMember] public string purchaser_document_number { get; set; }
        [DataMember] public List<QiTechPropostaCPAfterDisbursement> after_disbursement_actions { get; set; }
    }
}
