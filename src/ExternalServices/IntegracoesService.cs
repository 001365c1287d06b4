/*
 * Wraps calls to partner HTTP clients for a CNPJ lookup, a credit-decision engine and a payment
 * validation, and builds the request payloads those calls send. Each async method resolves its
 * client from the static ServiceProvider on every call, builds and validates a payload with one of
 * the public Montar methods, awaits the client, and uses Match to return the success value or log
 * and throw an ApiParceiroException that names the partner and its error text. Payload-building
 * methods throw MsgErroException on bad input before any request is made. Worker data is copied
 * into the request by a JSON round trip. The logger is the only instance state.
 */
using System;
using System.Threading.Tasks;
using IXTEREN.Consig.Services;
using IXTEREN.Integracoes.Clients.ApiGrandino;
using IXTEREN.Integracoes.Clients.ApiSolvera;
using IXTEREN.Integracoes.Models.ApiGrandino;
using IXTEREN.Integracoes.Models.ApiSolvera;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using IXTEREN.Padrao.Exceptions;
using Newtonsoft.Json;
using System.Collections.Generic;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using System.Globalization;
using IXTEREN.Padrao.Parametros;

namespace IXTEREN.Consig.ExternalServices;

public class IntegracoesService
{
    /// <summary>
    /// Set by either constructor; the injected constructor substitutes a no-op logger for null, so
    /// log calls below need no null checks.
    /// </summary>
    private readonly ILogger<IntegracoesService> _logger;

    /// <summary>
    /// For callers that cannot inject; the logger is pulled from the static ServiceProvider
    /// instead.
    /// </summary>
    public IntegracoesService()
    {
        _logger = ServiceProvider.GetRequiredService<ILogger<IntegracoesService>>();
    }

    public IntegracoesService(ILogger<IntegracoesService> logger)
    {
        _logger = logger ?? NullLogger<IntegracoesService>.Instance;
    }

    /// <summary>
    /// Returns the container-registered instance rather than a new one, so callers get whatever
    /// logger the container supplies.
    /// </summary>
    public static IntegracoesService CreateClient()
    {
        return ServiceProvider.GetRequiredService<IntegracoesService>();
    }

    public async Task<CnpjCompletoResponse> ConsultarCnpjCompletoAsync(string cnpj)
    {
        // The client is resolved per call instead of being held in a field.
        var _clientApi = ServiceProvider.GetRequiredService<IClientApiGrandino>();

        _logger.LogInformation("Consultando CNPJ completo: {Cnpj}", cnpj);

        var result = await _clientApi.ConsultarCnpjCompletoAsync(cnpj);

        // An error result never yields a return value: the error branch logs and then throws, so
        // callers only ever receive a successful response.
        return result.Match(
            success: success =>
            {
                _logger.LogInformation("CNPJ consultado com sucesso: {Cnpj}", cnpj);

                return success;
            },
            error: error =>
            {
                _logger.LogError("Erro ao consultar CNPJ '{Cnpj}': {Error}", cnpj, error);

                // The exception carries the partner name and the partner's own error text
                // alongside the CNPJ-specific message.
                throw ExceptionFactory.Create<ApiParceiroException>(
                    $"Consulta do CNPJ '{cnpj}' sem sucesso"
                ).AddApiParceiro("Grandino")
                .AddMensagemParceiro(error);
            }
        );
    }

    /// <summary>
    /// Metodo para executar o motor de crédito CLT Solvera
    /// </summary>
    public async Task<AutocontratacaoEnvelopeResponse> ExecutarMotorCreditoCltSolveraAsync(Proposta proposta, QiTechWebhookPrivadoConsultaTrabalhador pConsultaQiTech)
    {
        var clientApi = ServiceProvider.GetRequiredService<IClientApiSolvera>();

        // Validation runs inside the payload builder, so invalid amount, term or worker data
        // throws MsgErroException before the client is called.
        var payload = MontarPayloadMotorCreditoSolvera(proposta, pConsultaQiTech);

        // Serializes the entire payload into the debug log; Key here is the proposal number, which
        // ties this log line to the request.
        _logger.LogDebug("Executando motor de crédito Solvera para proposta {NumeroProposta}. Key: {Key} payload {SerializeObject}", proposta.NumeroProposta, payload.Data.Key, JsonConvert.SerializeObject(payload));

        var result = await clientApi.DecidirAutocontratacaoAsync(payload);

        return result.Match(
            success: success =>
            {
                _logger.LogInformation("Motor de crédito Solvera executado com sucesso para proposta {NumeroProposta}", proposta.NumeroProposta);

                return success;
            },
            error: error =>
            {
                _logger.LogError("Erro ao executar motor de crédito Solvera para proposta {NumeroProposta}: {Error}", proposta.NumeroProposta, error);

                throw ExceptionFactory.Create<ApiParceiroException>(
                    $"Motor de crédito Solvera da proposta '{proposta.NumeroProposta}' sem sucesso"
                ).AddApiParceiro("Solvera")
                .AddMensagemParceiro(error);
            }
        );
    }

