/*
 * Envelope with an event time, key, status and webhook type around a data payload describing the
 * borrower, contract, disbursement options and fee lists. Fee lists appear both at payload level
 * and inside each disbursement option with the same element types, and their fee_type is read
 * through FeeTypeConverter.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechResponseProposta
	{
		[DataMember]
		public DateTime event_datetime { get; set; }

		[DataMember]
		public string key { get; set; }

		[DataMember]
		public string status { get; set; }

		[DataMember]
		public string webhook_type { get; set; }

		[DataMember]
		public QiTechResponsePropostaData data { get; set; }
	}

	[DataContract]
	public class QiTechResponsePropostaData
	{
		[DataMember]
		public QiTechResponsePropostaBorrower borrower { get; set; }

		[DataMember]
		public QiTechResponsePropostaContract contract { get; set; }

		[DataMember]
		public List<QiTechResponsePropostaDisbursementOptions> disbursement_options { get; set; }

		[DataMember]
		public List<QiTechResponsePropostaDataFees> contract_fees { get; set; }

		[DataMember]
		public List<QiTechResponsePropostaExternalFees> external_contract_fees { get; set; }

		[DataMember]
		public double? issue_amount { get; set; }

		[DataMember]
		public double? assignment_amount { get; set; }

		/// <summary>
		/// cet and annual_cet are strings here, while the debt-consultation payloads hold them as
		/// nullable doubles, so values cannot be moved between them without parsing.
		/// </summary>
		[DataMember]
		public string cet { get; set; }

		[DataMember]
		public string annual_cet { get; set; }

		[DataMember]
		public double? total_iof { get; set; }

		[DataMember]
		public double? total_pre_fixed_amount { get; set; }
	}

	[DataContract]
	public class QiTechResponsePropostaBorrower
	{
		[DataMember]
		public string document_number { get; set; }

		[DataMember]
		public string name { get; set; }

		[DataMember]
		public string related_party_key { get; set; }
	}

	[DataContract]
	public class QiTechResponsePropostaContract
	{
		[DataMember]
		public string external_contract_key { get; set; }

		[DataMember]
		public string number { get; set; }

		[DataMember]
		public string status { get; set; }

		[DataMember]
		public string webhook_type { get; set; }

		/// <summary>
		/// signers and signature_information share one element type, each holding only a signature
		/// URL.
		/// </summary>
		[DataMember]
		public List<string> urls { get; set; }

		[DataMember]
		public List<QiTechResponsePropostaContractSignature> signers { get; set; }

		[DataMember]
		public List<QiTechResponsePropostaContractSignature> signature_information { get; set; }
	}

	[DataContract]
	public class QiTechResponsePropostaDisbursementOptions
	{
		/// <summary>
		/// The option date stays a string, unlike the DateTime fields elsewhere.
		/// </summary>
		[DataMember]
		public string disbursement_date { get; set; }

		[DataMember]
		public double? disbursed_issue_amount { get; set; }

		[DataMember]
		public double? final_disbursement_amount { get; set; }

		[DataMember]
		public List<QiTechResponsePropostaDataFees> contract_fees { get; set; }

		[DataMember]
		public List<QiTechResponsePropostaExternalFees> external_contract_fees { get; set; }

		/// <summary>
		/// Inside an option, total_iof and issue_amount are plain doubles while the payload-level
		/// ones are nullable; a missing value reads as 0 here.
		/// </summary>
		[DataMember]
		public double total_iof { get; set; }

		[DataMember]
		public double issue_amount { get; set; }

		[DataMember]
		public string annual_cet { get; set; }

		[DataMember]
		public string cet { get; set; }
	}
}
