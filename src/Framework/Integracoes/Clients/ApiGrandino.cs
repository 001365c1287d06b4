// GET {UrlApi}/cnpj/{cnpj}  (cnpj digits only; header X-Api-Key: {apiKey}) -> 2xx CnpjCompletoResponse {cnpj,razao_social,nome_fantasia,situacao_cadastral,data_abertura,natureza_juridica,cnae_principal,capital_social,...}
using System;
using System.Net.Http;
using System.Threading.Tasks;
using IXTEREN.Integracoes.Models.ApiGrandino;

namespace IXTEREN.Integracoes.Clients.ApiGrandino
{
    /// <summary>
    /// Grandino company-registry API. A non-2xx status, an unreadable answer, a network error or a
    /// timeout come back as the error branch of the result (with the status and the answer body).
    /// </summary>
    public interface IClientApiGrandino
    {
        /// <summary>GET cnpj/{cnpj}: full registration data of the company.</summary>
        Task<ResultadoApi<CnpjCompletoResponse>> ConsultarCnpjCompletoAsync(string cnpj);
    }

    public static class ClientFactory
    {
        /// <summary>Creates a client for the API at <paramref name="urlApi"/>, sending <paramref name="apiKey"/> as X-Api-Key.</summary>
        public static IClientApiGrandino CreateClient(string urlApi, string apiKey)
        {
            if (string.IsNullOrWhiteSpace(urlApi))
                throw new ArgumentException("URL da API Grandino não informada.", nameof(urlApi));
            if (string.IsNullOrWhiteSpace(apiKey))
                throw new ArgumentException("API key Grandino não informada.", nameof(apiKey));

            var httpClient = new HttpClient(new SocketsHttpHandler { PooledConnectionLifetime = TimeSpan.FromMinutes(5) })
            {
                Timeout = TimeSpan.FromSeconds(60)
            };
            httpClient.DefaultRequestHeaders.Add("X-Api-Key", apiKey);

            return new ClientApiGrandino(httpClient, urlApi);
        }
    }

    internal sealed class ClientApiGrandino : IClientApiGrandino
    {
        private const string Parceiro = "Grandino";

        private readonly HttpClient _httpClient;
        private readonly string _urlApi;

        internal ClientApiGrandino(HttpClient httpClient, string urlApi)
        {
            _httpClient = httpClient;
            _urlApi = urlApi;
        }

        public Task<ResultadoApi<CnpjCompletoResponse>> ConsultarCnpjCompletoAsync(string cnpj)
        {
            var digitos = IXTEREN.Util.Caracter.OnlyNr(cnpj);
            if (digitos.Length == 0)
                throw new ArgumentException("CNPJ não informado.", nameof(cnpj));

            var url = ApiHttp.Combinar(_urlApi, "cnpj/" + Uri.EscapeDataString(digitos));
            return ApiHttp.EnviarAsync<CnpjCompletoResponse>(_httpClient, HttpMethod.Get, url, null, null, Parceiro);
        }
    }
}
