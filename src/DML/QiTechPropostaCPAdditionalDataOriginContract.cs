using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Origin contract of a personal credit proposal.
    /// </summary>
    [DataContract]
    public class QiTechPropostaCPAdditionalDataOriginContract
    {
    }
}
