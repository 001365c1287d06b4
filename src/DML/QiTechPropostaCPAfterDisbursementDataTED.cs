using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Transfer destination of an after-disbursement action.
    /// </summary>
    [DataContract]
    public class QiTechPropostaCPAfterDisbursementDataTED
    {
    }
}
