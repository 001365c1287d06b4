/*
 * Picks the discount type for instalments not yet due, with EnumMember texts equal to the member
 * names.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    /// <summary>Discount type for instalments still to fall due (RegraRefinRenegCriterioCalculo.tipoDescParcsVencer).</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum RegraRefinRenegCriterioCalculoTipoDescParcsVencer
    {
        /// <summary>
        /// NaoDefinido is 0, the default, and Percentual, value 1, is the one concrete choice.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"NaoDefinido")]
        NaoDefinido = 0,

        [global::System.Runtime.Serialization.EnumMember(Value = @"Percentual")]
        Percentual = 1,
    }
}
