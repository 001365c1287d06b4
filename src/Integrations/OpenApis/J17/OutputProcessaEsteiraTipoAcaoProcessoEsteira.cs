namespace IXTEREN.Consig.Integrations.OpenApis
{
    using System = global::System;

    /// <summary>
    /// Action the pipeline step took (OutputProcessaEsteira.tipoAcaoProcessoEsteira). One enum in
    /// the parent namespace serves both generated copies of OutputProcessaEsteira (J17 and CelCoin).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum OutputProcessaEsteiraTipoAcaoProcessoEsteira
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Aprovar")]
        Aprovar = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Reprovar")]
        Reprovar = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Pendenciar")]
        Pendenciar = 2,
    }
}
