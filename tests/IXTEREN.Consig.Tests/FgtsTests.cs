using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.DML.Exceptions;
using IXTEREN.Padrao.Exceptions;
using Xunit;
using static IXTEREN.Consig.DML.TiposConsig;
using Despesa = IXTEREN.Calculos.DML.Despesa;
using LayoutConsignacao = IXTEREN.Padrao.Tipos.LayoutConsignacao;
using Produto = IXTEREN.Consig.DML.Produto;
using Sigla = IXTEREN.Clientes.Sigla;
using TipoCalculoDespesa = IXTEREN.Util.DML.JDEnum.TipoCalculoDespesa;

namespace IXTEREN.Consig.Tests
{
    /// <summary>
    /// FGTS anniversary-withdrawal advance: the local calculation from withdrawal periods (J49), the J17 / Peak / QiTech
    /// payloads and replies (J50, J51), the bridge's FGTS paths and the gateways forwarding to them (J67), and
    /// BoPropostaFgtsWorkflow (J23-J26) against the running stubs/PartnerApis.
    /// </summary>
    public class FgtsTests
    {
        private static readonly Random Aleatorio = new Random();

        private static string Unico(string prefixo) => prefixo + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>An employer, promoter, product and financing table registered for one test.</summary>
        private sealed class Cenario
        {
            public int Empregador;
            public int Promotora;
            public Produto Produto;
            public TabelaFinanciamento Tabela;

            public Cenario(TipoCalculoSimulacao motor = TipoCalculoSimulacao.LanlaLor, double valorTCProduto = 0, double valorTCTabela = 0,
                double parcelaMinima = 100, double parcelaMaxima = 0, LayoutConsignacao layout = LayoutConsignacao.MargemFGTS, int prazo = 10,
                TipoIOC tipoIoc = TipoIOC.Isento, double valorMinimoOperacao = 100)
            {
                Empregador = new BoEmpregador().IncluirEmpregador(new Empregador
                {
                    LayoutConsignacao = layout, NomeEmpregador = Unico("EMPREGADOR FGTS"), CNPJ = string.Empty, PercentualMargem = 100,
                    ValorMinimoParcela = parcelaMinima, ValorMaximoParcela = parcelaMaxima, DiaCorte = 15, DiaVencimento = 10,
                    QuantidadeDeContratos = 5, PrazoMaximo = 0, CodigoExterno = Unico("EMPR")
                });
                Promotora = new BoPromotora().IncluirPromotora("0", Unico("Promotora FGTS"), "11222333000181", "01001000", "Rua A", "10", "", "Centro",
                    "Sao Paulo", "SP", "11", "33334444", "11", "999998888", new List<string> { "fgts@x.com" }, 0, Unico("PROM"), "", false, false,
                    "341", "1234", "56789", "0", "teste", "Gerente", "", "", "", "", null);
                var bo = new BoProduto();
                int codigo = bo.IncluirProduto(new Produto
                {
                    NomeProduto = Unico("FGTS"), TipoProduto = TipoProduto.FGTS, TipoCalculoSimulacao = motor, TipoIOC = tipoIoc,
                    FinanciaIOC = true, IdadeMinima = 18, IdadeMaxima = 80, ValorMinimoOperacao = valorMinimoOperacao, ValorMaximoOperacao = 50000,
                    TipoValorTC = TipoValor.Fixo, ValorTC = valorTCProduto, TipoValorSeguro = TipoValor.Fixo, PrefixoOperacao = string.Empty,
                    MascaraOperacao = string.Empty, IDTemplateCCB = string.Empty
                });
                Produto = bo.ConsultarProduto(codigo);
                string codigoTabela = "F" + Guid.NewGuid().ToString("N").Substring(0, 8);
                var boTabela = new BoTabelaFinanciamento();
                boTabela.IncluirTabelaFinanciamento((int)TipoProposta.Nova, Promotora.ToString(), Empregador, "teste", new TabelaFinanciamento
                {
                    CodigoProduto = codigo, CodigoTabela = codigoTabela, NomeTabela = "Tabela " + codigoTabela, Prazo = prazo, Coeficiente = 0,
                    Taxa = 1.8, ValorTC = valorTCTabela, TipoValorTC = TipoValor.Fixo, ExibirTabelaSimulacao = true
                });
                Tabela = boTabela.ConsultarTabelasFinanciamento((int)TipoProposta.Nova, Promotora.ToString(), Empregador).Single();
            }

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
            DateTime dataBase = IXTEREN.Back.DML.DiaUtil.ProximoDiaUtil(DateTime.Today);
            return Math.Round(parcelas.Sum(p => p.Valor / Math.Pow(1 + taxaMensal / 100, (p.Vencimento - dataBase).TotalDays / 30.0)), 2);
        }

