/*
 * Routes payroll-loan margin queries, loan simulations, FGTS balance queries and
 * authorization-term requests to the external HTTP services configured in _settings.Real, choosing
 * the service from the layout or system value the caller passes. When Mode is "stub", several
 * entry points return canned values before any configuration check or network call. Services that
 * answer asynchronously follow one pattern: post the request, take the key from the reply, record
 * it with BoQiTech.IncluirConsultaMargem, then sleep and re-read the stored response for that key
 * until a terminal status appears or the attempts run out. Bearer tokens are cached per instance
 * under _tokenLock, and HTTP failures and malformed replies surface as MsgWarningException
 * carrying the context text and any server message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using IXTEREN.Back.DML;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.Integrations;
using IXTEREN.Consig.Integrations.OpenApis.CelCoin;
using IXTEREN.Consig.Integrations.OpenApis.J17;
using IXTEREN.Consig.Interfaces.Services;
using IXTEREN.Dados;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util;
using IXTEREN.Util.Tipos;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static IXTEREN.Consig.DML.TiposConsig;
using Caracter = IXTEREN.Util.Caracter;
using ConsigCelCoin = IXTEREN.Consig.Integrations.OpenApis.CelCoin;
using ConsigJ17 = IXTEREN.Consig.Integrations.OpenApis.J17;

namespace IXTEREN.Consig.Integrations
{
    public sealed class ConsigIntegrationBridge : IConsigIntegrationBridge
    {
        /// <summary>
        /// Compared case-insensitively against _settings.Mode by IsStubMode, and also used as the
        /// status of the placeholder webhook that ConsultarEmpresasPrivado returns in stub mode.
        /// </summary>
        private const string StubMode = "stub";
        /// <summary>
        /// These labels are stored with each recorded query key through IncluirConsultaMargem and
        /// identify the flow that issued the key; the employment-relationship lookup passes its own
        /// literal label instead of one of these constants.
        /// </summary>
        private const string ConvenioPrivadoQiTech = "PRIVADO_QITECH";
        private const string ConvenioPrivadoCelCoin = "PRIVADO_CELCOIN";
        private const string ConvenioFgtsQiTech = "FGTS";
        private const string ConvenioFgtsJ17 = "FGTS_J17";

        private readonly ConsigIntegrationSettings _settings;
        private readonly ILogger<ConsigIntegrationBridge> _logger;
        /// <summary>
        /// Each cached token is paired with the UTC instant after which it is refetched. Both pairs
        /// are read and written only inside _tokenLock and last as long as this instance does.
        /// </summary>
        private string _fgtsToken;
        private DateTime _fgtsTokenExpiresAtUtc;
        private string _j17Token;
        private DateTime _j17TokenExpiresAtUtc;
        /// <summary>
        /// A single lock guards both token caches. It is held only while reading or storing a token
        /// and never during the HTTP call that fetches one.
        /// </summary>
        private readonly object _tokenLock = new object();

        public ConsigIntegrationBridge(
            IOptions<ConsigIntegrationSettings> settings,
            ILogger<ConsigIntegrationBridge> logger)
        {
            // A missing options wrapper or a null Value falls back to a default settings object,
            // so later reads of _settings itself do not fail on null.
            _settings = settings?.Value ?? new ConsigIntegrationSettings();
            _logger = logger;
            // Runs after both fields are assigned because it receives them both, and it runs
            // before any public method can read _settings, so every call sees whatever it applied.
            ConsigParametrosJsonSettingsLoader.TryApply(_settings, _logger);
        }

        /// <summary>
        /// Recomputed on each access, so a change made to _settings.Mode after construction takes
        /// effect on the next call.
        /// </summary>
        private bool IsStubMode => string.Equals(_settings.Mode, StubMode, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Returns a relative kit template path chosen only by layout: CelCoin gets its own file
        /// and every other layout, including unknown values, gets the QiTech file. Stub mode
        /// returns an empty string.
        /// </summary>
        public string ObterTermoAutorizacaoPath(LayoutConsignacao layoutConsignacao)
        {
            if (IsStubMode)
                return string.Empty;

            switch (layoutConsignacao)
            {
                case LayoutConsignacao.CelCoin:
                    return @"Kits\LanlaLor\Termo_Autorizacao_Privado_CelCoin.html";
                default:
                    return @"Kits\LanlaLor\Termo_Autorizacao_Privado_QiTech.html";
            }
        }

        public string SolicitarTermoAutorizacao(LayoutConsignacao layoutConsignacao, string cpf, string nome, DateTime dataNascimento, string email, string ddd, string telefone)
        {
            if (IsStubMode)
            {
                // When stubs are enabled but private authorization is not allowed,
                // ThrowIntegracaoNaoConfigurada logs a warning and throws MsgErroException, so
                // this path never returns.
                if (_settings.Stub.PermitirAutorizacaoPrivado == false)
                    ThrowIntegracaoNaoConfigurada(nameof(SolicitarTermoAutorizacao));

                // The "N" format gives 32 hex digits with no hyphens, so each stub token looks
                // like "stub-" followed by a new random value on each call.
                return $"stub-{Guid.NewGuid():N}";
            }

            switch (layoutConsignacao)
            {
                // Only the CelCoin layout reaches an external service here; the other arguments
                // are forwarded by name and dataNascimento is not passed on.
                case LayoutConsignacao.CelCoin:
                    return SolicitarTermoAutorizacaoCelCoin(
                        cpf: cpf,
                        nome: nome,
                        email: email,
                        ddd: ddd,
                        telefone: telefone);
                // Every other layout gets an empty string rather than an exception, so a caller
                // must treat an empty result as "no token issued".
                default:
                    return string.Empty;
            }
        }

        public void EnviarEmailAutorizacao(string token, string nome, string email, string templatePath, LayoutConsignacao layoutConsignacao)
        {
        }

        /// <summary>
        /// Returns true only for layouts that have an external margin query; for any other layout
        /// it returns false with valorMargem set to zero and dadosAdicionais left as the caller
        /// passed it, which lets ConsultarMargemConsignado fall back to local data.
        /// </summary>
        public bool TryConsultarMargem(
            LayoutConsignacao layoutConsignacao,
            string cpf,
            string matricula,
            string cnpjEmpresa,
            ref object dadosAdicionais,
            int codigoPromotora,
            int codigoEmpregador,
            double minutosCache,
            out double valorMargem)
        {
            if (IsStubMode)
            {
                // In stub mode any previous extra data is cleared and the configured default
                // margin is returned for every layout.
                dadosAdicionais = null;
                valorMargem = _settings.Stub.MargemPrivadoPadrao;
                return true;
            }

            switch (layoutConsignacao)
            {
                case LayoutConsignacao.QiTech_Privado:
                    // Both branches block until the provider answers or the wait runs out; a
                    // failure in either surfaces as a MsgWarningException instead of a false
                    // result.
                    valorMargem = ConsultarMargemPrivadoQiTech(cpf, matricula, cnpjEmpresa, ref dadosAdicionais, codigoPromotora, minutosCache);
                    return true;
                case LayoutConsignacao.CelCoin:
                    valorMargem = ConsultarMargemPrivadoCelCoin(cpf, ref dadosAdicionais, codigoPromotora, minutosCache);
                    return true;
                default:
                    break;
            }

            valorMargem = 0;
            return false;
        }

        /// <summary>
        /// Sends the client's signed authorization term to the private-payroll employment lookup
        /// and waits for its asynchronous result. The answer arrives later as a webhook-shaped JSON
        /// stored against the inquiry key, and this method polls that store until it reports
        /// "completed".
        /// </summary>
        public QiTechPrivadoWebHookAuthorizationTerm ConsultarEmpresasPrivado(ClienteAutorizacao autorizacao, int codigoPromotora, int codigoEmpregador, double minutosCache)
        {
            #region Validacoes

            // The stub check comes before the configuration check and the null check, so stub mode
            // returns the empty placeholder even when autorizacao is null.
            if(IsStubMode)
            {
                return new QiTechPrivadoWebHookAuthorizationTerm()
                {
                    status = StubMode,
                    webhook_type = "authorization_term",
                    event_datetime = DateTime.Now,
                    data = new QiTechPrivadoWebHookAuthorizationTermData()
                    {
                        employment_relationships = new List<QiTechPrivadoWebHookAuthorizationTermDataEmployment>()
                    }
                };
            }

            EnsureQiTechConfigured(nameof(ConsultarEmpresasPrivado));

            if (autorizacao == null)
                throw new MsgWarningException("Autorizacao nao informada.");

            // The digits-only CPF is used only when the query key is recorded below; the request
            // body builds its own normalized copy in BuildQiTechAuthorizationRequest.
            string cpf = Caracter.OnlyNr(autorizacao.CPF ?? string.Empty);

            #endregion

            #region Comunicacao

            var boQiTech = new BoQiTech();
            // A missing or unreadable JSONResponse on the authorization does not stop the request;
            // BuildQiTechAuthorizationRequest substitutes default authenticity data.
            var requestBody = BuildQiTechAuthorizationRequest(autorizacao);
            var (response, statusCodeAuthorizationTerm) = PostJson(
                BuildUrl(_settings.Real.QiTech.BaseUrl, "api/QiTechPrivado/ConsultarVinculosEmpregaticios"),
                requestBody,
                CreateQiTechHeaders(),
                _settings.Real.QiTech.TimeoutSeconds);

            // PostJson returns non-2xx replies instead of throwing, so this check is what turns an
            // HTTP error into a MsgWarningException with the server's message appended.
            EnsureSuccessStatus(statusCodeAuthorizationTerm, response, "Erro ao consultar vinculos empregaticios no QiTech.");
            
            QiTechPrivadoResponseAuthorizationTerm responseInitial = DeserializeOrThrow<QiTechPrivadoResponseAuthorizationTerm>(response, "Resposta invalida da consulta de vinculos empregaticios.");

            // Without the inquiry key there is nothing to poll, so the method fails here instead
            // of waiting out the full retry budget.
            if(string.IsNullOrWhiteSpace(responseInitial.employment_relationships_inquiry_key))
                throw new MsgWarningException("QiTech nao retornou chave da consulta de vinculos.");

            // The key is recorded before polling starts, because the loop below reads the stored
            // answer by this same key; the returned record id is not kept.
            boQiTech.IncluirConsultaMargem(_settings.Real.LoginSistema, cpf, "MATRICULAS_QITECH", responseInitial.employment_relationships_inquiry_key, codigoPromotora, 0);

            QiTechPrivadoWebHookAuthorizationTerm qiTechVinculos = null;

            // Zero or negative settings fall back to 30 attempts and 1000 ms, so with nothing
            // configured the wait is about 30 seconds plus the time of each read.
            int maxAttempts = _settings.Real.QiTech.PollAttempts > 0 ? _settings.Real.QiTech.PollAttempts : 30;
            int sleepMs = _settings.Real.QiTech.PollIntervalMilliseconds > 0 ? _settings.Real.QiTech.PollIntervalMilliseconds : 1000;

            for (int i = 0; i < maxAttempts; i++)
            {
                // The sleep comes before each read, so the first check happens one interval after
                // the key was recorded and the last check is not followed by an extra sleep.
                Thread.Sleep(sleepMs);

                // Reads the stored record for the key; JSONResposta stays blank until an answer
                // has been saved against it, and a blank or unreadable answer simply moves on to
                // the next attempt.
                var resposta = boQiTech.QiTechConsultarMargem(responseInitial.employment_relationships_inquiry_key);

                if (resposta != null && string.IsNullOrWhiteSpace(resposta.JSONResposta) == false)
                {
                    QiTechPrivadoWebHookAuthorizationTerm webhook = TryDeserialize<QiTechPrivadoWebHookAuthorizationTerm>(resposta.JSONResposta);
                    // Only "completed", in any letter case, ends the wait; any other status,
                    // including a failure status, keeps polling until the attempts are used up.
                    if (webhook != null && string.Equals(webhook.status, "completed", StringComparison.OrdinalIgnoreCase))
                    {
                        qiTechVinculos = webhook;
                        break;
                    }
                }
            }

            // Reached when every attempt saw no completed answer; the recorded query stays in
            // place.
            if (qiTechVinculos == null)
                throw new MsgWarningException("Nao foi possivel obter retorno da consulta de vinculos no tempo esperado.");

            #endregion

            return qiTechVinculos;
        }

        /// <summary>
        /// Builds one loan simulation request for a payroll layout and posts it to the endpoint
        /// that layout maps to. Both the collateral type and the endpoint path come from the
        /// employer's layout, and both switches throw for any layout not listed.
        /// </summary>
        public Calculos.DML.Simulacao SimularQiTech(Empregador empregador, int codigoEmpregador, double valorSolicitado, double valorParcela, int quantidadeParcelas, double taxaCliente, DateTime dataDesembolso)
        {
            EnsureQiTechConfigured(nameof(SimularQiTech));

            if (empregador == null)
                throw new MsgWarningException("Empregador nao informado para simulacao QiTech.");

            string collateralType;

            // The four layouts listed here must match the four in the path switch below; adding a
            // layout to only one of them makes the other throw for it.
            switch(empregador.LayoutConsignacao)
            {
                case LayoutConsignacao.IXTEREN_Federal:
                    collateralType = "federal_payroll";
                    break;

                case LayoutConsignacao.QiTech_EB:
                    collateralType = "military_payroll";
                    break;

                case LayoutConsignacao.QiTech_INSS:
                    collateralType = "social_security";
                    break;

                case LayoutConsignacao.QiTech_Privado:
                    collateralType = "private_payroll";
                    break;

                default:
                    throw new MsgWarningException($"Layout '{empregador.LayoutConsignacao}' nao suportado para simulacao QiTech.");
            }

            // Dates are sent as invariant yyyy-MM-dd and the first due date comes from
            // LanlaLorSimulacao.RetornaData1Vcto. The client rate is a percentage, so it is
            // divided by 100 and rounded to 8 places: 1.85 becomes 0.0185.
            var request = new QiTechSimulacaoConsignado
            {
                borrower = new QiTechSimulacaoConsignadoBorrower
                {
                    person_type = "natural"
                },

                financial = new QiTechSimulacaoConsignadoFinancial
                {
                    disbursement_date = dataDesembolso.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
                    first_due_date = LanlaLorSimulacao.RetornaData1Vcto(empregador, dataDesembolso).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),

                    number_of_installments = quantidadeParcelas,

                    monthly_interest_rate = Math.Round((taxaCliente / 100), 8),
                    interest_type = "pre_price_days",
                    credit_operation_type = "ccb",
                    interest_grace_period = 0,
                    principal_grace_period = 0,
                    limit_days_to_disburse = 0,

                    fine_configuration = new QiTechSimulacaoFinancialFineConfiguration
                    {
                        interest_base = "calendar_days",
                        monthly_rate = 0.01,
                        contract_fine_rate = 0.02
                    }

                   
                },

                collaterals = new List<QiTechSimulacaoFinancialCollaterals>()
                {
                    new QiTechSimulacaoFinancialCollaterals()
                    {
                        collateral_type = collateralType
                    }
                }
            };

            #region Atribuicoes

            // The installment value and the disbursed amount are each set only when positive, so a
            // caller can fix either one, both, or neither; a zero leaves that field at its default
            // in the request.
            if(valorParcela > 0)
                request.financial.installment_face_value = valorParcela;

            if (valorSolicitado > 0)
                request.financial.disbursed_amount = valorSolicitado;

            #endregion

            string path;
            // Picks the endpoint path for the same layout values handled above, so a layout
            // supported there must also be added here.
            switch (empregador.LayoutConsignacao)
            {
                case LayoutConsignacao.IXTEREN_Federal:
                    path = "api/QiTech/SimularEmprestimoConsignado";
                    break;

                case LayoutConsignacao.QiTech_EB:
                    path = "api/QiTechEB/SimularEmprestimoConsignado";
                    break;

                case LayoutConsignacao.QiTech_INSS:
                    path = "api/QiTechINSS/SimularEmprestimoINSS";
                    break;

                case LayoutConsignacao.QiTech_Privado:
                    path = "api/QiTechPrivado/SimularEmprestimoPrivado";
                    break;

                default:
                    throw new MsgWarningException($"Layout '{empregador.LayoutConsignacao}' nao suportado para simulacao QiTech.");
            }
  

            var (response, statusCode) = PostJson(
                BuildUrl(_settings.Real.QiTech.BaseUrl, path),
                request,
                CreateQiTechHeaders(),
                _settings.Real.QiTech.TimeoutSeconds);

            EnsureSuccessStatus(statusCode, response, "Erro na simulacao QiTech.");
            // The reply may arrive as a JSON string that itself holds the JSON object, so it is
            // unwrapped before it is deserialized and converted into the local Simulacao type.
            return DeserializeOrThrow<QiTechResponseSimulacao>(NormalizeWrappedJson(response), "Resposta invalida da simulacao QiTech.").ToSimulacaoIXTEREN();
        }

        /// <summary>
        /// Simulates a private-payroll proposal through the generated CelCoin client, taking
        /// insurance rules from the table's product and fees from the financing table. The first
        /// due date comes from the employer record rather than from a computation, and the
        /// codigoEmpregador argument is not used.
        /// </summary>
        public IXTEREN.Calculos.DML.Simulacao SimularCelCoin(
            Empregador empregador,
            int codigoEmpregador,
            double valorSolicitado,
            double valorParcela,
            int quantidadeParcelas,
            double taxaCliente,
            DateTimeOffset dataDesembolso,
            TabelaFinanciamento tabelaFinanciamento)
        {
            EnsureCelCoinConfigured(nameof(SimularCelCoin));

            if (empregador == null)
                throw new MsgWarningException("Empregador nao informado para simulacao CelCoin.");

            if (tabelaFinanciamento == null)
                throw new MsgWarningException("Tabela de financiamento nao informada para simulacao CelCoin.");

            // When the product lookup returns null, TipoValorSeguro and ValorRegraSeguro are sent
            // as null instead of failing.
            var boProduto = new BoProduto();
            var produto = boProduto.ConsultarProduto(tabelaFinanciamento.CodigoProduto);

            // The DateTimeOffset built from the employer's DateTime takes its offset from the
            // DateTime's Kind: local or unspecified values get the machine's local offset and UTC
            // values get zero.
            var request = new SimularPropostaCelcoinInput
            {
                DataPrimeiroVencimento = new DateTimeOffset(empregador.DataPrimeiroVencimento),
                DataDesembolso = dataDesembolso,
                QuantidadeParcelas = quantidadeParcelas,
                TaxaCliente = taxaCliente,
                ValorSolicitado = valorSolicitado,
                ValorParcela = valorParcela,
                TipoCredito = SimularPropostaCelcoinInputTipoCredito.Privado,
                TipoValorSeguro = produto?.TipoValorSeguro,
                ValorRegraSeguro = produto?.ValorRegraSeguro,
                ValorDespesa = tabelaFinanciamento.ValorDespesa,
                ValorTc = tabelaFinanciamento.ValorTC
            };

            // A new HttpClient is created for each call; this method owns it and disposes it in
            // the finally block whether the call succeeds or throws.
            var client = CreateCelCoinClient(out HttpClient httpClient);
            try
            {
                // The asynchronous client is waited on synchronously, so the calling thread is
                // blocked until the reply arrives or the configured timeout (60 seconds when
                // unset) expires.
                return client.SimularPropostaAsync(_settings.Real.CelCoin.Sistema, request).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                // Any failure, including timeouts and the client's own ApiException, is rethrown
                // as a MsgWarningException whose text prefers the server's response body over the
                // exception message.
                throw new MsgWarningException("Erro ao simular proposta na CelCoin: " + GetApiErrorMessage(ex));
            }
            finally
            {
                httpClient.Dispose();
            }
        }

        /// <summary>
        /// Creates a proposal with the client's data, then asks for a simulation against that
        /// proposal and maps one returned scenario into the local Simulacao type. Each call creates
        /// a new proposal, so repeated simulations create repeated proposals on the remote side.
        /// </summary>
        public IXTEREN.Calculos.DML.Simulacao SimularJ17(
            Empregador empregador,
            int codigoEmpregador,
            double valorSolicitado,
            double valorParcela,
            int quantidadeParcelas,
            double taxaCliente,
            DateTimeOffset dataDesembolso,
            TabelaFinanciamento tabelaFinanciamento,
            string cpfCliente,
            string nomeCliente,
            string emailCliente,
            string celularCliente)
        {
            EnsureJ17Configured(nameof(SimularJ17));

            // CPF and phone are reduced to digits before validation, so masked input such as a CPF
            // with dots and a dash passes, while a value with no digits fails as missing.
            string cpf = Caracter.OnlyNr(cpfCliente ?? string.Empty);
            string celular = Caracter.OnlyNr(celularCliente ?? string.Empty);

            if (string.IsNullOrWhiteSpace(cpf) || string.IsNullOrWhiteSpace(nomeCliente))
                throw new MsgWarningException("CPF e nome sao obrigatorios para simulacao J17.");
            if (string.IsNullOrWhiteSpace(emailCliente))
                throw new MsgWarningException("Email do cliente obrigatorio para simulacao J17.");
            // The phone must keep at least 10 digits after stripping, which means area code plus
            // number; for example "(11) 9876-5432" becomes "1198765432", exactly 10 digits.
            if (string.IsNullOrWhiteSpace(celular) || celular.Length < 10)
                throw new MsgWarningException("Celular do cliente obrigatorio para simulacao J17.");
            // Without a requested amount, installment value times count is used, floored at zero:
            // for 0, 250 and 24 the request asks for 6000.
            double requestedAmount = valorSolicitado > 0 ? valorSolicitado : Math.Max(0, valorParcela * quantidadeParcelas);

            var client = CreateJ17CltClient(out HttpClient httpClient);
            try
            {
                // Calls here authenticate with the configured system and API key arguments rather
                // than with the cached bearer token from GetJ17AccessToken.
                var propostaJ17 = client.ProposalsAsync(
                    _settings.Real.J17.Sistema,
                    _settings.Real.J17.ApiKey,
                    new CreateProposalRequest
                    {
                        Cpf = cpf,
                        Name = nomeCliente,
                        Email = emailCliente,
                        Cellphone = celular
                    }).GetAwaiter().GetResult();

                // The returned proposal id is a string; only its digits are kept and parsed, and a
                // missing, digit-free or oversized id becomes 0 and stops the flow here.
                int proposalId = ConvertProposalIdToNumeric(propostaJ17?.Response?.Proposal_id);
                if (proposalId <= 0)
                    throw new MsgWarningException("J17 retornou proposal_id invalido para simulacao.");

                // Only the requested installment count is asked for. The first payment date uses
                // the employer code overload of RetornaData1Vcto and the dd/MM/yyyy format, unlike
                // the yyyy-MM-dd used elsewhere, and the percentage rate is again divided by 100
                // and rounded to 8 places.
                var sim = client.SimulationAsync(
                    _settings.Real.J17.Sistema,
                    _settings.Real.J17.ApiKey,
                    proposalId,
                    _settings.Real.J17.BankId,
                    _settings.Real.J17.ModalityId,
                    new PartnerSimulationRequest
                    {
                        Requested_amount = requestedAmount,
                        Requested_installments = new List<int> { quantidadeParcelas },
                        First_payment_date = LanlaLorSimulacao.RetornaData1Vcto(codigoEmpregador, dataDesembolso.DateTime).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture),
                        Nominal_rate_month = Math.Round(taxaCliente / 100, 8)
                    }).GetAwaiter().GetResult();

                // Prefers the first scenario whose installment count matches the request and
                // otherwise takes the first scenario of any count, so the result can carry a
                // different term than the caller asked for.
                var first = sim?.Response?.Where(x => x?.Simulations != null)
                    .SelectMany(x => x.Simulations)
                    .FirstOrDefault(x => x != null && x.Number_installments == quantidadeParcelas)
                    ?? sim?.Response?.Where(x => x?.Simulations != null)
                        .SelectMany(x => x.Simulations)
                        .FirstOrDefault();

                if (first == null)
                    throw new MsgWarningException("J17 nao retornou cenarios de simulacao.");

                // Each date falls back to the one before it: deposit date to now, first payment to
                // the deposit date, and last payment to the first plus installments minus one
                // months, so 24 installments add 23 months.
                DateTime baseDate = ParseDate(first.Deposit_date, DateTime.Now);
                DateTime firstDue = ParseDate(first.First_payment_date, baseDate);
                DateTime lastDue = ParseDate(first.Last_payment_date, firstDue.AddMonths(Math.Max(0, first.Number_installments - 1)));

                // The monthly rate is multiplied back by 100 to return to percent, loan value
                // fills both ValorFinanciado and ValorLiquido, and the remote simulation id is
                // kept as CodigoAutorizacao.
                var simulacao = new IXTEREN.Calculos.DML.Simulacao
                {
                    DataBase = baseDate,
                    QuantidadeParcelas = first.Number_installments,
                    Prazo = first.Number_installments,
                    TaxaCliente = Math.Round(first.Nominal_rate_month * 100, 8),
                    ValorParcela = first.Installment_value,
                    ValorFinanciado = first.Loan_value,
                    ValorBruto = first.Gross_value,
                    ValorPrincipal = first.Main_value,
                    ValorLiquido = first.Loan_value,
                    ValorIOC = first.Total_iof,
                    Vencimento1oData = firstDue,
                    VencimentoUltimoData = lastDue,
                    CodigoAutorizacao = first.Simulation_id
                };

                return simulacao;
            }
            catch (Exception ex)
            {
                // The MsgWarningExceptions thrown inside the try are caught here too, so their
                // text reaches the caller with this prefix added.
                throw new MsgWarningException("Erro ao simular proposta J17: " + GetApiErrorMessage(ex));
            }
            finally
            {
                httpClient.Dispose();
            }
        }

        /// <summary>
        /// Creates a remote proposal from the client's data and returns the proposal id string. No
        /// field is validated here, unlike SimularJ17, and numeroProposta is not sent.
        /// </summary>
        public string CriarPropostaExterna(int numeroProposta, string cpfCliente, string nomeCliente, string emailCliente, string celularCliente)
        {
            EnsureJ17Configured(nameof(CriarPropostaExterna));

            string cpf = Caracter.OnlyNr(cpfCliente ?? string.Empty);
            string celular = Caracter.OnlyNr(celularCliente ?? string.Empty);

            var client = CreateJ17CltClient(out HttpClient httpClient);
            try
            {
                var response = client.ProposalsAsync(
                    _settings.Real.J17.Sistema,
                    _settings.Real.J17.ApiKey,
                    new CreateProposalRequest
                    {
                        Cpf = cpf,
                        Name = nomeCliente,
                        Email = emailCliente,
                        Cellphone = celular
                    }).GetAwaiter().GetResult();

                // A reply without a proposal id yields an empty string rather than an error, so
                // callers must check for empty.
                return response?.Response?.Proposal_id ?? string.Empty;
            }
            catch (Exception ex)
            {
                throw new MsgWarningException("Erro ao criar proposta externa J17: " + GetApiErrorMessage(ex));
            }
            finally
            {
                httpClient.Dispose();
            }
        }

        /// <summary>
        /// Fetches the remote terms for a proposal and returns the body the client yields as a
        /// string.
        /// </summary>
        public string ObterTermoHtml(string proposalId)
        {
            EnsureJ17Configured(nameof(ObterTermoHtml));

            var client = CreateJ17CltClient(out HttpClient httpClient);
            try
            {
                return client.TermsAsync(proposalId, _settings.Real.J17.Sistema, _settings.Real.J17.ApiKey).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                throw new MsgWarningException("Erro ao obter termo J17: " + GetApiErrorMessage(ex));
            }
            finally
            {
                httpClient.Dispose();
            }
        }

        public void AssinarTermos(string proposalId)
        {
            EnsureJ17Configured(nameof(AssinarTermos));

            var client = CreateJ17CltClient(out HttpClient httpClient);
            try
            {
                // Sends an empty sign request; the proposal id alone identifies which terms are
                // being signed.
                client.SignAsync(proposalId, _settings.Real.J17.Sistema, _settings.Real.J17.ApiKey, new SignTermsRequest()).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                throw new MsgWarningException("Erro ao assinar termos J17: " + GetApiErrorMessage(ex));
            }
            finally
            {
                httpClient.Dispose();
            }
        }

        /// <summary>
        /// Moves the remote proposal to its next status; the integer passed must be the remote
        /// proposal number, not a local one.
        /// </summary>
        public void AvancarStatusProposta(int numeroProposta)
        {
            EnsureJ17Configured(nameof(AvancarStatusProposta));

            var client = CreateJ17CltClient(out HttpClient httpClient);
            try
            {
                client.NextAsync(numeroProposta, _settings.Real.J17.Sistema, _settings.Real.J17.ApiKey).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                throw new MsgWarningException("Erro ao avancar status da proposta J17: " + GetApiErrorMessage(ex));
            }
            finally
            {
                httpClient.Dispose();
            }
        }

        /// <summary>
        /// Answers a margin query for any layout: stub mode returns the configured default,
        /// external layouts go through TryConsultarMargem, and the plain local layout is computed
        /// from stored employee and proposal data.
        /// </summary>
        public double ConsultarMargemConsignado(
            TiposConsig.TipoProposta tipoProposta,
            LayoutConsignacao layoutConsignacao,
            int codigoEmpregador,
            int codigoOrgao,
            string cpf,
            string matricula,
            string cnpjEmpresa,
            DateTime dataNascimento,
            string identificadorMargem1,
            string identificadorMargem2,
            string identificadorMargem3,
            string identificadorMargem4,
            string codigoAverbacao,
            ref object dadosAdicionais,
            int codigoPromotora,
            double minutosCache)
        {
            if (IsStubMode)
            {
                dadosAdicionais = null;
                return _settings.Stub.MargemPrivadoPadrao;
            }

            // The external layouts are tried first; only when none applies does a IXTEREN layout
            // use the local margin, and any other layout throws a configuration error.
            if (TryConsultarMargem(layoutConsignacao, cpf, matricula, cnpjEmpresa, ref dadosAdicionais, codigoPromotora, codigoEmpregador, minutosCache, out double resultado))
                return resultado;

            switch (layoutConsignacao)
            {
                // The local margin is the employee's stored available margin minus the
                // installments of proposals already recorded for that CPF and registration.
                case LayoutConsignacao.IXTEREN:
                    return ConsultarMargemConsignadoPrivado(codigoEmpregador, codigoOrgao, cpf, matricula);
                default:
                    // ThrowIntegracaoNaoConfigurada throws on every path, so this return only
                    // satisfies the compiler.
                    ThrowIntegracaoNaoConfigurada($"ConsultarMargemConsignado ({layoutConsignacao})");
                    return 0;
            }
        }

        /// <summary>
        /// Delegates with an undefined system, which the overload below turns into the QiTech
        /// query.
        /// </summary>
        public List<IXTEREN.Consig.DML.FuncaoFGTSRequestListaPeriodoSaque> ConsultarSaldoFgts(
            bool consultaWebService,
            string cpf,
            DateTime dataNascimento,
            bool forcarConsulta,
            int codigoMatriz,
            int codigoPromotora,
            int timeout,
            ref int idConsultaMargem)
        {
            return ConsultarSaldoFgts(
                consultaWebService,
                TiposConsig.TipoCalculoSimulacao.Nao_Definido,
                cpf,
                dataNascimento,
                forcarConsulta,
                codigoMatriz,
                codigoPromotora,
                timeout,
                ref idConsultaMargem);
        }

        public List<IXTEREN.Consig.DML.FuncaoFGTSRequestListaPeriodoSaque> ConsultarSaldoFgts(
            bool consultaWebService,
            TiposConsig.TipoCalculoSimulacao sistemaConsultaSaldo,
            string cpf,
            DateTime dataNascimento,
            bool forcarConsulta,
            int codigoMatriz,
            int codigoPromotora,
            int timeout,
            ref int idConsultaMargem)
        {
            // Stub mode returns an empty period list and leaves idConsultaMargem unchanged.
            if (IsStubMode)
                return new List<IXTEREN.Consig.DML.FuncaoFGTSRequestListaPeriodoSaque>();

            // An undefined system defaults to QiTech so that callers of the shorter overload get a
            // real query.
            if (sistemaConsultaSaldo == TiposConsig.TipoCalculoSimulacao.Nao_Definido)
                sistemaConsultaSaldo = TiposConsig.TipoCalculoSimulacao.QiTech;

            switch (sistemaConsultaSaldo)
            {
                case TiposConsig.TipoCalculoSimulacao.QiTech:
                    return ConsultarSaldoFgtsQiTech(cpf, codigoPromotora, timeout, ref idConsultaMargem);
                case TiposConsig.TipoCalculoSimulacao.J17:
                    return ConsultarSaldoFgtsJ17(cpf, codigoPromotora, timeout, ref idConsultaMargem);
                default:
                    // Any system other than the two handled here is rejected with a warning
                    // instead of falling back to a default.
                    throw new MsgWarningException($"Sistema de consulta FGTS '{sistemaConsultaSaldo}' nao configurado no bridge REST.");
            }
        }

        /// <summary>
        /// Has no stub check, so in stub mode it still requires the QiTech configuration and makes
        /// a real request.
        /// </summary>
        public bool DefineConsultaCobrancaTC(string cpf)
        {
            return ConsultarElegibilidadeTC(cpf);
        }

        public List<object> CalcularRebateFgts(
            Produto produto,
            TabelaFinanciamento tabelaFinanciamento,
            double valorPrincipal,
            int codigoPromotora,
            Empregador empregador,
            string cpf,
            ref string numeroCessao)
        {
            // The table's cession distribution (when set) gives the cession number and the rebate;
            // else the table's own rebate. Its lines whose value band holds the principal are sent.
            int idRebate = tabelaFinanciamento.IDRebates;
            if (tabelaFinanciamento.IDDistribuicaoCessao > 0)
                new BoDistribuicaoCessao().RetornarRebateECessaoPorDiasRecorrencia(cpf, Convert.ToInt32(empregador.Codigo), tabelaFinanciamento.IDDistribuicaoCessao, ref numeroCessao, ref idRebate);

            var rebates = new List<object>();
            // A rebate id of zero or less skips the lookup and the method returns an empty list.
            QiTechRebate rebate = idRebate > 0 ? new BoQiTech().QiTechConsultarRebate(idRebate) : null;
            foreach (var detalhe in rebate?.RegraDetalhes ?? new List<QiTechRebateDetalhes>())
            {
                // Both bounds are inclusive: with bands 0–999.99 and 1000–5000, a principal of
                // 1000 matches only the second, while a principal on a shared bound would match
                // both.
                if (valorPrincipal >= detalhe.ValorMinimoProposta && valorPrincipal <= detalhe.ValorMaximoProposta)
                {
                    rebates.Add(new QiTechPropostaFinancialRebate
                    {
                        fee_type = detalhe.FeeType.ToDescription(),
                        amount_type = detalhe.AmountType.ToDescription(),
                        amount = detalhe.Amount
                    });
                }
            }
            return rebates;
        }

        /// <summary>
        /// Posts the digits-only CPF and returns the service's eligible flag; an HTTP error or an
        /// unreadable body throws instead of returning false.
        /// </summary>
        public bool ConsultarElegibilidadeTC(string cpf)
        {
            EnsureQiTechConfigured(nameof(ConsultarElegibilidadeTC));

            var request = new QiTechFGTSConsultaSaldo
            {
                document_number = Caracter.OnlyNr(cpf ?? string.Empty)
            };

            var (resultado, statuscode) = PostJson(
                BuildUrl(_settings.Real.QiTech.BaseUrl, "api/QiTechFGTS/ConsultarElegibilidadeTC"),
                request,
                CreateQiTechHeaders(),
                _settings.Real.QiTech.TimeoutSeconds);

            EnsureSuccessStatus(statuscode, resultado, "Erro ao consultar elegibilidade TC no QiTech.");
            return DeserializeOrThrow<QiTechResponseTC>(resultado, "Resposta invalida da elegibilidade TC no QiTech.").eligible;
        }

        /// <summary>
        /// Turns stored FGTS installments into a partial simulation request: due dates and totals
        /// become the desired installments, and the other financial terms are fixed values. A null
        /// installment list produces a request with no installments.
        /// </summary>
        public QiTechFGTSSimulacaoParcial BaseToQiTechFGTSSimulacao(PropostaParcelas parcelasFgts, int quantidadeParcelas)
        {
            var parcelas = new Calculos.DML.Parcelas();
            if (parcelasFgts != null)
            {
                foreach (var parcelaFgts in parcelasFgts)
                {
                    parcelas.Add(new Calculos.DML.Parcela
                    {
                        Numero = parcelaFgts.NumeroParcela,
                        DataVencimento = parcelaFgts.DataVencimento,
                        ValorParcela = parcelaFgts.ValorParcela,
                    });
                }
            }

            // parcelas nao devem ultrapassar a quantidade de parcelas do contrato
            var desired_installments = parcelas.Take(Math.Max(0, quantidadeParcelas))
                .Select(x => new QiTechFGTSSimulacaoFinancialDesired
                {
                    due_date = x.DataVencimento.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
                    total_amount = x.ValorParcela
                })
                .ToList();

            // The installment count sent is the number actually kept: 10 stored installments with
            // quantidadeParcelas 7 gives 7, with 12 gives 10, and a negative value gives 0.
            return new QiTechFGTSSimulacaoParcial
            {
                financial = new QiTechFGTSSimulacaoFinancial
                {
                    number_of_installments = desired_installments.Count,
                    desired_installments = desired_installments,

                    disbursement_date = IXTEREN.Back.DML.DiaUtil.ProximoDiaUtil(DateTime.Now.Date).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),

                    interest_type = "pre_price_days",
                    credit_operation_type = "ccb",
                    interest_grace_period = 0,
                    principal_grace_period = 0,
                    fine_configuration = new QiTechPropostaFinancialFineConfiguration
                    {
                        contract_fine_rate = 0,
                        interest_base = "calendar_days",
                        monthly_rate = 0
                    }
                }
            };
        }

        /// <summary>
        /// Posts a partial simulation built by BaseToQiTechFGTSSimulacao and converts the reply
        /// into the local Simulacao type.
        /// </summary>
        public Calculos.DML.Simulacao SimularPropostaFGTSTotal(QiTechFGTSSimulacaoParcial simulacao)
        {
            EnsureQiTechConfigured(nameof(SimularPropostaFGTSTotal));

            var (resultado, statuscode) = PostJson(
                BuildUrl(_settings.Real.QiTech.BaseUrl, "api/QiTechFGTS/SimularFGTSParcial"),
                simulacao,
                CreateQiTechHeaders(),
                _settings.Real.QiTech.TimeoutSeconds);

            EnsureSuccessStatus(statuscode, resultado, "Erro na simulacao FGTS QiTech.");
            // Unlike SimularQiTech, the reply is deserialized without NormalizeWrappedJson, so a
            // JSON reply wrapped in a string would fail here as invalid.
            return DeserializeOrThrow<QiTechResponseSimulacao>(resultado, "Resposta invalida da simulacao FGTS QiTech.").ToSimulacaoIXTEREN();
        }

        /// <summary>
        /// Calls the Fgts settings service's combined balance and simulation endpoint with a bearer
        /// token. It returns the raw reply without checking its STATUS, which SimularPropostaWsFgts
        /// checks in ConvertFuncaoSimulacaoToWs.
        /// </summary>
        public IXTEREN.Consig.DML.FuncaoFGTSResponseSimulacao SimularPropostaFgts(
            bool consultaWebService,
            string cpf,
            DateTime dataNascimento,
            int codigoEmpregador,
            int codigoOrgao,
            int codigoPromotora,
            int codigoLoja,
            int idTabela,
            string codigoTabela,
            double valorFinanciado,
            bool simularValorZero,
            int quantidadeParcelas,
            List<FuncaoFGTSRequestListaPeriodoSaque> parcelas)
        {
            // There is no stub check here; only SimularPropostaWsFgts short-circuits in stub mode
            // before reaching this method.
            EnsureFgtsConfigured(nameof(SimularPropostaFgts));

            #region Autenticar

            // Reuses the cached token while more than a minute of validity remains, otherwise
            // fetches a new one.
            string token = GetFgtsAccessToken();

            #endregion

            #region Comunicacao

            // The birth date is sent as yyyy-MM-dd with a literal midnight time. With
            // simularValorZero the simulation type asks for the full withdrawable value and the
            // requested amount is sent as null; otherwise valorFinanciado is sent as the requested
            // amount.
            var request = new FuncaoFGTSRequestSimulacao
            {
                Cliente = new FuncaoFGTSCliente
                {
                    CPF = Caracter.OnlyNr(cpf ?? string.Empty),
                    DataNascimento = dataNascimento.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "T00:00:00"
                },
                CondicaoCredito = new FuncaoFGTSRequestSimulacaoCondicaoCredito
                {
                    CodigoConvenio = codigoTabela,
                    MeioLiberacaoCliente = string.IsNullOrWhiteSpace(_settings.Real.Fgts.CodigoLiberacaoCliente) ? "000001" : _settings.Real.Fgts.CodigoLiberacaoCliente,
                    QuantidadePeriodos = quantidadeParcelas,
                    TipoSimulacao = simularValorZero ? "ValorTotalSaque" : "ValorSolicitado",
                    ValorAdiantamentoSolicitado = simularValorZero ? (double?)null : valorFinanciado,
                    ParcelasFGTS = new FuncaoFGTSRequestParcelas
                    {
                        ListaPeriodoSaque = parcelas
                    }
                },
                Origens = BuildFgtsOrigens(codigoEmpregador, codigoOrgao, codigoPromotora)
            };

            var (response, statusCode) = PostJson(
                BuildUrl(_settings.Real.Fgts.BaseUrl, "PropostaFGTS/SimulacaoComConsultaSaldo"),
                request,
                new Dictionary<string, string> { { "Authorization", "Bearer " + token } },
                _settings.Real.Fgts.TimeoutSeconds);

            EnsureSuccessStatus(statusCode, response, "Erro na simulacao FGTS (Funcao).");

            return DeserializeOrThrow<FuncaoFGTSResponseSimulacao>(response, "Resposta invalida da simulacao FGTS (Funcao).");

            #endregion
        }

        /// <summary>
        /// Posts a caller-built FGTS simulation request to the company-specific path using the
        /// cached J17 bearer token, and returns the deserialized reply.
        /// </summary>
        public IXTEREN.Consig.DML.J17ResponseSimulationFgts CriarSimulacaoFgts(int codigoMatriz, J17RequestSimulationFgts request)
        {
            EnsureJ17Configured(nameof(CriarSimulacaoFgts));

            #region Autenticar

            string token = GetJ17AccessToken();

            #endregion

            #region Comunicacao

            var (response, statusCode) = PostJson(
                BuildUrl(_settings.Real.J17.BaseUrl, "fgts/simulation/" + _settings.Real.J17.CompanyId),
                request,
                new Dictionary<string, string> { { "Authorization", "Bearer " + token } },
                _settings.Real.J17.TimeoutSeconds);

            EnsureSuccessStatus(statusCode, response, "Erro na simulacao FGTS J17.");
            return DeserializeOrThrow<J17ResponseSimulationFgts>(response, "Resposta invalida da simulacao FGTS J17.");

            #endregion
        }

        /// <summary>
        /// Simulates FGTS from only a table code and a term: missing context comes from
        /// configuration or from the table, and the reply is converted into the web-service result
        /// shape.
        /// </summary>
        public FgtsWsSimulacaoResultado SimularPropostaWsFgts(
            string cpf,
            DateTime dataNascimento,
            string codigoTabela,
            int codigoProduto,
            int quantidadeParcelas)
        {
            #region Validacoes

            // Stub mode returns synthetic installments before the configuration check runs.
            if (IsStubMode)
                return CreateStubWsFgtsSimulacao(quantidadeParcelas);

            EnsureFgtsConfigured(nameof(SimularPropostaWsFgts));

            (int codigoPromotora, int codigoEmpregador, int codigoOrgao, int codigoLoja) = ResolveWsFgtsContext(codigoTabela);

            #endregion

            #region Comunicacao

            // Always asks for the full withdrawable value, with no requested amount, no table id
            // and no preset withdrawal periods, leaving the balance to be queried by the remote
            // simulation.
            var simulacao = SimularPropostaFgts(
                true,
                cpf,
                dataNascimento,
                codigoEmpregador,
                codigoOrgao,
                codigoPromotora,
                codigoLoja,
                0,
                codigoTabela,
                0,
                true,
                quantidadeParcelas,
                new List<FuncaoFGTSRequestListaPeriodoSaque>());

            return ConvertFuncaoSimulacaoToWs(simulacao);

            #endregion
        }

        #region Auxiliares

        /// <summary>
        /// Starts from the configured default context and lets the financing table override the
        /// employer and the promoter; the organ and store codes always keep their configured
        /// defaults.
        /// </summary>
        private (int codigoPromotora, int codigoEmpregador, int codigoOrgao, int codigoLoja) ResolveWsFgtsContext(string codigoTabela)
        {
            int codigoPromotora = _settings.Real.Fgts.WsDefaultCodigoPromotora;
            int codigoEmpregador = _settings.Real.Fgts.WsDefaultCodigoEmpregador;
            int codigoOrgao = _settings.Real.Fgts.WsDefaultCodigoOrgao;
            int codigoLoja = _settings.Real.Fgts.WsDefaultCodigoLoja;

            // A blank table code returns the configured defaults without a database lookup.
            if (string.IsNullOrWhiteSpace(codigoTabela))
                return (codigoPromotora, codigoEmpregador, codigoOrgao, codigoLoja);

            try
            {
                var boTabFin = new BoTabFin();
                var tabela = boTabFin.ConsultarTabelaFinanciamento_Codigo(codigoTabela);

                if (tabela == null)
                    return (codigoPromotora, codigoEmpregador, codigoOrgao, codigoLoja);

                // Overrides are applied one at a time, so if the promoter step throws after the
                // employer was overridden, the returned tuple keeps the new employer with the
                // default promoter.
                if (tabela.CodigoEmpregador > 0)
                    codigoEmpregador = tabela.CodigoEmpregador;

                // The first promoter with a positive code wins; a table with no such promoter
                // keeps the configured default.
                var promotora = tabela.Promotoras?.FirstOrDefault(x => x.CodigoPromotora > 0);
                if (promotora != null)
                    codigoPromotora = promotora.CodigoPromotora;
            }
            catch (Exception ex)
            {
                // Lookup failures are logged at debug level only and the defaults are used, so a
                // bad table code does not stop the simulation.
                _logger.LogDebug(ex, "Nao foi possivel resolver contexto FGTS para tabela {CodigoTabela}.", codigoTabela);
            }

            return (codigoPromotora, codigoEmpregador, codigoOrgao, codigoLoja);
        }

        /// <summary>
        /// Validates the reply's status and its first credit condition, then copies installments,
        /// dates, rates and values into the result, with one release to the client for the net
        /// amount. Only the first credit condition is used when several come back.
        /// </summary>
        private static FgtsWsSimulacaoResultado ConvertFuncaoSimulacaoToWs(FuncaoFGTSResponseSimulacao simulacao)
        {
            var status = GetFuncaoStatusMensagem(simulacao?.STATUS);
            // A missing status or a blank code counts as success; otherwise the first error
            // message is used, or a generic text when none exists.
            if (IsFuncaoStatusSuccess(simulacao?.STATUS) == false)
                throw new MsgWarningException(string.IsNullOrWhiteSpace(status) ? "Erro na simulacao FGTS (Funcao)." : status);

            if (simulacao?.CondicoesCredito?.ListaCondicaoCredito == null || simulacao.CondicoesCredito.ListaCondicaoCredito.Count == 0)
                throw new MsgWarningException("Resposta da simulacao FGTS sem condicao de credito.");

            var condicao = simulacao.CondicoesCredito.ListaCondicaoCredito[0];
            // A non-empty observation on the agreement is treated as a rejection and reported to
            // the caller.
            if (string.IsNullOrWhiteSpace(condicao?.Convenio?.Observacao) == false)
                throw new MsgWarningException("Critica Simulacao: " + condicao.Convenio.Observacao);

            var parcelas = new PropostaParcelas();
            DateTime primeiroVencimento = DateTime.MinValue;
            DateTime ultimoVencimento = DateTime.MinValue;
            double valorParcela = 0;

            if (condicao?.Parcelas?.ListaParcela != null)
            {
                foreach (var item in condicao.Parcelas.ListaParcela)
                {
                    // Null entries are skipped, and an entry whose date does not parse takes
                    // today's date, which then counts in the first and last due dates.
                    if (item == null)
                        continue;

                    var vencimento = TryParseDate(item.DataVencimento);
                    if (primeiroVencimento == DateTime.MinValue || vencimento < primeiroVencimento)
                        primeiroVencimento = vencimento;

                    if (ultimoVencimento == DateTime.MinValue || vencimento > ultimoVencimento)
                        ultimoVencimento = vencimento;

                    parcelas.Add(new PropostaParcela
                    {
                        NumeroParcela = TryParseInt(item.NumeroParcela),
                        DataVencimento = vencimento,
                        ValorParcela = item.ValorParcela,
                        ValorPrincipal = item.ValorPrincipal,
                        ValorJuros = item.ValorJuros
                    });
                }
            }

            // The installment value reported is that of the first entry kept, in reply order, not
            // of the earliest due date.
            if (parcelas.Count > 0)
                valorParcela = parcelas[0].ValorParcela;

            // With no usable installments both dates become today, so the result never carries
            // DateTime.MinValue.
            if (primeiroVencimento == DateTime.MinValue)
                primeiroVencimento = DateTime.Now.Date;

            if (ultimoVencimento == DateTime.MinValue)
                ultimoVencimento = primeiroVencimento;

            var resultado = new FgtsWsSimulacaoResultado
            {
                TaxaAP_AA = condicao.TaxaAPAA,
                TaxaAP_AM = condicao.TaxaAPAM,
                ValorIOC = condicao.ValorIOF,
                DataBase = DateTime.Now.Date,
                DataPrimeiroVencimento = primeiroVencimento,
                DataUltimoVencimento = ultimoVencimento,
                Parcelas = parcelas,
                Prazo = condicao.QuantidadeParcelas,
                TaxaCET_AA = condicao.TaxaCETAA,
                TaxaCET_AM = condicao.TaxaCETAM,
                TaxaCliente_AA = condicao.TaxaCLAA,
                TaxaCliente_AM = condicao.TaxaCLAM,
                TaxaNominal_AA = condicao.TaxaCLAA,
                TaxaNominal_AM = condicao.TaxaCLAM,
                ValorBruto = condicao.ValorBruto,
                ValorFinanciado = condicao.ValorPrincipal,
                ValorLiquidoCliente = condicao.ValorCliente,
                ValorParcela = valorParcela,
                ValorSeguro = 0,
                ValorSolicitado = condicao.ValorSolicitado,
                Status = true,
                MensagemErro = string.Empty
            };

            // A single release numbered 1 pays the whole net client value to the client
            // beneficiary.
            resultado.Liberacoes = new Liberacoes
            {
                new Liberacao
                {
                    NumeroLiberacao = 1,
                    NumeroContrato = string.Empty,
                    TipoBeneficiario = TiposConsig.TipoBeneficiarioProposta.Cliente,
                    Valor = resultado.ValorLiquidoCliente
                }
            };

            return resultado;
        }

        /// <summary>
        /// Builds a deterministic stub result: a fixed installment of 120 repeated over the term. A
        /// term of zero or less becomes 1.
        /// </summary>
        private static FgtsWsSimulacaoResultado CreateStubWsFgtsSimulacao(int quantidadeParcelas)
        {
            int parcelasCount = quantidadeParcelas > 0 ? quantidadeParcelas : 1;
            DateTime baseData = DateTime.Now.Date;
            // The first due date is one month after today and each later one adds a month, so the
            // last is first plus term minus one months.
            DateTime primeiroVencimento = baseData.AddMonths(1);

            var parcelas = new PropostaParcelas();
            double valorParcela = 120d;
            // For 12 installments the financed value is 1440 and the net value is 95% of it, 1368;
            // each installment splits into 108 principal and 12 interest.
            double valorFinanciado = Math.Round(valorParcela * parcelasCount, 2);
            double valorLiquido = Math.Round(valorFinanciado * 0.95d, 2);

            for (int i = 1; i <= parcelasCount; i++)
            {
                parcelas.Add(new PropostaParcela
                {
                    NumeroParcela = i,
                    DataVencimento = primeiroVencimento.AddMonths(i - 1),
                    ValorParcela = valorParcela,
                    ValorPrincipal = Math.Round(valorParcela * 0.90d, 2),
                    ValorJuros = Math.Round(valorParcela * 0.10d, 2)
                });
            }

            var resultado = new FgtsWsSimulacaoResultado
            {
                TaxaAP_AA = 0,
                TaxaAP_AM = 0,
                ValorIOC = 0,
                DataBase = baseData,
                DataPrimeiroVencimento = primeiroVencimento,
                DataUltimoVencimento = primeiroVencimento.AddMonths(parcelasCount - 1),
                Liberacoes = new Liberacoes
                {
                    new Liberacao
                    {
                        NumeroLiberacao = 1,
                        NumeroContrato = string.Empty,
                        TipoBeneficiario = TiposConsig.TipoBeneficiarioProposta.Cliente,
                        Valor = valorLiquido
                    }
                },
                Parcelas = parcelas,
                Prazo = parcelasCount,
                TaxaCET_AA = 0,
                TaxaCET_AM = 0,
                TaxaCliente_AM = 0,
                TaxaCliente_AA = 0,
                TaxaNominal_AM = 0,
                TaxaNominal_AA = 0,
                ValorBruto = valorFinanciado,
                ValorFinanciado = valorFinanciado,
                ValorLiquidoCliente = valorLiquido,
                ValorParcela = valorParcela,
                ValorSeguro = 0,
                ValorSolicitado = valorFinanciado,
                Status = true,
                MensagemErro = string.Empty
            };

            return resultado;
        }

        /// <summary>
        /// Success means an absent status, a blank code, or code "0"; any other code is a failure.
        /// </summary>
        private static bool IsFuncaoStatusSuccess(FuncaoFGTSStatus status)
        {
            if (status == null || string.IsNullOrWhiteSpace(status.CODIGO))
                return true;

            return string.Equals(status.CODIGO, "0", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Only the first error message is returned, and a null first error yields an empty string.
        /// </summary>
        private static string GetFuncaoStatusMensagem(FuncaoFGTSStatus status)
        {
            if (status?.ERROS?.ERRO == null || status.ERROS.ERRO.Count == 0)
                return string.Empty;

            return status.ERROS.ERRO[0]?.MENSAGEM ?? string.Empty;
        }

        /// <summary>
        /// Unparseable numbers become 0.
        /// </summary>
        private static int TryParseInt(string value)
        {
            return int.TryParse(value, out int result) ? result : 0;
        }

        /// <summary>
        /// Parses with the current culture and falls back to today's date, unlike ParseDate, which
        /// uses the invariant culture and a caller-given fallback.
        /// </summary>
        private static DateTime TryParseDate(string value)
        {
            return DateTime.TryParse(value, out DateTime result) ? result : DateTime.Now.Date;
        }

        /// <summary>
        /// Returns zero when the employee is not found or has no CPF; otherwise it subtracts each
        /// stored proposal's installment from the available margin, so the result can be negative.
        /// </summary>
        private static double ConsultarMargemConsignadoPrivado(int codigoEmpregador, int codigoOrgao, string cpf, string matricula)
        {
            var boEmpregadorFuncionario = new BoEmpregadorFuncionario();
            EmpregadorFuncionario empregadorFuncionario = boEmpregadorFuncionario.ConsultarFuncionario(codigoEmpregador, codigoOrgao, cpf, matricula);
            if (empregadorFuncionario == null || string.IsNullOrWhiteSpace(empregadorFuncionario.CPF))
                return 0;

            double margemDisponivel = empregadorFuncionario.MargemDisponivel;

            var boProposta = new BoProposta();
            Propostas propostasCliente = boProposta.ConsultarPropostaEsteira(codigoEmpregador, cpf, matricula, TiposConsig.TipoSituacaoProposta.Total);

            if (propostasCliente != null)
            {
                // Each installment is rounded to 2 places before it is subtracted: 500 − 120.456
                // (as 120.46) − 80 gives 299.54.
                foreach (var propostaEsteira in propostasCliente)
                    margemDisponivel -= Math.Round(propostaEsteira.ValorParcela, 2);
            }

            return margemDisponivel;
        }

        /// <summary>
        /// Looks up the promoter, employer and organ and sends their external codes; any lookup
        /// that returns null sends a null code instead of failing.
        /// </summary>
        private FuncaoFGTSOrigens BuildFgtsOrigens(int codigoEmpregador, int codigoOrgao, int codigoPromotora)
        {
            var boPromotora = new BoPromotora();
            var boEmpregador = new BoEmpregador();
            var boOrgao = new BoOrgao();

            Promotora promotora = boPromotora.ConsultarPromotora_Codigo(codigoPromotora);
            Empregador empregador = boEmpregador.ConsultarEmpregador(codigoEmpregador);
            EmpregadorOrgao orgao = boOrgao.ConsultarOrgao(codigoOrgao);

            return new FuncaoFGTSOrigens
            {
                CodigoOrigem1 = "000001",
                CodigoOrigem2 = "000001",
                CodigoOrigem3 = promotora?.CodigoExterno,
                CodigoOrigem4 = empregador?.CodigoExterno,
                CodigoOrigem5 = orgao?.CodigoExterno
            };
        }

        /// <summary>
        /// Starts a QiTech FGTS balance query, records its key, then polls the stored answer until
        /// it reports success or a non-pending status. The timeout argument is used as a number of
        /// attempts, not seconds.
        /// </summary>
        private List<IXTEREN.Consig.DML.FuncaoFGTSRequestListaPeriodoSaque> ConsultarSaldoFgtsQiTech(string cpf, int codigoPromotora, int timeout, ref int idConsultaMargem)
        {
            EnsureQiTechConfigured("ConsultarSaldoFgts(QiTech)");

            var boQiTech = new BoQiTech();
            var cpfNormalizado = Caracter.OnlyNr(cpf ?? string.Empty);

            var (responseInicial, statusCodeConsulta) = PostJson(
                BuildUrl(_settings.Real.QiTech.BaseUrl, "api/QiTechFGTS/ConsultarSaldoFGTS"),
                new QiTechFGTSConsultaSaldo { document_number = cpfNormalizado },
                CreateQiTechHeaders(),
                _settings.Real.QiTech.TimeoutSeconds);

            EnsureSuccessStatus(statusCodeConsulta, responseInicial, "Erro ao consultar saldo FGTS no QiTech.");
            var respostaInicial = DeserializeOrThrow<QiTechResponseFGTSConsultaSaldo>(responseInicial, "Resposta invalida da consulta inicial FGTS QiTech.");
            if (string.IsNullOrWhiteSpace(respostaInicial.available_balance_key))
                throw new MsgWarningException("QiTech nao retornou chave de consulta FGTS.");

            // The id of the recorded query is written to the caller's variable immediately, so it
            // is set even if polling later throws.
            idConsultaMargem = boQiTech.IncluirConsultaMargem(_settings.Real.LoginSistema, cpfNormalizado, ConvenioFgtsQiTech, respostaInicial.available_balance_key, codigoPromotora, 0);

            // A positive timeout wins; otherwise the QiTech poll setting applies, defaulting to 30
            // attempts. The interval always comes from the QiTech setting, defaulting to 1000 ms.
            int maxAttempts = timeout > 0 ? timeout : (_settings.Real.QiTech.PollAttempts > 0 ? _settings.Real.QiTech.PollAttempts : 30);
            int sleepMs = _settings.Real.QiTech.PollIntervalMilliseconds > 0 ? _settings.Real.QiTech.PollIntervalMilliseconds : 1000;

            for (int i = 0; i < maxAttempts; i++)
            {
                Thread.Sleep(sleepMs);

                var resposta = boQiTech.QiTechConsultarMargem(respostaInicial.available_balance_key);
                if (resposta == null || string.IsNullOrWhiteSpace(resposta.JSONResposta))
                    continue;

                var respostaConsulta = TryDeserialize<QiTechResponseConsultaSaldoFGTS>(resposta.JSONResposta);
                if (respostaConsulta == null)
                    continue;

                if (string.Equals(respostaConsulta.status, "success", StringComparison.OrdinalIgnoreCase))
                {
                    // On success the caller's id is replaced with the id of the record that
                    // carried the answer.
                    idConsultaMargem = resposta.ID;
                    return MapQiTechPeriodos(respostaConsulta.data?.periods);
                }

                // "pending" keeps polling; any other status is a terminal error and throws with
                // the reply's error description when present.
                if (!string.Equals(respostaConsulta.status, "pending", StringComparison.OrdinalIgnoreCase))
                    throw new MsgWarningException(respostaConsulta.data?.error_description ?? "QiTech retornou erro na consulta de saldo FGTS.");
            }

            throw new MsgWarningException("Nao foi possivel obter retorno da consulta de saldo FGTS no tempo esperado.");
        }

        /// <summary>
        /// Starts a J17 FGTS balance query that answers through a callback into this system,
        /// records the returned id, then polls the stored answer. Attempts and interval come from
        /// the J17 settings when timeout is not positive.
        /// </summary>
        private List<IXTEREN.Consig.DML.FuncaoFGTSRequestListaPeriodoSaque> ConsultarSaldoFgtsJ17(string cpf, int codigoPromotora, int timeout, ref int idConsultaMargem)
        {
            EnsureJ17Configured("ConsultarSaldoFgts(J17)");

            // The callback base URL is required because the remote service delivers the result to
            // it; without one no stored answer could ever appear.
            if (string.IsNullOrWhiteSpace(_settings.Real.J17.CallbackBaseUrl))
                throw new MsgWarningException("Configurar 'ConsigApi:Integracoes:Real:J17:CallbackBaseUrl' para consulta de saldo FGTS J17.");

            var boQiTech = new BoQiTech();
            var cpfNormalizado = Caracter.OnlyNr(cpf ?? string.Empty);
            var token = GetJ17AccessToken();
            // The callback address is escaped as a query value so its own slashes and separators
            // survive inside the request URL.
            var callback = BuildUrl(_settings.Real.J17.CallbackBaseUrl, "api/j17/fgts/atualiza-consulta-margem");
            var baseUrl = BuildUrl(
                _settings.Real.J17.BaseUrl,
                "fgts/v4/" + cpfNormalizado + "/list/" + _settings.Real.J17.CompanyId + "?callback_url=" + Uri.EscapeDataString(callback));

            var (responseInicial, statusCodeConsulta) = Get(
                baseUrl,
                new Dictionary<string, string> { { "Authorization", "Bearer " + token } },
                _settings.Real.J17.TimeoutSeconds);

            EnsureSuccessStatus(statusCodeConsulta, responseInicial, "Erro ao consultar saldo FGTS J17.");
            var respostaInicial = DeserializeOrThrow<J17ResponseConsultaSaldo>(responseInicial, "Resposta invalida da consulta inicial FGTS J17.");
            if (string.IsNullOrWhiteSpace(respostaInicial.data?.id))
                throw new MsgWarningException("J17 nao retornou chave da consulta de saldo FGTS.");

            // The remote id is recorded with the J17 label through the same store the QiTech flows
            // use, and the poll below reads it back by that id.
            idConsultaMargem = boQiTech.IncluirConsultaMargem(_settings.Real.LoginSistema, cpfNormalizado, ConvenioFgtsJ17, respostaInicial.data.id, codigoPromotora, 0);

            int maxAttempts = timeout > 0 ? timeout : (_settings.Real.J17.PollAttempts > 0 ? _settings.Real.J17.PollAttempts : 30);
            int sleepMs = _settings.Real.J17.PollIntervalMilliseconds > 0 ? _settings.Real.J17.PollIntervalMilliseconds : 1000;

            for (int i = 0; i < maxAttempts; i++)
            {
                Thread.Sleep(sleepMs);

                // Reads through the QiTech business object because the answer is kept in the same
                // margin-query store, keyed by the J17 id.
                var resposta = boQiTech.QiTechConsultarMargem(respostaInicial.data.id);
                if (resposta == null || string.IsNullOrWhiteSpace(resposta.JSONResposta))
                    continue;

                var respostaConsulta = TryDeserialize<J17ResponseConsultaSaldo>(resposta.JSONResposta);
                if (respostaConsulta == null)
                    continue;

                // Success is recognized only by this exact message, in any letter case, with no
                // error field; a reply with a different message and no error keeps polling.
                if (string.Equals(respostaConsulta.message, "Saques localizados com sucesso!", StringComparison.OrdinalIgnoreCase)
                    && string.IsNullOrWhiteSpace(respostaConsulta.data?.error))
                {
                    idConsultaMargem = resposta.ID;
                    return MapJ17Periodos(respostaConsulta.data?.periodos);
                }

                // Any non-blank error field ends the wait with that text.
                if (!string.IsNullOrWhiteSpace(respostaConsulta.data?.error))
                    throw new MsgWarningException(respostaConsulta.data.error);
            }

            throw new MsgWarningException("Nao foi possivel obter retorno da consulta de saldo FGTS J17 no tempo esperado.");
        }
        /// <summary>
        /// Starts the private-employee margin query, records its key, then polls the stored answer
        /// until it is "completed". Every non-completed status keeps polling until the attempts are
        /// used up.
        /// </summary>
        private double ConsultarMargemPrivadoQiTech(string cpf, string matricula, string cnpjEmpresa, ref object dadosAdicionais, int codigoPromotora, double minutosCache)
        {
            EnsureQiTechConfigured(nameof(ConsultarMargemPrivadoQiTech));

            var boQiTech = new BoQiTech();
            var cpfNormalizado = Caracter.OnlyNr(cpf ?? string.Empty);
            var request = new QiTechPrivadoConsultaTrabalhador
            {
                document_number = cpfNormalizado,
                registration_number = matricula,
                employer_document_number = Caracter.OnlyNr(cnpjEmpresa ?? string.Empty)
            };

            var (responseInicial, statusCodeConsulta) = PostJson(
                BuildUrl(_settings.Real.QiTech.BaseUrl, "api/QiTechPrivado/ConsultarTrabalhadorPrivado"),
                request,
                CreateQiTechHeaders(),
                _settings.Real.QiTech.TimeoutSeconds);

            EnsureSuccessStatus(statusCodeConsulta, responseInicial, "Erro ao consultar margem privada no QiTech.");
            var respostaInicial = DeserializeOrThrow<QiTechResponsePrivadoConsultaTrabalhador>(responseInicial, "Resposta invalida da consulta privada QiTech.");
            if (string.IsNullOrWhiteSpace(respostaInicial.balance_inquiry_key))
                throw new MsgWarningException("QiTech nao retornou chave da consulta de margem privada.");

            // The record id returned here is not kept, unlike in the FGTS flows.
            boQiTech.IncluirConsultaMargem(_settings.Real.LoginSistema, cpfNormalizado, ConvenioPrivadoQiTech, respostaInicial.balance_inquiry_key, codigoPromotora, 0);

            int maxAttempts = _settings.Real.QiTech.PollAttempts > 0 ? _settings.Real.QiTech.PollAttempts : 30;
            int sleepMs = _settings.Real.QiTech.PollIntervalMilliseconds > 0 ? _settings.Real.QiTech.PollIntervalMilliseconds : 1000;

            for (int i = 0; i < maxAttempts; i++)
            {
                Thread.Sleep(sleepMs);

                var resposta = boQiTech.QiTechConsultarMargem(respostaInicial.balance_inquiry_key);
                if (resposta == null || string.IsNullOrWhiteSpace(resposta.JSONResposta))
                    continue;

                var respostaConsulta = TryDeserialize<QiTechWebhookPrivadoConsultaTrabalhador>(resposta.JSONResposta);
                if (respostaConsulta == null)
                    continue;

                // The caller's extra data is updated on each readable answer, so after a timeout
                // it still holds the last non-completed reply.
                dadosAdicionais = respostaConsulta;
                // A completed answer without data or without a margin amount yields 0.
                if (string.Equals(respostaConsulta.status, "completed", StringComparison.OrdinalIgnoreCase))
                    return respostaConsulta.data?.available_margin_amount ?? 0;
            }

            throw new MsgWarningException("Nao foi possivel obter retorno da consulta de margem privada no tempo esperado.");
        }

        /// <summary>
        /// Queries the CelCoin balance synchronously, with no polling, and records the full reply
        /// as a successful margin query.
        /// </summary>
        private double ConsultarMargemPrivadoCelCoin(string cpf, ref object dadosAdicionais, int codigoPromotora, double minutosCache)
        {
            EnsureCelCoinConfigured(nameof(ConsultarMargemPrivadoCelCoin));

            var boQiTech = new BoQiTech();
            var cpfNormalizado = Caracter.OnlyNr(cpf ?? string.Empty);
            var client = CreateCelCoinClient(out HttpClient httpClient);
            try
            {
                var balance = client.BalanceAsync(_settings.Real.CelCoin.ProductId, cpfNormalizado, _settings.Real.CelCoin.Sistema).GetAwaiter().GetResult();
                // The raw balance reply is handed to the caller before extraction, so it is set
                // even when no product is found.
                dadosAdicionais = balance;

                var available = ExtractCelCoinAvailableBalance(balance);
                // The query is recorded only after a product balance was extracted; if extraction
                // throws, nothing is stored.
                boQiTech.IncluirConsultaMargemComResposta(
                    _settings.Real.LoginSistema,
                    cpfNormalizado,
                    ConvenioPrivadoCelCoin,
                    balance?.Id,
                    codigoPromotora,
                    0,
                    JsonConvert.SerializeObject(balance),
                    TiposConsig.StatusConsultaMargemQiTech.Sucesso);

                return available;
            }
            catch (Exception ex)
            {
                // Errors from the extraction and from the store call are wrapped here along with
                // API errors.
                throw new MsgWarningException("Erro ao consultar margem privada na CelCoin: " + GetApiErrorMessage(ex));
            }
            finally
            {
                httpClient.Dispose();
            }
        }

        /// <summary>
        /// Requests a digital authorization permission with the client's contact data and returns
        /// the permission id, or an empty string when none comes back.
        /// </summary>
        private string SolicitarTermoAutorizacaoCelCoin(string cpf, string nome, string email, string ddd, string telefone)
        {
            EnsureCelCoinConfigured(nameof(SolicitarTermoAutorizacaoCelCoin));

            var client = CreateCelCoinClient(out HttpClient httpClient);
            try
            {
                var request = new CelcoinAuthorizationPermissionRequest
                {
                    Taxpayer_id = Caracter.OnlyNr(cpf ?? string.Empty),
                    Product_id = _settings.Real.CelCoin.ProductId,
                    Name = nome,
                    Email = email,
                    Mode = "digital",
                    Phone = new CelcoinAuthorizationPermissionPhone
                    {
                        Country_code = "55",
                        Area_code = ddd,
                        Number = Caracter.OnlyNr(telefone ?? string.Empty)
                    }
                };

                var response = client.PermissionAsync(_settings.Real.CelCoin.Sistema, request).GetAwaiter().GetResult();
                return response?.Id ?? string.Empty;
            }
            catch (Exception ex)
            {
                throw new MsgWarningException("Erro ao solicitar termo na CelCoin: " + GetApiErrorMessage(ex));
            }
            finally
            {
                httpClient.Dispose();
            }
        }

        /// <summary>
        /// Queries the authorization status for the CPF and throws unless
        /// CelcoinAuthorizationHelper.IsAutorizada accepts it; stub mode skips the check entirely.
        /// </summary>
        public void ValidarAutorizacaoCelcoin(string cpf)
        {
            if (IsStubMode)
                return;

            EnsureCelCoinConfigured(nameof(ValidarAutorizacaoCelcoin));

            CelcoinAuthorizationPermissionResponse permissao;
            var client = CreateCelCoinClient(out HttpClient httpClient);
            try
            {
                permissao = client.PermissionStatusAsync(_settings.Real.CelCoin.ProductId, Caracter.OnlyNr(cpf ?? string.Empty), _settings.Real.CelCoin.Sistema).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                throw new MsgWarningException("Erro ao consultar autorizacao na CelCoin: " + GetApiErrorMessage(ex));
            }
            finally
            {
                httpClient.Dispose();
            }

            // This check sits outside the try, so its own warning reaches the caller without the
            // API-error prefix.
            if (!IXTEREN.Consig.Helpers.CelcoinAuthorizationHelper.IsAutorizada(permissao?.Status))
                throw new MsgWarningException("Autorizacao CelCoin nao concedida para o CPF informado.");
        }

        /// <summary>
        /// Builds the authorization-term body from the stored client authorization, using the saved
        /// response for timestamp, IP and session when it can be read.
        /// </summary>
        private QiTechPrivadoAuthorizationTerm BuildQiTechAuthorizationRequest(ClienteAutorizacao autorizacao)
        {
            // When JSONResponse is blank or unreadable, the current time, a placeholder IP and a
            // new session id are used instead.
            var response = TryDeserialize<ClienteAutorizacaoResponse>(autorizacao.JSONResponse) ?? new ClienteAutorizacaoResponse()
            {
                DateEHora = DateTime.Now,
                IP = "0.0.0.0",
                Session_ID = Guid.NewGuid().ToString("N")
            };

            // The legal representative document falls back to the client's own CPF, and it fills
            // both the representative field and the signer's document.
            string legalRepDocument = string.IsNullOrWhiteSpace(autorizacao.CPFRepresentanteLegal) ? autorizacao.CPF : autorizacao.CPFRepresentanteLegal;

            // The timestamp uses DateEHora with no UTC conversion; in this pattern T and Z are
            // literal characters. The fingerprint is sent as an empty object.
            return new QiTechPrivadoAuthorizationTerm
            {
                document_number = Caracter.OnlyNr(autorizacao.CPF ?? string.Empty),
                authorization_term = new QiTechPrivadoAuthorizationTermData
                {
                    legal_representative_document_number = Caracter.OnlyNr(legalRepDocument ?? string.Empty),
                    signature = new QiTechPrivadoAuthorizationTermDataSignature
                    {
                        signer = new QiTechPrivadoAuthorizationTermDataSignatureSigner
                        {
                            name = autorizacao.NomeCliente,
                            email = autorizacao.Email,
                            phone = new QiTechPrivadoAuthorizationTermPhone
                            {
                                country_code = "55",
                                area_code = autorizacao.DDD,
                                number = Caracter.OnlyNr(autorizacao.Celular ?? string.Empty)
                            },
                            document_number = Caracter.OnlyNr(legalRepDocument ?? string.Empty)
                        },
                        authentication_type = "opt_in",
                        authenticity = new QiTechPrivadoAuthorizationTermDataAuthenticity
                        {
                            timestamp = response.DateEHora.ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture),
                            ip_address = response.IP,
                            session_id = response.Session_ID,
                            fingerprint = new object()
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Maps balance periods into withdrawal periods numbered from 1, keeping at most the
        /// configured number (7 when unset) and copying the amount into both Valor and ValorReal.
        /// </summary>
        private List<IXTEREN.Consig.DML.FuncaoFGTSRequestListaPeriodoSaque> MapQiTechPeriodos(ICollection<QiTechResponseConsultaSaldoFGTSDataPeriods> periodos)
        {
            int maxItems = _settings.Real.Fgts.QuantidadePeriodos > 0 ? _settings.Real.Fgts.QuantidadePeriodos : 7;

            var lista = new List<IXTEREN.Consig.DML.FuncaoFGTSRequestListaPeriodoSaque>();
            if (periodos == null)
                return lista;

            int countPeriodo = 1;

            foreach (var periodo in periodos)
            {
                // A null period stops the mapping instead of being skipped, so later periods are
                // dropped.
                if (periodo == null)
                    break;

                // With 10 periods and the default cap, entries 1 to 7 are kept.
                if (countPeriodo > maxItems)
                    break;

                lista.Add(new IXTEREN.Consig.DML.FuncaoFGTSRequestListaPeriodoSaque
                {
                    NumeroParcela = countPeriodo.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    DataRepasse = periodo.due_date,
                    Valor = periodo.amount,
                    ValorReal = periodo.amount
                });

                countPeriodo++;
            }

            return lista;
        }

        /// <summary>
        /// Same mapping as MapQiTechPeriodos for the J17 field names, including the shared cap from
        /// the Fgts settings and the stop at the first null period.
        /// </summary>
        private List<IXTEREN.Consig.DML.FuncaoFGTSRequestListaPeriodoSaque> MapJ17Periodos(ICollection<J17ResponseConsultaSaldoDataPeriodos> periodos)
        {
            int maxItems = _settings.Real.Fgts.QuantidadePeriodos > 0 ? _settings.Real.Fgts.QuantidadePeriodos : 7;

            var lista = new List<IXTEREN.Consig.DML.FuncaoFGTSRequestListaPeriodoSaque>();
            if (periodos == null)
                return lista;

            int countPeriodo = 1;

            foreach (var periodo in periodos)
            {
                if (periodo == null)
                    break;

                if (countPeriodo > maxItems)
                    break;

                lista.Add(new IXTEREN.Consig.DML.FuncaoFGTSRequestListaPeriodoSaque
                {
                    NumeroParcela = countPeriodo.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    DataRepasse = periodo.dataVencimento,
                    Valor = periodo.valorAntecipar,
                    ValorReal = periodo.valorAntecipar
                });

                countPeriodo++;
            }

            return lista;
        }

        /// <summary>
        /// Keeps only the digits of the id: "PRP-0042" becomes 42. Blank, digit-free or overflowing
        /// values give 0, which callers treat as invalid.
        /// </summary>
        private static int ConvertProposalIdToNumeric(string proposalId)
        {
            if (string.IsNullOrWhiteSpace(proposalId))
                return 0;

            var onlyDigits = new string(proposalId.Where(char.IsDigit).ToArray());
            if (int.TryParse(onlyDigits, out int value))
                return value;

            return 0;
        }

        /// <summary>
        /// Parses with the invariant culture, treating values without a zone as local; blank or
        /// unparseable values return the given fallback.
        /// </summary>
        private static DateTime ParseDate(string value, DateTime fallback)
        {
            if (string.IsNullOrWhiteSpace(value))
                return fallback;

            if (DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal, out var dt))
                return dt;

            return fallback;
        }

        /// <summary>
        /// Takes the first product of the first link that has products and returns its available
        /// balance; a reply with no products throws.
        /// </summary>
        private double ExtractCelCoinAvailableBalance(CelcoinBalanceResponse response)
        {
            var product = response?.Links?
                .Where(link => link?.Products != null)
                .SelectMany(link => link.Products)
                .FirstOrDefault();

            if (product == null)
                throw new MsgWarningException("CelCoin nao retornou produtos com saldo disponivel.");

            return product.Available_balance;
        }

        /// <summary>
        /// The Sistema header defaults to "1" when unset. AddHeaders drops blank values, so an
        /// empty API key is not sent.
        /// </summary>
        private Dictionary<string, string> CreateQiTechHeaders()
        {
            return new Dictionary<string, string>
            {
                { "Sistema", string.IsNullOrWhiteSpace(_settings.Real.QiTech.SistemaHeader) ? "1" : _settings.Real.QiTech.SistemaHeader },
                { "X-Api-Key", _settings.Real.QiTech.ApiKey }
            };
        }

        /// <summary>
        /// Builds a generated client over a new HttpClient that the caller must dispose. The base
        /// address gets a trailing slash so relative paths append to it rather than replace its
        /// last segment.
        /// </summary>
        private ConsigCelCoin.Client CreateCelCoinClient(out HttpClient httpClient)
        {
            string baseUrl = EnsureRequiredValue(_settings.Real.CelCoin.BaseUrl, "ConsigApi:Integracoes:Real:CelCoin:BaseUrl");
            httpClient = new HttpClient
            {
                BaseAddress = new Uri(AppendSlash(baseUrl)),
                Timeout = TimeSpan.FromSeconds(_settings.Real.CelCoin.TimeoutSeconds > 0 ? _settings.Real.CelCoin.TimeoutSeconds : 60)
            };

            // The API key and the bearer token are each added only when configured.
            if (string.IsNullOrWhiteSpace(_settings.Real.CelCoin.ApiKey) == false)
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("X-Api-Key", _settings.Real.CelCoin.ApiKey);

            if (string.IsNullOrWhiteSpace(_settings.Real.CelCoin.BearerToken) == false)
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _settings.Real.CelCoin.BearerToken);

            // The generated client receives the base URL without a trailing slash, while
            // HttpClient.BaseAddress keeps one.
            return new ConsigCelCoin.Client(baseUrl.TrimEnd('/'), httpClient);
        }

        /// <summary>
        /// Same ownership as CreateCelCoinClient: the caller disposes the HttpClient. It asks for
        /// JSON replies and adds no credentials, since each call passes its own.
        /// </summary>
        private ConsigJ17.J17Client CreateJ17CltClient(out HttpClient httpClient)
        {
            string baseUrl = EnsureRequiredValue(_settings.Real.J17.BaseUrl, "ConsigApi:Integracoes:Real:J17:BaseUrl");
            httpClient = new HttpClient
            {
                BaseAddress = new Uri(AppendSlash(baseUrl)),
                Timeout = TimeSpan.FromSeconds(_settings.Real.J17.TimeoutSeconds > 0 ? _settings.Real.J17.TimeoutSeconds : 60)
            };

            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return new ConsigJ17.J17Client(baseUrl.TrimEnd('/'), httpClient);
        }

        /// <summary>
        /// Returns the cached token while more than a minute of validity remains. Otherwise it
        /// fetches a new one outside the lock, so two threads that both miss will both fetch and
        /// the later store wins.
        /// </summary>
        private string GetFgtsAccessToken()
        {
            lock (_tokenLock)
            {
                if (!string.IsNullOrWhiteSpace(_fgtsToken) && _fgtsTokenExpiresAtUtc > DateTime.UtcNow.AddMinutes(1))
                    return _fgtsToken;
            }

            var form = new Dictionary<string, string>
            {
                { "client_id", _settings.Real.Fgts.ClientId },
                { "client_secret", _settings.Real.Fgts.ClientSecret },
                { "grant_type", string.IsNullOrWhiteSpace(_settings.Real.Fgts.GrantType) ? "filicenca" : _settings.Real.Fgts.GrantType },
                { "username", _settings.Real.Fgts.Username },
                { "password", _settings.Real.Fgts.Password }
            };

            var (response, statusCode) = PostFormUrlEncoded(BuildUrl(_settings.Real.Fgts.BaseUrl, "oauth/token"), form, null, _settings.Real.Fgts.TimeoutSeconds);
            EnsureSuccessStatus(statusCode, response, "Erro ao gerar token FGTS.");
            var tokenResponse = DeserializeOrThrow<IXTEREN.Consig.DML.FuncaoFGTSResponseToken>(response, "Resposta invalida da geracao do token FGTS.");
            // expires_in is read from the raw JSON, defaulting to 1200 seconds when missing.
            int expiresIn = TryDeserialize<JObject>(response)?["expires_in"]?.Value<int>() ?? 1200;

            lock (_tokenLock)
            {
                _fgtsToken = tokenResponse.access_token;
                // The cache is kept 60 seconds less than the stated lifetime but at least 120
                // seconds: 1200 gives 1140 and 150 gives 120.
                _fgtsTokenExpiresAtUtc = DateTime.UtcNow.AddSeconds(Math.Max(120, expiresIn - 60));
                return _fgtsToken;
            }
        }

        /// <summary>
        /// Same caching as GetFgtsAccessToken, with a JSON login and a missing token treated as an
        /// error.
        /// </summary>
        private string GetJ17AccessToken()
        {
            lock (_tokenLock)
            {
                if (!string.IsNullOrWhiteSpace(_j17Token) && _j17TokenExpiresAtUtc > DateTime.UtcNow.AddMinutes(1))
                    return _j17Token;
            }

            var (response, statusCode) = PostJson(
                BuildUrl(_settings.Real.J17.BaseUrl, "auth/login"),
                new J17Token
                {
                    email = _settings.Real.J17.Username,
                    password = _settings.Real.J17.Password
                },
                null,
                _settings.Real.J17.TimeoutSeconds);

            EnsureSuccessStatus(statusCode, response, "Erro ao gerar token J17.");
            var tokenResponse = DeserializeOrThrow<J17TokenResponse>(response, "Resposta invalida da geracao do token J17.");
            string token = tokenResponse.data?.token;
            if (string.IsNullOrWhiteSpace(token))
                throw new MsgWarningException("Token J17 nao retornado.");

            // A non-positive expiry defaults to 1800 seconds, cached for 1740.
            int expiresIn = tokenResponse.data.expires_in > 0 ? tokenResponse.data.expires_in : 1800;

            lock (_tokenLock)
            {
                _j17Token = token;
                _j17TokenExpiresAtUtc = DateTime.UtcNow.AddSeconds(Math.Max(120, expiresIn - 60));
                return _j17Token;
            }
        }

        /// <summary>
        /// Sends the body serialized with Json.NET through a new HttpClient and returns the reply
        /// text and status without checking it; callers must call EnsureSuccessStatus. Transport
        /// failures and timeouts still throw.
        /// </summary>
        private static (string response, HttpStatusCode statusCode) PostJson(string url, object body, IDictionary<string, string> headers, int timeoutSeconds)
        {
            using (var httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 60) })
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                AddHeaders(request, headers);

                using (var response = httpClient.SendAsync(request).GetAwaiter().GetResult())
                {
                    string content = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    return (content, response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Same contract as PostJson, with a form-encoded body.
        /// </summary>
        private static (string response, HttpStatusCode statusCode) PostFormUrlEncoded(string url, IDictionary<string, string> form, IDictionary<string, string> headers, int timeoutSeconds)
        {
            using (var httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 60) })
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new FormUrlEncodedContent(form);
                AddHeaders(request, headers);

                using (var response = httpClient.SendAsync(request).GetAwaiter().GetResult())
                {
                    string content = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    return (content, response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Same contract as PostJson for a GET with no body.
        /// </summary>
        private static (string response, HttpStatusCode statusCode) Get(string url, IDictionary<string, string> headers, int timeoutSeconds)
        {
            using (var httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 60) })
            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                AddHeaders(request, headers);
                using (var response = httpClient.SendAsync(request).GetAwaiter().GetResult())
                {
                    string content = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    return (content, response.StatusCode);
                }
            }
        }

        /// <summary>
        /// A null header map adds nothing. Headers are added without validation, so nonstandard
        /// names and values pass through.
        /// </summary>
        private static void AddHeaders(HttpRequestMessage request, IDictionary<string, string> headers)
        {
            if (headers == null)
                return;

            foreach (var header in headers)
            {
                // Blank values are skipped, so an unset optional setting simply omits its header.
                if (string.IsNullOrWhiteSpace(header.Value))
                    continue;

                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        private static bool IsSuccessStatus(HttpStatusCode statusCode)
        {
            int status = (int)statusCode;
            return status >= 200 && status <= 299;
        }

        /// <summary>
        /// Throws for any status outside 200–299 with a message such as "context HTTP 400. server
        /// text".
        /// </summary>
        private static void EnsureSuccessStatus(HttpStatusCode statusCode, string body, string contexto)
        {
            if (IsSuccessStatus(statusCode))
                return;

            throw new MsgWarningException($"{contexto} HTTP {(int)statusCode}. {ExtractMessageFromBody(body)}");
        }

        /// <summary>
        /// Returns the first of message, Message, error_description or error from a JSON object
        /// body, or the raw body when it is not a JSON object or none of those fields exists.
        /// </summary>
        private static string ExtractMessageFromBody(string body)
        {
            if (string.IsNullOrWhiteSpace(body))
                return string.Empty;

            var token = TryDeserialize<JObject>(body);
            if (token == null)
                return body;

            return token.Value<string>("message")
                ?? token.Value<string>("Message")
                ?? token.Value<string>("error_description")
                ?? token.Value<string>("error")
                ?? body;
        }

        /// <summary>
        /// Throws the given message when the body is blank, invalid JSON or the literal null.
        /// </summary>
        private static T DeserializeOrThrow<T>(string body, string mensagemErro)
            where T : class
        {
            var result = TryDeserialize<T>(body);
            if (result == null)
                throw new MsgWarningException(mensagemErro);

            return result;
        }

        /// <summary>
        /// Every deserialization failure is swallowed and returns the type's default, so callers
        /// see null instead of an exception.
        /// </summary>
        private static T TryDeserialize<T>(string body)
        {
            if (string.IsNullOrWhiteSpace(body))
                return default;

            try
            {
                return JsonConvert.DeserializeObject<T>(body);
            }
            catch
            {
                return default;
            }
        }

        /// <summary>
        /// Unwraps a body that is a JSON string holding JSON: "\"{\\\"a\\\":1}\"" becomes {"a":1}.
        /// Other bodies are returned trimmed.
        /// </summary>
        private static string NormalizeWrappedJson(string body)
        {
            if (string.IsNullOrWhiteSpace(body))
                return body;

            var trimmed = body.Trim();
            if (trimmed.StartsWith("\"", StringComparison.Ordinal) && trimmed.EndsWith("\"", StringComparison.Ordinal))
            {
                // If the quoted body does not decode to a non-blank string, the trimmed original
                // is returned.
                var unwrapped = TryDeserialize<string>(trimmed);
                if (string.IsNullOrWhiteSpace(unwrapped) == false)
                    return unwrapped;
            }

            return trimmed;
        }

        /// <summary>
        /// Each Ensure method checks only the values its service needs before any request, naming
        /// the missing key and the operation in the error.
        /// </summary>
        private void EnsureQiTechConfigured(string operacao)
        {
            EnsureRequiredValue(_settings.Real.QiTech.BaseUrl, "ConsigApi:Integracoes:Real:QiTech:BaseUrl", operacao);
            EnsureRequiredValue(_settings.Real.QiTech.ApiKey, "ConsigApi:Integracoes:Real:QiTech:ApiKey", operacao);
        }

        private void EnsureCelCoinConfigured(string operacao)
        {
            EnsureRequiredValue(_settings.Real.CelCoin.BaseUrl, "ConsigApi:Integracoes:Real:CelCoin:BaseUrl", operacao);
            EnsureRequiredValue(_settings.Real.CelCoin.ApiKey, "ConsigApi:Integracoes:Real:CelCoin:ApiKey", operacao);
            EnsureRequiredValue(_settings.Real.CelCoin.ProductId, "ConsigApi:Integracoes:Real:CelCoin:ProductId", operacao);
        }

        /// <summary>
        /// J17 needs five values, including the login used for the bearer token and the company id
        /// used in its paths.
        /// </summary>
        private void EnsureJ17Configured(string operacao)
        {
            EnsureRequiredValue(_settings.Real.J17.BaseUrl, "ConsigApi:Integracoes:Real:J17:BaseUrl", operacao);
            EnsureRequiredValue(_settings.Real.J17.ApiKey, "ConsigApi:Integracoes:Real:J17:ApiKey", operacao);
            EnsureRequiredValue(_settings.Real.J17.Username, "ConsigApi:Integracoes:Real:J17:Username", operacao);
            EnsureRequiredValue(_settings.Real.J17.Password, "ConsigApi:Integracoes:Real:J17:Password", operacao);
            EnsureRequiredValue(_settings.Real.J17.CompanyId, "ConsigApi:Integracoes:Real:J17:CompanyId", operacao);
        }

        private void EnsureFgtsConfigured(string operacao)
        {
            EnsureRequiredValue(_settings.Real.Fgts.BaseUrl, "ConsigApi:Integracoes:Real:Fgts:BaseUrl", operacao);
            EnsureRequiredValue(_settings.Real.Fgts.ClientId, "ConsigApi:Integracoes:Real:Fgts:ClientId", operacao);
            EnsureRequiredValue(_settings.Real.Fgts.ClientSecret, "ConsigApi:Integracoes:Real:Fgts:ClientSecret", operacao);
            EnsureRequiredValue(_settings.Real.Fgts.Username, "ConsigApi:Integracoes:Real:Fgts:Username", operacao);
            EnsureRequiredValue(_settings.Real.Fgts.Password, "ConsigApi:Integracoes:Real:Fgts:Password", operacao);
        }

        /// <summary>
        /// Returns the value so callers can validate and read a setting in one expression; the
        /// error text names the operation only when one is given.
        /// </summary>
        private static string EnsureRequiredValue(string value, string key, string operacao = null)
        {
            if (string.IsNullOrWhiteSpace(value) == false)
                return value;

            if (string.IsNullOrWhiteSpace(operacao))
                throw new MsgWarningException($"Parametro obrigatorio nao configurado: {key}.");

            throw new MsgWarningException($"Parametro obrigatorio nao configurado para '{operacao}': {key}.");
        }

        /// <summary>
        /// Joins with exactly one slash: "base/" and "/api/y" give "base/api/y". A blank relative
        /// path returns the base alone.
        /// </summary>
        private static string BuildUrl(string baseUrl, string relativePath)
        {
            string baseClean = (baseUrl ?? string.Empty).TrimEnd('/');
            string relativeClean = (relativePath ?? string.Empty).TrimStart('/');
            if (string.IsNullOrWhiteSpace(relativeClean))
                return baseClean;

            return baseClean + "/" + relativeClean;
        }

        /// <summary>
        /// Expects a non-null value; callers pass it a setting already checked by
        /// EnsureRequiredValue.
        /// </summary>
        private static string AppendSlash(string value)
        {
            return value.EndsWith("/", StringComparison.Ordinal) ? value : value + "/";
        }

        /// <summary>
        /// For the generated clients' ApiException the response body is preferred, since it usually
        /// holds the server's explanation; other exceptions give their message.
        /// </summary>
        private static string GetApiErrorMessage(Exception ex)
        {
            if (ex == null)
                return "Erro desconhecido.";

            if (ex is ConsigJ17.ApiException j17Ex)
                return string.IsNullOrWhiteSpace(j17Ex.Response) ? j17Ex.Message : j17Ex.Response;

            if (ex is ConsigCelCoin.ApiException ccEx)
                return string.IsNullOrWhiteSpace(ccEx.Response) ? ccEx.Message : ccEx.Response;

            return ex.Message;
        }

        /// <summary>
        /// Logs a warning with the current mode, then throws MsgErroException rather than the
        /// MsgWarningException used elsewhere.
        /// </summary>
        private void ThrowIntegracaoNaoConfigurada(string operacao)
        {
            _logger.LogWarning("Integracao indisponivel para operacao {Operacao}. Mode atual: {Mode}", operacao, _settings.Mode);
            throw new MsgErroException(
                $"Integracao '{operacao}' nao configurada para a API REST. Configure 'ConsigApi:Integracoes:Mode=stub' para usar stubs de desenvolvimento ou implemente um provider real.");
        }

        #endregion
    }
}
