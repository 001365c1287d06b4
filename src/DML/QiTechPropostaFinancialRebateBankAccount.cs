using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Bank account used by a rebate or a disbursement.
    /// </summary>
    [DataContract]
    public class QiTechPropostaFinancialRebateBankAccount
    {
    }
}
