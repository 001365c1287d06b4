/*
 * Read-write contract for financial terms, with snake_case member names marked DataMember; any
 * implementer must expose all six members with both a getter and a setter.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    public interface FinancialBase
    {
        [DataMember]
        int number_of_installments { get; set; }

        [DataMember]
        string interest_type { get; set; }

        [DataMember]
        QiTechPropostaFinancialFineConfiguration fine_configuration { get; set; }

        [DataMember]
        string credit_operation_type { get; set; }

        [DataMember]
        int interest_grace_period { get; set; }

        [DataMember]
        int principal_grace_period { get; set; }
    }
}
