/*
 * Picks how the new operation's IOF is computed, with EnumMember texts equal to the names.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    /// <summary>How the IOF of the new operation is computed (RegraRefinRenegCriterioCalculo.tipoCalcIOFNovaOper).</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum RegraRefinRenegCriterioCalculoTipoCalcIOFNovaOper
    {
        /// <summary>
        /// NaoDefinido is 0, the default, and ValorLiberado, value 1, is the one concrete choice.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"NaoDefinido")]
        NaoDefinido = 0,

        [global::System.Runtime.Serialization.EnumMember(Value = @"ValorLiberado")]
        ValorLiberado = 1,
    }
}
