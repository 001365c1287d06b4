/*
 * Response with three integer counters and two strings; next_refill_at stays text, so callers must
 * handle any date parsing themselves.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechFurarFilaAverbacaoResponse
	{
		[DataMember]
		public int max_bucket_capacity { get; set; }

		[DataMember]
		public int bucket_fill_rate_minutes { get; set; }

		[DataMember]
		public int available_tokens { get; set; }

		[DataMember]
		public string pending_document_submission { get; set; }

		[DataMember]
		public string next_refill_at { get; set; }
	}
}
