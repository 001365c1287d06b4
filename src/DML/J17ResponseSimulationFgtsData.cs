/*
 * Figures of a J17 FGTS simulation: totals, rates, cost components and a payment schedule with one
 * J17ResponseSimulationFgtsFluxoPagamento per installment. Dates stay as the wire text, and no
 * parsing or checking is done in these types.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Result data of a J17 FGTS simulation.
    /// </summary>
    [DataContract]
    public class J17ResponseSimulationFgtsData
    {
        /// <summary>
        /// Plain text as received, so whatever date format the service sends passes through
        /// unchanged.
        /// </summary>
        [DataMember]
        public string dataDesembolso { get; set; }

        [DataMember]
        public double valorMaximoEmprestimo { get; set; }

        [DataMember]
        public double valorIof { get; set; }

        [DataMember]
        public double valorEmissao { get; set; }

        [DataMember]
        public double cet { get; set; }

        [DataMember]
        public double cetAnual { get; set; }

        /// <summary>
        /// Null, not an empty list, when the reply has no componentes member.
        /// </summary>
        [DataMember]
        public List<J17ResponseSimulationFgtsComponente> componentes { get; set; }

        [DataMember]
        public List<J17ResponseSimulationFgtsFluxoPagamento> fluxoPagamentos { get; set; }
    }

    /// <summary>
    /// One installment of the schedule; with no Name on DataMember, each property name is its wire
    /// key, so renaming one changes the key.
    /// </summary>
    [DataContract]
    public class J17ResponseSimulationFgtsFluxoPagamento
    {
        [DataMember]
        public string dataParcela { get; set; }

        [DataMember]
        public double valorTotalParcela { get; set; }

        [DataMember]
        public double valorPrincipalMaximo { get; set; }

        [DataMember]
        public double valorAmortizacao { get; set; }

        [DataMember]
        public double valorJuros { get; set; }
    }
}
