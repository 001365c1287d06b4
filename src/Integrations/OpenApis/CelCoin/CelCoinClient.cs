// CelCoin (private payroll) REST client. Paths are relative to BaseUrl; every call sends the headers
// "Sistema: {sistema}" and "Accept: application/json"; X-Api-Key and the optional Bearer token are default
// headers of the HttpClient the caller passes (ConsigIntegrationBridge.CreateCelCoinClient). Bodies are JSON.
//   POST /simulacao                        body SimularPropostaCelcoinInput                          -> 2xx Simulacao (the fields of IXTEREN.Calculos.DML.Simulacao)
//   GET  /balance/{productId}/{taxpayerId} (no body)                                                 -> 2xx IXTEREN.Consig.DML.CelcoinBalanceResponse
//   POST /permission                       body IXTEREN.Consig.DML.CelcoinAuthorizationPermissionRequest -> 2xx CelcoinAuthorizationPermissionResponse
// Any other status throws ApiException (StatusCode, Response = body).
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class Client
    {
        private string _baseUrl = "";
        private System.Net.Http.HttpClient _httpClient;
        private System.Lazy<Newtonsoft.Json.JsonSerializerSettings> _settings;

        public Client(string baseUrl, System.Net.Http.HttpClient httpClient)
        {
            BaseUrl = baseUrl;
            _httpClient = httpClient ?? throw new System.ArgumentNullException(nameof(httpClient));
            _settings = new System.Lazy<Newtonsoft.Json.JsonSerializerSettings>(CreateSerializerSettings);
        }

        private Newtonsoft.Json.JsonSerializerSettings CreateSerializerSettings()
        {
            var settings = new Newtonsoft.Json.JsonSerializerSettings();
            UpdateJsonSerializerSettings(settings);
            return settings;
        }

        public string BaseUrl
        {
            get { return _baseUrl; }
            set { _baseUrl = value ?? string.Empty; }
        }

        protected Newtonsoft.Json.JsonSerializerSettings JsonSerializerSettings { get { return _settings.Value; } }

        partial void UpdateJsonSerializerSettings(Newtonsoft.Json.JsonSerializerSettings settings);

        /// <summary>Simulates a private-payroll loan (POST /simulacao).</summary>
        public virtual System.Threading.Tasks.Task<Simulacao> SimularPropostaAsync(int sistema, SimularPropostaCelcoinInput body)
        {
            return SimularPropostaAsync(sistema, body, System.Threading.CancellationToken.None);
        }

        public virtual async System.Threading.Tasks.Task<Simulacao> SimularPropostaAsync(int sistema, SimularPropostaCelcoinInput body, System.Threading.CancellationToken cancellationToken)
        {
            if (body == null)
                throw new System.ArgumentNullException("body");

            var answer = await SendAsync(System.Net.Http.HttpMethod.Post, "simulacao", sistema, body, cancellationToken).ConfigureAwait(false);
            return Deserialize<Simulacao>(answer);
        }

        /// <summary>Worker's available balance (margin) per employment link (GET /balance/{productId}/{taxpayerId}).</summary>
        public virtual System.Threading.Tasks.Task<global::IXTEREN.Consig.DML.CelcoinBalanceResponse> BalanceAsync(string productId, string taxpayerId, int sistema)
        {
            return BalanceAsync(productId, taxpayerId, sistema, System.Threading.CancellationToken.None);
        }

        public virtual async System.Threading.Tasks.Task<global::IXTEREN.Consig.DML.CelcoinBalanceResponse> BalanceAsync(string productId, string taxpayerId, int sistema, System.Threading.CancellationToken cancellationToken)
        {
            if (productId == null)
                throw new System.ArgumentNullException("productId");
            if (taxpayerId == null)
                throw new System.ArgumentNullException("taxpayerId");

            var path = "balance/" + ToPathSegment(productId) + "/" + ToPathSegment(taxpayerId);
            var answer = await SendAsync(System.Net.Http.HttpMethod.Get, path, sistema, null, cancellationToken).ConfigureAwait(false);
            return Deserialize<global::IXTEREN.Consig.DML.CelcoinBalanceResponse>(answer);
        }

        /// <summary>Asks the worker for the payroll-data authorisation (POST /permission).</summary>
        public virtual System.Threading.Tasks.Task<CelcoinAuthorizationPermissionResponse> PermissionAsync(int sistema, global::IXTEREN.Consig.DML.CelcoinAuthorizationPermissionRequest body)
        {
            return PermissionAsync(sistema, body, System.Threading.CancellationToken.None);
        }

        public virtual async System.Threading.Tasks.Task<CelcoinAuthorizationPermissionResponse> PermissionAsync(int sistema, global::IXTEREN.Consig.DML.CelcoinAuthorizationPermissionRequest body, System.Threading.CancellationToken cancellationToken)
        {
            if (body == null)
                throw new System.ArgumentNullException("body");

            var answer = await SendAsync(System.Net.Http.HttpMethod.Post, "permission", sistema, body, cancellationToken).ConfigureAwait(false);
            return Deserialize<CelcoinAuthorizationPermissionResponse>(answer);
        }

        /// <summary>Current state of the worker's authorisation for the product (GET /permission/{productId}/{taxpayerId}).</summary>
        public virtual async System.Threading.Tasks.Task<CelcoinAuthorizationPermissionResponse> PermissionStatusAsync(string productId, string taxpayerId, int sistema)
        {
            var path = "permission/" + ToPathSegment(productId) + "/" + ToPathSegment(taxpayerId);
            var answer = await SendAsync(System.Net.Http.HttpMethod.Get, path, sistema, null, System.Threading.CancellationToken.None).ConfigureAwait(false);
            return Deserialize<CelcoinAuthorizationPermissionResponse>(answer);
        }

        /// <summary>
        /// Sends one request and returns the status and the answer body. Throws ApiException when
        /// the status is not 2xx, with the status and the body.
        /// </summary>
        private async System.Threading.Tasks.Task<(int Status, string Text)> SendAsync(System.Net.Http.HttpMethod method, string relativePath, int sistema, object body, System.Threading.CancellationToken cancellationToken)
        {
            var url = BaseUrl.TrimEnd('/') + "/" + relativePath;

            using (var request = new System.Net.Http.HttpRequestMessage(method, new System.Uri(url, System.UriKind.RelativeOrAbsolute)))
            {
                request.Headers.TryAddWithoutValidation("Sistema", sistema.ToString(System.Globalization.CultureInfo.InvariantCulture));
                request.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                if (body != null)
                {
                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(body, JsonSerializerSettings);
                    var content = new System.Net.Http.StringContent(json);
                    content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request.Content = content;
                }

                using (var response = await _httpClient.SendAsync(request, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
                {
                    var status = (int)response.StatusCode;
                    var text = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (status < 200 || status >= 300)
                    {
                        throw new ApiException("The HTTP status code of the response was not expected (" + status + ").", status, text, GetHeaders(response), null);
                    }

                    return (status, text);
                }
            }
        }

        private T Deserialize<T>((int Status, string Text) answer)
        {
            var text = answer.Text;
            if (string.IsNullOrWhiteSpace(text))
                throw new ApiException("Response was null which was not expected.", answer.Status, text, null, null);

            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(text, JsonSerializerSettings);
            }
            catch (Newtonsoft.Json.JsonException exception)
            {
                throw new ApiException("Could not deserialize the response body string as " + typeof(T).FullName + ".", answer.Status, text, null, exception);
            }
        }

        private static System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> GetHeaders(System.Net.Http.HttpResponseMessage response)
        {
            var headers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<string>>();
            foreach (var item in response.Headers)
                headers[item.Key] = item.Value;
            if (response.Content != null)
            {
                foreach (var item in response.Content.Headers)
                    headers[item.Key] = item.Value;
            }
            return headers;
        }

        private static string ToPathSegment(string value)
        {
            return System.Uri.EscapeDataString(value ?? string.Empty);
        }
    }
}
