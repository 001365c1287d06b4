/*
 * Credit type sent in a simulation input, with Privado as its single member.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    /// <summary>Credit type of the simulation (SimularPropostaCelcoinInput.tipoCredito).</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum SimularPropostaCelcoinInputTipoCredito
    {
        /// <summary>
        /// As value 0, Privado is also the enum's default.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"Privado")]
        Privado = 0,
    }
}
