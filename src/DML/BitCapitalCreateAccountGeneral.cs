using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// General data section of a BitCapital account creation.
    /// </summary>
    [DataContract]
    public class BitCapitalCreateAccountGeneral
    {
    }
}
