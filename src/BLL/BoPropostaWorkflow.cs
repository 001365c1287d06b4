/*
 * Wraps the module's business objects behind methods that each create fresh instances per call, so
 * nothing is shared between calls. Consulting a proposal loads it for the caller's login, takes
 * the last situation as the current one, drops internal observations and flags the note tied to
 * the latest rejection. Listing employers or organs first resolves the user's promotora from their
 * origins and blocks some user types on a mismatch. Inclusion chains client, proponent, proposal,
 * simulation parameters and installments, each step using the code returned by the one before.
 */
using System;
using System.Collections.Generic;
using IXTEREN.Acesso.BLL;
using IXTEREN.Acesso.DML;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Calculos.DML;
using IXTEREN.Padrao.Exceptions;
using Cliente = IXTEREN.Consig.DML.Cliente;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Fachada que encapsula as chamadas a BoProposta e as demais regras de negocio do modulo consignado.
    /// </summary>
    public class BoPropostaWorkflow
    {
        /// <summary>
        /// Passes the call straight to a new BoProposta with no checks of its own.
        /// </summary>
        public PropostaDocumentos ConsultarDocumentosProposta(int numeroProposta, TipoDocumento tipoDocumento)
        {
            BoProposta boProposta = new BoProposta();
            return boProposta.ConsultarDocumentosProposta(numeroProposta, tipoDocumento);
        }

        /// <summary>
        /// Returns an empty ConsultaPropostaResultado when the login yields no proposal; otherwise
        /// assembles the proposal, its current situation, the visible observations and the text of
        /// the last visible one.
        /// </summary>
        public ConsultaPropostaResultado ConsultarPropostaUsuario(int numeroProposta, string loginUsuario, int codigoUsuario)
        {
            BoProposta boProposta = new BoProposta();
            Proposta proposta = boProposta.ConsultarProposta_Usuario(numeroProposta, loginUsuario);

            // A null result and a proposal numbered 0 are both treated as not found, so callers
            // only need to check the returned object's fields.
            if (proposta == null || proposta.NumeroProposta == 0)
            {
                return new ConsultaPropostaResultado();
            }

            PropostasSituacao situacoesCompletas = boProposta.ConsultarSituacaoProposta(numeroProposta, false);
            // The last item of the list is taken as the current situation, so the result depends
            // on the order in which ConsultarSituacaoProposta returns it; a null or empty list
            // gives a null SituacaoAtual.
            PropostaSituacao situacaoAtual = situacoesCompletas != null && situacoesCompletas.Count > 0
                ? situacoesCompletas[situacoesCompletas.Count - 1]
                : null;

            PropostasObservacao observacoes = boProposta.ConsultarObservacaoProposta(numeroProposta, codigoUsuario);
            // Only non-internal observations are copied here, and every later step, including the
            // rejection flag, works on this filtered list.
            PropostasObservacao observacoesExibidas = new PropostasObservacao();
            string ultimaObservacao = String.Empty;

            if (observacoes != null && observacoes.Count > 0)
            {
                for (int i = 0; i < observacoes.Count; i++)
                {
                    if (observacoes[i].ObservacaoInterna) continue;

                    observacoesExibidas.Add(observacoes[i]);
                    // ultimaObservacao ends as the text of the last non-internal item in list
                    // order: for [A public, B internal, C public] it is C's text, and if every
                    // item is internal it stays an empty string.
                    ultimaObservacao = observacoes[i].Observacao;
                }
            }

            // Runs on the filtered list, so an internal note is never flagged; the flag is set on
            // the same objects that go into the returned Observacoes.
            MarcarObservacaoUltimaReprovacao(situacoesCompletas, observacoesExibidas);
            return new ConsultaPropostaResultado
            {
                Proposta = proposta,
                SituacaoAtual = situacaoAtual,
                UltimaObservacao = ultimaObservacao,
                Observacoes = observacoesExibidas
            };
        }

        /// <summary>
        /// Finds the latest situation whose action is Reprovar, then among observations by that
        /// situation's user dated no later than two seconds after it, picks the latest one (higher
        /// Sequencial on equal dates) and sets its UltimaReprovacao flag.
        /// </summary>
        private static void MarcarObservacaoUltimaReprovacao(PropostasSituacao situacoes, PropostasObservacao observacoes)
        {
            // Any null or empty input leaves every observation unchanged.
            if (situacoes == null || situacoes.Count == 0 || observacoes == null || observacoes.Count == 0)
            {
                return;
            }

            PropostaSituacao situacaoReprovar = null;
            // Scanning from the end means the last Reprovar in list order wins when the proposal
            // was rejected more than once.
            for (int i = situacoes.Count - 1; i >= 0; i--)
            {
                if (situacoes[i].AcaoEsteira == TipoAcaoEsteira.Reprovar)
                {
                    situacaoReprovar = situacoes[i];
                    break;
                }
            }

            if (situacaoReprovar == null)
            {
                return;
            }

            // The two-second margin lets a note saved just after the rejection still match: with
            // the situation at 10:00:00, a note at 10:00:01.5 qualifies and one at 10:00:03 does
            // not. There is no lower bound, so an older note by the same user can be picked when
            // no closer one exists.
            DateTime limiteObservacao = situacaoReprovar.DataSituacao.AddSeconds(2);
            PropostaObservacao observacaoReprovacao = null;

            for (int i = 0; i < observacoes.Count; i++)
            {
                PropostaObservacao observacao = observacoes[i];
                // Only notes written by the user who recorded the rejection are candidates.
                if (observacao.CodigoUsuario != situacaoReprovar.CodigoUsuario)
                {
                    continue;
                }

                if (observacao.DataObservacao > limiteObservacao)
                {
                    continue;
                }

                // Example: two candidates dated 10:00:01 with Sequencial 4 and 7 resolve to the
                // one with 7; a candidate dated 10:00:02 would beat both.
                if (observacaoReprovacao == null ||
                    observacao.DataObservacao > observacaoReprovacao.DataObservacao ||
                    (observacao.DataObservacao == observacaoReprovacao.DataObservacao && observacao.Sequencial > observacaoReprovacao.Sequencial))
                {
                    observacaoReprovacao = observacao;
                }
            }

            // At most one observation is flagged per call, and flags already set on other items
            // are not cleared.
            if (observacaoReprovacao != null)
            {
                observacaoReprovacao.UltimaReprovacao = true;
            }
        }

        /// <summary>
        /// Resolves the user's promotora from their Promotora origins for the consignado product,
        /// in any situation, before listing the employers linked to the requested promotora.
        /// </summary>
        public EmpregadorPromotoras ListarEmpregadoresPromotora(Usuario usuario, int codigoPromotora)
        {
            IXTEREN.Acesso.DML.TiposAcesso.TipoOrigem tipoOrigem = IXTEREN.Acesso.DML.TiposAcesso.TipoOrigem.Promotora;
            IXTEREN.Acesso.DML.TiposAcesso.TipoProduto tipoProduto = IXTEREN.Acesso.DML.TiposAcesso.TipoProduto.Consignado;
            BoOrigemUsuario boOrigemUsuario = new BoOrigemUsuario(tipoProduto);
            List<IXTEREN.Acesso.DML.Origem> listaOrigens = boOrigemUsuario.ConsultarOrigens_Usuario(tipoOrigem, usuario.Login, IXTEREN.Acesso.DML.TiposAcesso.TipoSituacao.Todos);

            Int32 codigoPromotoraUsuario = 0;
            // Only the first origin is used, so a user with several promotora origins is compared
            // through the first one returned.
            if (listaOrigens != null && listaOrigens.Count > 0)
                codigoPromotoraUsuario = Convert.ToInt32(listaOrigens[0].Codigo);

            // A missing or different promotora only blocks PromotoraFilial, Operador and
            // LojaFilial users. For example, a user whose origin is 15 asking for 20 gets an
            // exception as Operador, while other user types receive the list for 20.
            if (codigoPromotoraUsuario == 0 || codigoPromotoraUsuario != codigoPromotora)
            {
                if (usuario.TipoUsuario == IXTEREN.Acesso.DML.TiposAcesso.TipoUsuario.PromotoraFilial ||
                    usuario.TipoUsuario == IXTEREN.Acesso.DML.TiposAcesso.TipoUsuario.Operador ||
                    usuario.TipoUsuario == IXTEREN.Acesso.DML.TiposAcesso.TipoUsuario.LojaFilial)
                {
                    throw new MsgErroException("Código da Promotora do usuário não localizado ou não pertence ao código da promotora recebido!");
                }
            }

            BoEmpregador boEmpregador = new BoEmpregador();
            // Only active links are listed, and a null result becomes an empty collection so
            // callers never get null.
            return boEmpregador.ConsultarPromotoraEmpregador_Lista(TipoConsultaEmpregadorPromotora.Promotora, codigoPromotora, TipoSituacao.Ativo)
                ?? new EmpregadorPromotoras();
        }

        /// <summary>
        /// Applies the same promotora check as ListarEmpregadoresPromotora, then also requires the
        /// employer to be linked to the promotora before listing the employer's active organs.
        /// </summary>
        public EmpregadorOrgaos ListarOrgaosPromotora(Usuario usuario, int codigoPromotora, int codigoEmpregador)
        {
            IXTEREN.Acesso.DML.TiposAcesso.TipoOrigem tipoOrigem = IXTEREN.Acesso.DML.TiposAcesso.TipoOrigem.Promotora;
            IXTEREN.Acesso.DML.TiposAcesso.TipoProduto tipoProduto = IXTEREN.Acesso.DML.TiposAcesso.TipoProduto.Consignado;
            BoOrigemUsuario boOrigemUsuario = new BoOrigemUsuario(tipoProduto);
            List<IXTEREN.Acesso.DML.Origem> listaOrigens = boOrigemUsuario.ConsultarOrigens_Usuario(tipoOrigem, usuario.Login, IXTEREN.Acesso.DML.TiposAcesso.TipoSituacao.Todos);

            Int32 codigoPromotoraUsuario = 0;
            if (listaOrigens != null && listaOrigens.Count > 0)
                codigoPromotoraUsuario = Convert.ToInt32(listaOrigens[0].Codigo);

            if (codigoPromotoraUsuario == 0 || codigoPromotoraUsuario != codigoPromotora)
            {
                if (usuario.TipoUsuario == IXTEREN.Acesso.DML.TiposAcesso.TipoUsuario.PromotoraFilial ||
                    usuario.TipoUsuario == IXTEREN.Acesso.DML.TiposAcesso.TipoUsuario.Operador ||
                    usuario.TipoUsuario == IXTEREN.Acesso.DML.TiposAcesso.TipoUsuario.LojaFilial)
                {
                    throw new MsgErroException("Código da Promotora do usuário não localizado ou não pertence ao código da promotora recebido!");
                }
            }

            BoEmpregador boEmpregador = new BoEmpregador();
            EmpregadorPromotoras empregadorPromotoras = boEmpregador.ConsultarPromotoraEmpregador(codigoEmpregador, codigoPromotora);
            // A null or empty link list means the employer does not belong to this promotora, and
            // the call stops with a message exception.
            if (empregadorPromotoras == null || empregadorPromotoras.Count == 0)
            {
                throw new MsgErroException("Empregador não vinculado a Promotora!");
            }

            BoOrgao boOrgao = new BoOrgao();

            // Organs are looked up by employer alone; the promotora was only needed for the checks
            // above.
            return boOrgao.ConsultarOrgao_ListaEmpregador(codigoEmpregador, TipoSituacao.Ativo)
                ?? new EmpregadorOrgaos();
        }

        /// <summary>
        /// The promotora code is sent as its decimal string, and the proposal type is mapped
        /// through ConverterTipoProposta before the query.
        /// </summary>
        public TabelasFinanciamento ConsultarTabelasFinanciamento(int codigoPromotora, int codigoEmpregador, TipoProposta tipoProposta, int prazo)
        {
            BoTabelaFinanciamento boTabelaFinanciamento = new BoTabelaFinanciamento();
            return boTabelaFinanciamento.ConsultarTabelasFinanciamentoConsignado(
                Convert.ToString(codigoPromotora),
                codigoEmpregador,
                ConverterTipoProposta(tipoProposta),
                prazo,
                0,
                true);
        }

        /// <summary>
        /// Creates the client, the proponent, the proposal, its simulation parameters and its
        /// installments in that order, because each step needs the code returned by the previous
        /// one; the number returned by the proposal insertion is the method's result.
        /// </summary>
        public Int32 IncluirPropostaConsignado(Cliente dadosCliente, TipoProposta tipoProposta, PropostaSimulacaoDados simulacao, string numeroContrato, string idOriginador, Int32 codigoUsuario, string loginUsuario, IList<Parcela> parcelas)
        {
            BoCliente boCliente = new BoCliente();
            BoProponente boProponente = new BoProponente();
            BoProposta boProposta = new BoProposta();

            // The nested objects Registro, DadosEmpresa, ReferenciaBancaria, ContaDigital and
            // DadosConjuge are read directly, so each must be non-null or this call throws
            // NullReferenceException before anything is stored.
            Int32 codigoCliente = boCliente.IncluirCliente(
                dadosCliente.DadosCliente.NomeCliente,
                dadosCliente.DadosCliente.TipoPessoa,
                dadosCliente.DadosCliente.CPF,
                dadosCliente.DadosCliente.DataNascimento,
                dadosCliente.DadosCliente.Registro.Numero,
                dadosCliente.DadosCliente.Registro.DataEmissao,
                dadosCliente.DadosCliente.Registro.LocalEmissao,
                dadosCliente.DadosCliente.Registro.UFEmissao,
                dadosCliente.DadosCliente.CidadeNatal,
                dadosCliente.DadosCliente.UFNatal,
                dadosCliente.DadosCliente.Sexo,
                dadosCliente.DadosCliente.EstadoCivil,
                dadosCliente.DadosCliente.TipoResidencia,
                dadosCliente.DadosCliente.TempoResidencia,
                dadosCliente.DadosCliente.PossuiCNH,
                dadosCliente.DadosCliente.NomePai,
                dadosCliente.DadosCliente.NomeMae,
                dadosCliente.DadosCliente.DadosEmpresa.NaturezaOcupacao,
                dadosCliente.DadosCliente.DadosEmpresa.NomeEmpresa,
                dadosCliente.DadosCliente.DadosEmpresa.DataAdmissao,
                dadosCliente.DadosCliente.DadosEmpresa.CodigoProfissao,
                dadosCliente.DadosCliente.DadosEmpresa.Cargo,
                string.Empty,
                dadosCliente.DadosCliente.DadosEmpresa.CNPJ,
                dadosCliente.DadosCliente.DadosEmpresa.Renda,
                dadosCliente.DadosCliente.DadosEmpresa.OutrasRendas,
                dadosCliente.DadosCliente.DadosEmpresa.NumeroBeneficio,
                dadosCliente.DadosCliente.DadosEmpresa.EspecieBeneficio,
                dadosCliente.DadosCliente.DadosEmpresa.MatriculaInstituidor,
                dadosCliente.DadosCliente.DadosEmpresa.IdentificadorMargem,
                dadosCliente.DadosCliente.DadosEmpresa.IdentificadorMargem2,
                dadosCliente.DadosCliente.DadosEmpresa.IdentificadorMargem3,
                dadosCliente.DadosCliente.DadosEmpresa.IdentificadorMargem4,
                dadosCliente.DadosCliente.DadosEmpresa.CodigoAverbacao,
                dadosCliente.DadosCliente.DadosEmpresa.MesAno_ContraCheque,
                dadosCliente.NomeRef1,
                dadosCliente.DDDRef1,
                dadosCliente.FoneRef1,
                dadosCliente.NomeRef2,
                dadosCliente.DDDRef2,
                dadosCliente.FoneRef2,
                dadosCliente.ReferenciaBancaria.TipoConta,
                dadosCliente.ReferenciaBancaria.NumeroBanco,
                dadosCliente.ReferenciaBancaria.Agencia,
                dadosCliente.ReferenciaBancaria.Conta,
                dadosCliente.ReferenciaBancaria.DVConta,
                dadosCliente.ContaDigital.TipoConta,
                dadosCliente.ContaDigital.NumeroBanco,
                dadosCliente.ContaDigital.Agencia,
                dadosCliente.ContaDigital.Conta,
                dadosCliente.ContaDigital.DVConta,
                dadosCliente.DadosConjuge.NomeConjuge,
                dadosCliente.DadosConjuge.CPFConjuge,
                dadosCliente.DadosConjuge.RGConjuge,
                dadosCliente.DadosConjuge.DataNascimentoConjuge,
                dadosCliente.DadosConjuge.RendaConjuge,
                dadosCliente.DadosCliente.Email,
                string.Empty,
                TiposConsig.TipoInstalacao.Outros,
                dadosCliente.DadosCliente.Enderecos,
                dadosCliente.DadosCliente.Telefones,
                loginUsuario);

            // The proponent is tied to the new client code and repeats the client's name, CPF,
            // birth date, benefit number, email and phones.
            Int32 codigoProponente = boProponente.IncluirProponente(
                codigoCliente,
                dadosCliente.DadosCliente.NomeCliente,
                dadosCliente.DadosCliente.CPF,
                dadosCliente.DadosCliente.DataNascimento,
                dadosCliente.DadosCliente.DadosEmpresa.NumeroBeneficio,
                dadosCliente.DadosCliente.Email,
                dadosCliente.DadosCliente.Telefones,
                loginUsuario);

            // The proposal starts in the Simulacao situation with origin WsPropostaConsignado. A
            // null, empty or whitespace contract number, and a null IDExterno or NumeroCessao, are
            // all sent as empty strings, and the hierarchy codes from the simulation are sent as
            // strings.
            Int32 numeroProposta = boProposta.IncluirPropostaConsignado(
                TiposConsig.OrigemProposta.WsPropostaConsignado,
                simulacao.DataBase,
                codigoCliente,
                codigoProponente,
                tipoProposta,
                simulacao.IDTabela,
                Convert.ToString(simulacao.CodigoMatriz),
                Convert.ToString(simulacao.CodigoPromotora),
                Convert.ToString(simulacao.CodigoGerente),
                Convert.ToString(simulacao.CodigoOperador),
                Convert.ToString(simulacao.CodigoLoja),
                simulacao.CodigoEmpregador,
                simulacao.CodigoOrgao,
                string.IsNullOrWhiteSpace(numeroContrato) ? string.Empty : numeroContrato,
                simulacao.ValorSolicitado,
                simulacao.ValorIOC,
                simulacao.ValorFinanciado,
                simulacao.ValorLiquidoCliente,
                simulacao.ValorCompra,
                simulacao.ValorRefin,
                simulacao.ValorTC,
                simulacao.ValorSeguro,
                simulacao.TaxaCliente_AM,
                simulacao.TaxaCliente_AA,
                simulacao.TaxaAP_AM,
                simulacao.TaxaAP_AA,
                simulacao.TaxaNominal_AM,
                simulacao.TaxaNominal_AA,
                simulacao.TaxaCET_AM,
                simulacao.TaxaCET_AA,
                simulacao.Prazo,
                simulacao.ValorParcela,
                simulacao.ValorBruto,
                simulacao.DataPrimeiroVencimento,
                simulacao.DataUltimoVencimento,
                TiposConsig.TipoSituacaoProposta.Simulacao,
                false,
                simulacao.IDExterno ?? string.Empty,
                0,
                codigoUsuario,
                0,
                simulacao.NumeroCessao ?? string.Empty,
                0,
                TiposConsig.TipoAutenticacaoFormalizacao.Padrao,
                idOriginador);

            // Records the simulated inputs: the available margin becomes ValorMargemTotal and the
            // requested value becomes ValorSimulado, with carency and calculation type fixed at 0.
            boProposta.IncluirPropostaParametrosSimulacao(
                numeroProposta,
                new PropostaParametrosSimulacao
                {
                    CarenciaSimulada = 0,
                    ValorMargemTotal = simulacao.ValorMargemDisponivel,
                    TpCalcSimulacao = 0,
                    ValorSimulado = simulacao.ValorSolicitado
                });

            // A null installment list skips this step and leaves the proposal without installment
            // rows; every row that is stored uses the simulation's DataBase as its base date.
            if (parcelas != null)
            {
                for (int i = 0; i < parcelas.Count; i++)
                {
                    Parcela parcela = parcelas[i];
                    boProposta.IncluirPropostaParcelas(
                        numeroProposta,
                        parcela.Numero,
                        parcela.PrincipalParcela,
                        parcela.JurosParcela,
                        parcela.IOCParcela,
                        simulacao.DataBase,
                        parcela.DataVencimento,
                        parcela.Datajuros1,
                        parcela.Datajuros2);
                }
            }

            return numeroProposta;
        }
    }
}
