/*
 * External fee entry with amounts, several named tax amounts, a net fee amount and a description;
 * fee_type uses FeeTypeConverter like the plain fee entry.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	[System.Serializable]
	public class QiTechResponsePropostaExternalFees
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

		/// <summary>
		/// The attribute sits on the property, not on the type, so it affects only this member.
		/// </summary>
		[DataMember]
		[JsonConverter(typeof(FeeTypeConverter))]
		public QiTechResponsePropostaFeeType fee_type { get; set; }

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
