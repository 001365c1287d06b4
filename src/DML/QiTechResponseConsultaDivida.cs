/*
 * Response shape for a list of records under data; each record carries contract identifiers, a
 * disbursement end date, and lists of document URLs and related-party keys wrapped in small
 * single-field classes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechResponseConsultaDivida
	{
		[DataMember]
		public List<QiTechResponseConsultaDividaData> data { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaData
	{
		[DataMember]
		public string contract_number { get; set; }

		[DataMember]
		public string credit_operation_key { get; set; }

		/// <summary>
		/// Non-nullable DateTime, so if the value is absent from the input it stays
		/// DateTime.MinValue.
		/// </summary>
		[DataMember]
		public DateTime disbursement_end_date { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaDataDocumentList> attached_document_list { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaDataRelatedParty> related_party_list { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaDataDocumentList
	{
		[DataMember]
		public string document_url { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaDataRelatedParty
	{
		[DataMember]
		public string related_party_key { get; set; }
	}
}
