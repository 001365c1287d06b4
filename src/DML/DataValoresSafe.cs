/*
 * Carries a flat set of double-valued amounts and rates through DataContractSerializer; it holds
 * no logic, so callers must set every value.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Only members marked DataMember are serialized, and each keeps its property name as its
    /// element name, so renaming a property changes the wire format.
    /// </summary>
    [DataContract]
    public class DataValoresSafe
    {
        #region Propriedades

        /// <summary>
        /// An unset double defaults to 0 and is serialized as 0, so a receiver cannot tell a
        /// missing amount from a real zero.
        /// </summary>
        [DataMember]
        public double ValorServicos { get; set; }

        [DataMember]
        public double ValorDeducoes { get; set; }

        [DataMember]
        public double ValorPis { get; set; }

        [DataMember]
        public double ValorCofins { get; set; }

        [DataMember]
        public double ValorInss { get; set; }

        [DataMember]
        public double ValorIr { get; set; }

        [DataMember]
        public double ValorCsll { get; set; }

        [DataMember]
        public double ValorIss { get; set; }

        [DataMember]
        public double ValorIssRetido { get; set; }

        [DataMember]
        public double OutrasRetencoes { get; set; }

        /// <summary>
        /// The base, rate and tax amounts are stored independently; nothing here recomputes one
        /// from the others.
        /// </summary>
        [DataMember]
        public double BaseCalculo { get; set; }

        [DataMember]
        public double Aliquota { get; set; }

        [DataMember]
        public double AliquotaSimples { get; set; }

        [DataMember]
        public double ValorLiquidoNfse { get; set; }

        // Aliquota PIS
        [DataMember]
        public double AliquotaPIS { get; set; }

        // Aliquota COFINS
        [DataMember]
        public double AliquotaCOFINS { get; set; }

        [DataMember]
        public double DescontoIncondicionado { get; set; }

        [DataMember]
        public double ValorTribFederal { get; set; }

        [DataMember]
        public double ValorTribEstadual { get; set; }

        /// <summary>
        /// With no Order on any member, DataContractSerializer writes them in alphabetical order,
        /// not declaration order.
        /// </summary>
        [DataMember]
        public double ValorTribMunicipal { get; set; }

        #endregion
    }
}
