using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Financial section of a BitCapital account creation.
    /// </summary>
    [DataContract]
    public class BitCapitalCreateAccountFinancial
    {
    }
}
