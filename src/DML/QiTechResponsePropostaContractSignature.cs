/*
 * Holds one signature URL string and is the element type of both signer lists.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechResponsePropostaContractSignature
	{
		[DataMember]
		public string signature_url { get; set; }
	}
}
