/*
 * Two small contracts: a disbursement date kept as an unparsed string, and a benefit row whose
 * number, status and grant date are all strings.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class QiTechINSSDataPagamento
    {
        [DataMember]
        public string disbursement_date { get; set; }
    }

    [DataContract]
    public class QiTechGridDadosBeneficio
    {
        [DataMember]
        public string benefit_number { get; set; }

        [DataMember]
        public string benefit_status { get; set; }
        
        [DataMember]
        public string grant_date { get; set; }
    }
}
