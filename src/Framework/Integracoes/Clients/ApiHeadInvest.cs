// No HTTP path yet: the library only registers this client (ServiceProvider.AddIntegracaoHeadInvest) and calls nothing on it.
// Auth when it is used: HTTP Basic with Username:Password; base address = UrlApi.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Microsoft.Extensions.Options;

namespace IXTEREN.Integracoes.Clients.ApiHeadInvest
{
    /// <summary>Address and credentials of the HeadInvest API (bound through IOptions).</summary>
    public class ClientApiHeadInvestConfiguration
    {
        public string UrlApi { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }

    /// <summary>HeadInvest API client. The library registers it but calls no operation on it.</summary>
    public interface IClientApiHeadInvest
    {
    }

    /// <summary>
    /// Typed HttpClient for HeadInvest: the base address falls back to UrlApi and every request
    /// carries HTTP Basic credentials built from Username and Password.
    /// </summary>
    public class ClientApiHeadInvest : IClientApiHeadInvest
    {
        private readonly HttpClient _httpClient;
        private readonly ClientApiHeadInvestConfiguration _configuration;

        public ClientApiHeadInvest(HttpClient httpClient, IOptions<ClientApiHeadInvestConfiguration> options)
        {
            _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            _configuration = options?.Value ?? new ClientApiHeadInvestConfiguration();

            if (_httpClient.BaseAddress == null && !string.IsNullOrWhiteSpace(_configuration.UrlApi))
                _httpClient.BaseAddress = new Uri(_configuration.UrlApi.TrimEnd('/') + "/");

            if (!string.IsNullOrWhiteSpace(_configuration.Username))
            {
                var credenciais = Convert.ToBase64String(Encoding.UTF8.GetBytes(_configuration.Username + ":" + _configuration.Password));
                _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credenciais);
            }
        }
    }
}
