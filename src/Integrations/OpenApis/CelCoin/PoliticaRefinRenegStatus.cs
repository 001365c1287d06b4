/*
 * States whether a refinancing or renegotiation policy is active or inactive, with EnumMember
 * texts equal to the names.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    /// <summary>Status of a refinancing/renegotiation policy (PoliticaRefinReneg.status).</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum PoliticaRefinRenegStatus
    {
        /// <summary>
        /// Ativa is 0, so default(PoliticaRefinRenegStatus) is Ativa.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"Ativa")]
        Ativa = 0,

        [global::System.Runtime.Serialization.EnumMember(Value = @"Inativa")]
        Inativa = 1,
    }
}
