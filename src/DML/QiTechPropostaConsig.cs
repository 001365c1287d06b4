/*
 * Holds the financial terms and additional data shared by the Exercito and Siape proposal
 * payloads, both of which reference these classes directly. QiTechPropostaConsigFinancial extends
 * FinancialBase with due date, installments, rates, grace periods and a typed rebates list.
 * QiTechPropostaConsigAdditionalDataIssuerAccount is reused by the CCB payload's additional data.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechPropostaConsigFinancial : FinancialBase
    {
        [DataMember] public string first_due_date { get; set; }
        [DataMember] public double installment_face_value { get; set; }
        /// <summary>
        /// Nullable, unlike installment_face_value, so an absent disbursed amount stays null
        /// instead of becoming 0.
        /// </summary>
        [DataMember] public double? disbursed_amount { get; set; }
        [DataMember] public string disbursement_date { get; set; }
        [DataMember] public int limit_days_to_disburse { get; set; }
        [DataMember] public int number_of_installments { get; set; }
        [DataMember] public double monthly_interest_rate { get; set; }
        [DataMember] public string interest_type { get; set; }
        [DataMember] public QiTechPropostaFinancialFineConfiguration fine_configuration { get; set; }
        [DataMember] public string credit_operation_type { get; set; }
        [DataMember] public int interest_grace_period { get; set; }
        [DataMember] public int principal_grace_period { get; set; }
        /// <summary>
        /// Typed rebate elements here, whereas the Privado financial class carries rebates as
        /// List&lt;object&gt;.
        /// </summary>
        [DataMember] public List<QiTechPropostaFinancialRebate> rebates { get; set; }
    }

    [DataContract]
    public class QiTechPropostaConsigAdditionalData
    {
        [DataMember] public string org_exp { get; set; }
        [DataMember] public QiTechPropostaConsigAdditionalDataIssuerAccount issuer_account { get; set; }
    }

    [DataContract]
    public class QiTechPropostaConsigAdditionalDataIssuerAccount
    {
        [DataMember]
        public string account_branch { get; set; }
        [DataMember]
        public string account_number { get; set; }
        [DataMember]
        public string account_digit { get; set; }
        /// <summary>
        /// Named code_number, so mapping from the CP issuer account means moving
        /// financial_institution_code_number into this field.
        /// </summary>
        [DataMember]
        public string code_number { get; set; }
    }

}
