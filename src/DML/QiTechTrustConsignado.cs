/*
 * Simulation request body made of a borrower described only by person_type, a financial block and
 * a list of collaterals. The snake_case property names are used as keys exactly as written.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechSimulacaoConsignado
    {
        [DataMember]
        public QiTechSimulacaoConsignadoBorrower borrower { get; set; }

        [DataMember]
        public QiTechSimulacaoConsignadoFinancial financial { get; set; }

        [DataMember]
        public List<QiTechSimulacaoFinancialCollaterals> collaterals { get; set; }
        
    }

    [DataContract]
    public class QiTechSimulacaoConsignadoBorrower
    {
        [DataMember]
        public string person_type { get; set; }

    }
}
