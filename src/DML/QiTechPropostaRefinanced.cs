using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Credit operation refinanced by a CCB proposal.
    /// </summary>
    [DataContract]
    public class QiTechPropostaRefinanced
    {
    }
}
