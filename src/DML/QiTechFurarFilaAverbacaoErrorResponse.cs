/*
 * Error body with four string fields (title, description, translation and code), read as-is with
 * no parsing or validation.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechFurarFilaAverbacaoErrorResponse
	{
		[DataMember]
		public string title { get; set; }

		[DataMember]
		public string description { get; set; }

		[DataMember]
		public string translation { get; set; }

		[DataMember]
		public string code { get; set; }
	}
}
