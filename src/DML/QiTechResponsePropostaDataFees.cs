/*
 * Fee entry with an amount, amount type and fee amount; fee_type goes through FeeTypeConverter, so
 * it accepts either a bare string or an object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	[Serializable]
	public class QiTechResponsePropostaDataFees
	{
		[DataMember]
		public double amount { get; set; }

		[DataMember]
		public string amount_type { get; set; }

		[DataMember]
		public double fee_amount { get; set; }

		[DataMember]
		[JsonConverter(typeof(FeeTypeConverter))]
		public QiTechResponsePropostaFeeType fee_type { get; set; }
	}
}
