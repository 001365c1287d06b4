/*
 * Coordinates the FGTS proposal flow: it checks a client by CPF, simulates proposals against
 * financing tables, stores a chosen simulation with its installments, reads back status, detail
 * and payment receipts, and moves the proposal through its workflow stage by updating bank data,
 * approving or rejecting. Simulation enters through SimularPropostaFgts and
 * SimulacaoPropostaFgtsInterno. That method consults the FGTS balance once, walks the financing
 * tables and hands each selected table to SimularPrivado, which picks a simulator from the
 * product's calculation mode; the simulator fills one shared result object by reference. External
 * calls go through the nine gateways injected in the constructor, while Bo classes are created
 * with new inside each method, so instances hold no state between calls beyond those gateways.
 * Workflow actions read the proposal scoped to the user's login and its current workflow activity,
 * and check the user's access before writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.DML.Exceptions;
using IXTEREN.Consig.Interfaces.Services;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Util;
using Microsoft.Extensions.DependencyInjection;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Sealed, and built only through the constructor below, so every instance has all nine
    /// gateways set for its whole life.
    /// </summary>
    public sealed class BoPropostaFgtsWorkflow
    {
        /// <summary>
        /// Used only by SimularQiTech, for the TC eligibility check, for building the request and
        /// for both simulation calls.
        /// </summary>
        private readonly IQiTechFgtsGateway _qiTech;
        /// <summary>
        /// Used only by SimularWsFuncaoSistema to send the balance periods and receive the credit
        /// conditions.
        /// </summary>
        private readonly IFuncaoFgtsGateway _funcaoFgts;
        /// <summary>
        /// Used only by SimularJ17, which calls it twice per table, before and after rebates are
        /// computed.
        /// </summary>
        private readonly IJ17FgtsGateway _j17;
        /// <summary>
        /// Used only by SimularLanlaLorFgts, which takes its whole calculation from this gateway.
        /// </summary>
        private readonly IFgtsWsGateway _fgtsWs;
        /// <summary>
        /// Performs the access checks and the approval and rejection of workflow stages for every
        /// workflow method here.
        /// </summary>
        private readonly IEsteiraGateway _esteiraGateway;
        /// <summary>
        /// Consults the FGTS balance, both for the standalone request and once per simulation run.
        /// </summary>
        private readonly IMargemConsignadoGateway _margemGateway;
        /// <summary>
        /// Used only by SimularLanlaLor to decide whether TC is charged for the CPF.
        /// </summary>
        private readonly ILanlaLorSimulacaoGateway _lanlaLorSimulacaoGateway;
        /// <summary>
        /// Computes the rebate list fed into the second simulation pass of SimularQiTech and
        /// SimularJ17.
        /// </summary>
        private readonly IFgtsRebateGateway _rebateGateway;
        /// <summary>
        /// Used only to download payment-receipt files as Base64 text.
        /// </summary>
        private readonly IArquivoPropostaGateway _arquivosGateway;

        /// <summary>
        /// Every gateway is required; a null argument throws ArgumentNullException naming that
        /// parameter, so the methods below never test these fields for null.
        /// </summary>
        public BoPropostaFgtsWorkflow(
            IQiTechFgtsGateway qiTech,
            IFuncaoFgtsGateway funcaoFgts,
            IJ17FgtsGateway j17,
            IFgtsWsGateway fgtsWs,
            IEsteiraGateway esteiraGateway,
            IMargemConsignadoGateway margemGateway,
            ILanlaLorSimulacaoGateway lanlaLorSimulacaoGateway,
            IFgtsRebateGateway rebateGateway,
            IArquivoPropostaGateway arquivosGateway)
        {
            _qiTech = qiTech ?? throw new ArgumentNullException(nameof(qiTech));
            _funcaoFgts = funcaoFgts ?? throw new ArgumentNullException(nameof(funcaoFgts));
            _j17 = j17 ?? throw new ArgumentNullException(nameof(j17));
            _fgtsWs = fgtsWs ?? throw new ArgumentNullException(nameof(fgtsWs));
            _esteiraGateway = esteiraGateway ?? throw new ArgumentNullException(nameof(esteiraGateway));
            _margemGateway = margemGateway ?? throw new ArgumentNullException(nameof(margemGateway));
            _lanlaLorSimulacaoGateway = lanlaLorSimulacaoGateway ?? throw new ArgumentNullException(nameof(lanlaLorSimulacaoGateway));
            _rebateGateway = rebateGateway ?? throw new ArgumentNullException(nameof(rebateGateway));
            _arquivosGateway = arquivosGateway ?? throw new ArgumentNullException(nameof(arquivosGateway));
        }


        /// <summary>
        /// Checks that the user may act on the proposal's current workflow activity before updating
        /// the client's mobile number and e-mail; an unauthorized user gets UnauthorizedException
        /// and nothing is written. Unlike the bank-data update, there is no stage restriction and
        /// no login-scoped proposal lookup here.
        /// </summary>
        public void AtualizarDadosCliente(string loginUsuario, int numeroProposta, string dddCelular, string celular, string email, Acesso.DML.Usuario usuario)
        {
            var atEsteira = new BoEsteira().ConsultarAtividadeEsteiraProposta(numeroProposta);
            if (!_esteiraGateway.ValidarAcessoUsuario(atEsteira, usuario))
            {
                throw new UnauthorizedException("Usuário não pode atuar nesta Fase da Proposta!");
            }

            new BoCliente().AtualizarDadosCliente(loginUsuario, numeroProposta, dddCelular, celular, email);
        }

        /// <summary>
        /// Validates only the digits of the CPF, then asks the margin gateway to consult the FGTS
        /// balance. The returned value and the count written into qtdSaldo are both discarded, so
        /// callers only trigger the consultation. The CPF goes out as received, not reformatted as
        /// in the simulation path.
        /// </summary>
        public void SolicitarConsultaSaldoFgts(string cpf, DateTime dataNascimento)
        {
            if (!CpfCNPJ.ValidaCpfCNPJ(CpfCNPJ.TipoCPFCNPJ.CPF, Caracter.OnlyNr(cpf)))
            {
                throw new MsgErroException("CPF inválido!");
            }

            // Needed only because the gateway takes the count as a ref argument; its value after
            // the call is not read.
            var qtdSaldo = 0;
            _margemGateway.ConsultarSaldoFgts(
                true,
                cpf,
                dataNascimento,
                true,
                0,
                0,
                0,
                ref qtdSaldo);
        }

        /// <summary>
        /// Public entry for simulation. It returns one entry per simulated table; failures come
        /// back as entries with Sucesso false and a message, not as exceptions, because
        /// SimulacaoPropostaFgtsInterno catches them.
        /// </summary>
        public List<PropostaSimulacaoResultado> SimularPropostaFgts(PropostaValidacaoDados validacao, Produto produto, string cpf, DateTime dataNascimento,
            TiposConsig.TipoProposta tipoProposta, int codigoEmpregador, int codigoOrgao, int codigoPromotora, int codigoLoja, string codigoTabela, int codigoProduto,
            double valorFinanciado, int quantidadeParcelas, bool simulacaoLote, TiposConsig.TipoCalculoSimulacao tipoConsultaSaldoFgts)
        {
            return SimulacaoPropostaFgtsInterno(validacao, produto, cpf, dataNascimento, tipoProposta, codigoEmpregador, codigoOrgao, codigoPromotora, codigoLoja, codigoTabela, codigoProduto, valorFinanciado, quantidadeParcelas, simulacaoLote, tipoConsultaSaldoFgts);
        }

        /// <summary>
        /// Returns the stored client for a CPF after three gates in order: blank input, invalid
        /// check digits and the restricted list. Each failing gate throws MsgErroException, so a
        /// returned value always passed all three.
        /// </summary>
        public Cliente ConsultarClientePorCpf(string cpf)
        {
            if (String.IsNullOrWhiteSpace(cpf))
            {
                throw new MsgErroException("CPF é obrigatório!");
            }

            if (!CpfCNPJ.ValidaCpfCNPJ(CpfCNPJ.TipoCPFCNPJ.CPF, Caracter.OnlyNr(cpf)))
            {
                throw new MsgErroException("CPF inválido!");
            }

            // The formatted form, not the raw input, is what both the restricted-list check and
            // the client lookup receive.
            var cpfFormat = CpfCNPJ.FormataCpfCNPJ(cpf, CpfCNPJ.TipoCPFCNPJ.CPF);
            if (!new Back.BLL.BoListaRestritiva().ValidarCPFListaRestritiva(cpfFormat))
            {
                // For the client sigla compared here the rejection text differs; every other
                // client sigla gets the generic internal-policy message.
                if (Clientes.Sigla.Cliente == Clientes.Sigla.Clientes.JallaVoCCB)
                {
                    throw new MsgErroException("Politica interna! Contate seu gerente comercial para maiores informações!");
                }
                throw new MsgErroException("não foi possível seguir com a Proposta! Politica Interna!");
            }

            return new BoCliente().ConsultarCliente_CPF(cpfFormat);
        }

        /// <summary>
        /// Turns a chosen simulation result into PropostaSimulacaoDados, stores the proposal
        /// through the overload below, records an automatic-approval service entry for it under
        /// loginOperador and returns the new proposal number. Installments are taken from the
        /// parcelas argument, not from simulacao.Parcelas, so the caller must pass them.
        /// </summary>
        public int IncluirPropostaFgts(Cliente dadosCliente, TiposConsig.TipoProposta tipoProposta, PropostaSimulacaoResultado simulacao,
            string numeroCessao, string idOriginador, int codigoUsuario, string loginUsuario, PropostaParcelas parcelas, string loginOperador)
        {

            // Only the fields listed are copied. Fields not assigned here, such as ValorCompra,
            // ValorRefin and ValorParcela, reach the overload with the default values of a new
            // PropostaSimulacaoDados.
            var simulacaoDados = new PropostaSimulacaoDados()
            {
                DataBase = simulacao.DataBase,
                DataPrimeiroVencimento = simulacao.DataPrimeiroVencimento,
                DataUltimoVencimento = simulacao.DataUltimoVencimento,
                IDTabela = simulacao.IDTabela,
                CodigoMatriz = simulacao.CodigoMatriz,
                CodigoPromotora = simulacao.CodigoPromotora,
                CodigoGerente = simulacao.CodigoGerente,
                CodigoOperador = simulacao.CodigoOperador,
                CodigoLoja = simulacao.CodigoLoja,
                CodigoEmpregador = simulacao.CodigoEmpregador,
                CodigoOrgao = simulacao.CodigoOrgao,
                ValorSolicitado = simulacao.ValorSolicitado,
                ValorIOC = simulacao.ValorIOC,
                ValorFinanciado = simulacao.ValorFinanciado,
                ValorLiquidoCliente = simulacao.ValorLiquidoCliente,
                ValorParcela = simulacao.ValorParcela,
                ValorBruto = simulacao.ValorBruto,
                ValorTC = simulacao.ValorTC,
                ValorSeguro = simulacao.ValorSeguro,
                TaxaCliente_AM = simulacao.TaxaCliente_AM,
                TaxaCliente_AA = simulacao.TaxaCliente_AA,
                TaxaAP_AM = simulacao.TaxaAP_AM,
                TaxaAP_AA = simulacao.TaxaAP_AA,
                TaxaNominal_AM = simulacao.TaxaNominal_AM,
                TaxaNominal_AA = simulacao.TaxaNominal_AA,
                TaxaCET_AM = simulacao.TaxaCET_AM,
                TaxaCET_AA = simulacao.TaxaCET_AA,
                Prazo = simulacao.Prazo,
                NumeroCessao = numeroCessao
            };
            // The two methods share a name; this call binds to the overload that takes
            // PropostaSimulacaoDados and has no loginOperador.
            int numeroProposta = IncluirPropostaFgts(dadosCliente, tipoProposta, simulacaoDados, numeroCessao, idOriginador, codigoUsuario, loginUsuario, parcelas);

            // The service entry needs the proposal number, so it can only be added after the
            // insert returns; if the insert throws, no service is recorded. The timestamp is the
            // server's local time.
            new Back.BLL.BoServicos().IncluirServico(Back.DML.TiposBack.TipoServico.Aprovacao_Automatica, numeroProposta, DateTime.Now,
                "APR", "F", string.Empty, string.Empty, 1, loginOperador);

            return numeroProposta;
        }
        /// <summary>
        /// Returns an empty ConsultaPropostaFgtsResultado, not null and not an exception, when the
        /// user's login cannot see the proposal or it comes back with number 0; callers test
        /// Proposta to tell the cases apart.
        /// </summary>
        public ConsultaPropostaFgtsResultado ConsultarPropostaFgts(int numeroProposta, string loginUsuario,
    int codigoUsuario)
        {
            var boProposta = new BoProposta();

            Proposta proposta = boProposta.ConsultarProposta_Usuario(numeroProposta, loginUsuario);
            if (proposta == null || proposta.NumeroProposta == 0)
            {
                return new ConsultaPropostaFgtsResultado();
            }

            // The first situation in the returned collection is taken as the current one; when
            // none are recorded SituacaoAtual stays null.
            PropostasSituacao situacoes = boProposta.ConsultarSituacaoProposta(numeroProposta, true);
            PropostaSituacao situacaoAtual =
                situacoes != null && situacoes.Count > 0 ? situacoes[0] : null;

            PropostasObservacao observacoes =
                boProposta.ConsultarObservacaoProposta(numeroProposta, codigoUsuario);

            // Scans from the end backward and keeps the first observation not flagged internal.
            // Example: entries [public A, public B, internal C] give B; when every entry is
            // internal, or there are none, the result stays an empty string.
            string ultimaObservacao = string.Empty;
            if (observacoes != null && observacoes.Count > 0)
            {
                for (int i = observacoes.Count - 1; i >= 0; i--)
                {
                    if (!observacoes[i].ObservacaoInterna)
                    {
                        ultimaObservacao = observacoes[i].Observacao;
                        break;
                    }
                }
            }

            return new ConsultaPropostaFgtsResultado
            {
                Proposta = proposta,
                SituacaoAtual = situacaoAtual,
                UltimaObservacao = ultimaObservacao
            };
        }
        /// <summary>
        /// Wraps ConsultarPropostaFgts and flattens the proposal and its current situation into one
        /// detail object. Unlike that method, it throws MsgErroException when the proposal is not
        /// found.
        /// </summary>
        public ConsultaPropostaFgtsDetalheResultado ConsultarPropostaFgtsDetalhe(
    int numeroProposta,
    string loginUsuario,
    int codigoUsuario)
        {
            var resultado = ConsultarPropostaFgts(numeroProposta, loginUsuario, codigoUsuario);

            if (resultado.Proposta == null || resultado.Proposta.NumeroProposta == 0)
            {
                throw new MsgErroException("Proposta não localizada!");
            }

            Proposta p = resultado.Proposta;
            // The situation may be null when the proposal has no situations recorded, and an
            // empty situation is used in that case.
            PropostaSituacao s = resultado.SituacaoAtual ?? new PropostaSituacao();

            // StatusEsteira is converted from the situation's enum by TiposConsig; with the
            // fallback situation, the activity number, description and status date come from a
            // default PropostaSituacao.
            return new ConsultaPropostaFgtsDetalheResultado
            {
                NumeroProposta = numeroProposta,
                NumeroContrato = p.NumeroContrato,
                CPF = p.CPFCliente,
                NomeCliente = p.NomeCliente,
                UrlFormalizacao = p.URLFormalizacao,
                DataEHoraCadastro = p.DataCadastro,
                URLCCBAssinada = p.URLCCB,
                ValorSolicitado = p.ValorSolicitado,
                ValorIOF = p.ValorIOF,
                ValorFinanciado = p.ValorFinanciado,
                ValorLiquido = p.ValorLiquidoCliente,
                ValorBruto = p.ValorBruto,
                ValorTC = p.ValorTC,
                ValorSeguro = p.ValorSeguro,
                DataBase = p.DataBase,
                UsuarioDigitador = p.LoginUsuario,
                NomePromotora = p.NomePromotora,
                CodigoTabelaFinanciamento = p.NumeroTabela,
                NomeTabelaFinanciamento = p.NomeTabela,
                NumeroAtividade = s.NumeroAtividade,
                DescricaoAtividade = s.DescricaoAtividade,
                StatusEsteira = TiposConsig.ConverterTipoSituacaoProposta(s.SituacaoProposta),
                DataEHoraStatus = s.DataSituacao,
                UltimaObservacao = resultado.UltimaObservacao
            };
        }
        /// <summary>
        /// Downloads each payment-receipt document of the proposal as a Base64 string, one list
        /// entry per document in collection order. It returns an empty list when there are no
        /// receipts and throws MsgErroException when the user's login cannot see the proposal.
        /// </summary>
        public List<string> ConsultarComprovantePagamento(int numeroProposta, Acesso.DML.Usuario usuario)
        {
            var boProposta = new BoProposta();

            Proposta proposta = boProposta.ConsultarProposta_Usuario(numeroProposta, usuario.Login);
            if (proposta == null || proposta.NumeroProposta == 0)
            {
                throw new MsgErroException("Proposta não localizada!");
            }

            // Only documents typed Comprovante_Pagamento are listed, looked up by the number of
            // the proposal just read.
            PropostaDocumentos docs = boProposta.ConsultarDocumentosProposta(
                proposta.NumeroProposta,
                TiposConsig.TipoDocumento.Comprovante_Pagamento);

            var result = new List<string>();

            if (docs != null && docs.Count > 0)
            {
                foreach (var doc in docs)
                {
                    // Each file is fetched by its name; a failing download propagates, so the
                    // caller never receives a partial list.
                    string base64 = _arquivosGateway.BaixarDocumentoPropostaBase64(
                        numeroProposta,
                        doc.NomeArquivo);

                    result.Add(base64);
                }
            }

            return result;
        }
        /// <summary>
        /// Delegates to BoPropostaWorkflow and turns a null or empty result into NotFoundException,
        /// so a returned collection always holds at least one table.
        /// </summary>
        public TabelasFinanciamento ConsultarTabelasFinanciamento(int codigoPromotora, int codigoEmpregador, TiposConsig.TipoProposta tipoProposta, int prazo)
        {
            var bo = new BoPropostaWorkflow();
            var tabFin = bo.ConsultarTabelasFinanciamento(codigoPromotora, codigoEmpregador, tipoProposta, prazo);

            if (tabFin == null || tabFin.Count == 0)
            {
                throw new NotFoundException("não existe tabela de financiamento cadastrada nas condições informadas!");
            }

            return tabFin;
        }

        /// <summary>
        /// Replaces the client's bank account and then approves the current stage, only while the
        /// workflow process is one of the three LanlaLor stages listed; in any other stage
        /// MsgErroException is thrown before any write.
        /// </summary>
        public void AtualizarDadosBancarios(int numeroProposta, TiposConsig.TipoConta tipoConta, string numeroBanco, string numeroAgencia, string numeroConta, string numeroDvConta, Acesso.DML.Usuario usuario)
        {
            var boProposta = new BoProposta();

            Proposta proposta = boProposta.ConsultarProposta_Usuario(numeroProposta, usuario.Login);
            if (proposta == null || proposta.NumeroProposta == 0)
            {
                throw new MsgErroException("Proposta não localizada!");
            }

            var boEsteira = new BoEsteira();
            var atEsteira = boEsteira.ConsultarAtividadeEsteiraProposta(numeroProposta);

            // The stage test comes before the access test, so a proposal in another stage reports
            // unavailability even to a user without access.
            if (atEsteira.ProcessoEsteira == TiposConsig.ProcessoEsteira.LanlaLorAguardaAprovacaoExterna ||
                atEsteira.ProcessoEsteira == TiposConsig.ProcessoEsteira.LanlaLorPropostaAprovaAutomatico ||
                atEsteira.ProcessoEsteira == TiposConsig.ProcessoEsteira.LanlaLorAtualizarDadosBancarios)
            {
                if (!_esteiraGateway.ValidarAcessoUsuario(atEsteira, usuario))
                {
                    throw new UnauthorizedException("Usuário não pode atuar nesta Fase da Proposta!");
                }

                var boCliente = new BoCliente();
                // The proposal's beneficiary becomes the client with the new account, with the
                // other text arguments left empty.
                boProposta.AlterarBeneficiarioProposta(
                    numeroProposta,
                    TiposConsig.TipoBeneficiarioProposta.Cliente,
                    string.Empty,
                    string.Empty,
                    tipoConta,
                    numeroBanco, numeroAgencia, numeroConta, numeroDvConta,
                    string.Empty, string.Empty);

                // The same account is then stored on the client record, with Pix key type Cpf and
                // an empty key value.
                boCliente.AtualizarClienteDadosBancarios(proposta.CodigoCliente, tipoConta, numeroBanco, numeroAgencia, numeroConta, numeroDvConta, usuario.Login, IXTEREN.Padrao.Tipos.TipoChavePix.Cpf, "");

                // Approval is the last step and uses the activity's approval activity, situation,
                // process and action under the FGTS label; if either write above throws, the
                // approval is not attempted.
                _esteiraGateway.AprovarProposta(proposta.NumeroProposta, atEsteira.AtividadeAPR, atEsteira.SituacaoAPR,
                    atEsteira.ProcessoEsteira, atEsteira.AcaoProcessoEsteira, usuario, true, "FGTS");
            }
            else
            {
                throw new MsgErroException("Proposta não está disponível para Atualização de Dados Bancários!");
            }
        }
        /// <summary>
        /// Approves the proposal's current stage only when its workflow process is awaiting
        /// external approval, automatic approval or the LanlaLor registration stage; otherwise it
        /// throws MsgErroException. The login-scoped read first confirms the user can see the
        /// proposal.
        /// </summary>
        public void AprovarPropostaFgts(int numeroProposta, Acesso.DML.Usuario usuario)
        {

            var boProposta = new BoProposta();
            Proposta proposta = boProposta.ConsultarProposta_Usuario(numeroProposta, usuario.Login);
            if (proposta == null || proposta.NumeroProposta == 0)
            {
                throw new MsgErroException("Proposta não localizada!");
            }
            var boEsteira = new BoEsteira();
            var atEsteira = boEsteira.ConsultarAtividadeEsteiraProposta(numeroProposta);

            if (atEsteira.ProcessoEsteira == TiposConsig.ProcessoEsteira.LanlaLorAguardaAprovacaoExterna ||
                atEsteira.ProcessoEsteira == TiposConsig.ProcessoEsteira.LanlaLorPropostaAprovaAutomatico ||
                atEsteira.ProcessoEsteira == TiposConsig.ProcessoEsteira.LanlaLorPropostaCadastro)
            {
                if (!_esteiraGateway.ValidarAcessoUsuario(atEsteira, usuario))
                {
                    throw new UnauthorizedException("Usuário não pode atuar nesta Fase da Proposta!");
                }
                // The proposal is read again without the login filter, and its number is what the
                // approval receives.
                Proposta propostaProcesso = boProposta.ConsultarProposta(numeroProposta);
                _esteiraGateway.AprovarProposta(propostaProcesso.NumeroProposta, atEsteira.AtividadeAPR, atEsteira.SituacaoAPR,
                atEsteira.ProcessoEsteira, atEsteira.AcaoProcessoEsteira, usuario, true, "FGTS");
            }
            else
            {
                throw new MsgErroException("Proposta não está disponível para Atualização de Dados Bancários!");
            }
        }

        /// <summary>
        /// Rejects the proposal at its current stage. Here the access check runs before the
        /// login-scoped lookup, so an unauthorized user gets UnauthorizedException even when the
        /// proposal would not be found.
        /// </summary>
        public void ReprovarProposta(int numeroProposta, Acesso.DML.Usuario usuario)
        {
            var boEsteira = new BoEsteira();
            var atEsteira = boEsteira.ConsultarAtividadeEsteiraProposta(numeroProposta);
            if (!_esteiraGateway.ValidarAcessoUsuario(atEsteira, usuario))
            {
                throw new UnauthorizedException("Usuário não pode atuar nesta Fase da Proposta!");
            }

            var boProposta = new BoProposta();

            Proposta proposta = boProposta.ConsultarProposta_Usuario(numeroProposta, usuario.Login);
            if (proposta == null || proposta.NumeroProposta == 0)
            {
                throw new MsgErroException("Proposta não localizada!");
            }

            // Uses the activity's workflow code and its REP activity, situation and rejection
            // action, with reason code 0 and empty texts. Apart from the access check, there is no
            // stage restriction.
            _esteiraGateway.ReprovarProposta(proposta.NumeroProposta, atEsteira.CodigoEsteira,
            atEsteira.AtividadeREP, atEsteira.SituacaoREP,
            0, string.Empty,
            atEsteira.ProcessoEsteira,
            atEsteira.AcaoRepProcessoEsteira,
            usuario, true, string.Empty);
        }


        /// <summary>
        /// Validates and formats the CPF, consults the FGTS balance once, loads the promoter's
        /// financing tables for the employer, proposal type and term, and simulates each selected
        /// table. An error before the loop returns a single failure entry. An error for one table
        /// adds a failure entry for that table and the loop continues, so the list can mix
        /// successes and failures.
        /// </summary>
        private List<PropostaSimulacaoResultado> SimulacaoPropostaFgtsInterno(PropostaValidacaoDados validacao, Produto produto, string cpf, DateTime dataNascimento,
TiposConsig.TipoProposta tipoProposta, int codigoEmpregador, int codigoOrgao, int codigoPromotora, int codigoLoja, string codigoTabela, int codigoProduto,
double valorFinanciado, int quantidadeParcelas, bool simulacaoLote, TiposConsig.TipoCalculoSimulacao tipoConsultaSaldoFgts)
        {
            PropostaSimulacaoResultado result = new PropostaSimulacaoResultado();
            var lstSimulacao = new List<PropostaSimulacaoResultado>();
            try
            {
                if (!CpfCNPJ.ValidaCpfCNPJ(CpfCNPJ.TipoCPFCNPJ.CPF, Caracter.OnlyNr(cpf)))
                {
                    throw new MsgErroException("CPF inválido!");
                }
                // From here on the formatted CPF is used for the balance query, the table lookups
                // and every simulator.
                cpf = CpfCNPJ.FormataCpfCNPJ(cpf, CpfCNPJ.TipoCPFCNPJ.CPF);

                var qtdSaldo = 0;
                // The balance list is fetched once and shared by all tables; an error here ends
                // the whole simulation through the outer catch.
                var saldoFgts = _margemGateway.ConsultarSaldoFgts(true, tipoConsultaSaldoFgts, cpf, dataNascimento,
                    false, validacao.CodigoMatriz, codigoPromotora, 15, ref qtdSaldo);


                BoTabelaFinanciamento boTabFin = new BoTabelaFinanciamento();
                // The promoter code is passed as a string and the proposal type is converted
                // through TiposConsig before the lookup.
                var tabFinList = boTabFin.ConsultarTabelasFinanciamentoConsignado(Convert.ToString(codigoPromotora), codigoEmpregador, TiposConsig.ConverterTipoProposta(tipoProposta), quantidadeParcelas, 0, true);
                foreach (TabelaFinanciamento tabFin in tabFinList)
                {
                    try
                    {
                        // No caso de simulação em lote não será analisado o parâmetro de prazo
                        if (simulacaoLote || tabFin.CodigoTabela == codigoTabela)
                        {
                            // A fresh result for each selected table, so every list entry is its
                            // own object and the catch below marks the entry of the table that
                            // failed.
                            result = new PropostaSimulacaoResultado();
                            bool achouPrazo = false;
                            int idTabela = 0;
                            double taxa = 0;
                            // A table matches the term when its Prazo equals quantidadeParcelas,
                            // or for any Prazo when quantidadeParcelas is 0; otherwise the throw
                            // below records a failure entry for that table.
                            if (tabFin.Prazo == quantidadeParcelas || quantidadeParcelas == 0)
                            {
                                achouPrazo = true;

                                idTabela = tabFin.ID;
                                taxa = tabFin.Taxa;

                                // A positive product code must match the table outside a lot
                                // simulation. When the caller gave 0, the first matched table's
                                // product is adopted, so later tables are compared against it.
                                // Example: codigoProduto 0, tables with products 7 then 9, no lot:
                                // the first sets 7 and the second fails with the product message.
                                if (codigoProduto > 0)
                                {
                                    if (tabFin.CodigoProduto != codigoProduto && !simulacaoLote)
                                    {
                                        throw new MsgErroException(String.Format("Código do Produto {0} não vinculado na tabela {1}!", codigoProduto, tabFin.CodigoTabela));
                                    }
                                }
                                else if (codigoProduto == 0)
                                {
                                    codigoProduto = tabFin.CodigoProduto;
                                }
                            }
                            if (!achouPrazo)
                            {
                                throw new MsgErroException(String.Format("Prazo {0} não cadastrado para a tabela {1}. Ou a tabela não está disponível para esta Promotora e Empregador.", quantidadeParcelas, codigoTabela));
                            }
                        
                            // The copy has to come first: the lines after it overwrite employer,
                            // table ID, table code, client monthly rate and product with the
                            // table's values, keeping only the other codes from validacao.
                            CopiarPropriedadesSimulacao(validacao, result);

                            result.CodigoEmpregador = tabFin.CodigoEmpregador;
                            result.CodigoOrgao = codigoOrgao;
                            result.IDTabela = idTabela;
                            result.CodigoTabela = tabFin.CodigoTabela;
                            // SimularQiTech reads this monthly rate as its input and
                            // SimularWsFuncaoSistema reads IDTabela and CodigoTabela from result,
                            // so all three must be set before SimularPrivado runs.
                            result.TaxaCliente_AM = taxa;
                            result.CodigoProduto = tabFin.CodigoProduto;
                            // The product is reloaded when none was given, its code is 0 or it
                            // differs from the table's product, so each table is simulated with
                            // its own product settings and calculation mode.
                            if (produto == null || produto.CodigoProduto == 0 || result.CodigoProduto != produto.CodigoProduto)
                            {
                                produto = new BoProduto().ConsultarProduto(result.CodigoProduto);
                            }
                            // When no employer was given, each table is simulated with the
                            // employer taken from that table.
                            int codigoEmpregadorTabela = codigoEmpregador;
                            if (codigoEmpregadorTabela == 0)
                            {
                                codigoEmpregadorTabela = result.CodigoEmpregador;
                            }

                            // The simulator fills result by reference; if it throws, the catch
                            // marks this same, partly filled entry as failed.
                            SimularPrivado(tabFin, saldoFgts, quantidadeParcelas, valorFinanciado, cpf, dataNascimento, codigoPromotora,
                                codigoEmpregadorTabela, codigoOrgao, codigoLoja, produto, tipoProposta, validacao, ref result);

                            result.Sucesso = true;
                            result.MensagemErro = String.Empty;
                            lstSimulacao.Add(result);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception's message becomes the entry's MensagemErro; other fields
                        // keep whatever the simulator had written before failing.
                        result.Sucesso = false;
                        result.MensagemErro = ex.Message;
                        lstSimulacao.Add(result);
                    }

                }
            }
            catch (Padrao.Exceptions.BaseIxterenException bksex)
            {
                // Library exceptions report their innermost message, followed by the partner API
                // message after a space when one is present, in a single failure entry.
                string mensagem = ExceptionHelper.GetInnermostExceptionMessage(bksex);
                if (!string.IsNullOrWhiteSpace(bksex.MensagemParceiroApi))
                {
                    mensagem += $" {bksex.MensagemParceiroApi}";
                }
                result = new PropostaSimulacaoResultado { Sucesso = false, MensagemErro = mensagem };
                return new List<PropostaSimulacaoResultado> { result };
            }
            catch (Exception ex)
            {
                // Any other exception before or around the loop returns its own message in a
                // single failure entry, and entries already built are dropped.
                result = new PropostaSimulacaoResultado { Sucesso = false, MensagemErro = ex.Message };
                return new List<PropostaSimulacaoResultado> { result };
            }

            return lstSimulacao;
        }
        /// <summary>
        /// Loads the employer for the given code and dispatches on the product's
        /// TipoCalculoSimulacao to one of the simulators. A mode not listed throws
        /// MsgErroException, which the caller records as a failed entry for that table.
        /// </summary>
        private void SimularPrivado(TabelaFinanciamento tabFin, List<FuncaoFGTSRequestListaPeriodoSaque> saldoFgts, int quantidadeParcelas, double valorFinanciado,
            string cpf, DateTime dataNascimento, int codigoPromotora, int codigoEmpregador, int codigoOrgao, int codigoLoja, Produto produto,
            TiposConsig.TipoProposta tipoProposta, PropostaValidacaoDados validacao, ref PropostaSimulacaoResultado response)
        {
            var empregador = new BoEmpregador().ConsultarEmpregador(codigoEmpregador);
            switch (produto.TipoCalculoSimulacao)
            {
                case TiposConsig.TipoCalculoSimulacao.WSFuncaoSistemas:
                    SimularWsFuncaoSistema(tabFin, saldoFgts, quantidadeParcelas, valorFinanciado, cpf, dataNascimento, codigoPromotora, empregador, codigoOrgao, codigoLoja, ref response);
                    break;
                // The QiTech branch does not receive this employer; SimularQiTech loads its own
                // from the table's employer code.
                case TiposConsig.TipoCalculoSimulacao.QiTech:
                    SimularQiTech(tabFin, saldoFgts, quantidadeParcelas, valorFinanciado, cpf, dataNascimento, codigoPromotora, tipoProposta, produto, ref response);
                    break;
                case TiposConsig.TipoCalculoSimulacao.J17:
                    SimularJ17(tabFin, saldoFgts, quantidadeParcelas, valorFinanciado, cpf, dataNascimento, codigoPromotora, empregador, codigoOrgao, codigoLoja, produto, validacao, ref response);
                    break;
                case TiposConsig.TipoCalculoSimulacao.WsLanlaLorFGTS:
                    SimularLanlaLorFgts(tabFin, saldoFgts, quantidadeParcelas, valorFinanciado, cpf, dataNascimento, codigoPromotora, empregador, codigoOrgao, codigoLoja, produto, validacao, ref response);
                    break;
                // The LanlaLor, BPO and Caixa modes share the same local calculation.
                case TiposConsig.TipoCalculoSimulacao.LanlaLor:
                case TiposConsig.TipoCalculoSimulacao.BPO:
                case TiposConsig.TipoCalculoSimulacao.Caixa:
                    SimularLanlaLor(tabFin, saldoFgts, quantidadeParcelas, valorFinanciado, cpf, dataNascimento, empregador, tipoProposta, produto, ref response);
                    break;
                default:
                    throw new MsgErroException("Modelo de cálculo não parametrizado! Favor contatar o administrador do sistema!");
            }
        }


        /// <summary>
        /// Turns the FGTS balance periods into installments, checks the limits and TC eligibility,
        /// and simulates twice through the _qiTech gateway: first without rebates to learn the
        /// principal, then with the rebate computed from that principal. Only the second result is
        /// validated and copied into result.
        /// </summary>
        private void SimularQiTech(TabelaFinanciamento tabela, List<FuncaoFGTSRequestListaPeriodoSaque> saldoFgts, int quantidadeParcelas, double valorFinanciado,
            string cpf, DateTime dataNascimento, int codigoPromotora, TiposConsig.TipoProposta tipoProposta, Produto produto, ref PropostaSimulacaoResultado result)
        {
            var empregador = new BoEmpregador().ConsultarEmpregador(tabela.CodigoEmpregador);
            var simulacao = default(Calculos.DML.Simulacao);

            var parcelas = new PropostaParcelas();
            double saldoTotal = 0;
            // ordem numbers only the periods kept as installments, so skipped periods leave no
            // gaps in the numbering.
            int ordem = 1;
            for (int i = 0; i < saldoFgts.Count; i++)
            {
                var valorParcela = saldoFgts[i].Valor;

                // For the client sigla values checked here, a first period below the employer's
                // minimum installment stops the table with an error instead of being skipped.
                if (i == 0)
                {
                    if (Clientes.Sigla.Cliente == Clientes.Sigla.Clientes.LansaFen ||
                        Clientes.Sigla.Cliente == Clientes.Sigla.Clientes.DorviTro)
                    {
                        // Ao não atingir valor mínimo na primeira parcela a proposta será reprovada devido a regra 
                        // de não poder pagar a primeira parcela na data da contratação.
                        if (valorParcela < empregador.ValorMinimoParcela)
                        {
                            throw new MsgErroException("Valor da primeira parcela não pode ser menor do que R$ " + Converter.FormataMonetario(empregador.ValorMinimoParcela) + "! não será possível seguir com a simulação!");
                        }
                    }
                }

                // Only periods strictly above the minimum become installments, capped at the
                // maximum when one is set. Example: values 500, 80, 300 with minimum 100 and
                // maximum 400 give installments 400 and 300, numbered 1 and 2, while saldoTotal
                // sums 400 + 80 + 300 = 780.
                if (valorParcela > empregador.ValorMinimoParcela)
                {
                    if (empregador.ValorMaximoParcela > 0 && valorParcela > empregador.ValorMaximoParcela)
                    {
                        valorParcela = empregador.ValorMaximoParcela;
                    }
                    parcelas.Add(new PropostaParcela() { NumeroParcela = ordem, DataVencimento = Convert.ToDateTime(saldoFgts[i].DataRepasse), ValorParcela = valorParcela });
                    ordem++;
                }
                saldoTotal += valorParcela;
            }

            if (parcelas.Count == 0)
            {
                throw new MsgErroException("Cliente não possui parcelas disponíveis para contratação!");
            }

            // The requested amount is compared with saldoTotal; the label used in the message
            // depends on the client sigla.
            if (valorFinanciado > saldoTotal)
            {
                throw new MsgErroException((Clientes.Sigla.Cliente == Clientes.Sigla.Clientes.VeldeLia ? "Valor Sugerido" : Clientes.Sigla.Cliente == Clientes.Sigla.Clientes.LansaFen ? "Valor Liberado" : "Valor Solicitado") + " não pode ser maior que Valor Disponível!");
            }

            // When the feature is on, a table of QiTech calculation type with a TC value is
            // refused for a CPF that the gateway reports as not eligible.
            if (Funcionalidades.PossuiValidacaoTCQiTech())
            {
                // Consultar regra de cobrança no CPF do cliente para definição da cobrança ou não do TC em tabelas do tipo QiTech
                if (!_qiTech.ConsultarElegibilidadeTC(cpf) &&
                    tabela.ValorTC > 0 && tabela.TipoCalculoSimulacao == TiposConsig.TipoCalculoSimulacao.QiTech)
                {
                    throw new MsgErroException("Tabela de financiamento indisponível para este CPF devido à cobrança de TC!");
                }
            }

            // Converts the client monthly rate set by the caller into an annual rate with
            // Matemati.L_Fin, compound, over 12 periods, in percent.
            var TaxaCliente_AA = Matemati.L_Fin(result.TaxaCliente_AM, Matemati.TpRetFin.Percentual, TpJrSC.Composto, Matemati.TpRetFin.Percentual, 12);

            // The requested term is limited to the installments available, and 0 means all of
            // them. Example: with 3 installments, a request for 10 becomes 3 and a request for 2
            // stays 2.
            int partialQuantidadeParcelas = quantidadeParcelas;
            if (partialQuantidadeParcelas > parcelas.Count || partialQuantidadeParcelas == 0)
            {
                partialQuantidadeParcelas = parcelas.Count;
            }

            // The gateway builds the request from the installments; the borrower, annual rate and
            // target amount are filled in afterwards.
            var request = _qiTech.BaseToQiTechFGTSSimulacao(parcelas, partialQuantidadeParcelas);
            request.borrower = new QiTechFGTSSimulacaoBorrower
            {
                person_type = "natural",
                individual_document_number = Caracter.OnlyNr(cpf),
                birth_date = dataNascimento.ToString("yyyy-MM-dd")
            };
            // The annual percentage becomes a fraction rounded to 8 places; for example 19.56
            // becomes 0.1956.
            request.financial.annual_interest_rate = Math.Round(TaxaCliente_AA / 100, 8);
            request.target_disbursed_amount = valorFinanciado;
            // The first run uses an empty rebate list so that its ValorPrincipal can feed the
            // rebate calculation.
            request.financial.rebates = new List<object>();

            simulacao = _qiTech.SimularPropostaFGTSTotal(request);

            // The first result is validated against the financed-value minimum before any rebate
            // is computed.
            LanlaLorSimulacao.ValidarSimulacaoProposta(tipoProposta, cpf, string.Empty, dataNascimento, empregador, produto, LanlaLorSimulacao.TipoValorMinimoOperacao.ValorFinanciado, simulacao, pIDConsultaMargem: 0, pTabelaFinanciamento: tabela);
            // The table is looked up again by code for the simulated term, always as a new
            // proposal type; no match stops this table with an error that reports the requested
            // installment count.
            var tabs = new BoTabelaFinanciamento().ConsultarCodigoTabelaFinanciamentoConsignado(tabela.CodigoTabela, Convert.ToString(codigoPromotora), tabela.CodigoEmpregador, TiposConsig.ConverterTipoProposta(TiposConsig.TipoProposta.Nova), simulacao.QuantidadeParcelas);
            if (tabs == null || tabs.Count == 0)
            {
                throw new MsgErroException(String.Format("não existe tabela disponível com prazo {0} para realização desta Operação!", request.financial.desired_installments.Count));
            }
            var retornoVerificaRebate = string.Empty;
            // retornoVerificaRebate is written by the gateway but not read here.
            request.financial.rebates = _rebateGateway.CalcularRebateFgts(produto, tabs[0], simulacao.ValorPrincipal, codigoPromotora, empregador, cpf, ref retornoVerificaRebate);

            // The second run sends the same request with the rebates filled in; only this result
            // is mapped below.
            simulacao = _qiTech.SimularPropostaFGTSTotal(request);

            // The final validation uses the requested-value minimum, or the financed-value minimum
            // for the client sigla values listed.
            var tipoValorMinimo = LanlaLorSimulacao.TipoValorMinimoOperacao.ValorSolicitado;
            if (Clientes.Sigla.Cliente == Clientes.Sigla.Clientes.LansaFen || Clientes.Sigla.Cliente == Clientes.Sigla.Clientes.DorviTro)
            {
                tipoValorMinimo = LanlaLorSimulacao.TipoValorMinimoOperacao.ValorFinanciado;
            }
            LanlaLorSimulacao.ValidarSimulacaoProposta(tipoProposta, cpf, string.Empty, dataNascimento, empregador, produto, tipoValorMinimo, simulacao, pIDConsultaMargem: 0, pTabelaFinanciamento: tabela);

            var dtaPrimeiroVencimento = DateTime.MinValue;
            var dtaUltimoVencimento = DateTime.MinValue;
            // The first and last installments give the due-date range, and result.Parcelas is
            // recreated on the first pass so earlier content is replaced.
            for (var i = 0; i < simulacao.Parcelas.Count; i++)
            {
                if (i == 0)
                {
                    dtaPrimeiroVencimento = simulacao.Parcelas[i].DataVencimento;
                    result.Parcelas = new PropostaParcelas();
                }
                if (i == simulacao.Parcelas.Count - 1)
                {
                    dtaUltimoVencimento = simulacao.Parcelas[i].DataVencimento;
                }
                result.Parcelas.Add(
                    new PropostaParcela()
                    {
                        NumeroParcela = simulacao.Parcelas[i].Numero,
                        DataVencimento = simulacao.Parcelas[i].DataVencimento,
                        ValorParcela = simulacao.Parcelas[i].ValorParcela,
                        ValorPrincipal = simulacao.Parcelas[i].PrincipalParcela,
                        ValorJuros = simulacao.Parcelas[i].JurosParcela
                    });
            }
            // The base date is the next business day after today's local date, as DiaUtil computes
            // it.
            result.DataBase = Back.DML.DiaUtil.ProximoDiaUtil(DateTime.Now.Date);
            result.DataPrimeiroVencimento = dtaPrimeiroVencimento;
            result.DataUltimoVencimento = dtaUltimoVencimento;
            // Prazo counts the installments returned, not the term requested.
            result.Prazo = result.Parcelas.Count;
            result.TaxaAP_AM = simulacao.Taxa.Ap.Mes;
            result.TaxaAP_AA = simulacao.Taxa.Ap.Ano;
            result.TaxaCliente_AM = simulacao.Taxa.Cl.Mes;
            result.TaxaCliente_AA = simulacao.Taxa.Cl.Ano;
            result.TaxaCET_AM = simulacao.Taxa.Cet.Mes;
            result.TaxaCET_AA = simulacao.Taxa.Cet.Ano;
            result.TaxaNominal_AM = simulacao.Taxa.Nominal.Mes;
            result.TaxaNominal_AA = simulacao.Taxa.Nominal.Ano;
            result.ValorBruto = simulacao.ValorBruto;
            // The simulator's ValorFinanciado maps to ValorSolicitado and its ValorPrincipal to
            // ValorFinanciado; ValorParcela is set to 0 and the individual values stay in
            // Parcelas.
            result.ValorSolicitado = simulacao.ValorFinanciado;
            result.ValorIOC = simulacao.ValorIOC;
            result.ValorFinanciado = simulacao.ValorPrincipal;
            result.ValorParcela = 0;
            result.ValorLiquidoCliente = simulacao.ValorLiquido;

            // TC sums every expense of the two TC calculation types, each rounded to 2 places
            // first. Example: 10.126 and 5.004 give 10.13 + 5.00 = 15.13.
            var valorTC = 0d;
            if (simulacao.Despesas != null && simulacao.Despesas.Count > 0)
            {
                for (var i = 0; i < simulacao.Despesas.Count; i++)
                {
                    if (simulacao.Despesas[i].TipoCalculo == IXTEREN.Util.DML.JDEnum.TipoCalculoDespesa.TCProvioneAdministracao ||
                       simulacao.Despesas[i].TipoCalculo == IXTEREN.Util.DML.JDEnum.TipoCalculoDespesa.Tarifa_Cadastro_Cliente)
                    {
                        valorTC += Math.Round(simulacao.Despesas[i].Valor, 2);
                    }
                }
            }
            result.ValorTC = valorTC;

            // A single release to the client for the net amount; its number is 1 because the
            // collection was just created.
            result.Liberacoes = new Liberacoes();
            result.Liberacoes.Add(
                new Liberacao()
                {
                    NumeroLiberacao = result.Liberacoes.Count + 1,
                    NumeroContrato = string.Empty,
                    TipoBeneficiario = TiposConsig.TipoBeneficiarioProposta.Cliente,
                    Valor = result.ValorLiquidoCliente
                });
        }

        /// <summary>
        /// Sends the balance periods to the _funcaoFgts gateway and maps the first credit condition
        /// it returns into result. A non-empty agreement observation on that condition is raised as
        /// a simulation critique, so the table fails.
        /// </summary>
        private void SimularWsFuncaoSistema(TabelaFinanciamento tabFin, List<FuncaoFGTSRequestListaPeriodoSaque> saldoFgts, int quantidadeParcelas, double valorFinanciado,
            string cpf, DateTime dataNascimento, int codigoPromotora, Empregador empregador, int codigoOrgao, int codigoLoja, ref PropostaSimulacaoResultado result)
        {
            var dtaPrimeiroVencimento = DateTime.MinValue;
            var dtaUltimoVencimento = DateTime.MinValue;
            // Each period is copied with ValorReal as its value, not the Valor used by the QiTech
            // path.
            var simulacaoFGTSReqParcelas = new FuncaoFGTSRequestParcelas { ListaPeriodoSaque = new List<FuncaoFGTSRequestListaPeriodoSaque>() };
            for (var i = 0; i < saldoFgts.Count; i++)
            {
                simulacaoFGTSReqParcelas.ListaPeriodoSaque.Add(new FuncaoFGTSRequestListaPeriodoSaque
                {
                    NumeroParcela = saldoFgts[i].NumeroParcela,
                    DataRepasse = saldoFgts[i].DataRepasse,
                    Valor = saldoFgts[i].ValorReal
                });
            }
            // The employer code must parse as an integer or int.Parse throws; the flag argument is
            // true exactly when no amount was requested.
            var simulacaoFGTSResponse = _funcaoFgts.SimularPropostaFgts(true, cpf, dataNascimento, int.Parse(empregador.Codigo), codigoOrgao, codigoPromotora, codigoLoja, result.IDTabela, result.CodigoTabela, valorFinanciado, valorFinanciado == 0, quantidadeParcelas, simulacaoFGTSReqParcelas.ListaPeriodoSaque);

            // An empty condition list is reported as a critique asking the user to contact the
            // administrator.
            if (simulacaoFGTSResponse.CondicoesCredito.ListaCondicaoCredito.Count == 0)
            {
                throw new MsgErroException("Crítica Simulação: Contate o administrador do sistema!");
            }

            FuncaoFGTSResponseCondicaoCredito condCredito = simulacaoFGTSResponse.CondicoesCredito.ListaCondicaoCredito[0];
            if (!String.IsNullOrWhiteSpace(condCredito.Convenio.Observacao))
            {
                throw new MsgErroException("Crítica Simulação: " + condCredito.Convenio.Observacao);
            }

            for (var i = 0; i < condCredito.Parcelas.ListaParcela.Count; i++)
            {
                if (i == 0)
                {
                    dtaPrimeiroVencimento = Convert.ToDateTime(condCredito.Parcelas.ListaParcela[i].DataVencimento);
                    result.Parcelas = new PropostaParcelas();
                }
                if (i == condCredito.Parcelas.ListaParcela.Count - 1)
                {
                    dtaUltimoVencimento = Convert.ToDateTime(condCredito.Parcelas.ListaParcela[i].DataVencimento);
                }
                result.Parcelas.Add(
                    new PropostaParcela()
                    {
                        NumeroParcela = Convert.ToInt32(condCredito.Parcelas.ListaParcela[i].NumeroParcela),
                        DataVencimento = Convert.ToDateTime(condCredito.Parcelas.ListaParcela[i].DataVencimento),
                        ValorParcela = condCredito.Parcelas.ListaParcela[i].ValorParcela
                    });
            }

            result.DataBase = Back.DML.DiaUtil.ProximoDiaUtil(DateTime.Now.Date);
            result.DataPrimeiroVencimento = dtaPrimeiroVencimento;
            result.DataUltimoVencimento = dtaUltimoVencimento;
            // Here Prazo comes from the condition's QuantidadeParcelas rather than from counting
            // installments.
            result.Prazo = condCredito.QuantidadeParcelas;
            result.TaxaAP_AM = condCredito.TaxaAPAM;
            //MUDANÇA: A taxa cliente não deve acumular outras despesas agregadas na tabela inclusive para
            //INSS e SIAPE devido a parte base do cálculo de juros Price ser pelo método tradicional
            //onde juros incidem sobre o principal.
            result.TaxaCliente_AM = condCredito.TaxaCLAM;
            result.TaxaCET_AM = condCredito.TaxaCETAM;
            result.TaxaCET_AA = condCredito.TaxaCETAA;

            result.ValorBruto = condCredito.ValorBruto;
            result.ValorSolicitado = condCredito.ValorSolicitado;
            result.ValorIOC = condCredito.ValorIOF;

            // When several expenses carry code 1, each assignment replaces the previous one, so
            // the last wins and nothing is summed.
            if (condCredito.Despesas != null && condCredito.Despesas.ListaDespesa != null && condCredito.Despesas.ListaDespesa.Count > 0)
            {
                for (var i = 0; i < condCredito.Despesas.ListaDespesa.Count; i++)
                {
                    if (condCredito.Despesas.ListaDespesa[i].CodigoTipo == 1) // TC - Taxa de Cadastro
                    {
                        result.ValorTC = condCredito.Despesas.ListaDespesa[i].Valor;
                    }
                }
            }

            // As in the other simulators, ValorParcela is 0 and a single client release carries
            // the net amount.
            result.ValorFinanciado = condCredito.ValorPrincipal;
            result.ValorParcela = 0;
            result.ValorLiquidoCliente = condCredito.ValorCliente;
            result.Liberacoes = new Liberacoes();
            result.Liberacoes.Add(
                new Liberacao()
                {
                    NumeroLiberacao = result.Liberacoes.Count + 1,
                    NumeroContrato = string.Empty,
                    TipoBeneficiario = TiposConsig.TipoBeneficiarioProposta.Cliente,
                    Valor = result.ValorLiquidoCliente
                });
        }



        /// <summary>
        /// Uses BoSimulacaoFGTS to build the _j17 request from the balance, in the same two passes
        /// as SimularQiTech: a run without rebates gives the principal, the rebates computed from
        /// it go into a rebuilt request, and the second result is validated and mapped into
        /// response.
        /// </summary>
        private void SimularJ17(TabelaFinanciamento tabFin, List<FuncaoFGTSRequestListaPeriodoSaque> saldoFgts, int quantidadeParcelas, double valorFinanciado,
            string cpf, DateTime dataNascimento, int codigoPromotora, Empregador empregador, int codigoOrgao, int codigoLoja, Produto produto, PropostaValidacaoDados validacao,
            ref PropostaSimulacaoResultado response)
        {
            // The calls run in order, parameters, balance and then installments, and the request
            // is built from the state they leave in boSimulacaoFGTS.
            var boSimulacaoFGTS = new BoSimulacaoFGTS(produto, tabFin.CodigoEmpregador, quantidadeParcelas);
            boSimulacaoFGTS.CarregarParametros();
            boSimulacaoFGTS.DefinirSaldoFGTS(saldoFgts);
            boSimulacaoFGTS.DefinirParcelasFGTS();
            var req = boSimulacaoFGTS.RetornaRequestCriarSimulacaoFGTS_J17(cpf, new List<object>());

            // When the first request holds no installments, the table stops before any external
            // call.
            if (req.Installment.Count == 0)
            {
                throw new MsgErroException("Cliente não possui parcelas disponíveis para contratação!");
            }

            // Both calls go out under the matrix code from validacao.
            var res = _j17.CriarSimulacaoFgts(validacao.CodigoMatriz, req);
            var simResult = boSimulacaoFGTS.ToSimulacaoIXTEREN(res);

            var tabs = new BoTabelaFinanciamento().ConsultarCodigoTabelaFinanciamentoConsignado(tabFin.CodigoTabela, Convert.ToString(codigoPromotora), tabFin.CodigoEmpregador,
                TiposConsig.ConverterTipoProposta(TiposConsig.TipoProposta.Nova), simResult.QuantidadeParcelas);

            if (tabs == null || tabs.Count == 0)
            {
                // The case with no table for the term raises AlertaSimulacaoException with the
                // term as its format argument, not MsgErroException.
                throw new AlertaSimulacaoException("não existe tabela disponível com prazo {0} para realização desta Operação!", simResult.QuantidadeParcelas);
            }

            var retornoVerificaRebate = string.Empty;
            // The product and employer for the rebate come from boSimulacaoFGTS, not from the
            // method arguments.
            var rebates = _rebateGateway.CalcularRebateFgts(boSimulacaoFGTS.Produto, tabs[0], simResult.ValorPrincipal, codigoPromotora, boSimulacaoFGTS.Empregador, cpf, ref retornoVerificaRebate);
            req = boSimulacaoFGTS.RetornaRequestCriarSimulacaoFGTS_J17(cpf, rebates);

            res = _j17.CriarSimulacaoFgts(validacao.CodigoMatriz, req);
            simResult = boSimulacaoFGTS.ToSimulacaoIXTEREN(res);

            // Validated as a new proposal against the financed-value minimum, whatever proposal
            // type the caller asked for.
            LanlaLorSimulacao.ValidarSimulacaoProposta(TiposConsig.TipoProposta.Nova, cpf, string.Empty, dataNascimento, empregador, produto,
                LanlaLorSimulacao.TipoValorMinimoOperacao.ValorFinanciado, simResult, pIDConsultaMargem: 0, pTabelaFinanciamento: tabFin);

            var dtaPrimeiroVencimento = DateTime.MinValue;
            var dtaUltimoVencimento = DateTime.MinValue;
            for (var i = 0; i < simResult.Parcelas.Count; i++)
            {
                if (i == 0)
                {
                    dtaPrimeiroVencimento = simResult.Parcelas[i].DataVencimento;
                    response.Parcelas = new PropostaParcelas();
                }
                if (i == simResult.Parcelas.Count - 1)
                {
                    dtaUltimoVencimento = simResult.Parcelas[i].DataVencimento;
                }

                response.Parcelas.Add(
                    new PropostaParcela
                    {
                        NumeroParcela = simResult.Parcelas[i].Numero,
                        DataVencimento = simResult.Parcelas[i].DataVencimento,
                        ValorParcela = simResult.Parcelas[i].ValorParcela,
                        ValorPrincipal = simResult.Parcelas[i].PrincipalParcela,
                        ValorJuros = simResult.Parcelas[i].JurosParcela
                    });
            }

            response.DataBase = Back.DML.DiaUtil.ProximoDiaUtil(DateTime.Now.Date);
            response.DataPrimeiroVencimento = dtaPrimeiroVencimento;
            response.DataUltimoVencimento = dtaUltimoVencimento;
            response.Prazo = response.Parcelas.Count;
            response.TaxaAP_AM = simResult.Taxa.Ap.Mes;
            response.TaxaAP_AA = simResult.Taxa.Ap.Ano;
            response.TaxaCliente_AM = simResult.Taxa.Cl.Mes;
            response.TaxaCliente_AA = simResult.Taxa.Cl.Ano;
            response.TaxaCET_AM = simResult.Taxa.Cet.Mes;
            response.TaxaCET_AA = simResult.Taxa.Cet.Ano;
            response.TaxaNominal_AM = simResult.Taxa.Nominal.Mes;
            response.TaxaNominal_AA = simResult.Taxa.Nominal.Ano;
            response.ValorBruto = simResult.ValorBruto;
            response.ValorSolicitado = simResult.ValorFinanciado;
            response.ValorIOC = simResult.ValorIOC;
            response.ValorFinanciado = simResult.ValorPrincipal;
            response.ValorParcela = 0;
            response.ValorLiquidoCliente = simResult.ValorLiquido;

            // Same TC rule as in SimularQiTech: the two TC expense types summed, each rounded to 2
            // places.
            var valorTC = 0d;
            if (simResult.Despesas != null && simResult.Despesas.Count > 0)
            {
                for (var i = 0; i < simResult.Despesas.Count; i++)
                {
                    if (simResult.Despesas[i].TipoCalculo == IXTEREN.Util.DML.JDEnum.TipoCalculoDespesa.TCProvioneAdministracao ||
                       simResult.Despesas[i].TipoCalculo == IXTEREN.Util.DML.JDEnum.TipoCalculoDespesa.Tarifa_Cadastro_Cliente)
                    {
                        valorTC += Math.Round(simResult.Despesas[i].Valor, 2);
                    }
                }
            }
            response.ValorTC = valorTC;

            response.Liberacoes = new Liberacoes();
            response.Liberacoes.Add(new Liberacao
            {
                NumeroLiberacao = response.Liberacoes.Count + 1,
                NumeroContrato = string.Empty,
                TipoBeneficiario = TiposConsig.TipoBeneficiarioProposta.Cliente,
                Valor = response.ValorLiquidoCliente
            });
        }
        /// <summary>
        /// Takes the whole calculation from the _fgtsWs gateway, passing CPF, birth date, table
        /// code, product code and term, then copies its result into response field by field. No
        /// validation or TC mapping happens in this path.
        /// </summary>
        private void SimularLanlaLorFgts(TabelaFinanciamento tabFin, List<FuncaoFGTSRequestListaPeriodoSaque> saldoFgts, int quantidadeParcelas, double valorFinanciado,
            string cpf, DateTime dataNascimento, int codigoPromotora, Empregador empregador, int codigoOrgao, int codigoLoja, Produto produto, 
            PropostaValidacaoDados validacao, ref PropostaSimulacaoResultado response)
        {
            // Metodo para retornar resultado simulacao de proposta FGTS.

            // Chamar o novo ws criado para API do lanlaLor informando os parametros necessarios para a simulacao
            FgtsWsSimulacaoResultado sim = _fgtsWs.SimularPropostaWsFgts(cpf, dataNascimento, tabFin.CodigoTabela, produto.CodigoProduto, quantidadeParcelas);

            response.TaxaAP_AA = sim.TaxaAP_AA;
            response.TaxaAP_AM = sim.TaxaAP_AM;
            response.ValorIOC = sim.ValorIOC;
            response.DataBase = sim.DataBase;
            response.DataPrimeiroVencimento = sim.DataPrimeiroVencimento;
            response.DataUltimoVencimento = sim.DataUltimoVencimento;
            // Releases and installments are replaced only when the gateway returns them; a null
            // list leaves whatever response already held.
            if (sim.Liberacoes != null)
            {
                response.Liberacoes = new Liberacoes();
                foreach (Liberacao liberacao in sim.Liberacoes)
                {
                    response.Liberacoes.Add(liberacao);
                }
            }
            if (sim.Parcelas != null)
            {
                response.Parcelas = new PropostaParcelas();
                foreach (PropostaParcela parcela in sim.Parcelas)
                {
                    response.Parcelas.Add(parcela);
                }
            }
            response.Prazo = sim.Prazo;
            response.TaxaCET_AA = sim.TaxaCET_AA;
            response.TaxaCET_AM = sim.TaxaCET_AM;
            response.TaxaCliente_AA = sim.TaxaCliente_AA;
            response.TaxaCliente_AM = sim.TaxaCliente_AM;
            response.TaxaNominal_AA = sim.TaxaNominal_AA;
            response.TaxaNominal_AM = sim.TaxaNominal_AM;
            response.ValorBruto = sim.ValorBruto;
            response.ValorFinanciado = sim.ValorFinanciado;
            response.ValorLiquidoCliente = sim.ValorLiquidoCliente;
            response.ValorParcela = sim.ValorParcela;
            response.ValorSeguro = sim.ValorSeguro;
            response.ValorSolicitado = sim.ValorSolicitado;
        }
        /// <summary>
        /// Simulates locally with BoSimulacaoFGTS, using the table rate, the requested amount, the
        /// gateway's TC charging decision for this CPF and Funcionalidades.RegraProdutoOuTabFin.
        /// The result is rounded and copied into simulacao, and validation runs last, so a failed
        /// validation leaves simulacao filled while the caller records the entry as failed.
        /// </summary>
        private void SimularLanlaLor(TabelaFinanciamento tabFin, List<FuncaoFGTSRequestListaPeriodoSaque> saldoFgts, int quantidadeParcelas, double valorFinanciado,
            string cpf, DateTime dataNascimento, Empregador empregador, TiposConsig.TipoProposta tipoProposta, Produto produto, ref PropostaSimulacaoResultado simulacao)
        {
            BoSimulacaoFGTS boSimulacaoFGTS = new BoSimulacaoFGTS(produto.CodigoProduto, tabFin.ID, tabFin.CodigoTabela, tipoProposta, int.Parse(empregador.Codigo),
                valorFinanciado, quantidadeParcelas);

            boSimulacaoFGTS.CarregarParametros();
            boSimulacaoFGTS.DefinirSaldoFGTS(saldoFgts);
            boSimulacaoFGTS.DefinirParcelasFGTS();
            var sim = boSimulacaoFGTS.SimularPropostaFGTS(tabFin.Taxa, valorFinanciado, 
                _lanlaLorSimulacaoGateway.DefineConsultaCobrancaTC(cpf), Funcionalidades.RegraProdutoOuTabFin);
            // A null result is reported as a generic FGTS simulation error.
            if (sim == null)
            {
                throw new MsgErroException("Erro ao simular proposta de FGTS");
            }

            {
                simulacao.DataBase = sim.DataBase;
                simulacao.Prazo = sim.QuantidadeParcelas;
                // All rates are rounded to 4 decimal places, while amounts are copied unrounded.
                simulacao.TaxaCET_AA = Math.Round(sim.Taxa.Cet.Ano, 4);
                simulacao.TaxaCET_AM = Math.Round(sim.Taxa.Cet.Mes, 4);
                simulacao.TaxaCliente_AA = Math.Round(sim.Taxa.Cl.Ano, 4);
                simulacao.TaxaCliente_AM = Math.Round(sim.Taxa.Cl.Mes, 4);
                simulacao.TaxaAP_AA = Math.Round(sim.Taxa.Ap.Ano, 4);
                simulacao.TaxaAP_AM = Math.Round(sim.Taxa.Ap.Mes, 4);
                simulacao.TaxaNominal_AA = Math.Round(sim.Taxa.Nominal.Ano, 4);
                simulacao.TaxaNominal_AM = Math.Round(sim.Taxa.Nominal.Mes, 4);
                simulacao.ValorBruto = sim.ValorBruto;
                simulacao.ValorFinanciado = sim.ValorPrincipal;
                simulacao.ValorLiquidoCliente = sim.ValorLiquido;
                simulacao.ValorParcela = sim.ValorParcela;
                simulacao.ValorSolicitado = sim.ValorFinanciado;
                simulacao.ValorIOC = sim.ValorIOC;
                if (sim.Despesas != null)
                {
                    // TC sums the two TC expense types and insurance sums the CESH type, each
                    // value rounded to 2 places and null entries skipped; with no expense list,
                    // both keep their earlier values.
                    simulacao.ValorTC = sim.Despesas.Where(d => d != null && (d.TipoCalculo == IXTEREN.Util.DML.JDEnum.TipoCalculoDespesa.TCProvioneAdministracao || d.TipoCalculo == IXTEREN.Util.DML.JDEnum.TipoCalculoDespesa.Tarifa_Cadastro_Cliente)).Sum(d => Math.Round(d.Valor, 2));
                    simulacao.ValorSeguro = sim.Despesas.Where(d => d != null && d.TipoCalculo == IXTEREN.Util.DML.JDEnum.TipoCalculoDespesa.CESH).Sum(d => Math.Round(d.Valor, 2));
                }
                // The first and last due dates come from the two ends of the installment list.
                if (sim.Parcelas != null && sim.Parcelas.Count > 0)
                {
                    simulacao.DataPrimeiroVencimento = sim.Parcelas[0].DataVencimento;
                    simulacao.DataUltimoVencimento = sim.Parcelas[sim.Parcelas.Count - 1].DataVencimento;
                }
                simulacao.Parcelas = new PropostaParcelas();
                foreach (var item in sim.Parcelas)
                {
                    simulacao.Parcelas.Add(new PropostaParcela()
                    {
                        DataVencimento = item.DataVencimento,
                        NumeroParcela = item.Numero,
                        ValorJuros = item.JurosParcela,
                        ValorParcela = item.ValorParcela,
                        ValorPrincipal = item.PrincipalParcela
                    });
                }

                LanlaLorSimulacao.ValidarSimulacaoProposta(tipoProposta, cpf, string.Empty, dataNascimento, empregador, produto, LanlaLorSimulacao.TipoValorMinimoOperacao.ValorFinanciado, sim, pIDConsultaMargem: 0, pTabelaFinanciamento: tabFin);
            }
        }

        /// <summary>
        /// Copies the organization codes, table identifiers, product and client monthly rate from
        /// validacao into the result; the simulation loop overwrites several of them right after.
        /// </summary>
        private static void CopiarPropriedadesSimulacao(PropostaValidacaoDados origem, PropostaSimulacaoResultado destino)
        {
            destino.CodigoEmpregador = origem.CodigoEmpregador;
            destino.CodigoOrgao = origem.CodigoOrgao;
            destino.CodigoMatriz = origem.CodigoMatriz;
            destino.CodigoPromotora = origem.CodigoPromotora;
            destino.CodigoGerente = origem.CodigoGerente;
            destino.CodigoOperador = origem.CodigoOperador;
            destino.CodigoLoja = origem.CodigoLoja;
            destino.IDTabela = origem.IDTabela;
            destino.CodigoTabela = origem.CodigoTabela;
            destino.CodigoProduto = origem.CodigoProduto;

            destino.TaxaCliente_AM = origem.TaxaCliente_AM;
        }
            /// <summary>
            /// Stores a proposal from simulation data: the client first, then the proponent linked
            /// to that client code, then the proposal with origin WsPropostaFGTS in Simulacao
            /// situation, and finally each installment. Each insert takes the code returned by the
            /// one before, so this order cannot change.
            /// </summary>
            public int IncluirPropostaFgts(Cliente dadosCliente, TiposConsig.TipoProposta tipoProposta,
    PropostaSimulacaoDados simulacao,
    string numeroCessao, string idOriginador,
    int codigoUsuario, string loginUsuario, PropostaParcelas parcelas)
        {
            var boCliente = new BoCliente();
            var boProponente = new BoProponente();
            var boProposta = new BoProposta();

            // Every nested object of dadosCliente read here (DadosCliente, Registro, DadosEmpresa,
            // ReferenciaBancaria, ContaDigital and DadosConjuge) must be non-null, or this call
            // throws NullReferenceException before anything is inserted.
            var codigoCliente = boCliente.IncluirCliente(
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
                dadosCliente.DadosCliente.DadosEmpresa.DescricaoProfissao,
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
                dadosCliente.NomeRef1, dadosCliente.DDDRef1, dadosCliente.FoneRef1,
                dadosCliente.NomeRef2, dadosCliente.DDDRef2, dadosCliente.FoneRef2,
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

            var codigoProponente = boProponente.IncluirProponente(
                codigoCliente,
                dadosCliente.DadosCliente.NomeCliente,
                dadosCliente.DadosCliente.CPF,
                dadosCliente.DadosCliente.DataNascimento,
                dadosCliente.DadosCliente.DadosEmpresa.NumeroBeneficio,
                dadosCliente.DadosCliente.Email,
                dadosCliente.DadosCliente.Telefones,
                loginUsuario);

            // Organization codes are stored as strings, and a null numeroCessao is stored as an
            // empty string.
            var numeroProposta = boProposta.IncluirPropostaConsignado(
                TiposConsig.OrigemProposta.WsPropostaFGTS,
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
                string.Empty,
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
                string.Empty,
                0,
                codigoUsuario,
                0,
                numeroCessao ?? string.Empty,
                0,
                TiposConsig.TipoAutenticacaoFormalizacao.Padrao,
                idOriginador);

            // With null or empty parcelas, the proposal is stored without installments.
            if (parcelas != null && parcelas.Count > 0)
            {
                foreach (var parcela in parcelas)
                {
                    // Each installment is written twice: as a general installment with its
                    // principal and interest, and as an FGTS installment with its total value.
                    // Example: principal 300 and interest 20 go into the first call, and its
                    // ValorParcela into the second, both with the same due date.
                    boProposta.IncluirPropostaParcelas(
                        numeroProposta,
                        parcela.NumeroParcela,
                        parcela.ValorPrincipal,
                        parcela.ValorJuros,
                        0,
                        simulacao.DataBase,
                        parcela.DataVencimento,
                        DateTime.Now.Date,
                        parcela.DataVencimento);

                    boProposta.IncluirPropostaFGTSParcelas(
                        numeroProposta,
                        parcela.NumeroParcela,
                        parcela.DataVencimento,
                        parcela.ValorParcela);
                }
            }
            // Returns the number produced by the proposal insert, which the caller then uses for
            // the service entry.
            return numeroProposta;
        }
    }
}