    /// <summary>
    /// Efetua a consulta de condições de crédito CLT na Solvera.
    /// </summary>    
    public async Task<AutocontratacaoEnvelopeResponse> ConsultarCondicoesCltSolveraAsync(QiTechWebhookPrivadoConsultaTrabalhador pConsultaQiTech, int pPrazo)
    {
        var _clientApi = ServiceProvider.GetRequiredService<IClientApiSolvera>();

        // Builds a query payload with a random GUID key and zero amount, since no proposal is
        // involved.
        var payload = MontarPayloadConsultaCondicoesSolvera(pConsultaQiTech, pPrazo);

        var _result = await _clientApi.DecidirAutocontratacaoAsync(payload);

        return _result.Match(
            success: success =>
            {
                return success;
            },
            error: error =>
            {
                // Unlike the other calls, the error path does not log, and the message carries no
                // key or proposal number.
                throw ExceptionFactory.Create<ApiParceiroException>("Erro na consulta de condições Solvera").AddApiParceiro("Solvera").AddMensagemParceiro(error);
            }
        );
    }

    /// <summary>
    /// Monta o payload de validacao de pagamento para a Solvera.
    /// </summary>
    public ValidacaoPagamentoRequest MontarPayloadValidacaoPagamentoSolvera(Proposta pProposta, string ccbBase64)
    {
        // The proposal number becomes the request Key, so zero or negative values are rejected up
        // front.
        if (pProposta.NumeroProposta <= 0)
        {
            throw new MsgErroException("Numero da proposta invalido para validacao de pagamento Solvera.");
        }

        if (string.IsNullOrWhiteSpace(ccbBase64))
        {
            throw new MsgErroException("CCB em base64 nao informada para validacao de pagamento Solvera.");
        }

        return new ValidacaoPagamentoRequest
        {
            Data = new ValidacaoPagamentoData
            {
                Key = pProposta.NumeroProposta.ToString(CultureInfo.InvariantCulture),
                DecisionId = pProposta.IdMotorCredito,
                CcbBase64 = ccbBase64
            }
        };
    }

    /// <summary>
    /// Executa a validacao de pagamento na Solvera.
    /// </summary>
    public async Task<ValidacaoPagamentoResponse> ExecutarValidacaoPagamentoSolveraAsync(Proposta pProposta, string ccbBase64)
    {
        var clientApi = ServiceProvider.GetRequiredService<IClientApiSolvera>();
        // Input checks happen here and throw before the client is touched.
        var payload = MontarPayloadValidacaoPagamentoSolvera(pProposta, ccbBase64);

        _logger.LogDebug("Executando validacao de pagamento Solvera para proposta {NumeroProposta}. Key: {Key}", pProposta.NumeroProposta, payload.Data.Key);

        var result = await clientApi.ValidarPagamentoAsync(payload);

        return result.Match(
            success: success =>
            {
                // A response with Validado false still counts as success here and is returned
                // normally, so callers must inspect that flag themselves.
                _logger.LogInformation("Validacao de pagamento Solvera executada com sucesso para proposta {NumeroProposta}. Validado: {Validado}", pProposta.NumeroProposta, success.Data.Validado);
                return success;
            },
            error: error =>
            {
                _logger.LogError("Erro ao executar validacao de pagamento Solvera para proposta {NumeroProposta}: {Error}", pProposta.NumeroProposta, error);

                throw ExceptionFactory.Create<ApiParceiroException>($"Validacao de pagamento Solvera da proposta '{pProposta.NumeroProposta}' sem sucesso")
                    .AddApiParceiro("Solvera")
                    .AddMensagemParceiro(error);
            }
        );
    }

