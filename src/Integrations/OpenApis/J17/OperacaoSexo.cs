namespace IXTEREN.Consig.Integrations.OpenApis.J17
{
    using System = global::System;

    /// <summary>Client's sex (Operacao.sexo).</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum OperacaoSexo
    {
        [System.Runtime.Serialization.EnumMember(Value = @"M")]
        M = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"F")]
        F = 1,
    }
}
