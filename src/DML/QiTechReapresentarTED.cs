/*
 * Request body made of a key, a disbursement date kept as text, and a list of target accounts,
 * each described by QiTechReapresentarTEDAccount.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechReapresentarTED
	{
		[DataMember]
		public string key { get; set; }

		[DataMember]
		public string disbursement_date { get; set; }
		
		[DataMember]
		public List<QiTechReapresentarTEDAccount> disbursement_bank_accounts { get; set; }		
	}

	[DataContract]
	public class QiTechReapresentarTEDAccount
	{
		[DataMember]
		public string account_branch { get; set; }

		[DataMember]
		public string account_digit { get; set; }

		[DataMember]
		public string account_number { get; set; }

		[DataMember]
		public string account_type { get; set; }

		[DataMember]
		public string document_number { get; set; }

		[DataMember]
		public string financial_institutions_code_number { get; set; }

		[DataMember]
		public string ispb { get; set; }

		[DataMember]
		public string name { get; set; }

		/// <summary>
		/// The only numeric member of an account; every other account field, including branch,
		/// digit and ispb, is a string, so leading zeros are kept.
		/// </summary>
		[DataMember]
		public double percentage_receivable { get; set; }
	}
}
