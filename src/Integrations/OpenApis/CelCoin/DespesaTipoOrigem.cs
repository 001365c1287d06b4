/*
 * Lists five origin kinds, numbered 0 through 4, each sent as its EnumMember text or its integer.
 * It mirrors ComissaoTipoOrigem exactly, so an integer cast converts between them, with Despesa
 * (0) as the default.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin {
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum DespesaTipoOrigem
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
