using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Collateral of a payroll loan simulation request.
    /// </summary>
    [DataContract]
    public class QiTechSimulacaoFinancialCollaterals
    {
        [DataMember]
        public string collateral_type { get; set; }
    }
}
