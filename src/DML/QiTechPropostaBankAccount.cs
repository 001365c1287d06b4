using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Disbursement bank account of a QiTech proposal.
    /// </summary>
    [DataContract]
    public class QiTechPropostaBankAccount
    {
    }
}
