namespace IXTEREN.Consig.Services
{
    using IXTEREN.Consig.DML;
    using IXTEREN.Consig.Interfaces.Services;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// Posts a card formalization to the card back office's web service, at the URL the caller
    /// passes. Request body (JSON, enums by name):
    /// { LoginUsuario, Senha, NumeroPropostaKapMug, StatusFormalizacao, Observacao,
    ///   Documentos: [ { NomeArquivo, TipoDocumento, ExtensaoArquivo, Tamanho, ArquivoBase64 } ] }.
    /// Response body: a FormalizacaoCartaoResultado { Status, MensagemErro }; an empty 2xx body
    /// counts as success. Any other reply, or no reply, is Status false with a message.
    /// </summary>
    public sealed class ConsigFormalizacaoGateway : IFormalizacaoGateway
    {
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() }
        };

        private readonly HttpClient _httpClient;

        public ConsigFormalizacaoGateway(HttpClient httpClient)
        {
            _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        }

        public FormalizacaoCartaoResultado AnexarDocumentosCartao(string urlWsFormalizacaoCartao, string loginUsuario, string senha, int numeroPropostaKapMug,
            TiposConsig.StatusFormalizacao statusFormalizacao, string observacao, IList<DocumentoPropostaArquivo> documentos)
        {
            var corpo = new
            {
                LoginUsuario = loginUsuario,
                Senha = senha,
                NumeroPropostaKapMug = numeroPropostaKapMug,
                StatusFormalizacao = statusFormalizacao,
                Observacao = observacao,
                // A document may carry its content as bytes or as Base64; the service gets Base64.
                Documentos = (documentos ?? new List<DocumentoPropostaArquivo>()).Select(d => new
                {
                    d.NomeArquivo,
                    d.TipoDocumento,
                    d.ExtensaoArquivo,
                    d.Tamanho,
                    ArquivoBase64 = !string.IsNullOrWhiteSpace(d.ArquivoBase64) ? d.ArquivoBase64 : Convert.ToBase64String(d.Arquivo ?? Array.Empty<byte>())
                }).ToList()
            };

            try
            {
                using (var request = new HttpRequestMessage(HttpMethod.Post, urlWsFormalizacaoCartao))
                {
                    request.Content = new StringContent(JsonConvert.SerializeObject(corpo, JsonSettings), Encoding.UTF8, "application/json");
                    using (HttpResponseMessage response = _httpClient.SendAsync(request).GetAwaiter().GetResult())
                    {
                        string conteudo = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        bool lido = TryLerResultado(conteudo, out FormalizacaoCartaoResultado resultado);

                        if (response.IsSuccessStatusCode && lido)
                        {
                            return resultado ?? new FormalizacaoCartaoResultado { Status = true };
                        }

                        return new FormalizacaoCartaoResultado
                        {
                            Status = false,
                            MensagemErro = resultado?.MensagemErro
                                ?? (string.IsNullOrWhiteSpace(conteudo) ? $"Formalização do cartão respondeu HTTP {(int)response.StatusCode}." : conteudo)
                        };
                    }
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                return new FormalizacaoCartaoResultado { Status = false, MensagemErro = "Falha na formalização do cartão: " + e.Message };
            }
        }

        /// <summary>
        /// An empty body reads as no result (true, null); a body that is not the result JSON reads
        /// as false.
        /// </summary>
        private static bool TryLerResultado(string conteudo, out FormalizacaoCartaoResultado resultado)
        {
            resultado = null;
            if (string.IsNullOrWhiteSpace(conteudo))
            {
                return true;
            }

            try
            {
                resultado = JsonConvert.DeserializeObject<FormalizacaoCartaoResultado>(conteudo, JsonSettings);
                return true;
            }
            catch (JsonException)
            {
                return false;
            }
        }
    }
}
