/*
 * Login body sent to J17: email and password, serialized under exactly these lowercase keys.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// J17 login request.
    /// </summary>
    [DataContract]
    public class J17Token
    {
        [DataMember]
        public string email { get; set; }

        [DataMember]
        public string password { get; set; }
    }
}
