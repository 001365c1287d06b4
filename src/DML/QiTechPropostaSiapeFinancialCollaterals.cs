using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Collateral of a public-servant payroll proposal.
    /// </summary>
    [DataContract]
    public class QiTechPropostaSiapeFinancialCollaterals
    {
    }
}
