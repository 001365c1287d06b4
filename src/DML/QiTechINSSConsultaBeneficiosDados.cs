/*
 * Defines three groups of data contracts: a nested authorization-term request (term, signature,
 * signer, phone, authenticity, signed object), the reply to it with a list of status events, and a
 * webhook envelope whose data is a list of benefit records. The benefit record inherits a common
 * type, which in turn inherits an error type, so one list item can carry benefit fields alongside
 * enumerator and description. Property names are the serialized field names, so their snake_case
 * spelling must be kept. None of these types has behaviour; they only carry values between
 * serialization and calling code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    #region QiTechINSSAuthorizationTerm
    /// <summary>
    /// Top of the request graph. document_number appears here, in the nested term data and in the
    /// signer, and nothing in these types links the three, so each is set independently.
    /// </summary>
    [DataContract]
    public class QiTechINSSAuthorizationTerm
    {
        [DataMember]
        public string document_number { get; set; }

        [DataMember]
        public QiTechINSSAuthorizationTermData authorization_term { get; set; }
    }

    [DataContract]
    public class QiTechINSSAuthorizationTermData
    {
        [DataMember]
        public string document_number { get; set; }

        [DataMember]
        public QiTechINSSAuthorizationTermDataSignature signature { get; set; }
    }

    [DataContract]
    public class QiTechINSSAuthorizationTermDataSignature
    {
        [DataMember]
        public QiTechINSSAuthorizationTermDataSignatureSigner signer { get; set; }

        [DataMember]
        public string authentication_type { get; set; }

        [DataMember]
        public QiTechINSSAuthorizationTermDataAuthenticity authenticity { get; set; }

        [DataMember]
        public QiTechINSSAuthorizationTermDataSignatureObject signed_object { get; set; }
    }

    [DataContract]
    public class QiTechINSSAuthorizationTermDataSignatureSigner
    {
        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string email { get; set; }

        [DataMember]
        public QiTechINSSAuthorizationTermPhone phone { get; set; }

        [DataMember]
        public string document_number { get; set; }
    }

    [DataContract]
    public class QiTechINSSAuthorizationTermPhone
    {
        [DataMember]
        public string number { get; set; }

        [DataMember]
        public string area_code { get; set; }

        [DataMember]
        public string country_code { get; set; }
    }

    /// <summary>
    /// fingerprint and third_party_additional_data are typed as object, so no class fixes their
    /// content. timestamp is a plain string and is never parsed here.
    /// </summary>
    [DataContract]
    public class QiTechINSSAuthorizationTermDataAuthenticity
    {
        [DataMember]
        public string timestamp { get; set; }

        [DataMember]
        public string ip_address { get; set; }

        [DataMember]
        public object fingerprint { get; set; }

        [DataMember]
        public object third_party_additional_data { get; set; }

        [DataMember]
        public string session_id { get; set; }

    }

    [DataContract]
    public class QiTechINSSAuthorizationTermDataSignatureObject
    {
        [DataMember]
        public string document_key { get; set; }
    }

    #endregion

    #region QiTechINSSResponseAuthorizationTerm

    /// <summary>
    /// Reply to the term submission. No default is assigned to status_events, so when the payload
    /// omits it the list stays null rather than empty.
    /// </summary>
    [DataContract]
    public class QiTechINSSResponseAuthorizationTerm
    {
        [DataMember]
        public string benefits_request_key { get; set; }

        [DataMember]
        public string document_number { get; set; }

        [DataMember]
        public string status { get; set; }

        [DataMember]
        public QiTechINSSResponseAuthorizationTermData authorization_term { get; set; }

        [DataMember]
        public List<QiTechINSSResponseAuthorizationTermStatusEvent> status_events { get; set; }
    }

    [DataContract]
    public class QiTechINSSResponseAuthorizationTermData
    {
        [DataMember]
        public string authorization_term_key { get; set; }

        [DataMember]
        public string status { get; set; }

        /// <summary>
        /// document_key is object here, unlike the string document_key of the request's signed
        /// object, so its value is not bound to one type.
        /// </summary>
        [DataMember]
        public object document_key { get; set; }
    }

    [DataContract]
    public class QiTechINSSResponseAuthorizationTermStatusEvent
    {
        [DataMember]
        public string status { get; set; }

        [DataMember]
        public string event_date { get; set; }

        [DataMember]
        public object event_data { get; set; }
    }
    #endregion

    #region QiTechWebhookINSSConsultaListaBeneficios

    /// <summary>
    /// Webhook envelope: webhook_type, key and status sit beside data, a list in which each item
    /// describes one benefit or carries error fields.
    /// </summary>
    [DataContract]
    public class QiTechWebhookINSSConsultaListaBeneficios
    {
        [DataMember]
        public string webhook_type { get; set; }

        [DataMember]
        public string key { get; set; }

        [DataMember]
        public string status { get; set; }

        [DataMember]
        public List<QiTechWebhookINSSConsultaListaBeneficiosData> data { get; set; }
    }

    [DataContract]
    public class QiTechWebhookINSSConsultaListaBeneficiosData : QiTechWebHookINSSDataComum 
    {
        /// <summary>
        /// grant_date is a list of strings here, whereas the single-record margin webhook data
        /// carries grant_date as one string.
        /// </summary>
        [DataMember]
        public List<string> grant_date { get; set; }
    }
    #endregion

    #region QiTechWebHookINSSDataComum
    /// <summary>
    /// Shared benefit fields, with dates kept as strings. Because this type derives from
    /// QiTechWebhookINSSDataError, a deserialized instance also exposes enumerator and description.
    /// </summary>
    [DataContract]
    public class QiTechWebHookINSSDataComum : QiTechWebhookINSSDataError 
    {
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
    }
    #endregion

    /// <summary>
    /// Base of the inheritance chain. On a deserialized item, these two fields stay null when the
    /// payload carries no error data.
    /// </summary>
    [DataContract]
    public class QiTechWebhookINSSDataError
    {
        [DataMember]
        public string enumerator { get; set; }

        [DataMember]
        public string description { get; set; }
    }
}
