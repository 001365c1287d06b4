using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Situação de averbação BPO de uma proposta, one record per Sequencial.
    /// </summary>
    [Serializable]
    public class PropostaBPO
    {
        public int NumeroProposta { get; set; }

        public int Sequencial { get; set; }

        public string Login { get; set; }

        public TiposConsig.BPOSituacaoAverbacao SituacaoAverbacao { get; set; }

        public double ValorAverbado { get; set; }

        public string Mensagem { get; set; }

        public string ADE { get; set; }

        public string CodigoEmprestimo { get; set; }

        public DateTime DataHoraSolicitacao { get; set; }
    }

    /// <summary>
    /// Lista de situações BPO.
    /// </summary>
    [Serializable]
    public class PropostasBPO : List<PropostaBPO>
    {
        public PropostasBPO() { }
    }
}
