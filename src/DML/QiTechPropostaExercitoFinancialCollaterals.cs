using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Collateral of a military (and CCB) payroll proposal.
    /// </summary>
    [DataContract]
    public class QiTechPropostaExercitoFinancialCollaterals
    {
    }
}
