/*
 * Response shape for a single record under data (not a list); it extends the list variant with
 * disbursement_options. Each option carries amounts, an IOF amount and two fee lists. Internal and
 * external fees share one fee-type wrapper, whose implicit conversions let code treat it as a
 * plain string. Unlike the fee type in the proposal models, no JSON converter is attached here, so
 * deserializing fee_type relies on default handling of an object with an enumerator field.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechResponseConsultaDividaCompleta
	{
		[DataMember]
		public QiTechResponseConsultaDividaCompletaData data { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaCompletaData
	{
		[DataMember]
		public string contract_number { get; set; }

		[DataMember]
		public string credit_operation_key { get; set; }
		[DataMember]
		public DateTime disbursement_end_date { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaCompletaDataDocumentList> attached_document_list { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaCompletaDataRelatedParty> related_party_list { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaCompletaDataDisbursementOptions> disbursement_options { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaCompletaDataDisbursementOptions
	{
		[DataMember]
		public string disbursement_date { get; set; }

		[DataMember]
		public double disbursed_issue_amount { get; set; }

		/// <summary>
		/// The only nullable amount in an option, so a missing or null value stays distinguishable
		/// from zero.
		/// </summary>
		[DataMember]
		public double? final_disbursement_amount { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaCompletaDataFees> contract_fees { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaCompletaDataExternalFees> external_contract_fees { get; set; }

		[DataMember]
		public double iof_amount { get; set; }

		[DataMember]
		public double issue_amount { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaCompletaDataRelatedParty
	{
		[DataMember]
		public string related_party_key { get; set; }
	}

	[DataContract]
	[System.Serializable]
	public class QiTechResponseConsultaDividaCompletaDataFees
	{
		[DataMember]
		public double amount { get; set; }

		[DataMember]
		public double fee_amount { get; set; }

		[DataMember]
		public QiTechResponseConsultaDividaCompletaDataFeesType fee_type { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaCompletaDataFeesType
	{
		/// <summary>
		/// The JsonProperty name matches the property name, so it only fixes the JSON key for
		/// Newtonsoft.Json.
		/// </summary>
		[DataMember]
		[JsonProperty("enumerator")]
		public string enumerator { get; set; }

		/// <summary>
		/// Converting a null instance yields null instead of throwing, because of the
		/// null-conditional access.
		/// </summary>
		public static implicit operator string(QiTechResponseConsultaDividaCompletaDataFeesType FeeType)
		{
			return FeeType?.enumerator;
		}

		/// <summary>
		/// Always allocates a new wrapper, even for a null string, so the result is never null; its
		/// enumerator is null instead.
		/// </summary>
		public static implicit operator QiTechResponseConsultaDividaCompletaDataFeesType(string value)
		{
			return new QiTechResponseConsultaDividaCompletaDataFeesType { enumerator = value };
		}
	}

	[DataContract]
	[System.Serializable]
	public class QiTechResponseConsultaDividaCompletaDataExternalFees
	{
		[DataMember]
		public double amount { get; set; }

		[DataMember]
		public double amount_released { get; set; }

		[DataMember]
		public double cofins_amount { get; set; }

		[DataMember]
		public double csll_amount { get; set; }

		[DataMember]
		public string description { get; set; }

		[DataMember]
		public double fee_amount { get; set; }

		[DataMember]
		public QiTechResponseConsultaDividaCompletaDataFeesType fee_type { get; set; }

		[DataMember]
		public double irrf_amount { get; set; }

		[DataMember]
		public double net_fee_amount { get; set; }

		[DataMember]
		public double pis_amount { get; set; }

		[DataMember]
		public double tax_amount { get; set; }
		
	}
}
