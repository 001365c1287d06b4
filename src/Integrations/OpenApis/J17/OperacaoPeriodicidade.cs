namespace IXTEREN.Consig.Integrations.OpenApis.J17
{
    using System = global::System;

    /// <summary>Instalment periodicity of the operation (Operacao.periodicidade).</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum OperacaoPeriodicidade
    {
        [System.Runtime.Serialization.EnumMember(Value = @"mensal")]
        Mensal = 0,
    }
}
