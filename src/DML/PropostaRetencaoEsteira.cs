/*
 * Records one step of a retention proposal's workflow as settable, serializable fields: proposal
 * number, sequence, activity, situation, timestamp, user, reason code and the original proposal
 * number.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class PropostaRetencaoEsteira
    {
        public int NumeroProposta { get; set; }

        public int Sequencial { get; set; }

        public int NumeroAtividade { get; set; }

        public TiposConsig.TipoSituacaoPropostaRetencao SituacaoRetencao { get; set; }

        public DateTime DataLancamento { get; set; }

        public int CodigoUsuario { get; set; }

        public int CodigoMotivo { get; set; }

        public int NumeroPropostaOriginal { get; set; }
    }
}
