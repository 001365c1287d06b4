/*
 * Peak FGTS reply in three levels: a creation date, a simulation with its totals, and that
 * simulation's installment list. The snake_case property names are the wire keys, because
 * DataMember sets no Name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Peak FGTS balance/simulation response.
    /// </summary>
    [DataContract]
    public class PeakResponseConsultarFgts
    {
        /// <summary>
        /// Text as received; not parsed here.
        /// </summary>
        [DataMember]
        public string data_criacao { get; set; }

        [DataMember]
        public PeakResponseConsultarFgtsSimulacao simulacao { get; set; }
    }

    [DataContract]
    public class PeakResponseConsultarFgtsSimulacao
    {
        [DataMember]
        public double vlr_liquido { get; set; }

        [DataMember]
        public double vlr_total_iof { get; set; }

        [DataMember]
        public double vlr_principal { get; set; }

        /// <summary>
        /// Null when the reply has no simulacao_parcelas member.
        /// </summary>
        [DataMember]
        public List<PeakResponseConsultarFgtsSimulacaoParcela> simulacao_parcelas { get; set; }
    }

    /// <summary>
    /// One installment; dt_vencimento stays text, and an amount missing from the reply reads as 0.
    /// </summary>
    [DataContract]
    public class PeakResponseConsultarFgtsSimulacaoParcela
    {
        [DataMember]
        public string dt_vencimento { get; set; }

        [DataMember]
        public double vlr_liberado { get; set; }

        [DataMember]
        public double valor_principal { get; set; }

        [DataMember]
        public double vlr_juros { get; set; }

        [DataMember]
        public double vlr_repasse { get; set; }
    }
}
