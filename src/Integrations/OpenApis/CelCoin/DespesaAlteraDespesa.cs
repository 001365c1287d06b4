namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    /// <summary>Possíveis ações quando clicar no botão de despesas de operação (Despesa.alteraDespesa); same list as ComissaoAlteraDespesa.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum DespesaAlteraDespesa
    {
        [global::System.Runtime.Serialization.EnumMember(Value = @"Cadastro")]
        Cadastro = 0,

        [global::System.Runtime.Serialization.EnumMember(Value = @"Nao")]
        Nao = 1,

        [global::System.Runtime.Serialization.EnumMember(Value = @"Outros")]
        Outros = 2,

        [global::System.Runtime.Serialization.EnumMember(Value = @"CadastroOutros")]
        CadastroOutros = 3,
    }
}
