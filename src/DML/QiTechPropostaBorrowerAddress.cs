using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Address of a QiTech proposal borrower.
    /// </summary>
    [DataContract]
    public class QiTechPropostaBorrowerAddress
    {
    }
}
