using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Job section of a BitCapital account creation.
    /// </summary>
    [DataContract]
    public class BitCapitalCreateAccountJob
    {
    }
}
