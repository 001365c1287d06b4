using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Proposta enviada ao Banco Máxima, with the bank's proposal and contract numbers.
    /// </summary>
    [Serializable]
    public class MaximaProposta
    {
        public int NumeroProposta { get; set; }

        public string NumeroPropostaMaxima { get; set; }

        public string NumeroContratoMaxima { get; set; }

        public DateTime DataCadastro { get; set; }

        public string LoginCadastro { get; set; }

        public TiposConsig.TipoSituacaoProposta SituacaoProposta { get; set; }

        public TiposConsig.TipoProposta TipoProposta { get; set; }
    }
}
