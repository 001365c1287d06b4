/*
 * Models a webhook payload: an envelope with type, key and status around one data object. That
 * data object nests alerts, occupation, nationality, economic activity and an authorization term.
 * It mixes error fields (enumerator, translation, description) with worker, employer and margin
 * fields in one flat class, and nothing requires either group to be present.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	#region QiTechWebhookPrivadoConsultaTrabalhador

	[DataContract]
	public class QiTechWebhookPrivadoConsultaTrabalhador
	{

		[DataMember]
		public string webhook_type { get; set; } //balance_inquiry

		[DataMember]
		public string key { get; set; }

		[DataMember]
		public string status { get; set; }

		[DataMember]
		public QiTechWebhookPrivadoConsultaTrabalhadorData data { get; set; }
	}

	[DataContract]
	public class QiTechWebhookPrivadoConsultaTrabalhadorData
	{
		[DataMember]
		public string enumerator { get; set; }

		[DataMember]
		public string translation { get; set; }

		[DataMember]
		public string description { get; set; }

		[DataMember]
		public string name { get; set; }

		[DataMember]
		public List<QiTechWebhookPrivadoConsultaTrabalhadorAlerts> alerts { get; set; }

		[DataMember]
		public string gender { get; set; }

		/// <summary>
		/// eligible is a bool, so an absent value reads as false, the same as an explicit false.
		/// </summary>
		[DataMember]
		public bool eligible { get; set; }

		[DataMember]
		public string birth_date { get; set; }

		[DataMember]
		public QiTechWebHookPrivadoConsultaTrabalhadorOcupacao occupation { get; set; }

		[DataMember]
		public string mother_name { get; set; }

		[DataMember]
		public QiTechWebHookPrivadoConsultaTrabalhadorNacionalidade nationality { get; set; }

		[DataMember]
		public string employer_name { get; set; }

		[DataMember]
		public string admission_date { get; set; }

		[DataMember]
		public string document_number { get; set; }

		[DataMember]
		public string termination_date { get; set; }

		[DataMember]
		public QiTechWebHookPrivadoConsultaTrabalhadorAtividadeEconomica economic_activity { get; set; }

		[DataMember]
		public QiTechWebHookPrivadoConsultaTrabalhadorTermoAutorizacao authorization_term { get; set; }

		/// <summary>
		/// Base and available margin amounts are separate doubles, and no relation between them is
		/// computed here.
		/// </summary>
		[DataMember]
		public double base_margin_amount { get; set; }

		[DataMember]
		public string registration_number { get; set; }

		[DataMember]
		public string political_exposition { get; set; }

		[DataMember]
		public int worker_category_code { get; set; }

		[DataMember]
		public double available_margin_amount { get; set; }

		/// <summary>
		/// Nullable, so a missing or null code stays null rather than 0. The alert type declares
		/// its termination_reason_code as a plain int, where absence reads as 0.
		/// </summary>
		[DataMember]
		public int? termination_reason_code { get; set; }

		[DataMember]
		public string employer_document_number { get; set; }

		[DataMember]
		public string employer_activity_start_date { get; set; }

		[DataMember]
		public double total_due_amount { get; set; }


		/// <summary>
		/// IsRequired = false is also the DataMember default, so an absent value leaves this at 0.
		/// </summary>
		[DataMember(IsRequired = false)]
		public double employer_share_capital { get; set; }
	}

	/// <summary>
	/// One alert. Leave, termination and notice fields all live on this one class, and nothing in
	/// this code ties which of them apply to alert_type.
	/// </summary>
	[DataContract]
	public class QiTechWebhookPrivadoConsultaTrabalhadorAlerts
	{
		[DataMember]
		public string alert_type { get; set; }

		[DataMember]
		public string reference_date { get; set; }

		[DataMember]
		public string event_id { get; set; }

		[DataMember]
		public int leave_reason_code { get; set; }

		[DataMember]
		public string leave_start_date { get; set; }

		[DataMember]
		public string leave_end_date { get; set; }

		[DataMember]
		public int termination_reason_code { get; set; }

		[DataMember]
		public string termination_date { get; set; }

		[DataMember]
		public string notice_period_start_date { get; set; }

		[DataMember]
		public string notice_period_end_date { get; set; }
	}

	[DataContract]
	public class QiTechWebHookPrivadoConsultaTrabalhadorOcupacao
	{
		[DataMember]
		public int code { get; set; }

		[DataMember]
		public string description { get; set; }
	}

	/// <summary>
	/// code is int? here and in economic activity but a plain int in occupation, where an absent
	/// code reads as 0.
	/// </summary>
	[DataContract]
	public class QiTechWebHookPrivadoConsultaTrabalhadorNacionalidade
	{
		[DataMember]
		public int? code { get; set; }

		[DataMember]
		public string description { get; set; }
	}

	[DataContract]
	public class QiTechWebHookPrivadoConsultaTrabalhadorAtividadeEconomica
	{
		[DataMember]
		public int? code { get; set; }

		[DataMember]
		public string description { get; set; }
	}

	/// <summary>
	/// Dates are strings; expiration_date is never compared with signed_at or with the current date
	/// in these types.
	/// </summary>
	[DataContract]
	public class QiTechWebHookPrivadoConsultaTrabalhadorTermoAutorizacao
	{
		[DataMember]
		public string status { get; set; }

		[DataMember]
		public string signed_at { get; set; }

		[DataMember]
		public string expiration_date { get; set; }

		[DataMember]
		public string authorization_term_key { get; set; }
	}



	#endregion
}
