using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Peak FGTS simulation request; tac is in hundredths.
    /// </summary>
    [DataContract]
    public class PeakRequestSimularOperacaoFgts
    {
        [DataMember]
        public string cpf { get; set; }

        [DataMember]
        public int periodQuantity { get; set; }

        [DataMember]
        public int tac { get; set; }

        [DataMember]
        public double taxa { get; set; }
    }
}
