using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Contract fee of a debt-inquiry webhook.
    /// </summary>
    [DataContract]
    public class QiTechResponseConsultaDividaContractFees
    {
    }
}