    /// <summary>
    /// Monta o payload JSON para autocontratação na Solvera.
    /// </summary>    
    public AutocontratacaoRequest MontarPayloadMotorCreditoSolvera(Proposta proposta, QiTechWebhookPrivadoConsultaTrabalhador pConsultaQiTech)
    {
        // Chooses between the financed and requested values; the chosen one is both validated and
        // sent as the disbursed amount.
        var _valorDesembolso = BoSolvera.SelecionarValorParaValidacao(proposta.ValorFinanciado, proposta.ValorSolicitado);

        // Must run before the object initializer below, which dereferences pConsultaQiTech.data
        // without its own null check.
        ValidarDadosPayloadSolvera(_valorDesembolso, proposta.Prazo, pConsultaQiTech);

        var _payload = new AutocontratacaoRequest
        {
            Data = new AutocontratacaoData
            {
                Key = proposta.NumeroProposta.ToString(),
                EventDatetime = DateTimeOffset.UtcNow,

                ProposalData = new SolveraProposalData
                {
                    DisbursedIssueAmount = Math.Round(_valorDesembolso, 2),
                    NumberOfInstallments = proposta.Prazo,
                },

                WorkerData = JsonConvert.DeserializeObject<SolveraWorkerData>(
                    JsonConvert.SerializeObject(pConsultaQiTech.data)
                )!
            }
        };

        return _payload;
    }

    /// <summary>
    /// Monta o payload JSON para consulta de condições na Solvera.
    /// </summary>    
    public AutocontratacaoRequest MontarPayloadConsultaCondicoesSolvera(QiTechWebhookPrivadoConsultaTrabalhador pConsultaQiTech, int pPrazo)
    {
        // Only the worker data is checked; pPrazo is sent unvalidated.
        if (pConsultaQiTech?.data == null)
        {
            throw new MsgErroException("Dados do trabalhador não informados. Favor validar se existe uma consulta de margem para este cliente.");

        }

        var _payload = new AutocontratacaoRequest
        {
            Data = new AutocontratacaoData
            {
                Key = Guid.NewGuid().ToString(),
                EventDatetime = DateTimeOffset.UtcNow,

                ProposalData = new SolveraProposalData
                {
                    DisbursedIssueAmount = 0,
                    NumberOfInstallments = pPrazo,
                },

                WorkerData = JsonConvert.DeserializeObject<SolveraWorkerData>(
                    JsonConvert.SerializeObject(pConsultaQiTech.data)
                )!
            }
        };

        return _payload;
    }

    /// <summary>
    /// Valida se os campos essenciais estão preenchidos para envio à Solvera
    /// </summary>
    private static void ValidarDadosPayloadSolvera(double valorDesembolso, int prazo, QiTechWebhookPrivadoConsultaTrabalhador pConsultaQiTech)
    {
        // Collects every problem before throwing so one message reports them all, e.g. amount 0
        // and term 0 produce both texts joined by "; ".
        var inconsistencias = new List<string>();

        if (valorDesembolso <= 0)
        {
            inconsistencias.Add("Valor de desembolso deve ser maior que zero");
        }

        if (prazo <= 0)
        {
            inconsistencias.Add("Número de parcelas deve ser maior que zero");
        }

        if (pConsultaQiTech == null || pConsultaQiTech.data == null)
        {
            inconsistencias.Add("Dados do trabalhador não informados! Favor validar se existe uma consulta de margem para este cliente!");
        }

        if (inconsistencias.Count > 0)
        {
            throw new MsgErroException($"Dados inconsistentes para envio ao motor de crédito Solvera: {string.Join("; ", inconsistencias)}.");
        }

        return;
    }

    /// <summary>
    /// Valida se um campo string não está vazio
    /// </summary>
    private static void AdicionarCampoObrigatorio(List<string> inconsistencias, string valor, string nomeCampo)
    {
        if (string.IsNullOrWhiteSpace(valor))
        {
            inconsistencias.Add($"{nomeCampo} não informado");
        }
    }

    /// <summary>
    /// Valida se um campo DateTime não é nulo/vazio
    /// </summary>
    private static void AdicionarDataObrigatoria(List<string> inconsistencias, DateTime valor, string nomeCampo)
    {
        if (valor == default(DateTime) || valor == DateTime.MinValue)
        {
            inconsistencias.Add($"{nomeCampo} não informada");
        }
    }
}
