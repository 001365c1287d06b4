using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace IXTEREN.Integracoes
{
    /// <summary>
    /// Why a partner call failed: the HTTP status (null when no answer came back, e.g. a network
    /// error or a timeout), a short message, and the partner's answer body as received.
    /// </summary>
    public sealed class ErroApi
    {
        public ErroApi(int? statusCode, string mensagem, string conteudo)
        {
            StatusCode = statusCode;
            Mensagem = mensagem;
            Conteudo = conteudo;
        }

        /// <summary>HTTP status of the answer; null when there was no answer.</summary>
        public int? StatusCode { get; }

        public string Mensagem { get; }

        /// <summary>The answer body exactly as the partner sent it (may be empty).</summary>
        public string Conteudo { get; }

        /// <summary>"HTTP 422: {body}" or, without an answer, the message alone.</summary>
        public override string ToString()
        {
            if (StatusCode == null)
                return Mensagem;

            var detalhe = string.IsNullOrWhiteSpace(Conteudo) ? Mensagem : Conteudo;
            return $"HTTP {StatusCode}: {detalhe}";
        }

        /// <summary>Lets the error be passed wherever the partner's message text is expected.</summary>
        public static implicit operator string(ErroApi erro)
        {
            return erro?.ToString();
        }
    }

    /// <summary>
    /// Outcome of a partner call: either the deserialised answer or an <see cref="ErroApi"/>.
    /// Callers branch with <see cref="Match{TResult}"/>.
    /// </summary>
    public sealed class ResultadoApi<T>
    {
        private ResultadoApi(bool sucesso, T valor, ErroApi erro)
        {
            Sucesso = sucesso;
            Valor = valor;
            Erro = erro;
        }

        public bool Sucesso { get; }

        public T Valor { get; }

        public ErroApi Erro { get; }

        public static ResultadoApi<T> Ok(T valor)
        {
            return new ResultadoApi<T>(true, valor, null);
        }

        public static ResultadoApi<T> Falha(ErroApi erro)
        {
            if (erro == null)
                throw new ArgumentNullException(nameof(erro));

            return new ResultadoApi<T>(false, default, erro);
        }

        public TResult Match<TResult>(Func<T, TResult> success, Func<ErroApi, TResult> error)
        {
            if (success == null)
                throw new ArgumentNullException(nameof(success));
            if (error == null)
                throw new ArgumentNullException(nameof(error));

            return Sucesso ? success(Valor) : error(Erro);
        }
    }

    /// <summary>JSON-over-HTTP plumbing shared by the partner clients.</summary>
    internal static class ApiHttp
    {
        internal static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        /// <summary>Joins a base address and a relative path with exactly one slash between them.</summary>
        internal static Uri Combinar(string baseUrl, string caminho)
        {
            if (string.IsNullOrWhiteSpace(baseUrl))
                throw new InvalidOperationException("URL base da API não configurada.");

            return new Uri(baseUrl.TrimEnd('/') + "/" + caminho.TrimStart('/'));
        }

        /// <summary>
        /// Sends the request (body serialised as JSON when given) and reads the answer. A 2xx answer
        /// is deserialised into <typeparamref name="T"/>; any other status, an unreadable answer, a
        /// network error or a timeout becomes a failed result carrying the status and the body.
        /// </summary>
        internal static async Task<ResultadoApi<T>> EnviarAsync<T>(HttpClient httpClient, HttpMethod metodo, Uri url, object corpo, ILogger logger, string parceiro)
        {
            using (var request = new HttpRequestMessage(metodo, url))
            {
                request.Headers.Accept.ParseAdd("application/json");

                if (corpo != null)
                {
                    var json = JsonConvert.SerializeObject(corpo, JsonSettings);
                    request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                }

                HttpResponseMessage response;
                try
                {
                    response = await httpClient.SendAsync(request).ConfigureAwait(false);
                }
                catch (HttpRequestException ex)
                {
                    logger?.LogError(ex, "Falha de comunicação com a API {Parceiro}: {Metodo} {Url}", parceiro, metodo, url);
                    return ResultadoApi<T>.Falha(new ErroApi(null, $"Falha de comunicação com a API {parceiro}: {ex.Message}", null));
                }
                catch (TaskCanceledException ex)
                {
                    logger?.LogError(ex, "Tempo esgotado na chamada à API {Parceiro}: {Metodo} {Url}", parceiro, metodo, url);
                    return ResultadoApi<T>.Falha(new ErroApi(null, $"Tempo esgotado na chamada à API {parceiro}.", null));
                }

                using (response)
                {
                    var status = (int)response.StatusCode;
                    var conteudo = response.Content == null
                        ? string.Empty
                        : await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    logger?.LogDebug("API {Parceiro} {Metodo} {Url} respondeu {Status}", parceiro, metodo, url, status);

                    if (!response.IsSuccessStatusCode)
                    {
                        return ResultadoApi<T>.Falha(new ErroApi(status, $"A API {parceiro} respondeu com o status {status}.", conteudo));
                    }

                    if (string.IsNullOrWhiteSpace(conteudo))
                    {
                        return ResultadoApi<T>.Falha(new ErroApi(status, $"A API {parceiro} não retornou conteúdo.", conteudo));
                    }

                    try
                    {
                        var valor = JsonConvert.DeserializeObject<T>(conteudo, JsonSettings);
                        if (valor == null)
                            return ResultadoApi<T>.Falha(new ErroApi(status, $"A API {parceiro} não retornou conteúdo.", conteudo));

                        return ResultadoApi<T>.Ok(valor);
                    }
                    catch (JsonException ex)
                    {
                        logger?.LogError(ex, "Resposta inválida da API {Parceiro}: {Metodo} {Url}", parceiro, metodo, url);
                        return ResultadoApi<T>.Falha(new ErroApi(status, $"Resposta inválida da API {parceiro}: {ex.Message}", conteudo));
                    }
                }
            }
        }
    }
}
