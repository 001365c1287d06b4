/*
 * Represents one situation entry in a proposal's history, plus the PropostasSituacao list type.
 * Most members are plain get/set accessors. DescricaoAtividadeVisualizacaoExterna is the
 * exception: it derives the text shown to external users from OcultaUsuarioExterno,
 * DescricaoVisualizacaoExterna and DescricaoAtividade.
 */
using IXTEREN.Clientes.DML;
using IXTEREN.Modelos.QITech.Response;
using IXTEREN.Padrao;
using IXTEREN.Util.Logger.Types;
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    public class PropostaSituacao
    {
        #region Variaveis
        private int _numeroProposta;
        private int _sequencial = 0;
        private TiposConsig.TipoSituacaoProposta _situacaoProposta;
        /// <summary>
        /// MotivoRecusa starts as a fresh instance, so reading it yields null only if a caller
        /// assigns null through the setter.
        /// </summary>
        private MotivoRecusa _motivoRecusa = new MotivoRecusa();
        private DateTime _dataSituacao;
        private int _codigoUsuario;
        private string _loginUsuario;
        #endregion

        #region Propriedades
        public int NumeroProposta
        {
            get { return _numeroProposta; }
            set { _numeroProposta = value; }
        }
        public int Sequencial
        {
            get { return _sequencial; }
            set { _sequencial = value; }
        }
        public TiposConsig.TipoSituacaoProposta SituacaoProposta
        {
            get { return _situacaoProposta; }
            set { _situacaoProposta = value; }
        }
        public MotivoRecusa MotivoRecusa
        {
            get { return _motivoRecusa; }
            set { _motivoRecusa = value; }
        }
        public DateTime DataSituacao
        {
            get { return _dataSituacao; }
            set { _dataSituacao = value; }
        }
        public int CodigoUsuario
        {
            get { return _codigoUsuario; }
            set { _codigoUsuario = value; }
        }
        public string LoginUsuario
        {
            get { return _loginUsuario; }
            set { _loginUsuario = value; }
        }
        public int NumeroAtividade { get; set; }
        public int Fase { get; set; }
        public TiposConsig.TipoAcaoEsteira AcaoEsteira { get; set; }
        public string DescricaoAtividade { get; set; }
        public string DescricaoVisualizacaoExterna { get; set; }
        public bool OcultaUsuarioExterno { get; set; }
        public string DescricaoAtividadeVisualizacaoExterna
        {
            get
            {
                // For an entry that is not hidden, the external description wins unless it is
                // null, empty or whitespace, in which case the internal activity description is
                // used. For example, DescricaoVisualizacaoExterna = "  " with DescricaoAtividade =
                // "Análise" gives "Análise".
                if (!OcultaUsuarioExterno)
                    return !string.IsNullOrWhiteSpace(DescricaoVisualizacaoExterna) ? DescricaoVisualizacaoExterna : DescricaoAtividade;

                // A hidden entry yields an empty string rather than null, so callers can display
                // the result without a null check, even when both descriptions are filled.
                return string.Empty;
            }
        }
        public TiposConsig.TipoProposta TipoProposta { get; set; }
        public bool PermiteRetornoFluxo { get; set; }
        #endregion
    }

    public class PropostasSituacao : List<PropostaSituacao>
    {
        public PropostasSituacao() { }

        public PropostasSituacao(List<PropostaSituacao> pList) : base(pList) { }
    }

}
