/*
 * Gives the expense type of an instalment, and each member's EnumMember text equals its name.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    /// <summary>Tipo de despesa da parcela (Parcela.tipoDeDespesa).</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ParcelaTipoDeDespesa
    {
        /// <summary>
        /// NaoDefinido is 0, the default value of this enum.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"NaoDefinido")]
        NaoDefinido = 0,

        [global::System.Runtime.Serialization.EnumMember(Value = @"Tarifa")]
        Tarifa = 1,
    }
}
