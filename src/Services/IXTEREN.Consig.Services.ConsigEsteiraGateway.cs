namespace IXTEREN.Consig.Services
{
    using IXTEREN.Acesso.DML;
    using IXTEREN.Consig.BLL;
    using IXTEREN.Consig.DML;
    using IXTEREN.Consig.Interfaces.Services;
    using IXTEREN.Padrao.Tipos;
    using System;
    using System.Linq;

    /// <summary>
    /// Pipeline transitions through the library's own business objects: the rule check is
    /// BoEsteira.CriticarAcionamentoProposta, the note is BoProposta.IncluirObservacaoProposta and
    /// the move is a new pipeline step written by BoProposta.IncluirEsteiraProposta.
    /// </summary>
    public sealed class ConsigEsteiraGateway : IEsteiraGateway
    {
        /// <summary>
        /// Same phase rule as BoEsteira.CriticarAcionamentoProposta: phases are compared as
        /// two-digit text ("03") against the user's Fases.
        /// </summary>
        public bool ValidarAcessoUsuario(AtividadeEsteira atividadeEsteira, Usuario usuario)
        {
            if (atividadeEsteira == null || usuario == null)
            {
                return false;
            }

            if (!atividadeEsteira.ValidaFase)
            {
                return true;
            }

            var fase = Convert.ToString(atividadeEsteira.NumeroFase).PadLeft(2, '0');
            return usuario.AlcadaUsuario != null
                && usuario.AlcadaUsuario.Fases != null
                && usuario.AlcadaUsuario.Fases.Length > 0
                && usuario.AlcadaUsuario.Fases.Contains(fase);
        }

        /// <summary>
        /// acaoProcessoEsteira and tipoEsteira are part of the callers' call but not of the step
        /// row; the rule check reads the activity's actions itself.
        /// </summary>
        public void AprovarProposta(int numeroProposta, int atividadeDestino, string situacao, TiposConsig.ProcessoEsteira processoEsteira,
            TipoAcaoProcessoEsteira acaoProcessoEsteira, Usuario usuario, bool validarAcionamento, string tipoEsteira)
        {
            Acionar(numeroProposta, TiposConsig.TipoAcaoEsteira.Aprovar, atividadeDestino, situacao, 0, null, processoEsteira, usuario, validarAcionamento);
        }

        public void ReprovarProposta(int numeroProposta, int codigoEsteira, int atividadeDestino, string situacao, int codigoMotivo, string observacao,
            TiposConsig.ProcessoEsteira processoEsteira, TipoAcaoProcessoEsteira acaoProcessoEsteira, Usuario usuario, bool validarAcionamento, string tipoEsteira = null)
        {
            Acionar(numeroProposta, TiposConsig.TipoAcaoEsteira.Reprovar, atividadeDestino, situacao, codigoMotivo, observacao, processoEsteira, usuario, validarAcionamento);
        }

        public void PendenciarProposta(int numeroProposta, int codigoEsteira, int atividadeDestino, string situacao, int codigoMotivo, string observacao,
            TiposConsig.ProcessoEsteira processoEsteira, TipoAcaoProcessoEsteira acaoProcessoEsteira, Usuario usuario, bool validarAcionamento)
        {
            Acionar(numeroProposta, TiposConsig.TipoAcaoEsteira.Pendenciar, atividadeDestino, situacao, codigoMotivo, observacao, processoEsteira, usuario, validarAcionamento);
        }

        /// <summary>
        /// The rule check runs as AprovarFalso, so the approval-only checks (AtividadeAPR set, no
        /// consecutive approval) do not apply; the step itself is written as an approval (AprovarFalso
        /// has no step code).
        /// </summary>
        public void AprovarPropostaFalso(int numeroProposta, Usuario usuario, bool validarAcionamento)
        {
            var boEsteira = new BoEsteira();
            AtividadeEsteira atividade = validarAcionamento
                ? boEsteira.CriticarAcionamentoProposta(numeroProposta, TiposConsig.TipoAcaoEsteira.AprovarFalso, usuario)
                : boEsteira.ConsultarAtividadeEsteiraProposta(numeroProposta);

            if (atividade == null)
            {
                throw new InvalidOperationException($"Proposta {numeroProposta} não localizada!");
            }

            if (atividade.AtividadeAPRF == 0)
            {
                throw new InvalidOperationException($"Essa atividade não permite Aprovar Falso! Proposta {numeroProposta}");
            }

            new BoProposta().IncluirEsteiraProposta(numeroProposta, TiposConsig.ConverterTipoSituacaoProposta(atividade.SituacaoAPR), 0,
                usuario.CodigoUsuario, atividade.AtividadeAPRF, TiposConsig.TipoAcaoEsteira.Aprovar, atividade.ProcessoEsteira);
        }

        private static void Acionar(int numeroProposta, TiposConsig.TipoAcaoEsteira acao, int atividadeDestino, string situacao, int codigoMotivo,
            string observacao, TiposConsig.ProcessoEsteira processoEsteira, Usuario usuario, bool validarAcionamento)
        {
            if (validarAcionamento)
            {
                new BoEsteira().CriticarAcionamentoProposta(numeroProposta, acao, usuario, codigoMotivo);
            }

            var boProposta = new BoProposta();
            if (!string.IsNullOrWhiteSpace(observacao))
            {
                boProposta.IncluirObservacaoProposta(numeroProposta, observacao, usuario.CodigoUsuario, false);
            }

            boProposta.IncluirEsteiraProposta(numeroProposta, TiposConsig.ConverterTipoSituacaoProposta(situacao), codigoMotivo,
                usuario.CodigoUsuario, atividadeDestino, acao, processoEsteira);
        }
    }
}
