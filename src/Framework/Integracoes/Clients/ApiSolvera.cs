// POST {HttpClient.BaseAddress}/autocontratacao/decidir  body AutocontratacaoRequest {"data":{key,event_datetime,proposal_data,worker_data}} -> 2xx AutocontratacaoEnvelopeResponse {"data":{decision_id,approved,prazo_min,...}}
// POST {HttpClient.BaseAddress}/pagamento/validar  body ValidacaoPagamentoRequest {"data":{key,decision_id,ccb_base64}} -> 2xx ValidacaoPagamentoResponse {"data":{validado,mensagem}}
// Auth: header X-Api-Key (and User-Agent, timeout) are set on the HttpClient by ServiceProvider.AddIntegracaoSolvera.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using IXTEREN.Integracoes.Models.ApiSolvera;
using Microsoft.Extensions.Logging;

namespace IXTEREN.Integracoes.Clients.ApiSolvera
{
    /// <summary>
    /// Solvera credit engine. Each call answers a <see cref="ResultadoApi{T}"/>: a non-2xx status,
    /// an unreadable answer, a network error or a timeout come back as the error branch (with the
    /// status and the answer body), not as an exception.
    /// </summary>
    public interface IClientApiSolvera
    {
        /// <summary>POST autocontratacao/decidir: the engine's decision and allowed ranges for the worker.</summary>
        Task<ResultadoApi<AutocontratacaoEnvelopeResponse>> DecidirAutocontratacaoAsync(AutocontratacaoRequest request);

        /// <summary>POST pagamento/validar: asks the partner to validate the payment of a signed CCB.</summary>
        Task<ResultadoApi<ValidacaoPagamentoResponse>> ValidarPagamentoAsync(ValidacaoPagamentoRequest request);
    }

    public static class ClientFactory
    {
        /// <summary>Options the caller states when creating the client.</summary>
        public sealed class Options
        {
            /// <summary>
            /// Whether the caller's handler skips certificate validation. The HttpClient, and so its
            /// handler, is built by the caller; the factory does not change it.
            /// </summary>
            public bool IgnoreServerCertificateErrors { get; set; }

            /// <summary>True when the base address is Solvera's sandbox (only logged).</summary>
            public bool Sandbox { get; set; }
        }

        /// <summary>
        /// Wraps an HttpClient whose BaseAddress is the Solvera API root and whose default headers
        /// already carry the credentials.
        /// </summary>
        public static IClientApiSolvera CreateClient(HttpClient httpClient, Options options, ILogger logger)
        {
            if (httpClient == null)
                throw new ArgumentNullException(nameof(httpClient));

            return new ClientApiSolvera(httpClient, options ?? new Options(), logger);
        }
    }

    internal sealed class ClientApiSolvera : IClientApiSolvera
    {
        private const string Parceiro = "Solvera";
        internal const string CaminhoDecidir = "autocontratacao/decidir";
        internal const string CaminhoValidarPagamento = "pagamento/validar";

        private readonly HttpClient _httpClient;
        private readonly ClientFactory.Options _options;
        private readonly ILogger _logger;

        internal ClientApiSolvera(HttpClient httpClient, ClientFactory.Options options, ILogger logger)
        {
            _httpClient = httpClient;
            _options = options;
            _logger = logger;

            if (_options.Sandbox)
                _logger?.LogInformation("Cliente da API Solvera criado em modo sandbox: {BaseAddress}", _httpClient.BaseAddress);
        }

        public Task<ResultadoApi<AutocontratacaoEnvelopeResponse>> DecidirAutocontratacaoAsync(AutocontratacaoRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            return ApiHttp.EnviarAsync<AutocontratacaoEnvelopeResponse>(_httpClient, HttpMethod.Post, Url(CaminhoDecidir), request, _logger, Parceiro);
        }

        public Task<ResultadoApi<ValidacaoPagamentoResponse>> ValidarPagamentoAsync(ValidacaoPagamentoRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            return ApiHttp.EnviarAsync<ValidacaoPagamentoResponse>(_httpClient, HttpMethod.Post, Url(CaminhoValidarPagamento), request, _logger, Parceiro);
        }

        private Uri Url(string caminho)
        {
            if (_httpClient.BaseAddress == null)
                throw new InvalidOperationException("URL da API Solvera não configurada no HttpClient (BaseAddress).");

            return ApiHttp.Combinar(_httpClient.BaseAddress.ToString(), caminho);
        }
    }
}
