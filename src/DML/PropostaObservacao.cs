using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Observação registrada em uma proposta.
    /// </summary>
    [Serializable]
    public class PropostaObservacao
    {
        public int NumeroProposta { get; set; }

        public int Sequencial { get; set; }

        public string Observacao { get; set; }

        public DateTime DataObservacao { get; set; }

        public int CodigoUsuario { get; set; }

        public string LoginUsuario { get; set; }

        /// <summary>
        /// Observação interna (not shown to external users).
        /// </summary>
        public bool ObservacaoInterna { get; set; }

        /// <summary>
        /// Marks the note tied to the proposal's latest rejection.
        /// </summary>
        public bool UltimaReprovacao { get; set; }
    }
}
