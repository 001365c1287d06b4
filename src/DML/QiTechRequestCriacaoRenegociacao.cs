/*
 * Request and response contracts for creating a renegotiation of a contract, plus the query that
 * looks one up by proposal key. Installments are identified only by their key, and the same key
 * type is used for the installments sent in the request and for the affected ones returned. The
 * response carries a payment block with a digitable line and a QR code URL.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechRequestCriacaoRenegociacao
    {
        [DataMember]
        public string contract_number { get; set; }

        [DataMember]
        public string amortization_type { get; set; }

        //YYYY-MM-DD
        [DataMember]
        public string reference_date { get; set; }

        [DataMember]
        public string proposal_due_date { get; set; }

        /// <summary>
        /// Each entry carries only an installment_key; this shape also comes back as
        /// affected_installments in the response.
        /// </summary>
        [DataMember]
        public List<QiTechRenegInstallmentKeys> installments { get; set; }

        /// <summary>
        /// The member does not set EmitDefaultValue to false, so a null discount is still written,
        /// as a null value.
        /// </summary>
        [DataMember]
        public double? discount_amount { get; set; }

        [DataMember]
        public string payment_type { get; set; }
    }

    [DataContract]
    public class QiTechResponseCriacaoRenegociacao
    {
        [DataMember]
        public string proposal_key { get; set; }

        [DataMember]
        public string contract_number { get; set; }

        [DataMember]
        public string proposal_status { get; set; }

        [DataMember]
        public double payment_amount { get; set; }

        [DataMember]
        public DateTime reference_date { get; set; }

        [DataMember]
        public QiTechRenegociacaoPayment payment { get; set; }

        [DataMember]
        public List<QiTechRenegInstallmentKeys> affected_installments { get; set; }

    }

    [DataContract]
    public class QiTechRenegociacaoPayment
    {
        [DataMember]
        public string digitable_line { get; set; }

        [DataMember]
        public string qr_code_url { get; set; }

    }

    [DataContract]
    public class QiTechRenegInstallmentKeys
    {
        [DataMember]
        public string installment_key { get; set; }
    }

    [DataContract]
    public class QiTechRequestConsultaRenegociacao
    {
        [DataMember]
        public string proposal_key { get; set; }
    }
}
