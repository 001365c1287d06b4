/*
 * Describes one proposal payload as a tree of data-contract classes. The root holds borrower,
 * financial terms, collaterals, a disbursement account, refinanced operations, after-disbursement
 * actions and additional_data. additional_data nests down to a contract and its list of
 * signer/signature pairs. Several branches reuse classes declared for other proposal kinds, such
 * as the Exercito collateral type, the CP after-disbursement action and the Consig issuer account.
 * Changing one of those shared classes therefore changes this payload as well.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechPropostaCCB 
    {
        [DataMember] public QiTechPropostaBorrower borrower { get; set; }
        [DataMember] public QiTechPropostaCCBFinancial financial { get; set; }
        [DataMember] public bool simplified { get; set; }
        /// <summary>
        /// Shares its element type with QiTechPropostaConsigExercito, so the collateral shape is
        /// identical in both payloads.
        /// </summary>
        [DataMember] public List<QiTechPropostaExercitoFinancialCollaterals> collaterals { get; set; }
        [DataMember] public string requester_identifier_key { get; set; }
        [DataMember] public QiTechPropostaBankAccount disbursement_bank_account { get; set; }
        [DataMember] public string purchaser_document_number { get; set; }
        [DataMember] public QiTechPropostaCCBAdditionalData additional_data { get; set; }
        [DataMember] public List<QiTechPropostaRefinanced> refinanced_credit_operations { get; set; }
        [DataMember] public List<QiTechPropostaCPAfterDisbursement> after_disbursement_actions { get; set; }

    }

    /// <summary>
    /// The members inherited from FinancialBase are serialized alongside these. Value-type members
    /// such as number_of_installments are always emitted, so an unset one goes out as 0 rather than
    /// being left out.
    /// </summary>
    [DataContract]
    public class QiTechPropostaCCBFinancial : FinancialBase
    {
        /// <summary>
        /// Dates here are strings, so whatever format the caller writes is passed through
        /// unchecked.
        /// </summary>
        [DataMember] public string first_due_date { get; set; }
        [DataMember] public double installment_face_value { get; set; }
        [DataMember] public string disbursement_date { get; set; }
        [DataMember] public int limit_days_to_disburse { get; set; }
        [DataMember] public int number_of_installments { get; set; }
        /// <summary>
        /// Stored as a double, so a rate such as 1.8 carries binary floating-point rounding into
        /// the serialized text.
        /// </summary>
        [DataMember] public double monthly_interest_rate { get; set; }
        [DataMember] public string interest_type { get; set; }
        [DataMember] public QiTechPropostaFinancialFineConfiguration fine_configuration { get; set; }
        [DataMember] public string credit_operation_type { get; set; }
        [DataMember] public int interest_grace_period { get; set; }
        [DataMember] public int principal_grace_period { get; set; }
    }

    [DataContract]
    public class QiTechPropostaCCBAdditionalData
    {
        [DataMember]
        public QiTechPropostaCCBContract contract { get; set; }
        /// <summary>
        /// Reuses the Consig issuer account, whose institution field is code_number, not the
        /// financial_institution_code_number used by the CP issuer account.
        /// </summary>
        [DataMember]
        public QiTechPropostaConsigAdditionalDataIssuerAccount issuer_account { get; set; }
    }

    [DataContract]
    public class QiTechPropostaCCBContract
    {
        /// <summary>
        /// signed and the signatures list are independent members; nothing in this class keeps them
        /// consistent.
        /// </summary>
        [DataMember]
        public bool signed { get; set; }
        [DataMember]
        public List<QiTechPropostaCCBSignatures> signatures { get; set; }
        [DataMember]
        public string negotiable_url { get; set; }
        [DataMember]
        public string contract_number { get; set; }
    }

    [DataContract]
    public class QiTechPropostaCCBSignatures
    {
        [DataMember]
        public QiTechPropostaCCBSigner signer { get; set; }
        [DataMember]
        public QiTechPropostaCCBSignature signature { get; set; }
    }

    [DataContract]
    public class QiTechPropostaCCBSigner
    {
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public string email { get; set; }
        [DataMember]
        public QiTechPropostaBorrowerPhone phone { get; set; }
        [DataMember]
        public string document_number { get; set; }
    }

    [DataContract]
    public class QiTechPropostaCCBSignature
    {
        [DataMember]
        public string timestamp { get; set; }
        [DataMember]
        public string ip_address { get; set; }
        /// <summary>
        /// A string here, whereas the authorization-term authenticity types fingerprint as object,
        /// so the two are not interchangeable.
        /// </summary>
        [DataMember]
        public string fingerprint { get; set; }
    }
}
