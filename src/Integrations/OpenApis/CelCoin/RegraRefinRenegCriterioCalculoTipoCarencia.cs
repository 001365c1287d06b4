/*
 * Gives the unit, days or months, in which the grace period is counted, with EnumMember texts
 * equal to the names.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    /// <summary>Unit of the grace period (RegraRefinRenegCriterioCalculo.tipoCarencia).</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum RegraRefinRenegCriterioCalculoTipoCarencia
    {
        /// <summary>
        /// Dias is 0, the enum's default value.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"Dias")]
        Dias = 0,

        [global::System.Runtime.Serialization.EnumMember(Value = @"Meses")]
        Meses = 1,
    }
}
