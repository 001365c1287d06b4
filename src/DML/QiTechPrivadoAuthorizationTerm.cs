/*
 * Defines the shapes of an authorization term and two related payloads as plain data-contract
 * classes with no behaviour. The first graph runs from QiTechPrivadoAuthorizationTerm through
 * authorization_term and signature down to signer, phone and authenticity.
 * QiTechPrivadoResponseAuthorizationTerm is a single flat record.
 * QiTechPrivadoWebHookAuthorizationTerm nests a term status and a list of employment
 * relationships. No DataMember sets a Name, so each property is read and written under its own
 * snake_case spelling, and renaming a property changes the wire key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Root of the first graph; document_number here is a separate value from the signer's
    /// document_number further down, even though the key name repeats.
    /// </summary>
    [DataContract]
    public class QiTechPrivadoAuthorizationTerm
    {
        [DataMember] public string document_number { get; set; }
        [DataMember] public QiTechPrivadoAuthorizationTermData authorization_term { get; set; }
    }

    [DataContract]
    public class QiTechPrivadoAuthorizationTermData
    {
        [DataMember] public string legal_representative_document_number { get; set; }
        [DataMember] public QiTechPrivadoAuthorizationTermDataSignature signature { get; set; }
    }

    [DataContract]
    public class QiTechPrivadoAuthorizationTermDataSignature
    {
        [DataMember] public QiTechPrivadoAuthorizationTermDataSignatureSigner signer { get; set; }
        [DataMember] public string authentication_type { get; set; }
        [DataMember] public QiTechPrivadoAuthorizationTermDataAuthenticity authenticity { get; set; }
    }

    [DataContract]
    public class QiTechPrivadoAuthorizationTermDataSignatureSigner
    {
        [DataMember] public string name { get; set; }
        [DataMember] public string email { get; set; }
        /// <summary>
        /// The phone is kept as three strings rather than numbers, so leading zeros and formatting
        /// survive a round trip unchanged.
        /// </summary>
        [DataMember] public QiTechPrivadoAuthorizationTermPhone phone { get; set; }
        [DataMember] public string document_number { get; set; }
    }

    [DataContract]
    public class QiTechPrivadoAuthorizationTermPhone
    {
        [DataMember] public string number { get; set; }
        [DataMember] public string area_code { get; set; }
        [DataMember] public string country_code { get; set; }
    }

    [DataContract]
    public class QiTechPrivadoAuthorizationTermDataAuthenticity
    {
        [DataMember] public string timestamp { get; set; }
        [DataMember] public string ip_address { get; set; }
        /// <summary>
        /// Typed object so that any JSON value, including a nested structure, is accepted without a
        /// fixed shape; the other authenticity fields are plain strings and are never parsed here.
        /// </summary>
        [DataMember] public object fingerprint { get; set; }
        [DataMember] public string session_id { get; set; }
    }

    /// <summary>
    /// Flat record of strings only; an absent key deserializes to null, not to an empty string.
    /// </summary>
    [DataContract]
    public class QiTechPrivadoResponseAuthorizationTerm
    {
        [DataMember] public string employment_relationships_inquiry_key { get; set; }
        [DataMember] public string employment_relationships_inquiry_status { get; set; }
        [DataMember] public string title { get; set; }
        [DataMember] public string description { get; set; }
        [DataMember] public string translation { get; set; }
    }

    [DataContract]
    public class QiTechPrivadoWebHookAuthorizationTerm
    {
        [DataMember] public string key { get; set; }
        [DataMember] public string status { get; set; }
        [DataMember] public string webhook_type { get; set; }
        /// <summary>
        /// Unlike the string dates elsewhere in this file, this is a DateTime, so deserialization
        /// fails on a value the serializer cannot read as a date, and an absent value leaves
        /// DateTime.MinValue.
        /// </summary>
        [DataMember] public DateTime event_datetime { get; set; }
        [DataMember] public QiTechPrivadoWebHookAuthorizationTermData data { get; set; }
    }

    [DataContract]
    public class QiTechPrivadoWebHookAuthorizationTermData
    {
        [DataMember] public string enumerator { get; set; }
        [DataMember] public string translation { get; set; }
        [DataMember] public string description { get; set; }
        [DataMember] public QiTechPrivadoWebHookAuthorizationTermDataTerm authorization_term { get; set; }
        /// <summary>
        /// Stays null when the key is absent, so callers must check before iterating; eligibility
        /// is decided per element, not for the whole list.
        /// </summary>
        [DataMember] public List<QiTechPrivadoWebHookAuthorizationTermDataEmployment> employment_relationships { get; set; }
    }

    [DataContract]
    public class QiTechPrivadoWebHookAuthorizationTermDataTerm
    {
        [DataMember] public string status { get; set; }
        [DataMember] public string authorization_term_key { get; set; }
        /// <summary>
        /// Both dates are strings, so comparing signed_at with expiration_date needs explicit
        /// parsing first; ordinal string order only matches date order for fixed-width formats.
        /// </summary>
        [DataMember] public string signed_at { get; set; }
        [DataMember] public string expiration_date { get; set; }
    }

    [DataContract]
    public class QiTechPrivadoWebHookAuthorizationTermDataEmployment
    {
        /// <summary>
        /// A non-nullable bool: a missing key reads as false, which looks the same as an explicit
        /// false.
        /// </summary>
        [DataMember] public bool eligible { get; set; }
        [DataMember] public string document_number { get; set; } 
        [DataMember] public string registration_number { get; set; }
        [DataMember] public string employer_document_number { get; set; }
    }
}
