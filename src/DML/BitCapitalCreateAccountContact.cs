using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Contact section of a BitCapital account creation.
    /// </summary>
    [DataContract]
    public class BitCapitalCreateAccountContact
    {
    }
}
