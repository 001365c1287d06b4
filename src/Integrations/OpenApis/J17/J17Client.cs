// J17 (CLT private payroll) REST client. Paths are relative to BaseUrl; every call sends the headers
// "Sistema: {sistema}", "X-Api-Key: {apiKey}" and "Accept: application/json"; bodies are JSON.
//   POST /proposals                                                                   body IXTEREN.Consig.DML.CreateProposalRequest -> 2xx CreateProposalSuccessResponse
//   POST /proposals/{proposalId}/simulation?bank_id={bankId}&modality_id={modalityId} body PartnerSimulationRequest                  -> 2xx PartnerSimulationSuccessResponse
//   GET  /proposals/{proposalId}/terms                                                (no body)                                     -> 2xx the terms HTML (text/html, or a JSON string)
//   POST /proposals/{proposalId}/sign                                                 body IXTEREN.Consig.DML.SignTermsRequest ({}) -> 2xx (body ignored)
//   POST /proposals/{proposalId}/next                                                 (no body)                                     -> 2xx (body ignored)
// Any other status throws ApiException (StatusCode, Response = body).
namespace IXTEREN.Consig.Integrations.OpenApis.J17
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class J17Client
    {
        private string _baseUrl = "";
        private System.Net.Http.HttpClient _httpClient;
        private System.Lazy<Newtonsoft.Json.JsonSerializerSettings> _settings;

        public J17Client(string baseUrl, System.Net.Http.HttpClient httpClient)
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

        /// <summary>Creates a proposal for the client at J17 (POST /proposals).</summary>
        public virtual System.Threading.Tasks.Task<CreateProposalSuccessResponse> ProposalsAsync(int sistema, string apiKey, global::IXTEREN.Consig.DML.CreateProposalRequest body)
        {
            return ProposalsAsync(sistema, apiKey, body, System.Threading.CancellationToken.None);
        }

        public virtual async System.Threading.Tasks.Task<CreateProposalSuccessResponse> ProposalsAsync(int sistema, string apiKey, global::IXTEREN.Consig.DML.CreateProposalRequest body, System.Threading.CancellationToken cancellationToken)
        {
            if (body == null)
                throw new System.ArgumentNullException("body");

            var answer = await SendAsync(System.Net.Http.HttpMethod.Post, "proposals", sistema, apiKey, body, cancellationToken).ConfigureAwait(false);
            return Deserialize<CreateProposalSuccessResponse>(answer);
        }

        /// <summary>Simulates the proposal for one bank and modality (POST /proposals/{proposalId}/simulation).</summary>
        public virtual System.Threading.Tasks.Task<PartnerSimulationSuccessResponse> SimulationAsync(int sistema, string apiKey, int proposalId, int bankId, int modalityId, PartnerSimulationRequest body)
        {
            return SimulationAsync(sistema, apiKey, proposalId, bankId, modalityId, body, System.Threading.CancellationToken.None);
        }

        public virtual async System.Threading.Tasks.Task<PartnerSimulationSuccessResponse> SimulationAsync(int sistema, string apiKey, int proposalId, int bankId, int modalityId, PartnerSimulationRequest body, System.Threading.CancellationToken cancellationToken)
        {
            if (body == null)
                throw new System.ArgumentNullException("body");

            var path = "proposals/" + ToPathSegment(proposalId)
                + "/simulation?bank_id=" + ToPathSegment(bankId)
                + "&modality_id=" + ToPathSegment(modalityId);

            var answer = await SendAsync(System.Net.Http.HttpMethod.Post, path, sistema, apiKey, body, cancellationToken).ConfigureAwait(false);
            return Deserialize<PartnerSimulationSuccessResponse>(answer);
        }

        /// <summary>Gets the terms of the proposal as HTML (GET /proposals/{proposalId}/terms).</summary>
        public virtual System.Threading.Tasks.Task<string> TermsAsync(string proposalId, int sistema, string apiKey)
        {
            return TermsAsync(proposalId, sistema, apiKey, System.Threading.CancellationToken.None);
        }

        public virtual async System.Threading.Tasks.Task<string> TermsAsync(string proposalId, int sistema, string apiKey, System.Threading.CancellationToken cancellationToken)
        {
            if (proposalId == null)
                throw new System.ArgumentNullException("proposalId");

            var answer = await SendAsync(System.Net.Http.HttpMethod.Get, "proposals/" + ToPathSegment(proposalId) + "/terms", sistema, apiKey, null, cancellationToken).ConfigureAwait(false);

            // The terms may come as the HTML itself or wrapped in a JSON string.
            var trimmed = (answer.Text ?? string.Empty).TrimStart();
            if (trimmed.StartsWith("\"", System.StringComparison.Ordinal))
                return Deserialize<string>(answer);

            return answer.Text;
        }

        /// <summary>Signs (accepts) the terms of the proposal (POST /proposals/{proposalId}/sign).</summary>
        public virtual System.Threading.Tasks.Task SignAsync(string proposalId, int sistema, string apiKey, global::IXTEREN.Consig.DML.SignTermsRequest body)
        {
            return SignAsync(proposalId, sistema, apiKey, body, System.Threading.CancellationToken.None);
        }

        public virtual async System.Threading.Tasks.Task SignAsync(string proposalId, int sistema, string apiKey, global::IXTEREN.Consig.DML.SignTermsRequest body, System.Threading.CancellationToken cancellationToken)
        {
            if (proposalId == null)
                throw new System.ArgumentNullException("proposalId");
            if (body == null)
                throw new System.ArgumentNullException("body");

            await SendAsync(System.Net.Http.HttpMethod.Post, "proposals/" + ToPathSegment(proposalId) + "/sign", sistema, apiKey, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>Moves the proposal to its next status (POST /proposals/{proposalId}/next).</summary>
        public virtual System.Threading.Tasks.Task NextAsync(int proposalId, int sistema, string apiKey)
        {
            return NextAsync(proposalId, sistema, apiKey, System.Threading.CancellationToken.None);
        }

        public virtual async System.Threading.Tasks.Task NextAsync(int proposalId, int sistema, string apiKey, System.Threading.CancellationToken cancellationToken)
        {
            await SendAsync(System.Net.Http.HttpMethod.Post, "proposals/" + ToPathSegment(proposalId) + "/next", sistema, apiKey, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends one request and returns the answer body. Throws ApiException when the status is not
        /// 2xx, with the status and the body.
        /// </summary>
        private async System.Threading.Tasks.Task<(int Status, string Text)> SendAsync(System.Net.Http.HttpMethod method, string relativePath, int sistema, string apiKey, object body, System.Threading.CancellationToken cancellationToken)
        {
            var url = BaseUrl.TrimEnd('/') + "/" + relativePath;

            using (var request = new System.Net.Http.HttpRequestMessage(method, new System.Uri(url, System.UriKind.RelativeOrAbsolute)))
            {
                request.Headers.TryAddWithoutValidation("Sistema", sistema.ToString(System.Globalization.CultureInfo.InvariantCulture));
                if (apiKey != null)
                    request.Headers.TryAddWithoutValidation("X-Api-Key", apiKey);
                request.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                if (body != null)
                {
                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(body, JsonSerializerSettings);
                    var content = new System.Net.Http.StringContent(json);
                    content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request.Content = content;
                }
                else if (method == System.Net.Http.HttpMethod.Post)
                {
                    request.Content = new System.Net.Http.StringContent(string.Empty);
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

        private static string ToPathSegment(object value)
        {
            var text = System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            return System.Uri.EscapeDataString(text ?? string.Empty);
        }
    }
}
