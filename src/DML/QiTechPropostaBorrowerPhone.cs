using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Phone of a QiTech proposal borrower or signer.
    /// </summary>
    [DataContract]
    public class QiTechPropostaBorrowerPhone
    {
    }
}
