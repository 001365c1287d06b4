using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// External contract fee of a debt-inquiry webhook.
    /// </summary>
    [DataContract]
    public class QiTechResponseConsultaDividaExternalFees
    {
    }
}
