using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// OAuth token response of the FGTS partner.
    /// </summary>
    [DataContract]
    public class FuncaoFGTSResponseToken
    {
        [DataMember]
        public string access_token { get; set; }
    }
}