        // J49
        [Fact]
        public void SimulacaoFGTS_ParcelasDosSaquesEAntecipacaoLocal()
        {
            var c = new Cenario(valorTCProduto: 30, parcelaMinima: 100, parcelaMaxima: 2000);
            var bo = c.Simulacao();
            bo.CarregarParametros();
            Assert.Equal((c.Produto.CodigoProduto, c.Empregador.ToString(), c.Tabela.CodigoTabela), (bo.Produto.CodigoProduto, bo.Empregador.Codigo, bo.TabelaDeFinanciamento.CodigoTabela));

            // 80.00 is under the minimum and skipped; 2600.00 is capped at 2000.00; the term becomes the count kept.
            bo.DefinirSaldoFGTS(Periodos(1800, 80, 1500, 2600));
            bo.DefinirParcelasFGTS();
            var periodos = Periodos(1800, 80, 1500, 2600);
            Assert.Equal(new[] { (1, 1800.0), (2, 1500.0), (3, 2000.0) }, bo.ParcelasFGTS.Select(p => (p.Numero, p.ValorParcela)));
            Assert.Equal(new[] { periodos[0], periodos[2], periodos[3] }.Select(p => DateTime.Parse(p.DataRepasse)), bo.ParcelasFGTS.Select(p => p.DataVencimento));
            Assert.Equal(3, bo.Prazo);

            // Every withdrawal advanced: the instalments are the withdrawals (the last one settles the rounded
            // principal), the principal their present value.
            var total = bo.SimularPropostaFGTS(1.8, 0, false, false);
            Assert.Equal(new[] { 1800.0, 1500.0, 2000.0 }, total.Parcelas.Select(p => Math.Round(p.ValorParcela, 1)));
            Assert.Equal(ValorPresente(bo.ParcelasFGTS.Select(p => (p.DataVencimento, p.ValorParcela)), 1.8), total.ValorPrincipal, 1);
            Assert.Equal(total.ValorPrincipal, total.ValorLiquido);
            Assert.Equal(0, total.ValorIOC);
            Assert.Empty(total.Despesas);

            // A requested amount: withdrawals advanced only up to it, the last one trimmed; the product's TC is financed.
            var parcial = c.Simulacao(valorSolicitado: 2500);
            parcial.CarregarParametros();
            parcial.DefinirSaldoFGTS(Periodos(1800, 80, 1500, 2600));
            parcial.DefinirParcelasFGTS();
            var simulacao = parcial.SimularPropostaFGTS(1.8, 2500, true, false);
            Assert.Equal(2, simulacao.Parcelas.Count);
            Assert.Equal(1800.0, simulacao.Parcelas[0].ValorParcela);
            Assert.InRange(simulacao.Parcelas[1].ValorParcela, 0.01, 1499.99);
            Assert.Equal(2500, simulacao.ValorPrincipal, 1);
            var tc = Assert.Single(simulacao.Despesas);
            Assert.Equal((TipoCalculoDespesa.TCP, 30.0), (tc.TipoCalculo, tc.Valor));
            Assert.Equal(2500 - 30, simulacao.ValorFinanciado, 1);
        }

