/*
 * J17 login reply; the token sits inside a data object, so a reply without data leaves data null.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// J17 login response.
    /// </summary>
    [DataContract]
    public class J17TokenResponse
    {
        [DataMember]
        public J17TokenResponseData data { get; set; }
    }

    [DataContract]
    public class J17TokenResponseData
    {
        [DataMember]
        public string token { get; set; }

        /// <summary>
        /// Read as an int, as received.
        /// </summary>
        [DataMember]
        public int expires_in { get; set; }
    }
}
