/*
 * Has the same counters and refill string as the other response, without
 * pending_document_submission; next_refill_at is kept as unparsed text.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechFurarFilaConfigResponse
	{
		[DataMember]
		public int max_bucket_capacity { get; set; }

		[DataMember]
		public int bucket_fill_rate_minutes { get; set; }

		[DataMember]
		public int available_tokens { get; set; }

		[DataMember]
		public string next_refill_at { get; set; }
	}
}