        // J49: the employer limits, the requested amount, the customers' first-withdrawal minimum.
        [Fact]
        public void SimulacaoFGTS_RecusasDasParcelas()
        {
            var c = new Cenario(parcelaMinima: 100);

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
            var maior = Assert.Throws<AlertaSimulacaoException>(() => Parcelas(551, 50, 500));
            Assert.Contains("Valor Solicitado não pode ser maior que Valor Disponível", maior.Message);
            // A withdrawal equal to the minimum is not an instalment.
            var nenhuma = Assert.Throws<AlertaSimulacaoException>(() => Parcelas(0, 100, 90));
            Assert.Contains("Nenhum vencimento", nenhuma.Message);

            // ElsaNor, employer on the FGTS margin layout: a first withdrawal under the minimum stops the simulation.
            Assert.Equal(1, Parcelas(0, 50, 500).ParcelasFGTS.Count);
            var anterior = Ambiente.SiglaCliente;
            Ambiente.DefineSiglaCliente(Sigla.Clientes.ElsaNor);
            try
            {
                var primeira = Assert.Throws<AlertaSimulacaoException>(() => Parcelas(0, 50, 500));
                Assert.Contains("primeira parcela", primeira.Message);
                Assert.Equal(2, Parcelas(0, 150, 500).ParcelasFGTS.Count);
            }
            finally
            {
                Ambiente.DefineSiglaCliente(anterior);
            }
        }

        // J49: the TC and minimum operation value of the table against the product's.
        [Fact]
        public void SimulacaoFGTS_TCDaTabelaOuDoProduto()
        {
            var produto = new Produto { ValorTC = 30, TipoValorTC = TipoValor.Fixo, ValorMinimoOperacao = 500 };

            BoSimulacaoFGTS.ValidarConsultaTabFinOuProduto(new TabelaFinanciamento { ValorTC = 2.5, TipoValorTC = TipoValor.Percentual, ValorMinimoOperacao = 800 },
                produto, out double minimo, out double valorTC, out TipoValor tipoTC, out string mensagem);
            Assert.Equal((800.0, 2.5, TipoValor.Percentual), (minimo, valorTC, tipoTC));
            Assert.Contains("tabela de financiamento", mensagem);

            BoSimulacaoFGTS.ValidarConsultaTabFinOuProduto(new TabelaFinanciamento { ValorTC = 0, TipoValorTC = TipoValor.Percentual, ValorMinimoOperacao = 500 },
                produto, out minimo, out valorTC, out tipoTC, out mensagem);
            Assert.Equal((500.0, 30.0, TipoValor.Fixo), (minimo, valorTC, tipoTC));
            Assert.Contains("este produto", mensagem);

            // In the simulation, the table's TC replaces the product's only with RegraProdutoOuTabFin.
            var c = new Cenario(valorTCProduto: 30, valorTCTabela: 45);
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
        }
            // J50
        [Fact]
        public void SimulacaoFGTS_PedidoJ17RebateTCEPeak()
        {
            var c = new Cenario(valorTCProduto: 25);
            var bo = new BoSimulacaoFGTS(c.Produto, c.Empregador, 2);
            bo.CarregarParametros();
            bo.DefinirSaldoFGTS(Periodos(1800, 1500, 1200));
            bo.DefinirParcelasFGTS();

            // The product's TC in hundredths; only the term's first instalments.
            var pedido = bo.RetornaRequestCriarSimulacaoFGTS_J17("526.018.159-06", new List<object>());
            Assert.Equal(("52601815906", DateTime.Today.ToString("yyyy-MM-dd"), "VALOR_PARCELA"), (pedido.Cpf, pedido.Date, pedido.Type));
            Assert.Equal(("monetary", 2500), (pedido.Tc.Type, pedido.Tc.Value));
            Assert.Equal(new[] { (Periodos(1800)[0].DataRepasse, 1800.0, 1800.0), (Periodos(0, 1500)[1].DataRepasse, 1500.0, 1500.0) },
                pedido.Installment.Select(p => (p.expirationDate, p.value, p.anticipateValue)));
            Assert.Equal(3, bo.RetornaRequestCriarSimulacaoFGTS_J17("52601815906", 3, new List<object>()).Installment.Count);

            // A TAC rebate replaces the product's TC (the last TAC of the list); other rebates are ignored.
            var rebates = new List<object>
            {
                new QiTechPropostaFinancialRebate { fee_type = "tac", amount_type = "percentage", amount = 1.5 },
                new QiTechPropostaFinancialRebate { fee_type = "spread", amount_type = "absolute", amount = 99 },
                new QiTechPropostaFinancialRebate { fee_type = "tac", amount_type = "absolute", amount = 12.5 },
                "outro"
            };
            Assert.Same(rebates[2], bo.RetornaRebateTCJ17(rebates));
            Assert.Null(bo.RetornaRebateTCJ17(rebates.Skip(1).Take(1).ToList()));
            var comRebate = bo.RetornaRequestCriarSimulacaoFGTS_J17("52601815906", rebates);
            Assert.Equal(("monetary", 1250), (comRebate.Tc.Type, comRebate.Tc.Value));
            Assert.Equal(("percent", 150), (bo.RetornaRequestCriarSimulacaoFGTS_J17("52601815906", rebates.Take(1).ToList()).Tc.Type,
                bo.RetornaRequestCriarSimulacaoFGTS_J17("52601815906", rebates.Take(1).ToList()).Tc.Value));

            var peak = bo.RetornarRequestConsultaSaldoFgtsPeak("52601815906", 5, 1.79);
            Assert.Equal(("52601815906", 5, 2500, 1.79), (peak.cpf, peak.periodQuantity, peak.tac, peak.taxa));
        }

