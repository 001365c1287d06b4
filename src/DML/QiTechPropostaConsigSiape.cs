/*
 * Root of the Siape proposal payload, built from the same shared pieces as the Exercito payload.
 * Only the collateral element type sets it apart, so the two can be filled by largely the same
 * code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechPropostaConsigSiape 
    {
        [DataMember] public QiTechPropostaBorrower borrower { get; set; }
        [DataMember] public QiTechPropostaConsigFinancial financial { get; set; }
        [DataMember] public QiTechPropostaConsigAdditionalData additional_data { get; set; }
        [DataMember] public bool simplified { get; set; }
        /// <summary>
        /// The only member whose type differs from QiTechPropostaConsigExercito; each element uses
        /// the Siape collateral shape.
        /// </summary>
        [DataMember] public List<QiTechPropostaSiapeFinancialCollaterals> collaterals { get; set; }
        [DataMember] public string requester_identifier_key { get; set; }
        [DataMember] public string document_template_key { get; set; }
        [DataMember] public QiTechPropostaBankAccount disbursement_bank_account { get; set; }
        [DataMember] public string purchaser_document_number { get; set; }
        [DataMember] public List<QiTechPropostaCPAfterDisbursement> after_disbursement_actions { get; set; }
    }
}
