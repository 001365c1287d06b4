namespace IXTEREN.Consig.Integrations.OpenApis.J17
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class PartnerSimulationRequest 
    {
        [Newtonsoft.Json.JsonProperty("requested_amount", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double Requested_amount { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("requested_installments", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<int> Requested_installments { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("first_payment_date", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string First_payment_date { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("nominal_rate_month", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double Nominal_rate_month { get; set; } = default!;
    }
}
