/*
 * Simulation reply in which the requester key, the pre-fixed rate and the disbursement options all
 * sit under one data object.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Simulation response.
    /// </summary>
    [DataContract]
    public class QiTechResponseSimulacao
    {
        [DataMember]
        public QiTechResponseSimulacaoData data { get; set; }
    }

    [DataContract]
    public class QiTechResponseSimulacaoData
    {
        [DataMember]
        public string requester_key { get; set; }

        [DataMember]
        public QiTechResponseSimulacaoInterestRate prefixed_interest_rate { get; set; }

        /// <summary>
        /// One entry for each disbursement option offered; null when the reply carries none.
        /// </summary>
        [DataMember]
        public List<QiTechResponseSimulacaoDataDisbursementOptions> disbursement_options { get; set; }
    }
}
