/*
 * Turns a requested pipeline action (Aprovar, Pendenciar or Reprovar) on a proposal into calls on
 * IEsteiraGateway. Each public method first resolves a proposal number, from a BPO or SAASiape
 * loan code, a direct number or an external ID. It then loads the proposal's current
 * AtividadeEsteira through BoEsteira and asks the gateway whether the user may act on it. The
 * activity supplies the step, situation and process codes handed to the gateway, so the lookup
 * must come before any action. The variants differ in which processes they accept, what they do
 * when access is denied and which exception types they raise.
 */
using System;
using IXTEREN.Acesso.DML;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Consig.Interfaces.Services;
using IXTEREN.Padrao.Exceptions;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Fachada de workflow de esteira que delega ao IEsteiraGateway.
    /// </summary>
    public class BoEsteiraWorkflow
    {
        /// <summary>
        /// Used by every method for both the access check and the state transitions; the
        /// constructor rejects null, so it is never null afterwards.
        /// </summary>
        private readonly IEsteiraGateway _gateway;

        public BoEsteiraWorkflow(IEsteiraGateway gateway)
        {
            _gateway = gateway ?? throw new ArgumentNullException(nameof(gateway));
        }

        /// <summary>
        /// Resolves the loan code according to the product type, then acts only when the activity
        /// is in one of three LanlaLor processes. LanlaLorPropostaCadastro and
        /// QiTech_IncluirProposta are not accepted here, unlike AcionarEsteira.
        /// </summary>
        public void AcionarEsteiraBpo(EsteiraTipoProduto tipoProduto, string codigoEmprestimo, string observacao, TiposConsig.TipoAcaoEsteira acaoEsteira, Usuario usuario)
        {
            BoBPO boBpo = new BoBPO();
            BoSAA boSAA = new BoSAA();

            // Stays 0 for any product type other than BPO or SAASiape, and the check below turns
            // that into the not-found error.
            int numeroProposta = 0;
            if (tipoProduto == EsteiraTipoProduto.BPO)
            {
                PropostasBPO listPropostaBpo = boBpo.ConsultarPropostaBPO(codigoEmprestimo);
                if (listPropostaBpo == null || listPropostaBpo.Count == 0)
                {
                    throw new MsgErroException($"Código do Empréstimo {codigoEmprestimo} não localizado!");
                }
                // When several BPO proposals match the code, only the first one is used.
                numeroProposta = listPropostaBpo[0].NumeroProposta;
            }
            else if (tipoProduto == EsteiraTipoProduto.SAASiape)
            {
                PropostaSAA propostaSAA = boSAA.ConsultarIDPropostaSAA(codigoEmprestimo);
                // A record whose proposal number is 0 is treated the same as no record.
                if (propostaSAA == null || propostaSAA.NumeroProposta == 0)
                {
                    throw new MsgErroException($"Código do Empréstimo {codigoEmprestimo} não localizado!");
                }
                numeroProposta = propostaSAA.NumeroProposta;
            }

            if (numeroProposta == 0)
            {
                throw new MsgErroException($"Código do Empréstimo {codigoEmprestimo} não localizado!");
            }

            BoEsteira boEsteira = new BoEsteira();
            AtividadeEsteira atividadeEsteira = boEsteira.ConsultarAtividadeEsteiraProposta(numeroProposta);

            #region Ação Esteira

            // If access is denied, the whole action block is skipped and the method returns with
            // no exception.
            if (_gateway.ValidarAcessoUsuario(atividadeEsteira, usuario))
            {
                if (atividadeEsteira.ProcessoEsteira == ProcessoEsteira.LanlaLorAguardaAprovacaoExterna
                    || atividadeEsteira.ProcessoEsteira == ProcessoEsteira.LanlaLorPropostaAprovaAutomatico
                    || atividadeEsteira.ProcessoEsteira == ProcessoEsteira.LanlaLorWebHookStatusProposta)
                {
                    // Each action takes its own codes from the same activity: the APR fields for
                    // approval, the PEN default step and situation for pending, and the REP fields
                    // for rejection.
                    if (acaoEsteira == TiposConsig.TipoAcaoEsteira.Aprovar)
                    {
                        // The observation is written as a separate proposal note before the
                        // gateway transition is called, and only when it is non-empty.
                        if (!string.IsNullOrEmpty(observacao))
                        {
                            new BoProposta().IncluirObservacaoProposta(numeroProposta, observacao, usuario.CodigoUsuario, false);
                        }
                        _gateway.AprovarProposta(numeroProposta, atividadeEsteira.AtividadeAPR, atividadeEsteira.SituacaoAPR, atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoProcessoEsteira, usuario, true, "CSG");
                    }
                    else if (acaoEsteira == TiposConsig.TipoAcaoEsteira.Pendenciar)
                    {
                        if (!string.IsNullOrEmpty(observacao))
                        {
                            new BoProposta().IncluirObservacaoProposta(numeroProposta, observacao, usuario.CodigoUsuario, false);
                        }
                        _gateway.PendenciarProposta(numeroProposta, atividadeEsteira.CodigoEsteira, atividadeEsteira.AtividadePenDefault, atividadeEsteira.SituacaoPEN, 0, "", atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoPenProcessoEsteira, usuario, false);
                    }
                    else if (acaoEsteira == TiposConsig.TipoAcaoEsteira.Reprovar)
                    {
                        if (!string.IsNullOrEmpty(observacao))
                        {
                            new BoProposta().IncluirObservacaoProposta(numeroProposta, observacao, usuario.CodigoUsuario, false);
                        }
                        // Here rejection stores the note and passes false as the last argument,
                        // while AcionarEsteira skips the note and passes true.
                        _gateway.ReprovarProposta(numeroProposta, atividadeEsteira.CodigoEsteira, atividadeEsteira.AtividadeREP, atividadeEsteira.SituacaoREP, 0, "", atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoRepProcessoEsteira, usuario, false);
                    }
                    else
                    {
                        throw new MsgErroException("Parâmetro pAcaoEsteira inválido!");
                    }
                }
                else
                {
                    throw new MsgErroException($"Proposta {numeroProposta} não está na atividade Aguardando Aprovação!");
                }
            }

            #endregion
        }

        /// <summary>
        /// The same flow, keyed by the internal proposal number. It raises on a missing activity or
        /// denied access instead of returning, and it also accepts LanlaLorPropostaCadastro and
        /// QiTech_IncluirProposta. Its errors mix ArgumentNullException,
        /// ArgumentOutOfRangeException and InvalidOperationException with MsgErroException, so a
        /// caller catching only MsgErroException will not see all of them.
        /// </summary>
        public void AcionarEsteira(int numeroProposta, string observacao, TiposConsig.TipoAcaoEsteira acaoEsteira, Usuario usuario)
        {
            BoEsteira boEsteira = new BoEsteira();
            AtividadeEsteira atividadeEsteira = boEsteira.ConsultarAtividadeEsteiraProposta(numeroProposta);
            // This must run before the access check and the field reads below, because all of them
            // dereference the activity.
            if (atividadeEsteira == null)
            {
                throw new ArgumentNullException($"Proposta {numeroProposta} não localizada!");
            }

            if (!_gateway.ValidarAcessoUsuario(atividadeEsteira, usuario))
            {
                throw new MsgErroException("Usuário sem permissão para acionar a esteira");
            }

            #region Ação Esteira
            if (atividadeEsteira.ProcessoEsteira == ProcessoEsteira.LanlaLorAguardaAprovacaoExterna
                || atividadeEsteira.ProcessoEsteira == ProcessoEsteira.LanlaLorPropostaAprovaAutomatico
                || atividadeEsteira.ProcessoEsteira == ProcessoEsteira.LanlaLorPropostaCadastro
                || atividadeEsteira.ProcessoEsteira == ProcessoEsteira.QiTech_IncluirProposta
                || atividadeEsteira.ProcessoEsteira == ProcessoEsteira.LanlaLorWebHookStatusProposta)
            {
                if (acaoEsteira == TiposConsig.TipoAcaoEsteira.Aprovar)
                {
                    if (!string.IsNullOrEmpty(observacao))
                    {
                        new BoProposta().IncluirObservacaoProposta(numeroProposta, observacao, usuario.CodigoUsuario, false);
                    }
                    _gateway.AprovarProposta(numeroProposta, atividadeEsteira.AtividadeAPR, atividadeEsteira.SituacaoAPR, atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoProcessoEsteira, usuario, true, "CSG");
                }
                else if (acaoEsteira == TiposConsig.TipoAcaoEsteira.Pendenciar)
                {
                    if (!string.IsNullOrEmpty(observacao))
                    {
                        new BoProposta().IncluirObservacaoProposta(numeroProposta, observacao, usuario.CodigoUsuario, false);
                    }
                    _gateway.PendenciarProposta(numeroProposta, atividadeEsteira.CodigoEsteira, atividadeEsteira.AtividadePenDefault, atividadeEsteira.SituacaoPEN, 0, "", atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoPenProcessoEsteira, usuario, false);
                }
                else if (acaoEsteira == TiposConsig.TipoAcaoEsteira.Reprovar)
                {
                    // Rejection here stores no observation; the text argument is the empty string.
                    _gateway.ReprovarProposta(numeroProposta, atividadeEsteira.CodigoEsteira, atividadeEsteira.AtividadeREP, atividadeEsteira.SituacaoREP, 0, "", atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoRepProcessoEsteira, usuario, true);
                }
                else
                {
                    throw new ArgumentOutOfRangeException(nameof(acaoEsteira), $"Parâmetro pAcaoEsteira inválido ! Proposta {numeroProposta}");
                }
            }
            else
            {
                throw new InvalidOperationException($"Proposta {numeroProposta} não está na atividade Aguardando Aprovação!");
            }
            #endregion
        }

        /// <summary>
        /// Like AcionarEsteira, except that approval goes through AprovarPropostaFalso with only
        /// the number, the user and true, so no step or situation codes are passed. Denied access
        /// returns silently, and LanlaLorPropostaCadastro is not among the accepted processes.
        /// </summary>
        public void AcionarEsteiraFalso(int numeroProposta, string observacao, TiposConsig.TipoAcaoEsteira acaoEsteira, Usuario usuario)
        {
            BoEsteira boEsteira = new BoEsteira();
            AtividadeEsteira atividadeEsteira = boEsteira.ConsultarAtividadeEsteiraProposta(numeroProposta);
            if (atividadeEsteira == null)
            {
                throw new MsgErroException($"Proposta {numeroProposta} não localizada!");
            }

            if (!_gateway.ValidarAcessoUsuario(atividadeEsteira, usuario))
            {
                return;
            }

            if (atividadeEsteira.ProcessoEsteira == ProcessoEsteira.LanlaLorAguardaAprovacaoExterna
                || atividadeEsteira.ProcessoEsteira == ProcessoEsteira.LanlaLorPropostaAprovaAutomatico
                || atividadeEsteira.ProcessoEsteira == ProcessoEsteira.QiTech_IncluirProposta
                || atividadeEsteira.ProcessoEsteira == ProcessoEsteira.LanlaLorWebHookStatusProposta)
            {
                if (acaoEsteira == TiposConsig.TipoAcaoEsteira.Aprovar)
                {
                    if (!string.IsNullOrEmpty(observacao))
                    {
                        new BoProposta().IncluirObservacaoProposta(numeroProposta, observacao, usuario.CodigoUsuario, false);
                    }
                    _gateway.AprovarPropostaFalso(numeroProposta, usuario, true);
                }
                else if (acaoEsteira == TiposConsig.TipoAcaoEsteira.Pendenciar)
                {
                    if (!string.IsNullOrEmpty(observacao))
                    {
                        new BoProposta().IncluirObservacaoProposta(numeroProposta, observacao, usuario.CodigoUsuario, false);
                    }
                    _gateway.PendenciarProposta(numeroProposta, atividadeEsteira.CodigoEsteira, atividadeEsteira.AtividadePenDefault, atividadeEsteira.SituacaoPEN, 0, "", atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoPenProcessoEsteira, usuario, false);
                }
                else if (acaoEsteira == TiposConsig.TipoAcaoEsteira.Reprovar)
                {
                    _gateway.ReprovarProposta(numeroProposta, atividadeEsteira.CodigoEsteira, atividadeEsteira.AtividadeREP, atividadeEsteira.SituacaoREP, 0, "", atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoRepProcessoEsteira, usuario, true);
                }
                else
                {
                    throw new MsgErroException("Parâmetro pAcaoEsteira inválido!");
                }
            }
            else
            {
                throw new MsgErroException($"Proposta {numeroProposta} não está na atividade Aguardando Aprovação!");
            }
        }

        /// <summary>
        /// V2: Ação de esteira sem validação de estados/processos.
        /// Realiza apenas validação de permissão do usuário e executa a ação + mudança de estado.
        /// </summary>
        public void AcionarEsteiraV2(int numeroProposta, string observacao, TiposConsig.TipoAcaoEsteira acaoEsteira, Usuario usuario)
        {
            BoEsteira boEsteira = new BoEsteira();
            AtividadeEsteira atividadeEsteira = boEsteira.ConsultarAtividadeEsteiraProposta(numeroProposta);
            if (atividadeEsteira == null)
            {
                throw new System.InvalidOperationException(string.Format($"Proposta {numeroProposta} não localizada!"));
            }

            if (!_gateway.ValidarAcessoUsuario(atividadeEsteira, usuario))
            {
                throw new MsgErroException("Usuário sem permissão para acionar a esteira");
            }

            switch (acaoEsteira)
            {
                case TiposConsig.TipoAcaoEsteira.Aprovar:
                    if (!string.IsNullOrEmpty(observacao))
                    {
                        new BoProposta().IncluirObservacaoProposta(numeroProposta, observacao, usuario.CodigoUsuario, false);
                    }
                    _gateway.AprovarProposta(numeroProposta, atividadeEsteira.AtividadeAPR, atividadeEsteira.SituacaoAPR, atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoProcessoEsteira, usuario, true, "CSG");
                    break;

                case TiposConsig.TipoAcaoEsteira.Pendenciar:
                    // Unlike the other variants, pending and rejection pass the observation to the
                    // gateway as its text argument instead of storing it as a note first. Only
                    // approval writes a note.
                    _gateway.PendenciarProposta(numeroProposta, atividadeEsteira.CodigoEsteira, atividadeEsteira.AtividadePenDefault, atividadeEsteira.SituacaoPEN, 0, observacao, atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoPenProcessoEsteira, usuario, false);
                    break;

                case TiposConsig.TipoAcaoEsteira.Reprovar:
                    _gateway.ReprovarProposta(numeroProposta, atividadeEsteira.CodigoEsteira, atividadeEsteira.AtividadeREP, atividadeEsteira.SituacaoREP, 0, observacao, atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoRepProcessoEsteira, usuario, true);
                    break;

                default:
                    throw new InvalidOperationException(string.Format($"Parâmetro pAcaoEsteira ({acaoEsteira.ToString()}) inválido! Proposta {numeroProposta}"));
            }
        }

        /// <summary>
        /// Maps an external proposal ID to the internal number and delegates to AcionarEsteira, so
        /// it inherits that method's process list, access rule and exception types.
        /// </summary>
        public void AcionarEsteiraExterno(string idProposta, string observacao, TiposConsig.TipoAcaoEsteira acaoEsteira, Usuario usuario)
        {
            BoProposta boProposta = new BoProposta();
            Proposta proposta = boProposta.ConsultarPropostaIDExterno(idProposta);
            // A found record with number 0 is handled as not found, so AcionarEsteira is never
            // asked to look up proposal 0.
            if (proposta == null || proposta.NumeroProposta == 0)
            {
                throw new MsgErroException($"ID Proposta {idProposta} não localizado!");
            }
            this.AcionarEsteira(proposta.NumeroProposta, observacao, acaoEsteira, usuario);
        }
    }
}
