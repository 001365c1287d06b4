/*
 * Maps a Celcoin balance response as an id plus a list of links, each holding a list of products
 * that carry the available balance. Reaching a balance means walking Links[i].Products[j], and
 * either list is null when its key is missing.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Celcoin private payroll balance response.
    /// </summary>
    [DataContract]
    public class CelcoinBalanceResponse
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "links")]
        public List<CelcoinBalanceResponseLink> Links { get; set; }
    }

    [DataContract]
    public class CelcoinBalanceResponseLink
    {
        [DataMember(Name = "products")]
        public List<CelcoinBalanceResponseProduct> Products { get; set; }
    }

    [DataContract]
    public class CelcoinBalanceResponseProduct
    {
        /// <summary>
        /// Read as a double, so a fractional amount carries binary rounding.
        /// </summary>
        [DataMember(Name = "available_balance")]
        public double Available_balance { get; set; }
    }
}
