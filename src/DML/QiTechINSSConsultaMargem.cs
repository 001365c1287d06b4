/*
 * Holds the request, the immediate reply and the later webhook payload for a margin inquiry, plus
 * the card, credit, exposure and bank-account types the webhook data nests. The request sends a
 * document number and a numeric benefit number. The reply holds only a balance_request_key and a
 * status. The webhook arrives with its own key, status and a single data object. That data object
 * repeats the error and common benefit fields inline instead of inheriting them, so edits to the
 * shared base types elsewhere do not reach it.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    //Lista a margem consignável do beneficiário.

    #region QiTechINSSConsultaMargem Classes

    [DataContract]
    public class QiTechINSSConsultaMargem
    {
        [DataMember]
        public string document_number { get; set; }

        /// <summary>
        /// benefit_number is a long here, while the webhook data returns benefit_number as a
        /// string, so comparing the two needs a conversion.
        /// </summary>
        [DataMember]
        public long benefit_number { get; set; }
    }

    #endregion

    #region QiTechResponseINSSConsultaMargem Classes

    [DataContract]
    public class QiTechResponseINSSConsultaMargem
    {
        /// <summary>
        /// The reply holds only a key and a status; it declares no balance fields.
        /// </summary>
        [DataMember]
        public string balance_request_key { get; set; }

        [DataMember]
        public string status { get; set; }
    }

    #endregion

    #region QiTechWebhookINSSConsultaMargem Classes

    [DataContract]
    public class QiTechWebhookINSSConsultaMargem
    {

        [DataMember]
        public string webhook_type { get; set; } //balance_inquiry

        [DataMember]
        public string key { get; set; }

        [DataMember]
        public string status { get; set; }

        /// <summary>
        /// data is a single object here, not a list as in the benefit-list webhook.
        /// </summary>
        [DataMember]
        public QiTechWebhookINSSConsultaMargemData data { get; set; }
    }

    /// <summary>
    /// Flat class combining error fields, common benefit fields and margin fields. Nothing requires
    /// any group to be present: absent strings and objects stay null, and absent numbers and
    /// booleans stay 0 or false.
    /// </summary>
    [DataContract]
    public class QiTechWebhookINSSConsultaMargemData
    {
        #region QiTechWebHookINSSDataError
        [DataMember]
        public string enumerator { get; set; }

        [DataMember]
        public string description { get; set; }
        #endregion

        #region QiTechWebHookINSSDataComum
        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string state { get; set; }

        [DataMember]
        public string alimony { get; set; }

        [DataMember]
        public string birth_date { get; set; }

        [DataMember]
        public string block_date { get; set; }

        [DataMember]
        public string block_type { get; set; }

        [DataMember]
        public string benefit_number { get; set; }

        [DataMember]
        public string benefit_status { get; set; }

        [DataMember]
        public string assistance_type { get; set; }

        [DataMember]
        public string document_number { get; set; }

        [DataMember]
        public string benefit_end_date { get; set; }

        [DataMember]
        public string benefit_situation { get; set; }

        #endregion

        /// <summary>
        /// grant_date is one string here, while the benefit-list webhook types the same field name
        /// as List&lt;string&gt;.
        /// </summary>
        [DataMember]
        public string grant_date { get; set; }

        [DataMember]
        public string credit_type { get; set; } //CONSIGNED_CARD, BENEFIT_CARD

        /// <summary>
        /// benefit_card and consigned_card have distinct types but the same limit and balance
        /// fields, both inherited from QiTechINSSCartaoLimiteEUso.
        /// </summary>
        [DataMember]
        public QiTechINSSCartaoBeneficio benefit_card { get; set; }

        [DataMember]
        public QiTechINSSCartaoConsignado consigned_card { get; set; }

        [DataMember]
        public QiTechINSSConsignedCredit consigned_credit { get; set; }

        /// <summary>
        /// max, used and available total balances are independent fields. No relation between them
        /// is computed or checked here, and each reads 0 if absent.
        /// </summary>
        [DataMember]
        public double max_total_balance { get; set; }

        [DataMember]
        public double used_total_balance { get; set; }

        [DataMember]
        public QiTechINSSExpostoPoliticamente politically_exposed { get; set; }

        [DataMember]
        public bool has_power_of_attorney { get; set; }

        [DataMember]
        public double available_total_balance { get; set; }

        [DataMember]
        public bool has_judicial_concession { get; set; }

        [DataMember]
        public int number_of_portabilities { get; set; }

        [DataMember]
        public QiTechPropostaFinancialRebateBankAccount disbursement_bank_account { get; set; }

        [DataMember]
        public bool has_entity_representation { get; set; }

        [DataMember]
        public double social_benefit_max_balance { get; set; }

        [DataMember]
        public double social_benefit_used_balance { get; set; }

        [DataMember]
        public string benefit_quota_expiration_date { get; set; }

        /// <summary>
        /// Counts are plain ints taken as sent, so an absent count reads as 0 and cannot be told
        /// apart from a real zero.
        /// </summary>
        [DataMember]
        public int number_of_active_reservations { get; set; }

        [DataMember]
        public int number_of_suspended_reservations { get; set; }

        [DataMember]
        public int number_of_refinanced_reservations { get; set; }

        [DataMember]
        public int number_of_active_suspended_reservations { get; set; }

    }
    #endregion

    #region QiTechINSSExpostoPoliticamente 
    [DataContract]
    public class QiTechINSSExpostoPoliticamente
    {
        [DataMember]
        public string type { get; set; }

        [DataMember]
        public bool is_politically_exposed { get; set; }
    }
    #endregion

    #region QiTechINSSConsignedCredit 
    [DataContract]
    public class QiTechINSSConsignedCredit
    {
        [DataMember]
        public double balance { get; set; }
    }
    #endregion

    #region QiTechINSSCartaoLimiteEUso
    /// <summary>
    /// Base for both card types. The subclasses add nothing, so they differ only by type name and
    /// by the field that holds them.
    /// </summary>
    [DataContract]
    public class QiTechINSSCartaoLimiteEUso
    {
        [DataMember]
        public double limit { get; set; }

        [DataMember]
        public double balance { get; set; }
    }
    #endregion

    #region QiTechINSSCartaoConsignado
    [DataContract]
    public class QiTechINSSCartaoConsignado : QiTechINSSCartaoLimiteEUso
    {
    }
    #endregion
    #region QiTechINSSCartaoBeneficio
    [DataContract]
    public class QiTechINSSCartaoBeneficio : QiTechINSSCartaoLimiteEUso
    {
    }
    #endregion

    #region QiTechINSSPropostaBankAccount 
    /// <summary>
    /// Every bank-account field is a string, so codes and numbers keep any leading zeros exactly as
    /// sent.
    /// </summary>
    [DataContract]
    public class QiTechINSSPropostaBankAccount
    {
        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string bank_code { get; set; }

        [DataMember]
        public string account_type { get; set; }

        [DataMember]
        public string account_digit { get; set; }

        [DataMember]
        public string branch_number { get; set; }

        [DataMember]
        public string account_number { get; set; }

        [DataMember]
        public string document_number { get; set; }

        [DataMember]
        public string transfer_method { get; set; }

    }
    #endregion

    #region QiTechPrivadoConsultaTrabalhador

    [DataContract]
    public class QiTechPrivadoConsultaTrabalhador
    {
        [DataMember]
        public string document_number { get; set; }

        [DataMember]
        public string registration_number { get; set; }

        [DataMember]
        public string employer_document_number { get; set; }
    }

    #endregion QiTechPrivadoConsultaTrabalhador

    #region QiTechResponsePrivadoConsultaTrabalhador

    /// <summary>
    /// Reply to a worker inquiry. Its members are named balance_inquiry_key and
    /// balance_inquiry_status, not the key/status names used by the margin reply.
    /// </summary>
    [DataContract]
    public class QiTechResponsePrivadoConsultaTrabalhador
    {
        [DataMember]
        public string balance_inquiry_key { get; set; }

        [DataMember]
        public string balance_inquiry_status { get; set; }
    }
    #endregion
}
