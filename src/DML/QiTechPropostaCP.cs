/*
 * Describes the CP proposal payload and the pieces it shares with other proposal kinds. The root
 * carries borrower, financial terms, a template key, additional_data, a disbursement account,
 * after-disbursement actions and a modality. additional_data groups debt payments by method (bank
 * slip, funds transfer, pix), together with an issuer account and totals.
 * QiTechPropostaCPAfterDisbursement is also referenced by the CCB, Exercito and Siape payloads, so
 * edits to it reach all of them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechPropostaCP
    {
        [DataMember] public QiTechPropostaBorrower borrower { get; set; }
        [DataMember] public QiTechPropostaCPFinancial financial { get; set; }
        [DataMember] public bool simplified { get; set; }
        [DataMember] public string requester_identifier_key { get; set; }
        [DataMember] public string document_template_key { get; set; }
        [DataMember] public QiTechPropostaCPAdditionalData additional_data { get; set; }
        [DataMember] public QiTechPropostaCPBankAccount disbursement_bank_account { get; set; }
        [DataMember] public List<QiTechPropostaCPAfterDisbursement> after_disbursement_actions { get; set; }
        [DataMember] public QiTechPropostaModality modality { get; set; }
    }

    /// <summary>
    /// Unlike the CCB and Consig financial classes, this uses annual_interest_rate and
    /// first_due_date_delay, with no monthly rate and no first_due_date string.
    /// </summary>
    [DataContract]
    public class QiTechPropostaCPFinancial : FinancialBase
    {
        /// <summary>
        /// Nullable, so null is written as a null value and stays distinct from an explicit 0.
        /// </summary>
        [DataMember] public double? disbursed_amount { get; set; }
        [DataMember] public double annual_interest_rate { get; set; }
        [DataMember] public string disbursement_start_date { get; set; }
        [DataMember] public string disbursement_end_date { get; set; }
        [DataMember] public string issue_date { get; set; }
        [DataMember] public int number_of_installments { get; set; }
        [DataMember] public string interest_type { get; set; }
        [DataMember] public QiTechPropostaFinancialFineConfiguration fine_configuration { get; set; }
        [DataMember] public string credit_operation_type { get; set; }
        [DataMember] public int interest_grace_period { get; set; }
        [DataMember] public int principal_grace_period { get; set; }
        /// <summary>
        /// An int count with no unit stated in code; an unset value serializes as 0.
        /// </summary>
        [DataMember]
        public int first_due_date_delay { get; set; }
    }

    [DataContract]
    public class QiTechPropostaCPAdditionalData
    {
        [DataMember] public List<QiTechPropostaCPAdditionalDataDebt> debt_payment { get; set; }
        [DataMember] public QiTechPropostaCPAdditionalDataIssuerAccount issuer_account { get; set; }
        /// <summary>
        /// A plain double with no link to the debt amounts; nothing checks that it equals their
        /// sum.
        /// </summary>
        [DataMember] public double total_af_amount { get; set; }
        [DataMember] public QiTechPropostaCPAdditionalDataOriginContract origin_contract { get; set; }
    }

    /// <summary>
    /// The institution field here is financial_institution_code_number, whereas the Consig issuer
    /// account names the same kind of value code_number.
    /// </summary>
    [DataContract]
    public class QiTechPropostaCPAdditionalDataIssuerAccount
    {
        [DataMember]
        public string account_digit { get; set; }
        [DataMember]
        public string account_branch { get; set; }
        [DataMember]
        public string account_number { get; set; }
        [DataMember]
        public string financial_institution_code_number { get; set; }
    }

    /// <summary>
    /// Each debt entry holds three separate lists, one per payment method, plus its own institution
    /// code; any of the lists may be null or empty.
    /// </summary>
    [DataContract]
    public class QiTechPropostaCPAdditionalDataDebt
    {
        [DataMember] public List<QiTechPropostaCPAdditionalDataDebtBoleto> bank_slip { get; set; }
        [DataMember] public List<QiTechPropostaCPAdditionalDataDebtTED> funds_transfer { get; set; }
        [DataMember] public List<QiTechPropostaCPAdditionalDataDebtPIX> pix { get; set; }
        [DataMember] public string financial_institution_code_number { get; set; }
    }

    [DataContract]
    public class QiTechPropostaCPAdditionalDataDebtBoleto
    {
        [DataMember]
        public string digitable_line { get; set; }
        [DataMember]
        public double amount { get; set; }
        [DataMember]
        public string beneficiary { get; set; }
        [DataMember]
        public string due_date { get; set; }
    }

    [DataContract]
    public class QiTechPropostaCPAdditionalDataDebtTED
    {
        [DataMember]
        public double amount { get; set; }
        [DataMember]
        public string account_digit { get; set; }
        [DataMember]
        public string account_branch { get; set; }
        [DataMember]
        public string account_number { get; set; }
        [DataMember]
        public string financial_institution_code_number { get; set; }
    }

    [DataContract]
    public class QiTechPropostaCPAdditionalDataDebtPIX
    {
        [DataMember]
        public string qr_code_pix { get; set; }
    }

    /// <summary>
    /// Uses bank_code and branch_number, so it is not interchangeable with
    /// QiTechPropostaBankAccount used by the other proposal payloads.
    /// </summary>
    [DataContract]
    public class QiTechPropostaCPBankAccount
    {
        [DataMember] public string bank_code { get; set; }
        [DataMember] public string account_digit { get; set; }
        [DataMember] public string branch_number { get; set; }
        [DataMember] public string account_number { get; set; }
    }

    /// <summary>
    /// action_type is a free string, and nothing here ties it to which members of action_data are
    /// filled.
    /// </summary>
    [DataContract]
    public class QiTechPropostaCPAfterDisbursement
    {
        [DataMember]
        public QiTechPropostaCPAfterDisbursementData action_data { get; set; }
        [DataMember]
        public string action_type { get; set; }
    }

    /// <summary>
    /// Every action carries all five members. transaction_amount is a non-nullable double, so it is
    /// sent as 0 even on actions that leave it unset.
    /// </summary>
    [DataContract]
    public class QiTechPropostaCPAfterDisbursementData
    {
        [DataMember] public string digitable_line { get; set; }
        [DataMember] public double transaction_amount { get; set; }
        [DataMember] public QiTechPropostaCPAfterDisbursementDataTED destination { get; set; }
        [DataMember] public string pix_transfer_type { get; set; }
        [DataMember] public string qr_code { get; set; }
    }
}