        // J50: the J17 and Peak replies as the library's Simulacao.
        [Fact]
        public void SimulacaoFGTS_RetornosJ17EPeakComoSimulacao()
        {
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

            var simulacao = bo.ToSimulacaoIXTEREN(j17);
            Assert.Same(simulacao, bo.SimulacaoFGTS);
            Assert.Equal((new DateTime(2031, 1, 2), 2400.5, 2400.5, 40.1), (simulacao.DataBase, simulacao.ValorFinanciado, simulacao.ValorLiquido, simulacao.ValorIOC));
            Assert.Equal((2.1, 28.2), (simulacao.Taxa.Cet.Mes, simulacao.Taxa.Cet.Ano));
            // The IOF parts are left out; the TAC is the TC.
            Assert.Equal(new[] { (25.0, TipoCalculoDespesa.TCP), (10.0, TipoCalculoDespesa.None) }, simulacao.Despesas.Select(d => (d.Valor, d.TipoCalculo)));
            Assert.Equal(new[] { (1, new DateTime(2031, 4, 1), 1700.11, 99.89, 1800.0), (2, new DateTime(2032, 4, 1), 765.5, 434.5, 1200.0) },
                simulacao.Parcelas.Select(p => (p.Numero, p.DataVencimento, p.PrincipalParcela, p.JurosParcela, p.ValorParcela)));
            Assert.Equal((1800.0, 3000.0, 2465.611, 2, 3), (simulacao.ValorParcela, simulacao.ValorBruto, Math.Round(simulacao.ValorPrincipal, 3), simulacao.QuantidadeParcelas, simulacao.Prazo));

            Assert.Throws<ArgumentNullException>(() => bo.ToSimulacaoIXTEREN((J17ResponseSimulationFgts)null));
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
            Assert.Equal((new DateTime(2031, 1, 3), 1500.0, 1500.0, 22.2), (peak.DataBase, peak.ValorFinanciado, peak.ValorLiquido, peak.ValorIOC));
            Assert.Equal(new[] { 1000.0, 800.0 }, peak.Parcelas.Select(p => p.ValorParcela));
            Assert.Equal((1000.0, 1500.0, 1522.2, 2, 3), (peak.ValorParcela, peak.ValorBruto, peak.ValorPrincipal, peak.QuantidadeParcelas, peak.Prazo));
            Assert.Empty(peak.Despesas);
            Assert.Throws<ArgumentNullException>(() => bo.ToSimulacaoIXTEREN(new PeakResponseConsultarFgts { data_criacao = "2031-01-03" }));
        }

