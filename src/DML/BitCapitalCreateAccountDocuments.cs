using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Document entry of a BitCapital account creation.
    /// </summary>
    [DataContract]
    public class BitCapitalCreateAccountDocuments
    {
    }
}
