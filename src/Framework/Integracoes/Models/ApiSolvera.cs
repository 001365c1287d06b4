using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IXTEREN.Integracoes.Models.ApiSolvera
{
    /// <summary>Body of POST autocontratacao/decidir: {"data": {...}}.</summary>
    public class AutocontratacaoRequest
    {
        [JsonProperty("data")]
        public AutocontratacaoData Data { get; set; }
    }

    public class AutocontratacaoData
    {
        /// <summary>Request key: the proposal number, or a new GUID for a conditions query.</summary>
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("event_datetime")]
        public DateTimeOffset EventDatetime { get; set; }

        [JsonProperty("proposal_data")]
        public SolveraProposalData ProposalData { get; set; }

        [JsonProperty("worker_data")]
        public SolveraWorkerData WorkerData { get; set; }
    }

    public class SolveraProposalData
    {
        /// <summary>Amount to disburse; 0 when only the conditions are asked for.</summary>
        [JsonProperty("disbursed_issue_amount")]
        public double DisbursedIssueAmount { get; set; }

        [JsonProperty("number_of_installments")]
        public int NumberOfInstallments { get; set; }
    }

    /// <summary>
    /// The worker record of the QiTech margin query, passed on as it came (snake_case keys). The
    /// fields the engine keys on are typed; every other field is kept in <see cref="OutrosCampos"/>
    /// and written back unchanged.
    /// </summary>
    public class SolveraWorkerData
    {
        [JsonProperty("document_number")]
        public string DocumentNumber { get; set; }

        [JsonProperty("registration_number")]
        public string RegistrationNumber { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("birth_date")]
        public string BirthDate { get; set; }

        [JsonProperty("admission_date")]
        public string AdmissionDate { get; set; }

        [JsonProperty("employer_document_number")]
        public string EmployerDocumentNumber { get; set; }

        [JsonProperty("base_margin_amount")]
        public double BaseMarginAmount { get; set; }

        [JsonProperty("available_margin_amount")]
        public double AvailableMarginAmount { get; set; }

        [JsonExtensionData]
        public IDictionary<string, JToken> OutrosCampos { get; set; } = new Dictionary<string, JToken>();
    }

    /// <summary>Answer of POST autocontratacao/decidir: {"data": {...}}.</summary>
    public class AutocontratacaoEnvelopeResponse
    {
        [JsonProperty("data")]
        public AutocontratacaoResponseData Data { get; set; }
    }

    /// <summary>The engine's decision and the ranges it allows for the worker.</summary>
    public class AutocontratacaoResponseData
    {
        [JsonProperty("decision_id")]
        public string DecisionId { get; set; }

        /// <summary>False rejects the worker; null means no verdict (the ranges still apply).</summary>
        [JsonProperty("approved")]
        public bool? Approved { get; set; }

        [JsonProperty("prazo_min")]
        public int PrazoMin { get; set; }

        [JsonProperty("prazo_max")]
        public int PrazoMax { get; set; }

        [JsonProperty("valor_parcela_min")]
        public double ValorParcelaMin { get; set; }

        [JsonProperty("valor_parcela_max")]
        public double ValorParcelaMax { get; set; }

        [JsonProperty("valor_liberado_min")]
        public double ValorLiberadoMin { get; set; }

        [JsonProperty("valor_liberado_max")]
        public double ValorLiberadoMax { get; set; }

        /// <summary>Premium per term: key = term in months as text ("36"), value = fraction (0.02 = 2%).</summary>
        [JsonProperty("agio_por_prazo")]
        public Dictionary<string, double> AgioPorPrazo { get; set; } = new Dictionary<string, double>();
    }

    /// <summary>Body of POST pagamento/validar: {"data": {...}}.</summary>
    public class ValidacaoPagamentoRequest
    {
        [JsonProperty("data")]
        public ValidacaoPagamentoData Data { get; set; }
    }

    public class ValidacaoPagamentoData
    {
        /// <summary>The proposal number.</summary>
        [JsonProperty("key")]
        public string Key { get; set; }

        /// <summary>The engine decision the proposal was made under (Proposta.IdMotorCredito).</summary>
        [JsonProperty("decision_id")]
        public string DecisionId { get; set; }

        [JsonProperty("ccb_base64")]
        public string CcbBase64 { get; set; }
    }

    /// <summary>Answer of POST pagamento/validar: {"data": {...}}.</summary>
    public class ValidacaoPagamentoResponse
    {
        [JsonProperty("data")]
        public ValidacaoPagamentoResponseData Data { get; set; }
    }

    public class ValidacaoPagamentoResponseData
    {
        /// <summary>The partner's verdict on the payment.</summary>
        [JsonProperty("validado")]
        public bool Validado { get; set; }

        [JsonProperty("mensagem")]
        public string Mensagem { get; set; }
    }
}
