namespace IXTEREN.Consig.Integrations.OpenApis.J17
{
    using System = global::System;

    /// <summary>Simulations of one bank/modality (PartnerSimulationSuccessResponse.response).</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class SimulationModalityGroup
    {
        [Newtonsoft.Json.JsonProperty("bank_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Bank_id { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("modality_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Modality_id { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("modality_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Modality_name { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("simulations", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<PartnerSimulation> Simulations { get; set; } = default!;
    }

    /// <summary>One simulated scenario. Dates are ISO text (yyyy-MM-dd: the bridge parses them with the invariant culture); rates are fractions (0.0199 = 1.99% a month).</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class PartnerSimulation
    {
        [Newtonsoft.Json.JsonProperty("simulation_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Simulation_id { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("number_installments", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Number_installments { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("installment_value", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double Installment_value { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("loan_value", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double Loan_value { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("gross_value", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double Gross_value { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("main_value", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double Main_value { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("total_iof", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double Total_iof { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("nominal_rate_month", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double Nominal_rate_month { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("deposit_date", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Deposit_date { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("first_payment_date", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string First_payment_date { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("last_payment_date", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Last_payment_date { get; set; } = default!;
    }
}
