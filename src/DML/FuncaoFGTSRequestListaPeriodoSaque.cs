/*
 * One FGTS withdrawal period: installment number and transfer date as strings, and Valor and
 * ValorReal as doubles, each serialized under its property name.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// One FGTS withdrawal period.
    /// </summary>
    [DataContract]
    public class FuncaoFGTSRequestListaPeriodoSaque
    {
        [DataMember]
        public string NumeroParcela { get; set; }

        [DataMember]
        public string DataRepasse { get; set; }

        [DataMember]
        public double Valor { get; set; }

        [DataMember]
        public double ValorReal { get; set; }
    }
}
