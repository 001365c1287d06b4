using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Archive entry of a BitCapital account creation.
    /// </summary>
    [DataContract]
    public class BitCapitalCreateAccountArchives
    {
    }
}
