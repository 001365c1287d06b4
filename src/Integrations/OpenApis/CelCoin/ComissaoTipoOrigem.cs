/*
 * Lists five origin kinds, numbered 0 through 4, exchanged with CelCoin as the EnumMember text or
 * the integer. DespesaTipoOrigem has the same names and numbers, and Despesa, at 0, is the default
 * of both.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin {
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ComissaoTipoOrigem
    {
        [global::System.Runtime.Serialization.EnumMember(Value = @"Despesa")]
        Despesa = 0,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Comissao")]
        Comissao = 1,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Origem4")]
        Origem4 = 2,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Origem5")]
        Origem5 = 3,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Fornecedor")]
        Fornecedor = 4,
    }
}
