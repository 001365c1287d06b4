/*
 * Two parallel response envelopes share operation_key, status and webhook_type and differ only in
 * their data payload. The Consig payload adds contract_fees and refinanced_credit_operations,
 * while the Transfer payload adds extra_fields instead. Both reuse the interest-rate and
 * installment types from the simulation models. They also share one collateral tree: a collateral
 * entry, its data, its portability data, and a last response holding a list of error enumerators.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechResponseConsultaDividaConsig
	{
		[DataMember]
		public string operation_key { get; set; }

		[DataMember]
		public string status { get; set; }

		[DataMember]
		public string webhook_type { get; set; }

		/// <summary>
		/// This payload type is the only difference between this envelope and the Transfer
		/// envelope.
		/// </summary>
		[DataMember]
		public QiTechResponseConsultaDividaConsigData data { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaTransfer
	{
		[DataMember]
		public string operation_key { get; set; }

		[DataMember]
		public string status { get; set; }

		[DataMember]
		public string webhook_type { get; set; }

		[DataMember]
		public QiTechResponseConsultaDividaTransferData data { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaConsigData
	{
		/// <summary>
		/// Most amounts are nullable, so an absent or null value stays distinct from zero.
		/// issue_amount, issue_date and number_of_installments are not nullable and fall back to 0
		/// or DateTime.MinValue when missing.
		/// </summary>
		[DataMember]
		public double? additional_iof { get; set; }

		[DataMember]
		public double? annual_cet { get; set; }

		[DataMember]
		public double? assignment_amount { get; set; }

		[DataMember]
		public double? cet { get; set; }

		[DataMember]
		public double? contract_fee_amount { get; set; }

		[DataMember]
		public string contract_number { get; set; }

		[DataMember]
		public double? disbursed_issue_amount { get; set; }

		[DataMember]
		public double? final_disbursement_amount { get; set; }

		[DataMember]
		public DateTime? disbursement_date { get; set; }

		/// <summary>
		/// The fee element types here differ from those in the full debt-consultation model, so
		/// changes made there do not reach this payload.
		/// </summary>
		[DataMember]
		public List<QiTechResponseConsultaDividaContractFees> contract_fees { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaExternalFees> external_contract_fees { get; set; }

		[DataMember]
		public QiTechResponseSimulacaoInterestRate prefixed_interest_rate { get; set; }

		[DataMember]
		public string ipoc_code { get; set; }

		[DataMember]
		public double issue_amount { get; set; }

		[DataMember]
		public DateTime issue_date { get; set; }

		[DataMember]
		public int number_of_installments { get; set; }

		[DataMember]
		public double? total_iof { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaDataCollaterals> collaterals { get; set; }

		[DataMember]
		public List<QiTechResponseSimulacaoInstallments> installments { get; set; }

		/// <summary>
		/// Each entry pairs a refinanced contract number with its due balance; only the Consig
		/// payload carries this list.
		/// </summary>
		[DataMember]
		public List<QiTechResponseConsultaDividaRefinancedOperations> refinanced_credit_operations { get; set; }
	}

	/// <summary>
	/// Matches the Consig payload field for field, except that it has no contract_fees or
	/// refinanced_credit_operations and adds extra_fields; a change to a shared field in one
	/// usually needs checking in the other.
	/// </summary>
	[DataContract]
	public class QiTechResponseConsultaDividaTransferData
	{
		[DataMember]
		public double? additional_iof { get; set; }

		[DataMember]
		public double? annual_cet { get; set; }

		[DataMember]
		public double? assignment_amount { get; set; }

		[DataMember]
		public double? cet { get; set; }

		[DataMember]
		public double? contract_fee_amount { get; set; }

		[DataMember]
		public string contract_number { get; set; }

		[DataMember]
		public double? disbursed_issue_amount { get; set; }

		[DataMember]
		public double? final_disbursement_amount { get; set; }

		[DataMember]
		public DateTime? disbursement_date { get; set; }

		[DataMember]
		public QiTechResponseSimulacaoInterestRate prefixed_interest_rate { get; set; }

		[DataMember]
		public string ipoc_code { get; set; }

		[DataMember]
		public double issue_amount { get; set; }

		[DataMember]
		public DateTime issue_date { get; set; }

		[DataMember]
		public int number_of_installments { get; set; }

		[DataMember]
		public double? total_iof { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaExternalFees> external_contract_fees { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaDataCollaterals> collaterals { get; set; }

		[DataMember]
		public List<QiTechResponseSimulacaoInstallments> installments { get; set; }

		[DataMember]
		public QiTechResponseConsultaDividaTransferExtraFields extra_fields { get; set; }		
	}

	[DataContract]
	public class QiTechResponseConsultaDividaRefinancedOperations
	{
		[DataMember]
		public double due_balance { get; set; }

		[DataMember]
		public string refinanced_contract_number { get; set; }
	}

	/// <summary>
	/// One collateral entry whose identifiers and timestamps are kept as strings, not parsed dates;
	/// collateral_data nests a status, an econsig_id, portability data and the last response.
	/// </summary>
	[DataContract]
	public class QiTechResponseConsultaDividaDataCollaterals
	{
		/// <summary>
		/// Non-nullable bool, so an absent value reads as false.
		/// </summary>
		[DataMember]
		public bool collateral_constituted { get; set; }

		[DataMember]
		public string collateral_key { get; set; }

		[DataMember]
		public string collateral_type { get; set; }

		[DataMember]
		public string created_at { get; set; }

		[DataMember]
		public string external_key { get; set; }

		[DataMember]
		public string updated_at { get; set; }

		[DataMember]
		public QiTechResponseConsultaDividaDataCollateralsData collateral_data { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaDataCollateralsData
	{
		[DataMember]
		public string status { get; set; }

		[DataMember]
		public string econsig_id { get; set; }

		[DataMember]
		public QiTechResponseConsultaDividaDataCollateralsDataPortabilityData portability_data { get; set; }

		[DataMember]
		public QiTechResponseConsultaDividaDataCollateralsDataLastResponse last_response { get; set; }
	}

	/// <summary>
	/// Pairs an origin econsig_id with a token string, both kept unparsed.
	/// </summary>
	[DataContract]
	public class QiTechResponseConsultaDividaDataCollateralsDataPortabilityData
	{
		[DataMember]
		public string origin_econsig_id { get; set; }

		[DataMember]
		public string token { get; set; }
	}

	/// <summary>
	/// Wraps the error list of the last response; each error is a single enumerator string.
	/// </summary>
	[DataContract]
	public class QiTechResponseConsultaDividaDataCollateralsDataLastResponse
	{
		[DataMember]
		public List<QiTechResponseConsultaDividaDataCollateralsDataLastResponseErrors> errors { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaDataCollateralsDataLastResponseErrors
	{
		[DataMember]
		public string enumerator { get; set; }
	}
}
