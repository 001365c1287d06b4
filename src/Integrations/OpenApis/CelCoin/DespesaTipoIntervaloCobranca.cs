/*
 * Names how often an expense is charged, with EnumMember texts equal to the member names.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    /// <summary>Charging interval of an expense (Despesa.tipoIntervaloCobranca).</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum DespesaTipoIntervaloCobranca
    {
        /// <summary>
        /// As value 0, Unica is what default(DespesaTipoIntervaloCobranca) gives.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"Unica")]
        Unica = 0,

        [global::System.Runtime.Serialization.EnumMember(Value = @"Mensal")]
        Mensal = 1,
    }
}