        // J51
        [Fact]
        public void SimulacaoQiTech_RetornoComoSimulacao()
        {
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
            var resposta = new QiTechResponseSimulacao
            {
                data = new QiTechResponseSimulacaoData
                {
                    requester_key = "chave-qi",
                    prefixed_interest_rate = new QiTechResponseSimulacaoInterestRate { monthly_rate = 0.0179, annual_rate = 0.23717 },
                    disbursement_options = new List<QiTechResponseSimulacaoDataDisbursementOptions> { Opcao(2600, null), Opcao(2300, 2290.5) }
                }
            };

            var simulacao = resposta.ToSimulacaoIXTEREN();

            // The option with the smallest disbursed amount; its final disbursement is the net value.
            Assert.Equal((2300.0, 2340.0, 2290.5, 3040.0, 40.0), (simulacao.ValorFinanciado, simulacao.ValorPrincipal, simulacao.ValorLiquido, simulacao.ValorBruto, simulacao.ValorIOC));
            Assert.Equal((new DateTime(2031, 1, 2), new DateTime(2031, 4, 1), new DateTime(2032, 4, 1)), (simulacao.DataBase, simulacao.Vencimento1oData, simulacao.VencimentoUltimoData));
            Assert.Equal((1.79, 23.717, 1.79, 23.717, 23.717), (simulacao.Taxa.Cl.Mes, simulacao.Taxa.Cl.Ano, simulacao.Taxa.Ap.Mes, simulacao.Taxa.Ap.Ano, simulacao.TaxaTir));
            Assert.Equal(2.15, simulacao.Taxa.Cet.Mes, 10);
            Assert.Equal(29.08, simulacao.Taxa.Cet.Ano, 10);
            Assert.Equal((455, 2, 1800.0, "chave-qi"), (simulacao.Prazo, simulacao.QuantidadeParcelas, simulacao.ValorParcela, simulacao.CodigoAutorizacao));
            Assert.Equal(new[] { (25.0, TipoCalculoDespesa.Fixo), (12.0, TipoCalculoDespesa.Seguro), (5.0, TipoCalculoDespesa.Fixo), (3.0, TipoCalculoDespesa.Seguro) },
                simulacao.Despesas.Select(d => (d.Valor, d.TipoCalculo)));
            Assert.Equal((1500.0, 300.0, new DateTime(2031, 1, 2)), (simulacao.Parcelas[0].PrincipalParcela, simulacao.Parcelas[0].JurosParcela, simulacao.Parcelas[1].Datajuros1));

            // Without the final amount the disbursed one is the net value; with no option, an empty simulation.
            resposta.data.disbursement_options = new List<QiTechResponseSimulacaoDataDisbursementOptions> { Opcao(2600, null) };
            Assert.Equal(2600.0, resposta.ToSimulacaoIXTEREN().ValorLiquido);
            var vazia = new QiTechResponseSimulacao { data = new QiTechResponseSimulacaoData() }.ToSimulacaoIXTEREN();
            Assert.Equal((0.0, 0, (string)null), (vazia.ValorFinanciado, vazia.QuantidadeParcelas, vazia.CodigoAutorizacao));
        }
    }
}
