/*
 * Has two members, Normal and VRG, and each member's EnumMember text equals its name.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    /// <summary>Tipo de parcela LEASING (Parcela.tipoDeParcela).</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ParcelaTipoDeParcela
    {
        /// <summary>
        /// Normal is 0, the enum's default value.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"Normal")]
        Normal = 0,

        [global::System.Runtime.Serialization.EnumMember(Value = @"VRG")]
        VRG = 1,
    }
}
