using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// J17 CLT terms signature request (empty body).
    /// </summary>
    [DataContract]
    public class SignTermsRequest
    {
    }
}
