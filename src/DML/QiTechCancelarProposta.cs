/*
 * Serializable body with one IDProposta string as its only data member.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechCancelarProposta
	{
		[DataMember]
		public string IDProposta { get; set; }
	}
}
