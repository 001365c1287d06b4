using System;
using System.Collections.Generic;

using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Atividade (passo) de uma esteira de processos: destinos e situações de aprovação,
    /// reprovação e pendência, processo vinculado e regras da atividade.
    /// </summary>
    [Serializable]
    public class AtividadeEsteira : IAtividadeEsteira
    {
        public int CodigoEsteira { get; set; }

        public int NumeroAtividade { get; set; }

        public string DescricaoAtividade { get; set; }

        public string DescricaoVisualizacaoExterna { get; set; }

        public bool OcultaUsuarioExterno { get; set; }

        public int NumeroFase { get; set; }

        public TiposConsig.ProcessoEsteira ProcessoEsteira { get; set; }

        public TipoAcaoProcessoEsteira AcaoProcessoEsteira { get; set; }

        /// <summary>
        /// Atividade destino na aprovação (0 = fim do fluxo).
        /// </summary>
        public int AtividadeAPR { get; set; }

        /// <summary>
        /// Atividade destino na aprovação finalizada (0 = fim do fluxo).
        /// </summary>
        public int AtividadeAPRF { get; set; }

        public string SituacaoAPR { get; set; }

        public TipoAcaoProcessoEsteira AcaoRepProcessoEsteira { get; set; }

        /// <summary>
        /// Atividade destino na reprovação (0 = fim do fluxo).
        /// </summary>
        public int AtividadeREP { get; set; }

        public string SituacaoREP { get; set; }

        public TipoAcaoProcessoEsteira AcaoPenProcessoEsteira { get; set; }

        /// <summary>
        /// Atividade(s) destino na pendência; may hold several numbers separated by ';' (e.g. "3;5;").
        /// </summary>
        public string AtividadePEN { get; set; }

        /// <summary>
        /// Atividade destino padrão da pendência: the first number listed in AtividadePEN,
        /// or 0 when it holds none.
        /// </summary>
        public int AtividadePenDefault
        {
            get
            {
                if (String.IsNullOrWhiteSpace(AtividadePEN))
                    return 0;

                foreach (string atividade in AtividadePEN.Split(';'))
                {
                    int numeroAtividade;
                    if (Int32.TryParse(atividade.Trim(), out numeroAtividade) && numeroAtividade > 0)
                        return numeroAtividade;
                }

                return 0;
            }
        }

        public string SituacaoPEN { get; set; }

        public bool ValidaFase { get; set; }

        public bool ValidaAlcada { get; set; }

        public bool PermiteAprovacaoConsecutiva { get; set; }

        public string ScriptAprovacao { get; set; }

        public bool PermiteRetornoFluxo { get; set; }

        public bool PermiteProcessamentoEmLote { get; set; }

        /// <summary>
        /// Hora limite de aprovação ("HH:mm").
        /// </summary>
        public string HoraMaximaAprovacao { get; set; }

        /// <summary>
        /// Usuário que cadastrou a atividade; filled only by some queries.
        /// </summary>
        public int CodigoUsuario { get; set; }
    }

    /// <summary>
    /// Lista de atividades de uma esteira.
    /// </summary>
    [Serializable]
    public class AtividadesEsteira : List<AtividadeEsteira>
    {
        public AtividadesEsteira() { }
    }
}
