/*
 * Lists when the operation-expense button is shown, and each member's EnumMember attribute holds
 * its exact wire text.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin
{
    /// <summary>Quando exibe o botão de despesas de operação (Despesa.exibe); same list as ComissaoExibe.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum DespesaExibe
    {
        /// <summary>
        /// The numbers here differ from DespesaAlteraDespesa: casting its Cadastro (0) by number
        /// gives CadastroOutros here, so convert between the two by name.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"CadastroOutros")]
        CadastroOutros = 0,

        [global::System.Runtime.Serialization.EnumMember(Value = @"Cadastro")]
        Cadastro = 1,

        [global::System.Runtime.Serialization.EnumMember(Value = @"Outros")]
        Outros = 2,

        [global::System.Runtime.Serialization.EnumMember(Value = @"NaoExibir")]
        NaoExibir = 3,
    }
}
