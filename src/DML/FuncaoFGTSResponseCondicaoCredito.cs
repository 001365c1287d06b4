/*
 * Maps one credit condition of an FGTS simulation response: agreement note, installment list,
 * expense list, six rates and five amounts. The nested wrappers mirror the response shape, so an
 * installment sits at Parcelas.ListaParcela[i] and an expense at Despesas.ListaDespesa[i]; every
 * member uses its property name as its key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// One credit condition of an FGTS simulation response.
    /// </summary>
    [DataContract]
    public class FuncaoFGTSResponseCondicaoCredito
    {
        [DataMember]
        public FuncaoFGTSResponseConvenio Convenio { get; set; }

        [DataMember]
        public FuncaoFGTSResponseParcelas Parcelas { get; set; }

        [DataMember]
        public FuncaoFGTSResponseDespesas Despesas { get; set; }

        [DataMember]
        public int QuantidadeParcelas { get; set; }

        [DataMember]
        public double TaxaAPAM { get; set; }

        [DataMember]
        public double TaxaAPAA { get; set; }

        [DataMember]
        public double TaxaCLAM { get; set; }

        [DataMember]
        public double TaxaCLAA { get; set; }

        [DataMember]
        public double TaxaCETAM { get; set; }

        [DataMember]
        public double TaxaCETAA { get; set; }

        /// <summary>
        /// The amounts are doubles, so summing installment parts may differ from a total in the
        /// last decimal places.
        /// </summary>
        [DataMember]
        public double ValorBruto { get; set; }

        [DataMember]
        public double ValorSolicitado { get; set; }

        [DataMember]
        public double ValorIOF { get; set; }

        [DataMember]
        public double ValorPrincipal { get; set; }

        [DataMember]
        public double ValorCliente { get; set; }
    }

    [DataContract]
    public class FuncaoFGTSResponseConvenio
    {
        [DataMember]
        public string Observacao { get; set; }
    }

    [DataContract]
    public class FuncaoFGTSResponseParcelas
    {
        /// <summary>
        /// Null, not empty, when the response omits the list, since no initializer creates it;
        /// check it before iterating.
        /// </summary>
        [DataMember]
        public List<FuncaoFGTSResponseParcela> ListaParcela { get; set; }
    }

    [DataContract]
    public class FuncaoFGTSResponseParcela
    {
        /// <summary>
        /// Kept as strings, so ordering or date arithmetic needs parsing first; as text, "10" sorts
        /// before "2".
        /// </summary>
        [DataMember]
        public string NumeroParcela { get; set; }

        [DataMember]
        public string DataVencimento { get; set; }

        [DataMember]
        public double ValorParcela { get; set; }

        [DataMember]
        public double ValorPrincipal { get; set; }

        [DataMember]
        public double ValorJuros { get; set; }
    }

    [DataContract]
    public class FuncaoFGTSResponseDespesas
    {
        [DataMember]
        public List<FuncaoFGTSResponseDespesa> ListaDespesa { get; set; }
    }

    [DataContract]
    public class FuncaoFGTSResponseDespesa
    {
        /// <summary>
        /// The expense type arrives as a bare integer code.
        /// </summary>
        [DataMember]
        public int CodigoTipo { get; set; }

        [DataMember]
        public double Valor { get; set; }
    }
}
