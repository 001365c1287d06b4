/*
 * Request body with two serialized fields: a flag allowing the disbursement and a key.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechAutorizarPagamento{

		[DataMember]
		public bool allow_disbursement { get; set; }

		[DataMember]
		public string key { get; set; }
		
	}
}
