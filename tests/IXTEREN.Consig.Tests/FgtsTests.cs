/*
 * Tests the FGTS withdrawal-advance simulation, the partner request and reply mappings, the bridge
 * gateways and BoPropostaFgtsWorkflow against the running stub, on one static service provider
 * built once from StubFixture's in-memory configuration. Each test builds its own Cenario, which
 * inserts a fresh employer, promoter, product, financing table and, on request, a pipeline with a
 * login, so tests do not share rows. Direct BoSimulacaoFGTS tests must call CarregarParametros,
 * DefinirSaldoFGTS and DefinirParcelasFGTS in that order before simulating or building a partner
 * request. Workflow tests go through Simular, and the proposal tests through NovaProposta, which
 * needs a scenario built with esteira: true. Tests that switch the process-wide client sigla put
 * the previous value back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Acesso.DML;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.DML.Exceptions;
using IXTEREN.Consig.Interfaces.Services;
using IXTEREN.Consig.Services;
using IXTEREN.Dados;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Util;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using static IXTEREN.Consig.DML.TiposConsig;
using Cliente = IXTEREN.Consig.DML.Cliente;
using Despesa = IXTEREN.Calculos.DML.Despesa;
using LayoutConsignacao = IXTEREN.Padrao.Tipos.LayoutConsignacao;
using Produto = IXTEREN.Consig.DML.Produto;
using Sigla = IXTEREN.Clientes.Sigla;
using TipoAcaoProcessoEsteira = IXTEREN.Padrao.Tipos.TipoAcaoProcessoEsteira;
using TipoCalculoDespesa = IXTEREN.Util.DML.JDEnum.TipoCalculoDespesa;
using TipoDocumento = IXTEREN.Consig.DML.TiposConsig.TipoDocumento;
using TipoPessoa = IXTEREN.Padrao.DML.Tipos.TipoPessoa;
using TipoProposta = IXTEREN.Consig.DML.TiposConsig.TipoProposta;

namespace IXTEREN.Consig.Tests
{
    /// <summary>
    /// FGTS anniversary-withdrawal advance: the local calculation from withdrawal periods, the J17 / Peak / QiTech
    /// payloads and replies, the bridge's FGTS paths and the gateways forwarding to them, and
    /// BoPropostaFgtsWorkflow against the running stubs/PartnerApis.
    /// </summary>
    public class FgtsTests : IClassFixture<StubFixture>
    {
        // Workers of stubs/PartnerApis/data/trabalhadores.json.
        private const string CpfMaria = "52601815906";   // FGTS 9350.00, withdrawals every 1 April from 2520.00; TC eligible
        private const string CpfJoao = "08301661305";    // FGTS 23800.00; two earlier FGTS operations (TC not eligible)
        private const string CpfAna = "18609139034";     // no anniversary withdrawal
        private const string CpfRoberto = "99603082430"; // FGTS 480.00: withdrawals every 1 January from 240.00, halving
        /// <summary>
        /// Birth dates passed alongside the matching CPF constants; Workflow_SimulacaoRecusada
        /// expects the WSFuncaoSistemas simulation to fail with a generic message when
        /// NascimentoMaria is moved by one day.
        /// </summary>
        private static readonly DateTime NascimentoMaria = new DateTime(1986, 4, 17);
        private static readonly DateTime NascimentoJoao = new DateTime(1979, 11, 2);
        private static readonly DateTime NascimentoRoberto = new DateTime(1968, 1, 30);

        /// <summary>
        /// Shared by every Cenario and NovoCliente; Next(100000000, 999999999) excludes its upper
        /// bound, so user codes run from 100000000 to 999999998 and always have nine digits.
        /// </summary>
        private static readonly Random Aleatorio = new Random();

        /// <summary>The library's start in real mode against the stub (StubFixture's settings), built once.</summary>
        private static readonly Lazy<IServiceProvider> Provedor = new Lazy<IServiceProvider>(() =>
        {
            // Lazy's default thread-safety mode runs this factory at most once, so every test
            // instance (xUnit creates one per test) resolves services from the same container.
            var servicos = new ServiceCollection();
            // ConfigureDI registers the library's services from the key/value pairs
            // StubFixture.Configuracao returns, which point the partner clients at the stub.
            ConfigurationService.ConfigureDI(servicos, new ConfigurationBuilder().AddInMemoryCollection(StubFixture.Configuracao()).Build());
            return servicos.BuildServiceProvider();
        });

        /// <summary>
        /// GetRequiredService throws InvalidOperationException when the type is not registered, so
        /// a missing registration fails the test at resolution rather than with a null.
        /// </summary>
        private static T Servico<T>() => Provedor.Value.GetRequiredService<T>();

        /// <summary>
        /// Resolved again on each call; whether this is a new instance depends on the lifetime
        /// ConfigureDI gave the registration.
        /// </summary>
        private static BoPropostaFgtsWorkflow Workflow() => Servico<BoPropostaFgtsWorkflow>();

        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so the suffix is the first 8, e.g.
        /// "Esteira FGTS 3f2a9c1b"; the names stay distinct between runs against the same database.
        /// </summary>
        private static string Unico(string prefixo) => prefixo + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Runs a statement on the data access of the named system (BPOCONSIG or BPOACECONSIG here)
        /// and discards the DataSet, so it serves only for INSERT and UPDATE set-up.
        /// </summary>
        private static void Sql(string sistema, string sql) => FactoryDados.CreateDALDados(sistema).GetDataSet("", sql);

        /// <summary>
        /// FGTS pipeline: 1 awaits approval (phase 1; client data may change): approve to 2, reject to 4; 2 takes the bank
        /// data (phase 2): approve to 3, reject to 4; 3 and 4 end it.
        /// </summary>
        private static int NovaEsteira()
        {
            var bo = new BoEsteira();
            // IncluirEsteira returns the new pipeline's code, which the activities and the
            // product's CodigoEsteira then refer to.
            int codigo = bo.IncluirEsteira(new Esteira { NomeEsteira = Unico("Esteira FGTS") });
            // Builds an activity whose approval moves to numero + 1 and whose rejection always
            // moves to 4; e.g. activity 1 approves to 2, activity 2 approves to 3, and both reject
            // to 4. NumeroFase equals the activity number, and the tests pair activity n with a
            // user whose phase list holds "0n".
            AtividadeEsteira Atividade(int numero, string descricao, ProcessoEsteira processo) => new AtividadeEsteira
            {
                NumeroAtividade = numero, DescricaoAtividade = descricao, NumeroFase = numero, ProcessoEsteira = processo, ValidaFase = true,
                AcaoProcessoEsteira = TipoAcaoProcessoEsteira.Aprovar, AtividadeAPR = numero + 1, AtividadeAPRF = numero + 1, SituacaoAPR = "APR",
                AcaoRepProcessoEsteira = TipoAcaoProcessoEsteira.Aprovar, AtividadeREP = 4, SituacaoREP = "REP",
                HoraMaximaAprovacao = "23:59", PermiteAprovacaoConsecutiva = true, DescricaoVisualizacaoExterna = descricao
            };
            // Activities 3 and 4 carry no process and share phase 3, so a proposal that reaches
            // them has nothing left to approve; AtividadeAtual reads 3 after final approval and 4
            // after rejection.
            bo.AtualizarAtividadesEsteira(codigo, "teste", new AtividadesEsteira
            {
                Atividade(1, "Aguarda aprovacao", ProcessoEsteira.LanlaLorAguardaAprovacaoExterna),
                Atividade(2, "Dados bancarios", ProcessoEsteira.LanlaLorAtualizarDadosBancarios),
                new AtividadeEsteira { NumeroAtividade = 3, DescricaoAtividade = "Aprovada", NumeroFase = 3 },
                new AtividadeEsteira { NumeroAtividade = 4, DescricaoAtividade = "Reprovada", NumeroFase = 3 }
            });
            return codigo;
        }

        /// <summary>An employer, promoter, product and financing table registered for one test.</summary>
        private sealed class Cenario
        {
            /// <summary>
            /// Code returned by IncluirEmpregador; also sent as the employer of every simulation
            /// and of the workflow's validation data.
            /// </summary>
            public int Empregador;
            /// <summary>
            /// Promoter code; its string form keys the financing table, so
            /// ConsultarTabelasFinanciamento finds exactly this scenario's table.
            /// </summary>
            public int Promotora;
            public Produto Produto;
            public TabelaFinanciamento Tabela;
            /// <summary>
            /// Stays 0 unless the constructor is asked for a pipeline; the product stores it as
            /// CodigoEsteira.
            /// </summary>
            public int Esteira;
            /// <summary>
            /// Random nine-digit code written to USUARIO when esteira is set, and sent as the
            /// operator on proposals and observations.
            /// </summary>
            public readonly int CodigoUsuario = Aleatorio.Next(100000000, 999999999);
            /// <summary>
            /// "fgts" plus 10 hex digits, 14 characters in all; the workflow's visibility checks
            /// compare it with the login that recorded the proposal.
            /// </summary>
            public readonly string Login = "fgts" + Guid.NewGuid().ToString("N").Substring(0, 10);

            /// <summary>
            /// motor selects the product's simulation engine; valorTCProduto and valorTCTabela are
            /// fixed TC amounts; parcelaMinima and parcelaMaxima become the employer's instalment
            /// limits; prazo is the table's term and tipoIoc the product's IOF rule.
            /// </summary>
            public Cenario(TipoCalculoSimulacao motor = TipoCalculoSimulacao.LanlaLor, double valorTCProduto = 0, double valorTCTabela = 0,
                double parcelaMinima = 100, double parcelaMaxima = 0, int prazo = 10, TipoIOC tipoIoc = TipoIOC.Isento, bool esteira = false)
            {
                // The employer uses the FGTS margin layout; its ValorMinimoParcela and
                // ValorMaximoParcela are the limits DefinirParcelasFGTS applies to each
                // withdrawal.
                Empregador = new BoEmpregador().IncluirEmpregador(new Empregador
                {
                    LayoutConsignacao = LayoutConsignacao.MargemFGTS, NomeEmpregador = Unico("EMPREGADOR FGTS"), CNPJ = string.Empty, PercentualMargem = 100,
                    ValorMinimoParcela = parcelaMinima, ValorMaximoParcela = parcelaMaxima, DiaCorte = 15, DiaVencimento = 10,
                    QuantidadeDeContratos = 5, PrazoMaximo = 0, CodigoExterno = Unico("EMPR")
                });
                // IncluirPromotora takes its data positionally and returns the new promoter's
                // code.
                Promotora = new BoPromotora().IncluirPromotora("0", Unico("Promotora FGTS"), "11222333000181", "01001000", "Rua A", "10", "", "Centro",
                    "Sao Paulo", "SP", "11", "33334444", "11", "999998888", new List<string> { "fgts@x.com" }, 0, Unico("PROM"), "", false, false,
                    "341", "1234", "56789", "0", "teste", "Gerente", "", "", "", "", null);
                // This block runs before the product is inserted, because the product takes the
                // pipeline code in CodigoEsteira.
                if (esteira)
                {
                    // The login works for the promoter (origin 'P' of product Consignado) and has a user record.
                    Sql("BPOACECONSIG", $"INSERT INTO ORIGEM_USUARIO (OUPRODUTO, OULOGIN, OUTPORIG, OUCODORIG) VALUES (1, '{Login}', 'P', '{Promotora}')");
                    // The user row in the consignment database carries the same login and
                    // CodigoUsuario the tests later pass to the workflow.
                    Sql("BPOCONSIG", $"INSERT INTO USUARIO (USCODUSU, USLOGIN, USNOMEUSU) VALUES ({CodigoUsuario}, '{Login}', 'Usuario {Login}')");
                    Esteira = NovaEsteira();
                }
                var bo = new BoProduto();
                // IncluirProduto returns the product's code; the TC is a fixed amount and IOF is
                // financed, which SimulacaoFGTS_TCDaTabelaOuDoProdutoEIOF checks under
                // Decreto2219.
                int codigo = bo.IncluirProduto(new Produto
                {
                    NomeProduto = Unico("FGTS"), TipoProduto = TipoProduto.FGTS, CodigoEsteira = Esteira, TipoCalculoSimulacao = motor, TipoIOC = tipoIoc,
                    FinanciaIOC = true, IdadeMinima = 18, IdadeMaxima = 80, ValorMinimoOperacao = 100, ValorMaximoOperacao = 50000,
                    TipoValorTC = TipoValor.Fixo, ValorTC = valorTCProduto, TipoValorSeguro = TipoValor.Fixo, PrefixoOperacao = string.Empty,
                    MascaraOperacao = string.Empty, IDTemplateCCB = string.Empty
                });
                // Read back so that Produto holds the stored record, which the bridge and workflow
                // calls receive.
                Produto = bo.ConsultarProduto(codigo);
                // "F" plus 8 hex digits, 9 characters in all, unique per scenario.
                string codigoTabela = "F" + Guid.NewGuid().ToString("N").Substring(0, 8);
                var boTabela = new BoTabelaFinanciamento();
                // The table is registered for new proposals of this promoter and employer, at 1.8
                // % a month with coefficient 0 and its own fixed TC.
                boTabela.IncluirTabelaFinanciamento((int)TipoProposta.Nova, Promotora.ToString(), Empregador, "teste", new TabelaFinanciamento
                {
                    CodigoProduto = codigo, CodigoTabela = codigoTabela, NomeTabela = "Tabela " + codigoTabela, Prazo = prazo, Coeficiente = 0,
                    Taxa = 1.8, ValorTC = valorTCTabela, TipoValorTC = TipoValor.Fixo, ExibirTabelaSimulacao = true
                });
                // Single throws unless exactly one table matches; the promoter and employer are
                // fresh, so the only match is the table just inserted, with its stored ID.
                Tabela = boTabela.ConsultarTabelasFinanciamento((int)TipoProposta.Nova, Promotora.ToString(), Empregador).Single();
            }

            /// <summary>A user of this login working in the given pipeline phases ("01").</summary>
            public Usuario Usuario(params string[] fases) =>
                new Usuario { Login = Login, CodigoUsuario = CodigoUsuario, AlcadaUsuario = new AlcadaUsuario { Fases = fases } };

            /// <summary>
            /// Builds the simulation from codes only; CarregarParametros must then load the
            /// product, employer and table before any other step.
            /// </summary>
            public BoSimulacaoFGTS Simulacao(double valorSolicitado = 0, int prazo = 0) =>
                new BoSimulacaoFGTS(Produto.CodigoProduto, Tabela.ID, Tabela.CodigoTabela, TipoProposta.Nova, Empregador, valorSolicitado, prazo);
        }

        /// <summary>Yearly withdrawals, the first one month from today.</summary>
        private static List<FuncaoFGTSRequestListaPeriodoSaque> Periodos(params double[] valores) =>
            valores.Select((v, i) => new FuncaoFGTSRequestListaPeriodoSaque
            {
                NumeroParcela = (i + 1).ToString(), DataRepasse = DateTime.Today.AddMonths(1).AddYears(i).ToString("yyyy-MM-dd"), Valor = v, ValorReal = v
            }).ToList();

        /// <summary>Present value at the base date (next business day) of the given instalments at a monthly rate, days / 30.</summary>
        private static double ValorPresente(IEnumerable<(DateTime Vencimento, double Valor)> parcelas, double taxaMensal)
        {
            // The base date comes from DiaUtil.ProximoDiaUtil(DateTime.Today), so the days counted
            // depend on the calendar that helper uses.
            DateTime dataBase = IXTEREN.Back.DML.DiaUtil.ProximoDiaUtil(DateTime.Today);
            // Each instalment is discounted by (1 + rate/100)^(days/30) and only the sum is
            // rounded; e.g. 1800 due 60 days after the base date at 1.8 % is 1800 / 1.018² ≈
            // 1736.91.
            return Math.Round(parcelas.Sum(p => p.Valor / Math.Pow(1 + taxaMensal / 100, (p.Vencimento - dataBase).TotalDays / 30.0)), 2);
        }

        /// <summary>The values, in order, to the cent; the last to a few cents, as it settles the rounded principal carried to its date.</summary>
        private static void Proximos(double[] esperados, IEnumerable<double> valores)
        {
            var lista = valores.ToList();
            // The count is checked first, so a missing or extra instalment fails here rather than
            // on an index.
            Assert.Equal(esperados.Length, lista.Count);
            for (int i = 0; i < esperados.Length; i++)
            {
                // 0.011 lets every value but the last differ by one cent; the last may differ by
                // up to three cents.
                double tolerancia = i == esperados.Length - 1 ? 0.03 : 0.011;
                Assert.InRange(lista[i], esperados[i] - tolerancia, esperados[i] + tolerancia);
            }
        }

        [Fact]
        public void SimulacaoFGTS_ParcelasDosSaquesEAntecipacaoLocal()
        {
            // A product TC of 30 with an employer minimum of 100 and maximum of 2000, so
            // withdrawals outside those limits are visible in the instalments.
            var c = new Cenario(valorTCProduto: 30, parcelaMinima: 100, parcelaMaxima: 2000);
            var bo = c.Simulacao();
            // CarregarParametros loads the product, the employer (its Codigo is a string) and the
            // table the constructor named by code.
            bo.CarregarParametros();
            Assert.Equal((c.Produto.CodigoProduto, c.Empregador.ToString(), c.Tabela.CodigoTabela), (bo.Produto.CodigoProduto, bo.Empregador.Codigo, bo.TabelaDeFinanciamento.CodigoTabela));

            // 80.00 is under the minimum and skipped; 2600.00 is capped at 2000.00; the term becomes the count kept.
            var periodos = Periodos(1800, 80, 1500, 2600);
            // DefinirSaldoFGTS takes the withdrawals, and DefinirParcelasFGTS then turns those
            // within the employer's limits into instalments.
            bo.DefinirSaldoFGTS(periodos);
            bo.DefinirParcelasFGTS();
            // Instalments are renumbered after the skip, and 2600 enters at the 2000 maximum
            // instead of being dropped.
            Assert.Equal(new[] { (1, 1800.0), (2, 1500.0), (3, 2000.0) }, bo.ParcelasFGTS.Select(p => (p.Numero, p.ValorParcela)));
            // Each kept instalment keeps the due date of its own withdrawal, so the dates of the
            // first, third and fourth periods remain.
            Assert.Equal(new[] { periodos[0], periodos[2], periodos[3] }.Select(p => DateTime.Parse(p.DataRepasse)), bo.ParcelasFGTS.Select(p => p.DataVencimento));
            // Prazo follows the three instalments kept, not the four withdrawals sent.
            Assert.Equal(3, bo.Prazo);

            // Every withdrawal advanced: the instalments are the withdrawals (the last one settles the rounded
            // principal), the principal their present value.
            var total = bo.SimularPropostaFGTS(1.8, 0, false, false);
            Proximos(new[] { 1800.0, 1500.0, 2000.0 }, total.Parcelas.Select(p => p.ValorParcela));
            // The principal is compared with the local present-value helper to one decimal place.
            Assert.Equal(ValorPresente(bo.ParcelasFGTS.Select(p => (p.DataVencimento, p.ValorParcela)), 1.8), total.ValorPrincipal, 1);
            // With no TC and an exempt product, nothing separates the principal from the net
            // amount.
            Assert.Equal(total.ValorPrincipal, total.ValorLiquido);
            Assert.Equal(0, total.ValorIOC);
            Assert.Empty(total.Despesas);

            // A requested amount: withdrawals advanced only up to it, the last one trimmed; the product's TC is financed.
            var parcial = c.Simulacao(valorSolicitado: 2500);
            parcial.CarregarParametros();
            parcial.DefinirSaldoFGTS(Periodos(1800, 80, 1500, 2600));
            parcial.DefinirParcelasFGTS();
            // Here the third argument is true and the product's TC of 30 becomes the only expense.
            var simulacao = parcial.SimularPropostaFGTS(1.8, 2500, true, false);
            Assert.Equal(2, simulacao.Parcelas.Count);
            Assert.Equal(1800.0, simulacao.Parcelas[0].ValorParcela);
            // The first 1800 is advanced whole and the second is trimmed to somewhere below its
            // 1500, which the range bounds.
            Assert.InRange(simulacao.Parcelas[1].ValorParcela, 0.01, 1499.99);
            Assert.Equal(2500, simulacao.ValorPrincipal, 1);
            var tc = Assert.Single(simulacao.Despesas);
            Assert.Equal((TipoCalculoDespesa.TCP, 30.0), (tc.TipoCalculo, tc.Valor));
            // The amount financed is the requested principal less the TC: 2500 - 30 = 2470.
            Assert.Equal(2500 - 30, simulacao.ValorFinanciado, 1);
        }

        // The employer limits, the requested amount, the customers' first-withdrawal minimum.
        [Fact]
        public void SimulacaoFGTS_RecusasDasParcelas()
        {
            // Only a minimum of 100 is set, so withdrawals are kept or skipped on that limit
            // alone.
            var c = new Cenario(parcelaMinima: 100);

            // Runs the full load-balance-instalments sequence; an AlertaSimulacaoException from
            // those steps propagates to the caller's Assert.Throws.
            BoSimulacaoFGTS Parcelas(double valorSolicitado, params double[] valores)
            {
                var bo = c.Simulacao(valorSolicitado);
                bo.CarregarParametros();
                bo.DefinirSaldoFGTS(Periodos(valores));
                bo.DefinirParcelasFGTS();
                return bo;
            }

            // The total counts the skipped withdrawals too (50 + 500 = 550).
            Assert.Equal(1, Parcelas(550, 50, 500).ParcelasFGTS.Count);
            // 551 is one more than the 550 total, which is enough to refuse it.
            var maior = Assert.Throws<AlertaSimulacaoException>(() => Parcelas(551, 50, 500));
            Assert.Contains("Valor Solicitado não pode ser maior que Valor Disponível", maior.Message);
            // A withdrawal equal to the minimum is not an instalment.
            var nenhuma = Assert.Throws<AlertaSimulacaoException>(() => Parcelas(0, 100, 90));
            Assert.Contains("Nenhum vencimento", nenhuma.Message);

            // ElsaNor, employer on the FGTS margin layout: a first withdrawal under the minimum stops the simulation.
            Assert.Equal(1, Parcelas(0, 50, 500).ParcelasFGTS.Count);
            // Ambiente.SiglaCliente is process-wide state; the previous value is saved here and
            // put back in finally, so later tests run under the client they expect.
            var anterior = Ambiente.SiglaCliente;
            Ambiente.DefineSiglaCliente(Sigla.Clientes.ElsaNor);
            try
            {
                // With this client the same 50 first withdrawal raises an alert instead of being
                // skipped.
                var primeira = Assert.Throws<AlertaSimulacaoException>(() => Parcelas(0, 50, 500));
                Assert.Contains("primeira parcela", primeira.Message);
                // A first withdrawal of 150 is above the minimum, so both withdrawals become
                // instalments.
                Assert.Equal(2, Parcelas(0, 150, 500).ParcelasFGTS.Count);
            }
            finally
            {
                Ambiente.DefineSiglaCliente(anterior);
            }
        }

        // The TC and minimum operation value of the table against the product's; the product's IOF.
        [Fact]
        public void SimulacaoFGTS_TCDaTabelaOuDoProdutoEIOF()
        {
            // Product values that the table-or-product rule falls back on: a fixed TC of 30 and a
            // minimum of 500.
            var produto = new Produto { ValorTC = 30, TipoValorTC = TipoValor.Fixo, ValorMinimoOperacao = 500 };

            // A table with a non-zero TC supplies the minimum, the TC and its type, and the
            // message names the financing table as their source.
            BoSimulacaoFGTS.ValidarConsultaTabFinOuProduto(new TabelaFinanciamento { ValorTC = 2.5, TipoValorTC = TipoValor.Percentual, ValorMinimoOperacao = 800 },
                produto, out double minimo, out double valorTC, out TipoValor tipoTC, out string mensagem);
            Assert.Equal((800.0, 2.5, TipoValor.Percentual), (minimo, valorTC, tipoTC));
            Assert.Contains("tabela de financiamento", mensagem);

            // A table TC of 0 makes the rule take the product's TC and type, and the message names
            // the product.
            BoSimulacaoFGTS.ValidarConsultaTabFinOuProduto(new TabelaFinanciamento { ValorTC = 0, TipoValorTC = TipoValor.Percentual, ValorMinimoOperacao = 500 },
                produto, out minimo, out valorTC, out tipoTC, out mensagem);
            Assert.Equal((500.0, 30.0, TipoValor.Fixo), (minimo, valorTC, tipoTC));
            Assert.Contains("este produto", mensagem);

            // In the simulation, the table's TC replaces the product's only with RegraProdutoOuTabFin.
            var c = new Cenario(valorTCProduto: 30, valorTCTabela: 45);
            // Returns the single expense of a two-withdrawal simulation with TC charged;
            // regraProdutoETabFin is passed as the fourth argument.
            Despesa Tc(bool regraProdutoETabFin)
            {
                var bo = c.Simulacao();
                bo.CarregarParametros();
                bo.DefinirSaldoFGTS(Periodos(1000, 1000));
                bo.DefinirParcelasFGTS();
                return Assert.Single(bo.SimularPropostaFGTS(1.8, 0, true, regraProdutoETabFin).Despesas);
            }
            Assert.Equal(30.0, Tc(false).Valor);
            Assert.Equal(45.0, Tc(true).Valor);

            // IOF only for a product under decree 2219, financed: the amount released is the principal less it.
            var comIof = new Cenario(tipoIoc: TipoIOC.Decreto2219).Simulacao();
            comIof.CarregarParametros();
            comIof.DefinirSaldoFGTS(Periodos(1000, 1000));
            comIof.DefinirParcelasFGTS();
            var simulacao = comIof.SimularPropostaFGTS(1.8, 0, false, false);
            // The range only checks that some IOF was computed for two withdrawals of 1000.
            Assert.InRange(simulacao.ValorIOC, 1, 100);
            // With IOF financed, the amount financed is the principal less the IOF, to two
            // decimals.
            Assert.Equal(simulacao.ValorPrincipal - simulacao.ValorIOC, simulacao.ValorFinanciado, 2);
            Assert.Equal(simulacao.ValorFinanciado, simulacao.ValorLiquido, 2);
        }

        [Fact]
        public void SimulacaoFGTS_PedidoJ17RebateTCEPeak()
        {
            // The product TC of 25 becomes the TC sent in the J17 and Peak requests.
            var c = new Cenario(valorTCProduto: 25);
            // This constructor takes the product itself, the employer code and a term of 2; it
            // still needs CarregarParametros before the other steps.
            var bo = new BoSimulacaoFGTS(c.Produto, c.Empregador, 2);
            bo.CarregarParametros();
            bo.DefinirSaldoFGTS(Periodos(1800, 1500, 1200));
            bo.DefinirParcelasFGTS();

            // The product's TC in hundredths; only the term's first instalments.
            var pedido = bo.RetornaRequestCriarSimulacaoFGTS_J17("526.018.159-06", new List<object>());
            Assert.Equal(("52601815906", DateTime.Today.ToString("yyyy-MM-dd"), "VALOR_PARCELA"), (pedido.Cpf, pedido.Date, pedido.Type));
            // The TC is sent in hundredths as a monetary amount: 25 becomes 2500.
            Assert.Equal(("monetary", 2500), (pedido.Tc.Type, pedido.Tc.Value));
            // Periodos(0, 1500)[1] supplies the due date of the second year; the third withdrawal
            // of 1200 is absent because the term is 2.
            Assert.Equal(new[] { (Periodos(1800)[0].DataRepasse, 1800.0, 1800.0), (Periodos(0, 1500)[1].DataRepasse, 1500.0, 1500.0) },
                pedido.Installment.Select(p => (p.expirationDate, p.value, p.anticipateValue)));
            // The overload that takes a term sends that many instalments, here all three.
            Assert.Equal(3, bo.RetornaRequestCriarSimulacaoFGTS_J17("52601815906", 3, new List<object>()).Installment.Count);

            // A TAC rebate replaces the product's TC (the last TAC of the list); other rebates are ignored.
            var rebates = new List<object>
            {
                new QiTechPropostaFinancialRebate { fee_type = "tac", amount_type = "percentage", amount = 1.5 },
                new QiTechPropostaFinancialRebate { fee_type = "spread", amount_type = "absolute", amount = 99 },
                new QiTechPropostaFinancialRebate { fee_type = "tac", amount_type = "absolute", amount = 12.5 },
                "outro"
            };
            // Assert.Same shows the last "tac" entry is returned by reference, ahead of the
            // earlier percentage one; the spread entry and the plain string are passed over.
            Assert.Same(rebates[2], bo.RetornaRebateTCJ17(rebates));
            // A list holding only a spread rebate gives null.
            Assert.Null(bo.RetornaRebateTCJ17(rebates.Skip(1).Take(1).ToList()));
            var comRebate = bo.RetornaRequestCriarSimulacaoFGTS_J17("52601815906", rebates);
            // The absolute TAC of 12.5 replaces the product's 25 and is sent as 1250 hundredths.
            Assert.Equal(("monetary", 1250), (comRebate.Tc.Type, comRebate.Tc.Value));
            var percentual = bo.RetornaRequestCriarSimulacaoFGTS_J17("52601815906", rebates.Take(1).ToList());
            // A percentage TAC is sent with type "percent" in hundredths: 1.5 becomes 150.
            Assert.Equal(("percent", 150), (percentual.Tc.Type, percentual.Tc.Value));

            // The Peak request carries the period count and the rate as given, with the product TC
            // in hundredths.
            var peak = bo.RetornarRequestConsultaSaldoFgtsPeak("52601815906", 5, 1.79);
            // tac is again 2500, the product's 25 in hundredths.
            Assert.Equal(("52601815906", 5, 2500, 1.79), (peak.cpf, peak.periodQuantity, peak.tac, peak.taxa));
        }

        // The J17 and Peak replies as the library's Simulacao.
        [Fact]
        public void SimulacaoFGTS_RetornosJ17EPeakComoSimulacao()
        {
            // An empty product with employer and term 0: the reply conversions below do not need
            // loaded parameters.
            var bo = new BoSimulacaoFGTS(new Produto(), 0, 0);
            var j17 = new J17ResponseSimulationFgts
            {
                requestId = "req-1",
                data = new J17ResponseSimulationFgtsData
                {
                    dataDesembolso = "2031-01-02", valorMaximoEmprestimo = 2400.5, valorIof = 40.1, valorEmissao = 2465.6, cet = 2.1, cetAnual = 28.2,
                    componentes = new List<J17ResponseSimulationFgtsComponente>
                    {
                        new J17ResponseSimulationFgtsComponente { codigo = "IOFAMORTIZACAO", valor = 30.75 },
                        new J17ResponseSimulationFgtsComponente { codigo = "IOFADICIONAL", valor = 9.35 },
                        new J17ResponseSimulationFgtsComponente { codigo = "TAC", valor = 25.004 },
                        new J17ResponseSimulationFgtsComponente { codigo = "SEGURO", valor = 10 }
                    },
                    fluxoPagamentos = new List<J17ResponseSimulationFgtsFluxoPagamento>
                    {
                        new J17ResponseSimulationFgtsFluxoPagamento { dataParcela = "2031-04-01", valorTotalParcela = 1800, valorPrincipalMaximo = 1700.111, valorAmortizacao = 1700.111, valorJuros = 99.889 },
                        new J17ResponseSimulationFgtsFluxoPagamento { dataParcela = "2032-04-01", valorTotalParcela = 1200, valorPrincipalMaximo = 765.5, valorAmortizacao = 765.5, valorJuros = 434.5 }
                    }
                }
            };

            // The converted simulation is also kept in SimulacaoFGTS, as Assert.Same shows.
            var simulacao = bo.ToSimulacaoIXTEREN(j17);
            Assert.Same(simulacao, bo.SimulacaoFGTS);
            // Both the amount financed and the net amount take valorMaximoEmprestimo; DataBase
            // takes dataDesembolso.
            Assert.Equal((new DateTime(2031, 1, 2), 2400.5, 2400.5, 40.1), (simulacao.DataBase, simulacao.ValorFinanciado, simulacao.ValorLiquido, simulacao.ValorIOC));
            Assert.Equal((2.1, 28.2), (simulacao.Taxa.Cet.Mes, simulacao.Taxa.Cet.Ano));
            // The IOF parts are left out; the TAC is the TC.
            Assert.Equal(new[] { (25.0, TipoCalculoDespesa.TCP), (10.0, TipoCalculoDespesa.None) }, simulacao.Despesas.Select(d => (d.Valor, d.TipoCalculo)));
            // Instalment amounts are rounded to cents: principal 1700.111 gives 1700.11 and
            // interest 99.889 gives 99.89.
            Assert.Equal(new[] { (1, new DateTime(2031, 4, 1), 1700.11, 99.89, 1800.0), (2, new DateTime(2032, 4, 1), 765.5, 434.5, 1200.0) },
                simulacao.Parcelas.Select(p => (p.Numero, p.DataVencimento, p.PrincipalParcela, p.JurosParcela, p.ValorParcela)));
            // ValorParcela is the first instalment (1800) and ValorBruto the sum of instalments
            // (1800 + 1200 = 3000). ValorPrincipal is 2465.611, the unrounded sum of the
            // principals 1700.111 + 765.5, not valorEmissao's 2465.6.
            Assert.Equal((1800.0, 3000.0, 2465.611, 2, 2), (simulacao.ValorParcela, simulacao.ValorBruto, Math.Round(simulacao.ValorPrincipal, 3), simulacao.QuantidadeParcelas, simulacao.Prazo));

            Assert.Throws<ArgumentNullException>(() => bo.ToSimulacaoIXTEREN((J17ResponseSimulationFgts)null));
            // A reply without data throws ArgumentNullException whose message carries its
            // requestId.
            Assert.Contains("req-2", Assert.Throws<ArgumentNullException>(() => bo.ToSimulacaoIXTEREN(new J17ResponseSimulationFgts { requestId = "req-2" })).Message);

            var peak = bo.ToSimulacaoIXTEREN(new PeakResponseConsultarFgts
            {
                data_criacao = "2031-01-03",
                simulacao = new PeakResponseConsultarFgtsSimulacao
                {
                    vlr_liquido = 1500, vlr_total_iof = 22.2, vlr_principal = 1522.2,
                    simulacao_parcelas = new List<PeakResponseConsultarFgtsSimulacaoParcela>
                    {
                        new PeakResponseConsultarFgtsSimulacaoParcela { dt_vencimento = "2031-04-01", vlr_liberado = 900, valor_principal = 910, vlr_juros = 90, vlr_repasse = 1000 },
                        new PeakResponseConsultarFgtsSimulacaoParcela { dt_vencimento = "2032-04-01", vlr_liberado = 600, valor_principal = 612.2, vlr_juros = 187.8, vlr_repasse = 800 }
                    }
                }
            });
            // For Peak, vlr_liquido fills both the amount financed and the net amount.
            Assert.Equal((new DateTime(2031, 1, 3), 1500.0, 1500.0, 22.2), (peak.DataBase, peak.ValorFinanciado, peak.ValorLiquido, peak.ValorIOC));
            // The instalments take vlr_repasse.
            Assert.Equal(new[] { 1000.0, 800.0 }, peak.Parcelas.Select(p => p.ValorParcela));
            // ValorBruto 1500 is the sum of vlr_liberado (900 + 600); ValorPrincipal is
            // vlr_principal, which here also equals the sum of valor_principal (910 + 612.2).
            Assert.Equal((1000.0, 1500.0, 1522.2, 2, 2), (peak.ValorParcela, peak.ValorBruto, peak.ValorPrincipal, peak.QuantidadeParcelas, peak.Prazo));
            Assert.Empty(peak.Despesas);
            // A reply without simulacao throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => bo.ToSimulacaoIXTEREN(new PeakResponseConsultarFgts { data_criacao = "2031-01-03" }));
        }

        [Fact]
        public void SimulacaoQiTech_RetornoComoSimulacao()
        {
            // Builds one disbursement option whose issue amount is liberado + 40 and whose IOF is
            // 40, with two instalments and both contract and external fees.
            QiTechResponseSimulacaoDataDisbursementOptions Opcao(double liberado, double? final) => new QiTechResponseSimulacaoDataDisbursementOptions
            {
                disbursement_date = "2031-01-02", first_due_date = "2031-04-01", issue_amount = liberado + 40, disbursed_issue_amount = liberado,
                final_disbursement_amount = final, cet = 0.0215, annual_cet = 0.2908, total_pre_fixed_amount = 700, iof_amount = 40,
                installments = new List<QiTechResponseSimulacaoInstallments>
                {
                    new QiTechResponseSimulacaoInstallments { installment_number = 1, due_date = "2031-04-01", calendar_days = 89, principal_amortization_amount = 1500.004, pre_fixed_amount = 299.996, total_amount = 1800 },
                    new QiTechResponseSimulacaoInstallments { installment_number = 2, due_date = "2032-04-01", calendar_days = 366, principal_amortization_amount = 800, pre_fixed_amount = 400, total_amount = 1200 }
                },
                contract_fees = new List<QiTechResponseSimulacaoContractFees>
                {
                    new QiTechResponseSimulacaoContractFees { fee_type = "tac", fee_amount = 25 },
                    new QiTechResponseSimulacaoContractFees { fee_type = "insurance_premium", fee_amount = 12 },
                    new QiTechResponseSimulacaoContractFees { fee_type = "spread", fee_amount = 99 }
                },
                external_contract_fees = new List<QiTechResponseSimulacaoExternalFees>
                {
                    new QiTechResponseSimulacaoExternalFees { fee_type = "ted_fee", fee_amount = 5 },
                    new QiTechResponseSimulacaoExternalFees { fee_type = "insurance_premium_qi", fee_amount = 3 },
                    new QiTechResponseSimulacaoExternalFees { fee_type = "outra", fee_amount = 1 }
                }
            };
            // Two options, disbursing 2600 and 2300; only the second has a final disbursement
            // amount.
            var resposta = new QiTechResponseSimulacao
            {
                data = new QiTechResponseSimulacaoData
                {
                    requester_key = "chave-qi",
                    prefixed_interest_rate = new QiTechResponseSimulacaoInterestRate { monthly_rate = 0.0179, annual_rate = 0.23717 },
                    disbursement_options = new List<QiTechResponseSimulacaoDataDisbursementOptions> { Opcao(2600, null), Opcao(2300, 2290.5) }
                }
            };

            // ToSimulacaoIXTEREN is called on the response itself, with no BoSimulacaoFGTS
            // involved.
            var simulacao = resposta.ToSimulacaoIXTEREN();

            // The option with the smallest disbursed amount; its final disbursement is the net value.
            Assert.Equal((2300.0, 2340.0, 2290.5, 3040.0, 40.0), (simulacao.ValorFinanciado, simulacao.ValorPrincipal, simulacao.ValorLiquido, simulacao.ValorBruto, simulacao.ValorIOC));
            Assert.Equal((new DateTime(2031, 1, 2), new DateTime(2031, 4, 1), new DateTime(2032, 4, 1)), (simulacao.DataBase, simulacao.Vencimento1oData, simulacao.VencimentoUltimoData));
            // Partner rates are fractions and are multiplied by 100: 0.0179 gives 1.79 monthly and
            // 0.23717 gives 23.717 annually, the annual figure also filling TaxaTir.
            Assert.Equal((1.79, 23.717, 1.79, 23.717, 23.717), (simulacao.Taxa.Cl.Mes, simulacao.Taxa.Cl.Ano, simulacao.Taxa.Ap.Mes, simulacao.Taxa.Ap.Ano, simulacao.TaxaTir));
            // 0.0215 × 100 is compared to ten decimal places, since binary floating point may not
            // give exactly 2.15.
            Assert.Equal(2.15, simulacao.Taxa.Cet.Mes, 10);
            Assert.Equal(29.08, simulacao.Taxa.Cet.Ano, 10);
            // Prazo 455 is the sum of the instalments' calendar days (89 + 366); CodigoAutorizacao
            // is the requester_key.
            Assert.Equal((455, 2, 1800.0, "chave-qi"), (simulacao.Prazo, simulacao.QuantidadeParcelas, simulacao.ValorParcela, simulacao.CodigoAutorizacao));
            // Contract fees come before external ones; tac and ted_fee become Fixo, the two
            // insurance types become Seguro, and spread and "outra" are dropped.
            Assert.Equal(new[] { (25.0, TipoCalculoDespesa.Fixo), (12.0, TipoCalculoDespesa.Seguro), (5.0, TipoCalculoDespesa.Fixo), (3.0, TipoCalculoDespesa.Seguro) },
                simulacao.Despesas.Select(d => (d.Valor, d.TipoCalculo)));
            // Principal 1500.004 and interest 299.996 round to 1500.0 and 300.0; the second
            // instalment's Datajuros1 is the disbursement date, not the previous due date.
            Assert.Equal((1500.0, 300.0, new DateTime(2031, 1, 2)), (simulacao.Parcelas[0].PrincipalParcela, simulacao.Parcelas[0].JurosParcela, simulacao.Parcelas[1].Datajuros1));

            // Without the final amount the disbursed one is the net value; with no option, an empty simulation.
            resposta.data.disbursement_options = new List<QiTechResponseSimulacaoDataDisbursementOptions> { Opcao(2600, null) };
            Assert.Equal(2600.0, resposta.ToSimulacaoIXTEREN().ValorLiquido);
            // With no disbursement options the conversion yields an empty simulation rather than
            // throwing.
            var vazia = new QiTechResponseSimulacao { data = new QiTechResponseSimulacaoData() }.ToSimulacaoIXTEREN();
            Assert.Equal((0.0, 0, (string)null), (vazia.ValorFinanciado, vazia.QuantidadeParcelas, vazia.CodigoAutorizacao));
        }

        // The bridge's FGTS paths, reached through the gateways the workflow is built with.
        [Fact]
        public void Bridge_FgtsPelosGateways()
        {
            // A default scenario; only its promoter, product, table and employer are used by the
            // gateways.
            var c = new Cenario();

            // The balance overload without a system asks QiTech; at most 7 withdrawals are kept.
            int idConsulta = 0;
            // The ref argument receives the id of the recorded balance query; CpfRoberto's
            // withdrawals halve from 240, so seven of them end at 3.75.
            var periodos = Servico<IMargemConsignadoGateway>().ConsultarSaldoFgts(true, CpfRoberto, NascimentoRoberto, false, 0, c.Promotora, 0, ref idConsulta);
            Assert.Equal(new[] { 240.0, 120.0, 60.0, 30.0, 15.0, 7.5, 3.75 }, periodos.Select(p => p.Valor));
            Assert.All(periodos, p => Assert.EndsWith("-01-01", p.DataRepasse));
            Assert.True(idConsulta > 0);
            int idJ17 = 0;
            // The overload naming TipoCalculoSimulacao.J17 returns the same dates and amounts, and
            // its id is later than the first query's.
            var periodosJ17 = Servico<IMargemConsignadoGateway>().ConsultarSaldoFgts(true, TipoCalculoSimulacao.J17, CpfRoberto, NascimentoRoberto, false, 0, c.Promotora, 0, ref idJ17);
            Assert.Equal(periodos.Select(p => (p.DataRepasse, p.Valor)), periodosJ17.Select(p => (p.DataRepasse, p.Valor)));
            Assert.True(idJ17 > idConsulta);

            // QiTech: TC eligibility, then the partial simulation of the first withdrawals.
            var qiTech = Servico<IQiTechFgtsGateway>();
            Assert.True(qiTech.ConsultarElegibilidadeTC(CpfRoberto));
            Assert.False(qiTech.ConsultarElegibilidadeTC(CpfJoao));
            // PropostaParcelas is built from the periods, parsing the number and the date strings.
            var parcelas = new PropostaParcelas();
            foreach (var p in periodos)
                parcelas.Add(new PropostaParcela { NumeroParcela = int.Parse(p.NumeroParcela), DataVencimento = DateTime.Parse(p.DataRepasse), ValorParcela = p.Valor });
            // A term of 2 is sent as number_of_installments; the disbursement date is the next
            // business day as a yyyy-MM-dd string.
            var pedido = qiTech.BaseToQiTechFGTSSimulacao(parcelas, 2);
            Assert.Equal((2, IXTEREN.Back.DML.DiaUtil.ProximoDiaUtil(DateTime.Today).ToString("yyyy-MM-dd")), (pedido.financial.number_of_installments, pedido.financial.disbursement_date));
            var simulacao = qiTech.SimularPropostaFGTSTotal(pedido);
            Assert.Equal(new[] { 240.0, 120.0 }, simulacao.Parcelas.Select(p => p.ValorParcela));
            // The net amount equals the principal less the IOF, to two decimals.
            Assert.Equal(simulacao.ValorPrincipal - simulacao.ValorIOC, simulacao.ValorLiquido, 2);

            // The local engine charges TC where QiTech allows it.
            Assert.Equal((true, false), (Servico<ILanlaLorSimulacaoGateway>().DefineConsultaCobrancaTC(CpfRoberto), Servico<ILanlaLorSimulacaoGateway>().DefineConsultaCobrancaTC(CpfJoao)));

            // Rebate: the lines of the table's rebate whose band holds the principal; the cession number is left as it was.
            int idRebate = NovoRebate(simulacao.ValorPrincipal);
            // Set on the in-memory table only; CalcularRebateFgts reads the rebate id from the
            // object it is given.
            c.Tabela.IDRebates = idRebate;
            var empregador = new BoEmpregador().ConsultarEmpregador(c.Empregador);
            string cessao = "CESS-1";
            // A local function, so each call re-runs the gateway and can update cessao through the
            // ref.
            List<object> Rebates() => Servico<IFgtsRebateGateway>().CalcularRebateFgts(c.Produto, c.Tabela, simulacao.ValorPrincipal, c.Promotora, empregador, CpfRoberto, ref cessao);
            // The TAC line becomes one absolute rebate of 12.5, and cessao still reads "CESS-1".
            var rebate = Assert.IsType<QiTechPropostaFinancialRebate>(Assert.Single(Rebates()));
            Assert.Equal(("tac", "absolute", 12.5, "CESS-1"), (rebate.fee_type, rebate.amount_type, rebate.amount, cessao));
            // With a cession distribution, its window since the CPF's last proposal gives the cession and the rebate.
            c.Tabela.IDRebates = 0;
            // One distribution line with a 30-day window, cession "C30" and the rebate just
            // created; id 0 asks for a new distribution and its id is returned.
            c.Tabela.IDDistribuicaoCessao = new BoDistribuicaoCessao().AtualizarDistribuicaoCessao(0, Unico("Distribuicao J67"), "teste",
                new List<DistribuicaoCessaoDetalhes> { new DistribuicaoCessaoDetalhes { DiasRecorrencia = 30, NumeroCessao = "C30", IDRebate = idRebate } });
            // A client with CpfRoberto and a proposal created 10 days ago, inside the 30-day
            // window; LAST_INSERT_ID() links the proposal to that client row.
            Sql("BPOCONSIG", $"INSERT INTO CLIENTE (CLNOMECLI, CLCPF, CLDTCAD, CLDTALT) VALUES ('Cliente J67', '{CpfRoberto}', NOW(), NOW()); " +
                $"INSERT INTO PROPOSTA (PRDTBASE, PRCODCLI, PRCODEMPR, PRDTCAD, PRDTALT) VALUES (NOW(), LAST_INSERT_ID(), {c.Empregador}, NOW() - INTERVAL 10 DAY, NOW())");
            Assert.Equal(12.5, Assert.IsType<QiTechPropostaFinancialRebate>(Assert.Single(Rebates())).amount);
            // The distribution's cession number replaces the value passed in.
            Assert.Equal("C30", cessao);

            // Função: with the withdrawals sent, those are advanced; the WS form (the table's origins) queries its own.
            var funcao = Servico<IFuncaoFgtsGateway>().SimularPropostaFgts(true, CpfRoberto, NascimentoRoberto, c.Empregador, 0, c.Promotora, 0,
                c.Tabela.ID, c.Tabela.CodigoTabela, 0, true, 2, periodos);
            // A term of 2 advances the first two withdrawals of 240 and 120.
            Assert.Equal(new[] { 240.0, 120.0 }, funcao.CondicoesCredito.ListaCondicaoCredito[0].Parcelas.ListaParcela.Select(p => p.ValorParcela));
            // The WS form takes no periods and queries the balance of CpfMaria itself, three terms
            // here.
            var ws = Servico<IFgtsWsGateway>().SimularPropostaWsFgts(CpfMaria, NascimentoMaria, c.Tabela.CodigoTabela, c.Produto.CodigoProduto, 3);
            Assert.Equal(new[] { 2520.0, 2016.0, 1594.2 }, ws.Parcelas.Select(p => p.ValorParcela));
            // The net amount is paid out as a single release.
            Assert.Equal(ws.ValorLiquidoCliente, ws.Liberacoes.Single().Valor);

            // J17: the request built from the withdrawals.
            var boJ17 = new BoSimulacaoFGTS(c.Produto, c.Empregador, 2);
            boJ17.CarregarParametros();
            boJ17.DefinirSaldoFGTS(periodos);
            boJ17.DefinirParcelasFGTS();
            var j17 = boJ17.ToSimulacaoIXTEREN(Servico<IJ17FgtsGateway>().CriarSimulacaoFgts(0, boJ17.RetornaRequestCriarSimulacaoFGTS_J17(CpfRoberto, new List<object>())));
            Assert.Equal(new[] { 240.0, 120.0 }, j17.Parcelas.Select(p => p.ValorParcela));
        }

        /// <summary>A rebate: a TAC of 12.50 for proposals up to twice the principal, a spread of 1 % above it.</summary>
        private static int NovoRebate(double principal)
        {
            // Every rebate line is paid to the bank with the same fixed destination data; only
            // type, amount kind, amount and band differ.
            QiTechRebateDetalhes Detalhe(QiTechRebateFeeType tipo, QiTechRebateAmountType valor, double quanto, double minimo, double maximo) => new QiTechRebateDetalhes
            {
                FeeType = tipo, AmountType = valor, Amount = quanto, Destinatario = QiTechRebateDestination.Banco, ValorMinimoProposta = minimo,
                ValorMaximoProposta = maximo, DestinatarioNome = "Banco Teste", DestinatarioCNPJ = "11222333000181", DestinatarioBanco = "341",
                DestinatarioAgencia = "1234", DestinatarioConta = "56789", DestinatarioContaDV = "0"
            };
            // Bands are [0, 2p] for the 12.50 TAC and [2p + 0.01, 9999999] for the 1 % spread,
            // with 2p rounded to cents; e.g. a principal of 350.12 gives a TAC up to 700.24 and a
            // spread from 700.25. Id 0 asks for a new rebate and its id is returned.
            return new BoQiTech().AtualizarRebate(0, Unico("Rebate"), "teste", new List<QiTechRebateDetalhes>
            {
                Detalhe(QiTechRebateFeeType.Tac, QiTechRebateAmountType.Absolute, 12.5, 0, Math.Round(principal * 2, 2)),
                Detalhe(QiTechRebateFeeType.Spread, QiTechRebateAmountType.Percentage, 1, Math.Round(principal * 2, 2) + 0.01, 9999999)
            });
        }

        // What the bridge itself refuses or answers without a partner.
        [Fact]
        public void Bridge_FgtsSemParceiroESemConfiguracao()
        {
            // The same id variable is passed by ref to every balance call below.
            int id = 0;
            // Stub mode: no withdrawals, and a made-up WS simulation of 120.00 a period.
            var stub = StubFixture.Bridge(s => s.Mode = "stub");
            Assert.Empty(stub.ConsultarSaldoFgts(true, TipoCalculoSimulacao.QiTech, CpfMaria, NascimentoMaria, false, 0, 0, 0, ref id));
            var ws = stub.SimularPropostaWsFgts(CpfMaria, NascimentoMaria, "", 0, 3);
            // Three periods of 120 give 360 financed and a net of 342, which is 95 % of 360.
            Assert.Equal((3, 360.0, 342.0), (ws.Parcelas.Count, ws.ValorFinanciado, ws.ValorLiquidoCliente));

            var bridge = StubFixture.Bridge();
            // In real mode a balance query on TipoCalculoSimulacao.Peak is refused with a warning
            // naming Peak.
            Assert.Contains("Peak", Assert.Throws<MsgWarningException>(() =>
                bridge.ConsultarSaldoFgts(true, TipoCalculoSimulacao.Peak, CpfMaria, NascimentoMaria, false, 0, 0, 0, ref id)).Message);
            // The caller's timeout is the number of polls: one short poll ends before the partner's answer.
            var rapido = StubFixture.Bridge(s => s.Real.QiTech.PollIntervalMilliseconds = 1);
            // A timeout argument of 1 allows one poll of 1 ms, which ends before the answer
            // arrives and raises "tempo esperado".
            Assert.Contains("tempo esperado", Assert.Throws<MsgWarningException>(() =>
                rapido.ConsultarSaldoFgts(true, TipoCalculoSimulacao.QiTech, CpfMaria, NascimentoMaria, false, 0, 0, 1, ref id)).Message);

            // An empty ApiKey is reported by its configuration key as soon as a call needs it.
            var semChave = StubFixture.Bridge(s => s.Real.QiTech.ApiKey = "");
            Assert.Contains("QiTech:ApiKey", Assert.Throws<MsgWarningException>(() => semChave.ConsultarElegibilidadeTC(CpfMaria)).Message);
            // The J17 balance query needs CallbackBaseUrl and names it when it is empty.
            var semCallback = StubFixture.Bridge(s => s.Real.J17.CallbackBaseUrl = "");
            Assert.Contains("CallbackBaseUrl", Assert.Throws<MsgWarningException>(() =>
                semCallback.ConsultarSaldoFgts(true, TipoCalculoSimulacao.J17, CpfMaria, NascimentoMaria, false, 0, 0, 0, ref id)).Message);
            // The WS simulation needs Fgts:BaseUrl and names that key when it is empty.
            var semFuncao = StubFixture.Bridge(s => s.Real.Fgts.BaseUrl = "");
            Assert.Contains("Fgts:BaseUrl", Assert.Throws<MsgWarningException>(() => semFuncao.SimularPropostaWsFgts(CpfMaria, NascimentoMaria, "", 0, 3)).Message);
        }

        /// <summary>
        /// Matrix 7, manager 8, operator 9 and store 10 are fixed; the tests check that matrix 7
        /// and store 10 come back in the results and on the recorded proposal.
        /// </summary>
        private static PropostaValidacaoDados Validacao(Cenario c) => new PropostaValidacaoDados
        {
            IDTabela = c.Tabela.ID, CodigoTabela = c.Tabela.CodigoTabela, CodigoProduto = c.Produto.CodigoProduto, CodigoMatriz = 7,
            CodigoPromotora = c.Promotora, CodigoGerente = 8, CodigoOperador = 9, CodigoLoja = 10, CodigoEmpregador = c.Empregador, TaxaCliente_AM = 1.8
        };

        /// <summary>
        /// Defaults to a 5-term simulation whose balance comes from TipoCalculoSimulacao.QiTech, on
        /// the scenario's own table code, with codigoProduto 0 and no batch.
        /// </summary>
        private static List<PropostaSimulacaoResultado> Simular(Cenario c, string cpf, DateTime nascimento, double valor = 0, int prazo = 5,
            TipoCalculoSimulacao sistemaSaldo = TipoCalculoSimulacao.QiTech, string codigoTabela = null, int codigoProduto = 0, bool lote = false) =>
            Workflow().SimularPropostaFgts(Validacao(c), c.Produto, cpf, nascimento, TipoProposta.Nova, c.Empregador, 0, c.Promotora, 10,
                codigoTabela ?? c.Tabela.CodigoTabela, codigoProduto, valor, prazo, lote, sistemaSaldo);

        [Fact]
        public void Workflow_ConsultaSaldoTabelasESimulacaoLocal()
        {
            // The table's term is 5, so both the 5-term table search and the default 5-term
            // simulation find it.
            var c = new Cenario(prazo: 5);
            // The balance request accepts the formatted CPF.
            Workflow().SolicitarConsultaSaldoFgts("526.018.159-06", NascimentoMaria);
            Assert.Equal(c.Tabela.CodigoTabela, Workflow().ConsultarTabelasFinanciamento(c.Promotora, c.Empregador, TipoProposta.Nova, 5).Single().CodigoTabela);

            // The table's 5 terms of Maria's withdrawals, advanced locally at its rate.
            var resultado = Assert.Single(Simular(c, CpfMaria, NascimentoMaria));
            Assert.True(resultado.Sucesso, resultado.MensagemErro);
            Assert.Equal((c.Tabela.ID, c.Tabela.CodigoTabela, c.Produto.CodigoProduto, c.Empregador, c.Promotora, 7, 10),
                (resultado.IDTabela, resultado.CodigoTabela, resultado.CodigoProduto, resultado.CodigoEmpregador, resultado.CodigoPromotora, resultado.CodigoMatriz, resultado.CodigoLoja));
            // The five withdrawals are the instalments, with the last one tolerated to three
            // cents.
            Proximos(new[] { 2520.0, 2016.0, 1594.2, 1115.94, 781.16 }, resultado.Parcelas.Select(p => p.ValorParcela));
            Assert.Equal(5, resultado.Prazo);
            Assert.Equal(1.8, resultado.TaxaCliente_AM);
            Assert.Equal(resultado.Parcelas[0].DataVencimento, resultado.DataPrimeiroVencimento);
            // With no TC and an exempt product, the net amount equals the amount financed.
            Assert.Equal(resultado.ValorFinanciado, resultado.ValorLiquidoCliente);
        }

        // The partner engines, chosen by the product of the table.
        [Fact]
        public void Workflow_SimulacaoNosMotoresDosParceiros()
        {
            // Each engine gets its own scenario, and the balance always comes from
            // TipoCalculoSimulacao.J17, so only the simulation engine changes.
            foreach (var motor in new[] { TipoCalculoSimulacao.QiTech, TipoCalculoSimulacao.J17, TipoCalculoSimulacao.WSFuncaoSistemas, TipoCalculoSimulacao.WsLanlaLorFGTS })
            {
                var c = new Cenario(motor, prazo: 3);

                // Both the table and the call use a term of 3.
                var resultado = Assert.Single(Simular(c, CpfMaria, NascimentoMaria, prazo: 3, sistemaSaldo: TipoCalculoSimulacao.J17));

                Assert.True(resultado.Sucesso, motor + ": " + resultado.MensagemErro);
                Proximos(new[] { 2520.0, 2016.0, 1594.2 }, resultado.Parcelas.Select(p => p.ValorParcela));
                Assert.Equal(3, resultado.Prazo);
                // The first due date falls on 1 April and the last two years later, matching the
                // first three yearly withdrawals.
                Assert.Equal((new DateTime(resultado.DataPrimeiroVencimento.Year, 4, 1), resultado.DataPrimeiroVencimento.AddYears(2)),
                    (resultado.DataPrimeiroVencimento, resultado.DataUltimoVencimento));
                // The upper bound 6130.2 is the sum of the three withdrawals (2520 + 2016 +
                // 1594.2).
                Assert.InRange(resultado.ValorLiquidoCliente, 1000, 6130.2);
                Assert.Equal(resultado.ValorLiquidoCliente, resultado.Liberacoes.Single().Valor);
                // No TC on the product or the table: the IOF is only the IOF.
                Assert.Equal(0.0, resultado.ValorTC);
                // Every engine must report some IOF, although the default product is IOF-exempt.
                Assert.True(resultado.ValorIOC > 0, motor.ToString());
            }
        }

        // The TC charged, counted in the result: the local engine's where QiTech allows it, J17's from the table's rebate.
        [Fact]
        public void Workflow_SimulacaoComTC()
        {
            // Product and table both charge 25, so the same 25 comes out whichever source wins.
            var local = new Cenario(valorTCProduto: 25, valorTCTabela: 25, prazo: 3);
            var maria = Assert.Single(Simular(local, CpfMaria, NascimentoMaria, prazo: 3));
            // For the TC-eligible CpfMaria the net amount is the amount financed less IOF and the
            // 25 TC, rounded to cents.
            Assert.Equal((25.0, Math.Round(maria.ValorFinanciado - maria.ValorIOC - 25, 2)), (maria.ValorTC, maria.ValorLiquidoCliente));
            // CpfJoao is not TC-eligible, so the same table charges nothing.
            Assert.Equal(0, Assert.Single(Simular(local, CpfJoao, NascimentoJoao, prazo: 3)).ValorTC);

            // A J17 table with no TC of its own; the TC can only come from a rebate.
            var j17 = new Cenario(TipoCalculoSimulacao.J17, prazo: 3);
            var semRebate = Assert.Single(Simular(j17, CpfMaria, NascimentoMaria, prazo: 3, sistemaSaldo: TipoCalculoSimulacao.J17));
            // The rebate is written to the stored table, since Simular reads the table by code and
            // does not use j17.Tabela; its bands are built around the first result's amount
            // financed.
            Sql("BPOCONSIG", $"UPDATE TABELA_FINANCIAMENTO SET TFIDREB = {NovoRebate(semRebate.ValorFinanciado)} WHERE TFID = {j17.Tabela.ID}");
            var comRebate = Assert.Single(Simular(j17, CpfMaria, NascimentoMaria, prazo: 3, sistemaSaldo: TipoCalculoSimulacao.J17));
            Assert.Equal((0.0, 12.5), (semRebate.ValorTC, comRebate.ValorTC));
            // The 12.50 TAC rebate lowers the net amount by exactly that, to two decimals.
            Assert.Equal(Math.Round(semRebate.ValorLiquidoCliente - 12.5, 2), comRebate.ValorLiquidoCliente, 2);
        }

        // Batch with no term chosen: every withdrawal of the balance is advanced (Maria: 7), each discounted at
        // Função's 1.8 % a month (days / 30 from today).
        [Fact]
        public void Workflow_LoteSemPrazoAntecipaTodosOsSaques()
        {
            // All seven withdrawals of CpfMaria's balance.
            var saques = new[] { 2520.0, 2016.0, 1594.2, 1115.94, 781.16, 546.81, 360.36 };
            foreach (var motor in new[] { TipoCalculoSimulacao.WSFuncaoSistemas, TipoCalculoSimulacao.WsLanlaLorFGTS })
            {
                // prazo 0 with lote true; Cenario(motor) keeps the table's default term of 10.
                var resultado = Assert.Single(Simular(new Cenario(motor), CpfMaria, NascimentoMaria, prazo: 0, lote: true));
                Assert.True(resultado.Sucesso, motor + ": " + resultado.MensagemErro);
                Proximos(saques, resultado.Parcelas.Select(p => p.ValorParcela));
                // Unlike ValorPresente, days are counted from today and each instalment is rounded
                // before summing; 1.018 is 1 + 1.8/100.
                double financiado = resultado.Parcelas.Sum(p => Math.Round(p.ValorParcela / Math.Pow(1.018, (p.DataVencimento - DateTime.Today).TotalDays / 30.0), 2));
                Assert.Equal(Math.Round(financiado, 2), resultado.ValorFinanciado, 2);
            }
        }

        // What the workflow refuses, per call or per table.
        [Fact]
        public void Workflow_SimulacaoRecusada()
        {
            var wf = Workflow();
            // A malformed CPF throws MsgErroException with this exact message before any balance
            // query.
            Assert.Equal("CPF inválido!", Assert.Throws<MsgErroException>(() => wf.SolicitarConsultaSaldoFgts("123.456.789-00", NascimentoMaria)).Message);
            // CpfAna has no withdrawal; the warning mentions "adesao".
            Assert.Contains("adesao", Assert.Throws<MsgWarningException>(() => wf.SolicitarConsultaSaldoFgts(CpfAna, new DateTime(1995, 7, 23))).Message);

            var c = new Cenario(prazo: 5);
            // The table's term is 5, so a search for 6 terms finds nothing and throws.
            Assert.Throws<NotFoundException>(() => wf.ConsultarTabelasFinanciamento(c.Promotora, c.Empregador, TipoProposta.Nova, 6));

            // Errors before the tables: one failed result.
            Assert.Equal("CPF inválido!", Assert.Single(Simular(c, "12345678900", NascimentoMaria)).MensagemErro);
            Assert.Contains("adesao", Assert.Single(Simular(c, CpfAna, new DateTime(1995, 7, 23))).MensagemErro);

            // Per table: another table code is not simulated unless in batch; a product the table does not have fails it.
            Assert.Empty(Simular(c, CpfMaria, NascimentoMaria, codigoTabela: "OUTRA"));
            // In batch the scenario's table is simulated even when another code is named.
            Assert.True(Assert.Single(Simular(c, CpfMaria, NascimentoMaria, codigoTabela: "OUTRA", lote: true)).Sucesso);
            // A product code one above the scenario's is not linked to the table, and the message
            // names both codes.
            var produto = Assert.Single(Simular(c, CpfMaria, NascimentoMaria, codigoProduto: c.Produto.CodigoProduto + 1));
            Assert.Equal((false, $"Código do Produto {c.Produto.CodigoProduto + 1} não vinculado na tabela {c.Tabela.CodigoTabela}!"), (produto.Sucesso, produto.MensagemErro));
            // 5000 exceeds what CpfRoberto's withdrawals make available.
            Assert.Contains("não pode ser maior que Valor Disponível", Assert.Single(Simular(c, CpfRoberto, NascimentoRoberto, valor: 5000)).MensagemErro);
            // A WSFuncaoSistemas scenario with the birth date one day off yields only the generic
            // critique.
            Assert.Equal("Crítica Simulação: Contate o administrador do sistema!",
                Assert.Single(Simular(new Cenario(TipoCalculoSimulacao.WSFuncaoSistemas, prazo: 3), CpfMaria, NascimentoMaria.AddDays(1), prazo: 3, sistemaSaldo: TipoCalculoSimulacao.J17)).MensagemErro);
            // TipoCalculoSimulacao.Cartos has no FGTS calculation model, so the simulation fails.
            Assert.Contains("Modelo de cálculo não parametrizado", Assert.Single(Simular(new Cenario(TipoCalculoSimulacao.Cartos, prazo: 5), CpfMaria, NascimentoMaria)).MensagemErro);

            // QiTech: only withdrawals above the employer's minimum; the requested amount within them.
            var qiTech = new Cenario(TipoCalculoSimulacao.QiTech, parcelaMinima: 300, prazo: 3);
            Assert.Equal("Cliente não possui parcelas disponíveis para contratação!", Assert.Single(Simular(qiTech, CpfRoberto, NascimentoRoberto, prazo: 3)).MensagemErro);
            // A requested 9000 exceeds the available value computed for CpfMaria.
            Assert.Equal("Valor Solicitado não pode ser maior que Valor Disponível!", Assert.Single(Simular(qiTech, CpfMaria, NascimentoMaria, valor: 9000, prazo: 3)).MensagemErro);

            // A QiTech table charging TC, for a CPF the partner does not allow it: refused while the customer validates it.
            var comTC = new Cenario(TipoCalculoSimulacao.QiTech, valorTCTabela: 25, prazo: 3);
            // CpfJoao is not TC-eligible, so this table is refused for that CPF.
            Assert.Equal("Tabela de financiamento indisponível para este CPF devido à cobrança de TC!", Assert.Single(Simular(comTC, CpfJoao, NascimentoJoao, prazo: 3)).MensagemErro);
            Assert.True(Assert.Single(Simular(comTC, CpfMaria, NascimentoMaria, prazo: 3)).Sucesso);
            // Sigla.Cliente is process-wide; the previous value is restored in finally.
            var anterior = Sigla.Cliente;
            Sigla.Cliente = Sigla.Clientes.Orbital;
            try
            {
                // Under Orbital the TC eligibility is not checked, so the same table succeeds for
                // CpfJoao.
                var semValidacao = Assert.Single(Simular(comTC, CpfJoao, NascimentoJoao, prazo: 3));
                Assert.True(semValidacao.Sucesso, semValidacao.MensagemErro);
            }
            finally
            {
                Sigla.Cliente = anterior;
            }
        }
            /// <summary>A new client, its CPF formatted as the workflow looks clients up.</summary>
        private static Cliente NovoCliente() => new Cliente
        {
            DadosCliente =
            {
                NomeCliente = "Cliente " + new string(Enumerable.Range(0, 10).Select(_ => (char)('A' + Aleatorio.Next(26))).ToArray()), TipoPessoa = TipoPessoa.Fisica, CPF = CpfCNPJ.FormataCpfCNPJ(Comum.NovoCpf(), CpfCNPJ.TipoCPFCNPJ.CPF),
                DataNascimento = NascimentoMaria,
                Email = "cliente@fgts.com", DadosEmpresa = { Cargo = "ANALISTA" }
            }
        };

        /// <summary>Maria's simulation on the scenario's table, recorded as a proposal of a new client.</summary>
        private static (int Numero, PropostaSimulacaoResultado Simulacao, Cliente Cliente) NovaProposta(Cenario c)
        {
            // A 3-term simulation of CpfMaria on the scenario's table; it must succeed before the
            // proposal is recorded.
            var simulacao = Assert.Single(Simular(c, CpfMaria, NascimentoMaria, prazo: 3));
            Assert.True(simulacao.Sucesso, simulacao.MensagemErro);
            // A fresh client each time, with a generated CPF formatted as the workflow expects and
            // CpfMaria's birth date.
            var cliente = NovoCliente();
            // Records the proposal with a cession number, a unique origin code, the scenario's
            // user code and login, the simulated instalments and an operator name.
            int numero = Workflow().IncluirPropostaFgts(cliente, TipoProposta.Nova, simulacao, "CESS-FGTS", "ORIG" + Guid.NewGuid().ToString("N").Substring(0, 8),
                c.CodigoUsuario, c.Login, simulacao.Parcelas, "operador.fgts");
            return (numero, simulacao, cliente);
        }

        [Fact]
        public void Workflow_IncluiPropostaFgtsEConsultaOCliente()
        {
            // esteira: true gives the proposal a pipeline and a user with a login that can see it.
            var c = new Cenario(prazo: 3, esteira: true);
            var (numero, simulacao, cliente) = NovaProposta(c);

            var bo = new BoProposta();
            Proposta p = bo.ConsultarProposta(numero);
            // The proposal keeps the CPF as formatted, the table's ID and the fixed matrix 7 and
            // store 10 sent by Validacao.
            Assert.Equal((OrigemProposta.WsPropostaFGTS, TipoProposta.Nova, cliente.DadosCliente.CPF, c.Tabela.ID, c.Promotora, c.Empregador, 7, 10),
                (p.OrigemProposta, p.TipoProposta, p.CPFCliente, p.IDTabelaFinanciamento, p.CodigoPromotora, p.CodigoEmpregador, p.CodigoMatriz, p.CodigoLoja));
            Assert.Equal((simulacao.ValorSolicitado, simulacao.ValorFinanciado, simulacao.ValorLiquidoCliente, 3, "CESS-FGTS"),
                (p.ValorSolicitado, p.ValorFinanciado, p.ValorLiquidoCliente, p.Prazo, p.NumeroCessao));
            // A new proposal starts in the Simulacao situation.
            Assert.Equal(TipoSituacaoProposta.Simulacao, bo.ConsultarSituacaoProposta(numero).Single().SituacaoProposta);
            // Each instalment twice: the schedule (principal and interest) and the FGTS withdrawal.
            Assert.Equal(simulacao.Parcelas.Select(x => (x.NumeroParcela, x.ValorPrincipal, x.ValorJuros)),
                bo.ConsultarParcelas(numero).Select(x => (x.NumeroParcela, x.ValorPrincipal, x.ValorJuros)));
            Assert.Equal(simulacao.Parcelas.Select(x => (x.NumeroParcela, x.DataVencimento, x.ValorParcela)),
                bo.ConsultarFGTSParcelas(numero).Select(x => (x.NumeroParcela, x.DataVencimento, x.ValorParcela)));
            // The automatic approval is queued for the proposal.
            var servico = FactoryDados.CreateDALDados("BPOCONSIG").GetDataSet("", $"SELECT SVTPSERV, SVCODACAO, SVSITUACAO, SVLOGIN FROM BACK_SERVICO WHERE SVNRPROP = {numero}").Tables[0].Rows[0];
            // The queued service is an automatic approval with action "APR", situation "F" and the
            // operator name given at recording.
            Assert.Equal(((int)IXTEREN.Back.DML.TiposBack.TipoServico.Aprovacao_Automatica, "APR", "F", "operador.fgts"),
                (Convert.ToInt32(servico[0]), (string)servico[1], (string)servico[2], (string)servico[3]));

            // The look-up takes the formatted CPF; the stored name comes back upper-cased, as
            // ToUpperInvariant shows.
            Cliente lido = Workflow().ConsultarClientePorCpf(cliente.DadosCliente.CPF);
            Assert.Equal((p.CodigoCliente, cliente.DadosCliente.NomeCliente.ToUpperInvariant()), (lido.CodigoCliente, lido.DadosCliente.NomeCliente));
        }

        // The CPF rules of the client look-up.
        [Fact]
        public void Workflow_ConsultaClienteRecusaCpf()
        {
            var wf = Workflow();
            // A blank CPF is refused as missing before it is validated.
            Assert.Equal("CPF é obrigatório!", Assert.Throws<MsgErroException>(() => wf.ConsultarClientePorCpf(" ")).Message);
            Assert.Equal("CPF inválido!", Assert.Throws<MsgErroException>(() => wf.ConsultarClientePorCpf("111.222.333-44")).Message);

            // A valid generated CPF is placed on the restrictive list, so the refusal below comes
            // from that list and not from the CPF check.
            string restrito = Comum.NovoCpf();
            Sql("BPOCONSIG", $"INSERT INTO BACK_LISTA_RESTRITIVA (LRCPF, LRMOTIVO) VALUES ('{restrito}', 'teste FGTS')");
            Assert.Equal("não foi possível seguir com a Proposta! Politica Interna!", Assert.Throws<MsgErroException>(() => wf.ConsultarClientePorCpf(restrito)).Message);
            // Sigla.Cliente is process-wide and is restored in finally; under JallaVoCCB the same
            // refusal carries another message.
            var anterior = Sigla.Cliente;
            Sigla.Cliente = Sigla.Clientes.JallaVoCCB;
            try
            {
                Assert.Contains("Contate seu gerente comercial", Assert.Throws<MsgErroException>(() => wf.ConsultarClientePorCpf(restrito)).Message);
            }
            finally
            {
                Sigla.Cliente = anterior;
            }
        }

        [Fact]
        public void Workflow_AcompanhaPropostaFgts()
        {
            // A pipeline proposal whose observations and receipts are checked through the
            // workflow.
            var c = new Cenario(prazo: 3, esteira: true);
            var (numero, simulacao, cliente) = NovaProposta(c);
            var bo = new BoProposta();
            // The observation without the last flag set is the one later reported as
            // UltimaObservacao; the other one, with the flag set, is not.
            bo.IncluirObservacaoProposta(numero, "Aguardando documentos", c.CodigoUsuario, false);
            bo.IncluirObservacaoProposta(numero, "Nota interna", c.CodigoUsuario, true);

            var wf = Workflow();
            var consulta = wf.ConsultarPropostaFgts(numero, c.Login, c.CodigoUsuario);
            // The proposal sits in activity 1 of the scenario's pipeline.
            Assert.Equal((numero, 1, "Aguardando documentos"), (consulta.Proposta.NumeroProposta, consulta.SituacaoAtual.NumeroAtividade, consulta.UltimaObservacao));

            var detalhe = wf.ConsultarPropostaFgtsDetalhe(numero, c.Login, c.CodigoUsuario);
            Assert.Equal((numero, cliente.DadosCliente.CPF, c.Tabela.CodigoTabela, c.Tabela.NomeTabela, c.Login),
                (detalhe.NumeroProposta, detalhe.CPF, detalhe.CodigoTabelaFinanciamento, detalhe.NomeTabelaFinanciamento, detalhe.UsuarioDigitador));
            Assert.Equal((simulacao.ValorSolicitado, simulacao.ValorLiquidoCliente, 1, "Aguarda aprovacao", "Aguardando documentos"),
                (detalhe.ValorSolicitado, detalhe.ValorLiquido, detalhe.NumeroAtividade, detalhe.DescricaoAtividade, detalhe.UltimaObservacao));
            // StatusEsteira is the Simulacao situation run through ConverterTipoSituacaoProposta.
            Assert.Equal(ConverterTipoSituacaoProposta(TipoSituacaoProposta.Simulacao), detalhe.StatusEsteira);

            // Receipts: none yet, then each payment receipt attached to the proposal (other documents are not).
            var usuario = c.Usuario();
            Assert.Empty(wf.ConsultarComprovantePagamento(numero, usuario));
            var arquivos = Servico<IArquivoPropostaGateway>();
            arquivos.AnexarDocumentoProposta(numero, new byte[] { 1, 2, 3 }, "comprovante.pdf", TipoDocumento.Comprovante_Pagamento, "pdf", false, c.CodigoUsuario);
            arquivos.AnexarDocumentoProposta(numero, new byte[] { 9 }, "rg.pdf", TipoDocumento.RG, "pdf", false, c.CodigoUsuario);
            // Only the payment receipt comes back, as a Base64 string of its bytes.
            Assert.Equal(new[] { Convert.ToBase64String(new byte[] { 1, 2, 3 }) }, wf.ConsultarComprovantePagamento(numero, usuario));

            // A proposal the login does not see.
            var outro = new Usuario { Login = "outro" + c.Login, CodigoUsuario = c.CodigoUsuario };
            // The summary query returns a null proposal instead of throwing.
            Assert.Null(wf.ConsultarPropostaFgts(numero, outro.Login, c.CodigoUsuario).Proposta);
            // The detail and receipt queries throw for the same invisible proposal.
            Assert.Equal("Proposta não localizada!", Assert.Throws<MsgErroException>(() => wf.ConsultarPropostaFgtsDetalhe(numero, outro.Login, c.CodigoUsuario)).Message);
            Assert.Equal("Proposta não localizada!", Assert.Throws<MsgErroException>(() => wf.ConsultarComprovantePagamento(numero, outro)).Message);
        }

        /// <summary>
        /// Reads the activity the proposal currently occupies in its pipeline.
        /// </summary>
        private static int AtividadeAtual(int numero) => new BoEsteira().ConsultarAtividadeEsteiraProposta(numero).NumeroAtividade;

        [Fact]
        public void Workflow_AtualizaDadosAprovaEReprovaPropostaFgts()
        {
            var c = new Cenario(prazo: 3, esteira: true);
            var wf = Workflow();
            var (numero, _, _) = NovaProposta(c);
            // Loaded only for CodigoCliente, used to check the client's data after each update.
            Proposta p = new BoProposta().ConsultarProposta(numero);

            // Activity 1: the client's mobile and e-mail, then the approval.
            wf.AtualizarDadosCliente(c.Login, numero, "11", "987654321", "novo@fgts.com", c.Usuario("01"));
            Cliente cliente = new BoCliente().ConsultarCliente_Codigo(p.CodigoCliente);
            // Compared in lower case, so the check does not depend on how the e-mail is stored.
            Assert.Equal("novo@fgts.com", cliente.DadosCliente.Email.ToLowerInvariant());
            Assert.Contains(cliente.DadosCliente.Telefones, t => t.DDD == "11" && t.NumeroTelefone == "987654321" && t.TipoTelefone == IXTEREN.Padrao.Tipos.TipoTelefone.Celular);
            // Approving activity 1 moves the proposal to activity 2.
            wf.AprovarPropostaFgts(numero, c.Usuario("01"));
            Assert.Equal(2, AtividadeAtual(numero));

            // Activity 2: the bank data go to the beneficiary and the client, and approve it.
            wf.AtualizarDadosBancarios(numero, TipoConta.CCIndividual, "341", "1234", "567890", "1", c.Usuario("02"));
            var beneficiario = new BoProposta().ConsultarBeneficiarioProposta(numero);
            Assert.Equal((TipoBeneficiarioProposta.Cliente, TipoConta.CCIndividual, "341", "1234", "567890", "1"),
                (beneficiario.TipoBeneficiario, beneficiario.TipoConta, beneficiario.NumeroBanco, beneficiario.NumeroAgencia, beneficiario.NumeroConta, beneficiario.NumeroDVConta));
            var banco = new BoCliente().ConsultarCliente_Codigo(p.CodigoCliente).ReferenciaBancaria;
            Assert.Equal(("341", "1234", "567890", "1"), (banco.NumeroBanco, banco.Agencia, banco.Conta, banco.DVConta));
            Assert.Equal(3, AtividadeAtual(numero));
            // ConsultarSituacaoProposta with true lists Aprovado first once activity 3 is reached.
            Assert.Equal(TipoSituacaoProposta.Aprovado, new BoProposta().ConsultarSituacaoProposta(numero, true).First().SituacaoProposta);

            // A second proposal on the same scenario is rejected from activity 1 and lands in
            // activity 4.
            var (reprovada, _, _) = NovaProposta(c);
            wf.ReprovarProposta(reprovada, c.Usuario("01"));
            Assert.Equal(4, AtividadeAtual(reprovada));
        }

        // The phase of the user, the activity of the proposal, its visibility to the login.
        [Fact]
        public void Workflow_AcoesRecusadasPelaEtapa()
        {
            var c = new Cenario(prazo: 3, esteira: true);
            var wf = Workflow();
            var (numero, _, _) = NovaProposta(c);

            // Raised as UnauthorizedException when the user's phases do not include the proposal's
            // current phase.
            const string fase = "Usuário não pode atuar nesta Fase da Proposta!";
            Assert.Equal(fase, Assert.Throws<UnauthorizedException>(() => wf.AtualizarDadosCliente(c.Login, numero, "11", "9", "a@b.com", c.Usuario("02"))).Message);
            Assert.Equal(fase, Assert.Throws<UnauthorizedException>(() => wf.AprovarPropostaFgts(numero, c.Usuario("02"))).Message);
            // c.Usuario() has no phases, so even a rejection is refused.
            Assert.Equal(fase, Assert.Throws<UnauthorizedException>(() => wf.ReprovarProposta(numero, c.Usuario())).Message);
            // Has the right phase but another login, so the proposal is not found rather than
            // unauthorized.
            var outro = new Usuario { Login = "outro" + c.Login, CodigoUsuario = c.CodigoUsuario, AlcadaUsuario = new AlcadaUsuario { Fases = new[] { "01" } } };
            Assert.Equal("Proposta não localizada!", Assert.Throws<MsgErroException>(() => wf.AprovarPropostaFgts(numero, outro)).Message);
            Assert.Equal("Proposta não localizada!", Assert.Throws<MsgErroException>(() => wf.ReprovarProposta(numero, outro)).Message);

            // Approved to activity 2 (bank data): not approved here, nor the client data changed.
            wf.AprovarPropostaFgts(numero, c.Usuario("01"));
            const string etapa = "Proposta não está disponível para Atualização de Dados Bancários!";
            // In activity 2 the approval goes through the bank-data step and is refused with that
            // step's message.
            Assert.Equal(etapa, Assert.Throws<MsgErroException>(() => wf.AprovarPropostaFgts(numero, c.Usuario("02"))).Message);
            // Client data may be changed only in activity 1, and here the refusal is an
            // ArgumentException.
            Assert.Contains("não se encontra em atividade que permite alteração", Assert.Throws<ArgumentException>(() =>
                wf.AtualizarDadosCliente(c.Login, numero, "11", "9", "a@b.com", c.Usuario("02"))).Message);
            // Rejected to activity 4: no bank data either.
            wf.ReprovarProposta(numero, c.Usuario("02"));
            // In activity 4 the bank data are refused, even for a phase "03" user.
            Assert.Equal(etapa, Assert.Throws<MsgErroException>(() => wf.AtualizarDadosBancarios(numero, TipoConta.CCIndividual, "341", "1", "2", "3", c.Usuario("03"))).Message);
            // The failed call leaves the proposal in activity 4.
            Assert.Equal(4, AtividadeAtual(numero));
        }
    }
}
