/*
 * Checks the consignment enums against the short codes the data layer writes and reads, and the
 * attribute readers on pipeline processes and proposal kinds. Each test calls the static
 * converters of TiposConsig or the enum extension methods directly, then asserts a round trip, the
 * fallback taken for an unknown code, or the attribute value read. The tests share no state and
 * can run in any order.
 */
using IXTEREN.Consig.DML;
using IXTEREN.Consig.DML.Tipos;
using IXTEREN.Clientes;
using IXTEREN.Util.Tipos;
using IXTEREN.Util.DML;
using Xunit;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.Tests
{
    /// <summary>The enum codes the DAL writes to and reads from the database.</summary>
    public class TiposConsigTests
    {
        [Fact]
        public void SituacaoProposta_IdaEVoltaPeloCodigo()
        {
            foreach (TipoSituacaoProposta situacao in new[] { TipoSituacaoProposta.Cadastro, TipoSituacaoProposta.Aprovado, TipoSituacaoProposta.Reprovado })
            {
                // Round trip from enum to code and back through two separate readers, the string
                // overload of the converter and the generic default-value extension, so both must
                // agree on every code written.
                string codigo = ConverterTipoSituacaoProposta(situacao);
                Assert.Equal(situacao, ConverterTipoSituacaoProposta(codigo));
                Assert.Equal(situacao, codigo.GetEnumValueFromDefaultValue<TipoSituacaoProposta>());
            }
        }

        [Fact]
        public void TipoSituacao_CodigoDesconhecidoDaAtivo_ETodosTemCodigoProprio()
        {
            Assert.Equal(TipoSituacao.Ativo, ConverterTipoSituacao("X"));
            Assert.Equal("T", ConverterTipoSituacao(TipoSituacao.Todos));
            Assert.Equal(TipoSituacao.Inativo, ConverterTipoSituacao("N"));
        }

        [Fact]
        public void ValorPadraoDesconhecido_DaOPrimeiroMembroNoDAL_EErroNaExtensao()
        {
            // The data layer's EnumUtil returns Nenhuma for a value no member declares, whereas
            // the generic extension throws ArgumentException for the same kind of input, so
            // callers must know which reader they use.
            Assert.Equal(IXTEREN.Padrao.Tipos.LayoutConsignacao._38,
                EnumUtil.GetEnumByDefaultValue("38", typeof(IXTEREN.Padrao.Tipos.LayoutConsignacao)));
            Assert.Equal(IXTEREN.Padrao.Tipos.LayoutConsignacao.Nenhuma,
                EnumUtil.GetEnumByDefaultValue("nao-existe", typeof(IXTEREN.Padrao.Tipos.LayoutConsignacao)));
            Assert.Throws<System.ArgumentException>(() => "nao-existe".GetEnumValueFromDefaultValue<TipoSituacaoProposta>());
        }

        [Fact]
        public void ProcessoEsteira_LeOsAtributosDeLoteERetorno()
        {
            Assert.False(ProcessoEsteira.NaoDefinido.GetPermiteAlterarProcessamentoEmLote());
            Assert.True(ProcessoEsteira.WsFuncaoCadastro.GetPermiteAlterarProcessamentoEmLote());
            Assert.False(ProcessoEsteira.WsFuncaoCadastro.GetPermiteAlterarRetornoDeFluxo());
            Assert.True(ProcessoEsteira.WsFuncaoAcionaEsteira.GetPermiteAlterarRetornoDeFluxo());
        }

        [Fact]
        public void ProcessoEsteira_IntegracaoVinculadaEAlteracaoDeDadosDoCliente()
        {
            Assert.True(ProcessoEsteira.BPOAverbacao.IsIntegracaoAPI(IntegracaoAPI.SantandoBoletos));
            Assert.False(ProcessoEsteira.BPOAverbacao.IsIntegracaoAPI(IntegracaoAPI.QiTech));
            Assert.False(ProcessoEsteira.NaoDefinido.IsIntegracaoAPI(IntegracaoAPI.SantandoBoletos));
            // A value outside the enum, 99999, yields false rather than an exception.
            Assert.False(((ProcessoEsteira)99999).IsIntegracaoAPI(IntegracaoAPI.SantandoBoletos));
            Assert.True(ProcessoEsteira.QiSignFormalizacao.PermiteAlteracaoDadosClientes());
            Assert.False(ProcessoEsteira.WsFuncaoCadastro.PermiteAlteracaoDadosClientes());
            Assert.True(TipoProposta.Retencao.IsPropostaRefin());
            Assert.False(TipoProposta.Portabilidade.IsPropostaRefin());
        }
    }
}
