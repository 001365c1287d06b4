/*
 * Bank account data as four strings; digit, branch, number and institution code stay text, so
 * leading zeros are kept.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechPropostaAdditionalDataIssuerAccount
	{
		[DataMember]
		public string account_digit { get; set; }

		[DataMember]
		public string account_branch { get; set; }

		[DataMember]
		public string account_number { get; set; }

		[DataMember]

		public string financial_institution_code_number { get; set; }
	}
}
