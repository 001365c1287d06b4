/*
 * Describes a credit proposal payload: a top-level type holding borrower, financial terms, a list
 * of collaterals, a disbursement account and a credit agent, plus the proposal-specific financial,
 * collateral and borrower types. The financial type extends FinancialBase, so its serialized form
 * also includes whatever members that base declares. Each collateral pairs a type and a percentage
 * with benefit data. Property names are the wire field names.
 */
using IXTEREN.Consig.Modelos.QITech;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechPropostaINSS
    {
        [DataMember]
        public QiTechPropostaBorrower borrower { get; set; }

        [DataMember]
        public QiTechPropostaINSSFinancial financial { get; set; }

        [DataMember]
        public bool simplified { get; set; }

        [DataMember]
        public List<QiTechPropostaINSSCollaterals> collaterals { get; set; }

        [DataMember]
        public string requester_identifier_key { get; set; }

        [DataMember]
        public string purchaser_document_number { get; set; }

        [DataMember]
        public string document_template_key { get; set; }

        [DataMember]
        public QiTechPropostaBankAccount disbursement_bank_account { get; set; }

        [DataMember]
        public QiTechPropostaINSSCreditAgent credit_agent { get; set; }
    }
    
    /// <summary>
    /// Borrower fields are mostly strings, dates included. is_pep is a bool while
    /// political_exposition is a separate string, and nothing here keeps the two consistent.
    /// </summary>
    [DataContract]
    public class QiTechPropostaINSSBorrower
    {
        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string email { get; set; }

        [DataMember]
        public QiTechPropostaBorrowerPhone phone { get; set; }

        [DataMember]
        public QiTechPropostaBorrowerAddress address { get; set; }

        [DataMember]
        public string role_type { get; set; }

        [DataMember]
        public string birth_date { get; set; }

        [DataMember]
        public string mother_name { get; set; }

        [DataMember]
        public string person_type { get; set; }

        [DataMember]
        public string nationality { get; set; }

        [DataMember]
        public bool is_pep { get; set; }

        [DataMember]
        public string marital_status { get; set; }

        [DataMember]
        public string individual_document_number { get; set; }

        [DataMember]
        public string document_identification_date { get; set; }

        [DataMember]
        public string document_identification_type { get; set; }

        [DataMember]
        public string document_identification_number { get; set; }

        [DataMember]
        public string political_exposition { get; set; }

        /// <summary>
        /// attached_documents_list here and rebates in the financial type are List&lt;object&gt;,
        /// so no class fixes the shape of their elements.
        /// </summary>
        [DataMember]
        public List<object> attached_documents_list { get; set; }
    }

    [DataContract]
    public class QiTechPropostaINSSFinancial : FinancialBase
    {
        [DataMember]
        public string interest_type { get; set; }

        [DataMember]
        public string first_due_date { get; set; }

        [DataMember]
        public string disbursement_date { get; set; }

        [DataMember]
        public QiTechPropostaFinancialFineConfiguration fine_configuration { get; set; }

        [DataMember]
        public string credit_operation_type { get; set; }

        /// <summary>
        /// Grace periods and installment count are ints, and monthly_interest_rate is a double.
        /// Nothing here validates ranges or derives installment_face_value from the rate.
        /// </summary>
        [DataMember]
        public int interest_grace_period { get; set; }

        [DataMember]
        public double monthly_interest_rate { get; set; }

        [DataMember]
        public double installment_face_value { get; set; }

        [DataMember]
        public int limit_days_to_disburse { get; set; }

        [DataMember]
        public int number_of_installments { get; set; }

        [DataMember]
        public int principal_grace_period { get; set; }

        [DataMember]
        public List<object> rebates { get; set; }
    }

    [DataContract]
    public class QiTechPropostaINSSCollaterals
    {
        [DataMember]
        public string collateral_type { get; set; }

        /// <summary>
        /// percentage is a double with no range check, and this code does not define its unit.
        /// </summary>
        [DataMember]
        public double percentage { get; set; }

        [DataMember]
        public QiTechPropostaINSSCollateralsData collateral_data { get; set; }
    }

    [DataContract]
    public class QiTechPropostaINSSCollateralsData
    {
        [DataMember]
        public string state { get; set; }

        /// <summary>
        /// benefit_number is a long here, matching the margin request but not the string form in
        /// the webhook data.
        /// </summary>
        [DataMember]
        public long benefit_number { get; set; }

        [DataMember]
        public string operation_category { get; set; }

        [DataMember]
        public int number_of_grace_periods { get; set; }
    }

    /// <summary>
    /// Unlike the other types in this file, this class has no DataContract attribute, while its
    /// properties still carry DataMember.
    /// </summary>
    public class QiTechPropostaINSSCreditAgent
    {
        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string document_number { get; set; }
    }
}
