using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Extra fields of a transfer debt-inquiry webhook.
    /// </summary>
    [DataContract]
    public class QiTechResponseConsultaDividaTransferExtraFields
    {
    }
}
