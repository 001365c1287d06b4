/*
 * Wrapper for a single code string, serialized as an object with one field.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechPropostaModality
	{
		[DataMember]
		public string code { get; set; }
	}
}
