/*
 * Describes the Privado proposal payload. It has its own financial class, collaterals keyed by
 * employer document and registration number, and an additional_data branch that holds only a
 * contract number. Unlike the other proposal roots it takes a list of disbursement bank accounts,
 * and it has no after-disbursement actions or template key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechPropostaPrivado
    {
        [DataMember] public QiTechPropostaBorrower borrower { get; set; }
        [DataMember] public QiTechPropostaPrivadoFinancial financial { get; set; }
        [DataMember] public bool simplified{ get; set; }
        [DataMember] public List<QiTechPropostaPrivadoCollaterals> collaterals{ get; set; }
        [DataMember] public string requester_identifier_key { get; set; }
        [DataMember] public QiTechPropostaPrivadoDadosAdicionais additional_data { get; set; }
        [DataMember] public string purchaser_document_number { get; set; }
        /// <summary>
        /// A list, so several accounts can receive the disbursement; the other proposal roots each
        /// hold a single disbursement_bank_account.
        /// </summary>
        [DataMember] public List<QiTechPropostaBankAccount> disbursement_bank_accounts { get; set; }
    }

    [DataContract]
    public class QiTechPropostaPrivadoDadosAdicionais
    {
        [DataMember] public QiTechPropostaPrivadoDadosAdicionaisContrato contract { get; set; }
    }

    [DataContract]
    public class QiTechPropostaPrivadoDadosAdicionaisContrato
    {
        [DataMember] public string contract_number { get; set; }
    }

    /// <summary>
    /// Carries the same rate, installment and grace-period members as the CCB financial class, but
    /// adds an untyped rebates list.
    /// </summary>
    [DataContract]
    public class QiTechPropostaPrivadoFinancial : FinancialBase
    {
        [DataMember] public string interest_type { get; set; }
        [DataMember] public string first_due_date { get; set; }
        [DataMember] public string disbursement_date { get; set; }
        [DataMember] public QiTechPropostaFinancialFineConfiguration fine_configuration { get; set; }
        [DataMember] public string credit_operation_type { get; set; }
        [DataMember] public int interest_grace_period { get; set; }
        [DataMember] public double monthly_interest_rate { get; set; }
        [DataMember] public double installment_face_value { get; set; }
        [DataMember] public int limit_days_to_disburse { get; set; }
        [DataMember] public int number_of_installments { get; set; }
        [DataMember] public int principal_grace_period { get; set; }
        /// <summary>
        /// Elements are object, so any JSON value is accepted or emitted with no fixed structure.
        /// </summary>
        [DataMember] public List<object> rebates { get; set; }
    }

    [DataContract]
    public class QiTechPropostaPrivadoCollaterals
    {
        [DataMember] public string collateral_type { get; set; }
        /// <summary>
        /// A double with no bounds enforced here, so nothing stops the percentages from summing
        /// above or below a whole.
        /// </summary>
        [DataMember] public double percentage { get; set; }
        [DataMember] public QiTechPropostaPrivadoCollateralsData collateral_data { get; set; }
    }

    [DataContract]
    public class QiTechPropostaPrivadoCollateralsData
    {
        [DataMember] public string employer_document_number { get; set; }
        [DataMember] public string registration_number { get; set; }
    }
}
