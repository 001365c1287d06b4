using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Bank section of a BitCapital account creation.
    /// </summary>
    [DataContract]
    public class BitCapitalCreateAccountBank
    {
    }
}
