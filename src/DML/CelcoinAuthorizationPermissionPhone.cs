/*
 * Holds the phone of a Celcoin permission request as three strings; each DataMember Name sets the
 * snake_case JSON key apart from the property name.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Phone of a Celcoin permission request.
    /// </summary>
    [DataContract]
    public class CelcoinAuthorizationPermissionPhone
    {
        [DataMember(Name = "country_code")]
        public string Country_code { get; set; }

        [DataMember(Name = "area_code")]
        public string Area_code { get; set; }

        [DataMember(Name = "number")]
        public string Number { get; set; }
    }
}
