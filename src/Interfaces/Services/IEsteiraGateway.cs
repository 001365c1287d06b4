using IXTEREN.Acesso.DML;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// Pipeline (esteira) transitions of a proposal and the user's access to its current activity
    /// (implemented by ConsigEsteiraGateway). Callers read the current activity with
    /// BoEsteira.ConsultarAtividadeEsteiraProposta and pass its targets and situations here.
    /// </summary>
    public interface IEsteiraGateway
    {
        /// <summary>
        /// True when the user may act on the activity: always when the activity does not check
        /// phases, otherwise only when the activity's phase is among the user's phases. False for
        /// a null activity or user.
        /// </summary>
        bool ValidarAcessoUsuario(AtividadeEsteira atividadeEsteira, Usuario usuario);

        /// <summary>
        /// Moves the proposal to atividadeDestino with the approval situation. With
        /// validarAcionamento the pipeline rules for an approval are checked first
        /// (BoEsteira.CriticarAcionamentoProposta), which throw when they refuse.
        /// </summary>
        void AprovarProposta(
            int numeroProposta,
            int atividadeDestino,
            string situacao,
            TiposConsig.ProcessoEsteira processoEsteira,
            TipoAcaoProcessoEsteira acaoProcessoEsteira,
            Usuario usuario,
            bool validarAcionamento,
            string tipoEsteira);

        /// <summary>
        /// Records observacao (when not blank) and moves the proposal to atividadeDestino with the
        /// rejection situation and codigoMotivo; validarAcionamento as in AprovarProposta.
        /// </summary>
        void ReprovarProposta(
            int numeroProposta,
            int codigoEsteira,
            int atividadeDestino,
            string situacao,
            int codigoMotivo,
            string observacao,
            TiposConsig.ProcessoEsteira processoEsteira,
            TipoAcaoProcessoEsteira acaoProcessoEsteira,
            Usuario usuario,
            bool validarAcionamento,
            string tipoEsteira = null);

        /// <summary>
        /// Records observacao (when not blank) and moves the proposal to atividadeDestino with the
        /// pending situation and codigoMotivo; validarAcionamento as in AprovarProposta.
        /// </summary>
        void PendenciarProposta(
            int numeroProposta,
            int codigoEsteira,
            int atividadeDestino,
            string situacao,
            int codigoMotivo,
            string observacao,
            TiposConsig.ProcessoEsteira processoEsteira,
            TipoAcaoProcessoEsteira acaoProcessoEsteira,
            Usuario usuario,
            bool validarAcionamento);

        /// <summary>
        /// "False" approval: moves the proposal from its current activity to that activity's
        /// AtividadeAPRF (the not-finalized approval target) with the approval situation.
        /// </summary>
        void AprovarPropostaFalso(int numeroProposta, Usuario usuario, bool validarAcionamento);
    }
}
