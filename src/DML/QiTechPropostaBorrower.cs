using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Borrower of a QiTech proposal.
    /// </summary>
    [DataContract]
    public class QiTechPropostaBorrower
    {
    }
}
