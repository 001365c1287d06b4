using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Address section of a BitCapital account creation.
    /// </summary>
    [DataContract]
    public class BitCapitalCreateAccountAddress
    {
    }
}
