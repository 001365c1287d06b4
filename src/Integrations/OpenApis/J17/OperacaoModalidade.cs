namespace IXTEREN.Consig.Integrations.OpenApis.J17
{
    using System = global::System;

    /// <summary>Credit modality of the operation (Operacao.modalidade).</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum OperacaoModalidade
    {
        [System.Runtime.Serialization.EnumMember(Value = @"CLT")]
        Clt = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"FGTS")]
        Fgts = 1,
    }
}
