/*
 * Sets the credit condition of an FGTS simulation: agreement code, release method, period count,
 * simulation type, and the withdrawal periods nested in ParcelasFGTS.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Credit condition of an FGTS simulation request.
    /// </summary>
    [DataContract]
    public class FuncaoFGTSRequestSimulacaoCondicaoCredito
    {
        [DataMember]
        public string CodigoConvenio { get; set; }

        [DataMember]
        public string MeioLiberacaoCliente { get; set; }

        [DataMember]
        public int QuantidadePeriodos { get; set; }

        [DataMember]
        public string TipoSimulacao { get; set; }

        /// <summary>
        /// Nullable, so a request can carry no requested advance amount, unlike QuantidadePeriodos,
        /// which reads 0 when unset.
        /// </summary>
        [DataMember]
        public double? ValorAdiantamentoSolicitado { get; set; }

        [DataMember]
        public FuncaoFGTSRequestParcelas ParcelasFGTS { get; set; }
    }
}
