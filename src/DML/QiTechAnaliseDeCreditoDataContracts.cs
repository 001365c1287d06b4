/*
 * Request bodies for a credit analysis, one for an individual and one for a company, the nested
 * objects both share, and the response read back. Each property is mapped to a snake_case key
 * through its DataMember name, and every member is marked to be left out when it holds its type's
 * default value, so unset fields are dropped from the payload rather than written as null. The
 * nested types are reused across both requests: address, phone, natural person, financial,
 * warrant, source and SCR parameters, which in turn hold signers and signature evidence.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    // Data Contract para Pessoa Física
    [DataContract]
    public class QiTechAnaliseDeCreditoPessoaFisica
    {
        /// <summary>
        /// The wire key comes from Name, not from the property, so renaming a C# property leaves
        /// the payload unchanged while editing Name changes it. Because EmitDefaultValue is false,
        /// a null string here is omitted from the output entirely.
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "registration_id", EmitDefaultValue = false)]
        public string RegistrationId { get; set; }

        /// <summary>
        /// Kept as a string, so nothing checks the format: whatever text the caller sets is sent as
        /// it is.
        /// </summary>
        [DataMember(Name = "credit_request_date", EmitDefaultValue = false)]
        public string CreditRequestDate { get; set; } // Format YYYY-MM-DD

        [DataMember(Name = "credit_type", EmitDefaultValue = false)]
        public string CreditType { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "document_number", EmitDefaultValue = false)]
        public string DocumentNumber { get; set; }

        [DataMember(Name = "birthdate", EmitDefaultValue = false)]
        public string Birthdate { get; set; } // Format YYYY-MM-DD

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "gender", EmitDefaultValue = false)]
        public string Gender { get; set; }

        [DataMember(Name = "nationality", EmitDefaultValue = false)]
        public string Nationality { get; set; }

        [DataMember(Name = "mother_name", EmitDefaultValue = false)]
        public string MotherName { get; set; }

        [DataMember(Name = "father_name", EmitDefaultValue = false)]
        public string FatherName { get; set; }

        /// <summary>
        /// For an int? the default is null, not 0, so null is omitted but 0 is still written; for
        /// example, an income of 0 appears as "monthly_income": 0.
        /// </summary>
        [DataMember(Name = "monthly_income", EmitDefaultValue = false)]
        public int? MonthlyIncome { get; set; }

        [DataMember(Name = "declared_assets", EmitDefaultValue = false)]
        public int? DeclaredAssets { get; set; }

        [DataMember(Name = "occupation", EmitDefaultValue = false)]
        public string Occupation { get; set; }

        [DataMember(Name = "address", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoAddress Address { get; set; }

        /// <summary>
        /// Only a null list is omitted; an empty list is not the default value, so it is written as
        /// an empty JSON array.
        /// </summary>
        [DataMember(Name = "phones", EmitDefaultValue = false)]
        public List<QiTechAnaliseDeCreditoPhone> Phones { get; set; }

        /// <summary>
        /// Guarantors use the same natural-person shape that the company request uses for
        /// shareholders.
        /// </summary>
        [DataMember(Name = "guarantors", EmitDefaultValue = false)]
        public List<QiTechAnaliseDeCreditoNaturalPerson> Guarantors { get; set; }

        [DataMember(Name = "financial", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoFinancial Financial { get; set; }

        [DataMember(Name = "warrants", EmitDefaultValue = false)]
        public List<QiTechAnaliseDeCreditoWarrant> Warrants { get; set; }

        [DataMember(Name = "source", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoSource Source { get; set; }

        /// <summary>
        /// Carries the signers and signature evidence; when it is null the whole scr_parameters
        /// block is left out.
        /// </summary>
        [DataMember(Name = "scr_parameters", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoScrParameters ScrParameters { get; set; }
    }

    // Data Contract para Pessoa Jurídica
    [DataContract]
    public class QiTechAnaliseDeCreditoPessoaJuridica
    {
        /// <summary>
        /// Unlike the individual request, this one has no registration_id member, so a company
        /// payload cannot carry that key.
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "credit_request_date", EmitDefaultValue = false)]
        public string CreditRequestDate { get; set; } // Format YYYY-MM-DD

        [DataMember(Name = "credit_type", EmitDefaultValue = false)]
        public string CreditType { get; set; }

        [DataMember(Name = "legal_name", EmitDefaultValue = false)]
        public string LegalName { get; set; }

        [DataMember(Name = "trading_name", EmitDefaultValue = false)]
        public string TradingName { get; set; }

        [DataMember(Name = "document_number", EmitDefaultValue = false)]
        public string DocumentNumber { get; set; }

        [DataMember(Name = "constitution_date", EmitDefaultValue = false)]
        public string ConstitutionDate { get; set; } // Format YYYY-MM-DD

        [DataMember(Name = "constitution_type", EmitDefaultValue = false)]
        public string ConstitutionType { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        /// <summary>
        /// Same nullable rule as monthly income: null is omitted, and 0 is written.
        /// </summary>
        [DataMember(Name = "monthly_revenue", EmitDefaultValue = false)]
        public int? MonthlyRevenue { get; set; }

        [DataMember(Name = "client_category", EmitDefaultValue = false)]
        public string ClientCategory { get; set; }

        [DataMember(Name = "client_since", EmitDefaultValue = false)]
        public string ClientSince { get; set; } // Format YYYY-MM-DD

        [DataMember(Name = "address", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoAddress Address { get; set; }

        [DataMember(Name = "phones", EmitDefaultValue = false)]
        public List<QiTechAnaliseDeCreditoPhone> Phones { get; set; }

        /// <summary>
        /// Only the company request has shareholders, and each one is described with the same shape
        /// as a guarantor.
        /// </summary>
        [DataMember(Name = "shareholders", EmitDefaultValue = false)]
        public List<QiTechAnaliseDeCreditoNaturalPerson> Shareholders { get; set; }

        [DataMember(Name = "guarantors", EmitDefaultValue = false)]
        public List<QiTechAnaliseDeCreditoNaturalPerson> Guarantors { get; set; }

        [DataMember(Name = "financial", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoFinancial Financial { get; set; }

        [DataMember(Name = "warrants", EmitDefaultValue = false)]
        public List<QiTechAnaliseDeCreditoWarrant> Warrants { get; set; }

        [DataMember(Name = "source", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoSource Source { get; set; }

        [DataMember(Name = "scr_parameters", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoScrParameters ScrParameters { get; set; }
    }

    // Objetos Auxiliares

    [DataContract]
    public class QiTechAnaliseDeCreditoAddress
    {
        /// <summary>
        /// Shared by individuals, companies, natural persons and warrants. Every part is a string,
        /// so values such as a postal code or street number keep leading zeros and any formatting
        /// the caller gives them.
        /// </summary>
        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }

        [DataMember(Name = "street", EmitDefaultValue = false)]
        public string Street { get; set; }

        [DataMember(Name = "number", EmitDefaultValue = false)]
        public string Number { get; set; }

        [DataMember(Name = "complement", EmitDefaultValue = false)]
        public string Complement { get; set; }

        [DataMember(Name = "neighborhood", EmitDefaultValue = false)]
        public string Neighborhood { get; set; }

        [DataMember(Name = "city", EmitDefaultValue = false)]
        public string City { get; set; }

        [DataMember(Name = "uf", EmitDefaultValue = false)]
        public string Uf { get; set; }

        [DataMember(Name = "postal_code", EmitDefaultValue = false)]
        public string PostalCode { get; set; }
    }

    [DataContract]
    public class QiTechAnaliseDeCreditoPhone
    {
        /// <summary>
        /// Phone parts are separate strings. The same type fills the phones lists and the single
        /// phone of a signer.
        /// </summary>
        [DataMember(Name = "international_dial_code", EmitDefaultValue = false)]
        public string InternationalDialCode { get; set; }

        [DataMember(Name = "area_code", EmitDefaultValue = false)]
        public string AreaCode { get; set; }

        [DataMember(Name = "number", EmitDefaultValue = false)]
        public string Number { get; set; }

        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }
    }

    /// <summary>
    /// Groups the two identity documents, and either one is omitted when it is null.
    /// </summary>
    [DataContract]
    public class QiTechAnaliseDeCreditoDocuments
    {
        [DataMember(Name = "cnh", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoCnh Cnh { get; set; }

        [DataMember(Name = "rg", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoRg Rg { get; set; }
    }

    [DataContract]
    public class QiTechAnaliseDeCreditoCnh
    {
        [DataMember(Name = "register_number", EmitDefaultValue = false)]
        public string RegisterNumber { get; set; }

        [DataMember(Name = "issuer_state", EmitDefaultValue = false)]
        public string IssuerState { get; set; }

        /// <summary>
        /// These dates are plain strings, so they are sent exactly as set, with no parsing.
        /// </summary>
        [DataMember(Name = "first_issuance_date", EmitDefaultValue = false)]
        public string FirstIssuanceDate { get; set; }

        [DataMember(Name = "issuance_date", EmitDefaultValue = false)]
        public string IssuanceDate { get; set; }

        [DataMember(Name = "expiration_date", EmitDefaultValue = false)]
        public string ExpirationDate { get; set; }

        [DataMember(Name = "category", EmitDefaultValue = false)]
        public string Category { get; set; }

        [DataMember(Name = "validation_type", EmitDefaultValue = false)]
        public string ValidationType { get; set; }

        [DataMember(Name = "ocr_key", EmitDefaultValue = false)]
        public string OcrKey { get; set; }
    }

    [DataContract]
    public class QiTechAnaliseDeCreditoRg
    {
        [DataMember(Name = "number", EmitDefaultValue = false)]
        public string Number { get; set; }

        [DataMember(Name = "issuer", EmitDefaultValue = false)]
        public string Issuer { get; set; }

        [DataMember(Name = "issuer_state", EmitDefaultValue = false)]
        public string IssuerState { get; set; }

        /// <summary>
        /// Unlike the other dates, this one is a DateTime? rather than preformatted text, so its
        /// wire form depends on the serializer's DateTime handling and not on a YYYY-MM-DD string
        /// set by the caller.
        /// </summary>
        [DataMember(Name = "issuance_date", EmitDefaultValue = false)]
        public DateTime? IssuanceDate { get; set; }

        [DataMember(Name = "validation_type", EmitDefaultValue = false)]
        public string ValidationType { get; set; }

        [DataMember(Name = "ocr_front_key", EmitDefaultValue = false)]
        public string OcrFrontKey { get; set; }

        [DataMember(Name = "ocr_back_key", EmitDefaultValue = false)]
        public string OcrBackKey { get; set; }
    }

    /// <summary>
    /// Holds the personal fields of the individual request but no ids, credit, financial or
    /// collateral data, so it describes only a related person.
    /// </summary>
    [DataContract]
    public class QiTechAnaliseDeCreditoNaturalPerson
    {
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "document_number", EmitDefaultValue = false)]
        public string DocumentNumber { get; set; }

        [DataMember(Name = "birthdate", EmitDefaultValue = false)]
        public string Birthdate { get; set; } // Format YYYY-MM-DD

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "nationality", EmitDefaultValue = false)]
        public string Nationality { get; set; }

        [DataMember(Name = "mother_name", EmitDefaultValue = false)]
        public string MotherName { get; set; }

        [DataMember(Name = "father_name", EmitDefaultValue = false)]
        public string FatherName { get; set; }

        [DataMember(Name = "monthly_income", EmitDefaultValue = false)]
        public int? MonthlyIncome { get; set; }

        [DataMember(Name = "declared_assets", EmitDefaultValue = false)]
        public int? DeclaredAssets { get; set; }

        [DataMember(Name = "occupation", EmitDefaultValue = false)]
        public string Occupation { get; set; }

        [DataMember(Name = "gender", EmitDefaultValue = false)]
        public string Gender { get; set; }

        [DataMember(Name = "address", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoAddress Address { get; set; }

        [DataMember(Name = "phones", EmitDefaultValue = false)]
        public List<QiTechAnaliseDeCreditoPhone> Phones { get; set; }
    }

    [DataContract]
    public class QiTechAnaliseDeCreditoFinancial
    {
        /// <summary>
        /// Amount is a non-nullable int with EmitDefaultValue false, so a value of 0 is its default
        /// and the key is dropped; for example, 1500 is sent as "amount": 1500, while 0 does not
        /// appear at all.
        /// </summary>
        [DataMember(Name = "amount", EmitDefaultValue = false)]
        public int Amount { get; set; }

        [DataMember(Name = "currency", EmitDefaultValue = false)]
        public string Currency { get; set; }

        [DataMember(Name = "interest_type", EmitDefaultValue = false)]
        public string InterestType { get; set; }

        /// <summary>
        /// Rates are whole-number int? values, so they cannot carry a fractional part.
        /// </summary>
        [DataMember(Name = "annual_interest_rate", EmitDefaultValue = false)]
        public int? AnnualInterestRate { get; set; }

        [DataMember(Name = "cdi_percentage", EmitDefaultValue = false)]
        public int? CdiPercentage { get; set; }

        [DataMember(Name = "number_of_installments", EmitDefaultValue = false)]
        public int? NumberOfInstallments { get; set; }
    }

    /// <summary>
    /// Describes a collateral: its type, its address, and its estimated and forced-sale values as
    /// optional whole numbers.
    /// </summary>
    [DataContract]
    public class QiTechAnaliseDeCreditoWarrant
    {
        [DataMember(Name = "warrant_type", EmitDefaultValue = false)]
        public string WarrantType { get; set; }

        [DataMember(Name = "address", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoAddress Address { get; set; }

        [DataMember(Name = "property_type", EmitDefaultValue = false)]
        public string PropertyType { get; set; }

        [DataMember(Name = "estimated_value", EmitDefaultValue = false)]
        public int? EstimatedValue { get; set; }

        [DataMember(Name = "forced_selling_value", EmitDefaultValue = false)]
        public int? ForcedSellingValue { get; set; }
    }

    [DataContract]
    public class QiTechAnaliseDeCreditoSource
    {
        [DataMember(Name = "channel", EmitDefaultValue = false)]
        public string Channel { get; set; }

        [DataMember(Name = "ip", EmitDefaultValue = false)]
        public string Ip { get; set; }

        [DataMember(Name = "session_id", EmitDefaultValue = false)]
        public string SessionId { get; set; }

        [DataMember(Name = "platform", EmitDefaultValue = false)]
        public string Platform { get; set; }
    }

    /// <summary>
    /// Wraps the list of signers together with the evidence of their signature.
    /// </summary>
    [DataContract]
    public class QiTechAnaliseDeCreditoScrParameters
    {
        [DataMember(Name = "signers", EmitDefaultValue = false)]
        public List<QiTechAnaliseDeCreditoSigner> Signers { get; set; }

        [DataMember(Name = "signature_evidence", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoSignatureEvidence SignatureEvidence { get; set; }
    }

    [DataContract]
    public class QiTechAnaliseDeCreditoSigner
    {
        [DataMember(Name = "document_number", EmitDefaultValue = false)]
        public string DocumentNumber { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "phone", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoPhone Phone { get; set; }
    }

    [DataContract]
    public class QiTechAnaliseDeCreditoSignatureEvidence
    {
        [DataMember(Name = "ip_address", EmitDefaultValue = false)]
        public string IpAddress { get; set; }

        [DataMember(Name = "session_id", EmitDefaultValue = false)]
        public string SessionId { get; set; }

        [DataMember(Name = "access_token", EmitDefaultValue = false)]
        public string AccessToken { get; set; }

        /// <summary>
        /// Free-form string pairs; the whole map is omitted when it is null.
        /// </summary>
        [DataMember(Name = "additional_data", EmitDefaultValue = false)]
        public Dictionary<string, string> AdditionalData { get; set; }

        [DataMember(Name = "signed_term", EmitDefaultValue = false)]
        public QiTechAnaliseDeCreditoSignedTerm SignedTerm { get; set; }
    }

    [DataContract]
    public class QiTechAnaliseDeCreditoSignedTerm
    {
        /// <summary>
        /// The term's text is sent verbatim as one string.
        /// </summary>
        [DataMember(Name = "raw_text", EmitDefaultValue = false)]
        public string RawText { get; set; }
    }

    // Response

    [DataContract]
    public class QiTechAnaliseDeCreditoResponse
    {
        /// <summary>
        /// EmitDefaultValue affects only writing; when a response is read, any key that is absent
        /// leaves its property null.
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "analysis_status", EmitDefaultValue = false)]
        public string AnalysisStatus { get; set; }

        [DataMember(Name = "reason", EmitDefaultValue = false)]
        public string Reason { get; set; }
    }
}
