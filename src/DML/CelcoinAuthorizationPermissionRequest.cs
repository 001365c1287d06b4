/*
 * Shapes the body of a Celcoin permission request: taxpayer, product, name, email and mode as
 * strings, plus the phone as a nested object. Each DataMember Name fixes the wire key, so a
 * property can be renamed freely but changing a Name changes the payload.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Celcoin authorization-term (permission) request.
    /// </summary>
    [DataContract]
    public class CelcoinAuthorizationPermissionRequest
    {
        [DataMember(Name = "taxpayer_id")]
        public string Taxpayer_id { get; set; }

        [DataMember(Name = "product_id")]
        public string Product_id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "email")]
        public string Email { get; set; }

        [DataMember(Name = "mode")]
        public string Mode { get; set; }

        [DataMember(Name = "phone")]
        public CelcoinAuthorizationPermissionPhone Phone { get; set; }
    }
}
