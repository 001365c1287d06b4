/*
 * Tests for LanlaLorSimulacao that run against the BPOCONSIG database. Each test registers its own
 * employer and product under distinct names, then builds a financing table in memory and either
 * simulates or validates a proposal. The results are checked against values the test computes
 * itself, such as Price instalments, present values and first due dates. Tests that change
 * process-wide state, the general risk limits or Sigla.Cliente, restore it in a finally block so
 * later tests see the original values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Back.DML;
using IXTEREN.Clientes;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Dados;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;
using Xunit;
using static IXTEREN.Consig.DML.TiposConsig;
using Produto = IXTEREN.Consig.DML.Produto;

namespace IXTEREN.Consig.Tests
{
    /// <summary>
    /// Local (BPO) payroll-loan simulation and its first-due-date rule, and the business rules a simulation is
    /// validated against: LanlaLorSimulacao on employers, products and a modality the tests register.
    /// </summary>
    public class SimulacaoBPOTests
    {
        /// <summary>
        /// Every product these tests create points at this modality code, and every simulation uses
        /// this promoter code.
        /// </summary>
        private const int CodigoModalidade = 990056;
        private const int CodigoPromotora = 900001;

        /// <summary>
        /// Appends the first 8 hex characters of a new GUID, e.g. "EMPREGADOR J56 1a2b3c4d", so
        /// repeated runs against the same database don't reuse names.
        /// </summary>
        private static string Unico(string prefixo) => prefixo + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Defaults are cut-off day 15, due day 10, no grace and a 96-instalment limit;
        /// parcelaMaxima is passed through as ValorMaximoParcela. Returns the code
        /// IncluirEmpregador assigns.
        /// </summary>
        private static int NovoEmpregador(int diaCorte = 15, int diaVencimento = 10, int carencia = 0, int prazoMaximo = 96, double parcelaMaxima = 0)
        {
            // Margin 35, minimum instalment 50 and 5 contracts are fixed for every employer here,
            // with an empty CNPJ and no consignation data.
            return new BoEmpregador().IncluirEmpregador(new Empregador
            {
                LayoutConsignacao = LayoutConsignacao.Nenhuma,
                NomeEmpregador = Unico("EMPREGADOR J56"),
                CNPJ = string.Empty,
                PercentualMargem = 35,
                ValorMinimoParcela = 50,
                ValorMaximoParcela = parcelaMaxima,
                DiaCorte = diaCorte,
                DiaVencimento = diaVencimento,
                FaixaDeCarencia = carencia,
                QuantidadeDeContratos = 5,
                PrazoMaximo = prazoMaximo,
                DadosConsignacao = new List<IDadosConsignacao>()
            });
        }

        /// <summary>A payroll-loan product simulated locally, without IOC or registration fee, on the test modality.</summary>
        private static Produto NovoProduto(int idadeMinima = 18, int idadeMaxima = 80, double valorMinimo = 500, double valorMaximo = 50000)
        {
            // INSERT IGNORE creates the modality row on the first run and leaves the existing row
            // alone afterwards, so the product below can reference CodigoModalidade on every run.
            FactoryDados.CreateDALDados("BPOCONSIG").GetDataSet("",
                $"INSERT IGNORE INTO BACK_MODALIDADE (MOCODMOD, MODESCRICAO, MOBASECLCJR) VALUES ({CodigoModalidade}, 'MODALIDADE TESTE J56', 'CL')");
            var produto = new Produto
            {
                NomeProduto = Unico("PRODUTO J56"),
                TipoProduto = TipoProduto.EmprestimoConsignado,
                IdadeMinima = idadeMinima,
                IdadeMaxima = idadeMaxima,
                ValorMinimoOperacao = valorMinimo,
                ValorMaximoOperacao = valorMaximo,
                TipoCalculoSimulacao = TipoCalculoSimulacao.LanlaLor,
                TipoIOC = TipoIOC.Isento,
                CodigoModalidade = CodigoModalidade,
                TipoValorTC = TipoValor.Fixo,
                TipoValorSeguro = TipoValor.Fixo,
                PrefixoOperacao = string.Empty,
                MascaraOperacao = string.Empty,
                IDTemplateCCB = string.Empty
            };
            // IncluirProduto returns the new code, which is then used to read the product back, so
            // tests work with the stored record rather than the object built above.
            produto.CodigoProduto = new BoProduto().IncluirProduto(produto);
            return new BoProduto().ConsultarProduto(produto.CodigoProduto);
        }

        /// <summary>
        /// The table exists only in memory; its code "J56" is also what Simular passes as the table
        /// code.
        /// </summary>
        private static TabelaFinanciamento Tabela(TipoCalculoOperacao tipoCalculo, double valorMinimoOperacao = 0)
            => new TabelaFinanciamento { CodigoTabela = "J56", TipoDeCalculo = tipoCalculo, ValorMinimoOperacao = valorMinimoOperacao };

        /// <summary>
        /// Fixed arguments: a new proposal, 0 after the employer, the test promoter and the product
        /// code as text. tabela?.CodigoTabela lets a null table reach the simulation, which the
        /// rejection test expects to end in MsgErroException.
        /// </summary>
        private static Calculos.DML.Simulacao Simular(int empregador, Produto produto, TabelaFinanciamento tabela, double valor, double parcela, int prazo, double taxa)
            => LanlaLorSimulacao.SimularPropostaBPO(TipoProposta.Nova, empregador, 0, CodigoPromotora, produto.CodigoProduto.ToString(),
                tabela, tabela?.CodigoTabela, valor, parcela, prazo, taxa, (LiberacaoCliente)null);

        /// <summary>Price instalment with the calculation's periods: whole months plus the remaining days / 30.</summary>
        private static double ParcelaPrice(double principal, double taxaMensal, DateTime dataBase, IEnumerable<DateTime> vencimentos)
        {
            // Sums the discount factor of each due date; the instalment is principal divided by
            // that sum, rounded to cents.
            double soma = 0;
            foreach (var vencimento in vencimentos)
            {
                // Counts calendar months from the base date, e.g. base 2025-01-20 and due
                // 2025-03-10 give 2.
                int meses = (vencimento.Year - dataBase.Year) * 12 + vencimento.Month - dataBase.Month;
                // Steps back one month when adding the count overshoots the due date: Jan 20 plus
                // 2 months is Mar 20, which is after Mar 10, so the count becomes 1.
                if (dataBase.AddMonths(meses) > vencimento) meses--;
                // Leftover days count as thirtieths of a month: Mar 10 minus Feb 20 is 18 days, so
                // the period is 1 + 18/30 = 1.6.
                double periodos = meses + (vencimento - dataBase.AddMonths(meses)).TotalDays / 30.0;
                // The rate is a percentage, so 1.8 discounts by 1.018 per period.
                soma += Math.Pow(1 + taxaMensal / 100.0, -periodos);
            }
            return Math.Round(principal / soma, 2);
        }

        [Fact]
        public void SimularPropostaBPO_ParcelaPelaTabelaPriceEPrimeiroVencimentoDoEmpregador()
        {
            // Cut-off day 15 and due day 10 are the same values passed explicitly to
            // RetornaData1Vcto below.
            int empregador = NovoEmpregador(diaCorte: 15, diaVencimento: 10);
            var produto = NovoProduto();

            var simulacao = Simular(empregador, produto, Tabela(TipoCalculoOperacao.VlrSol_E_Taxa), 5000, 0, 24, 1.8);

            // The expected base date is recomputed from today's date the same way, so this test
            // doesn't depend on the calendar.
            DateTime dataBase = DiaUtil.ProximoDiaUtil(DateTime.Now.Date);
            Assert.Equal(dataBase, simulacao.DataBase);
            // The first due date must match both overloads: one takes cut-off, grace and due day
            // directly, the other looks them up from the employer code.
            Assert.Equal(LanlaLorSimulacao.RetornaData1Vcto(15, 0, 10, dataBase), simulacao.Vencimento1oData);
            Assert.Equal(LanlaLorSimulacao.RetornaData1Vcto(empregador, dataBase), simulacao.Vencimento1oData);
            Assert.Equal(24, simulacao.QuantidadeParcelas);
            // With 24 instalments, the last one falls 23 months after the first.
            Assert.Equal(simulacao.Vencimento1oData.AddMonths(23), simulacao.VencimentoUltimoData);
            Assert.Equal(5000, simulacao.ValorPrincipal);
            Assert.Equal(1.8, simulacao.TaxaCliente);
            // The instalment is compared with the Price value over the simulation's own due dates,
            // to two decimal places.
            Assert.Equal(ParcelaPrice(5000, 1.8, dataBase, simulacao.Parcelas.Select(p => p.DataVencimento)), simulacao.ValorParcela, 2);

            // A later base date (a disbursement date chosen ahead) moves the first due date with it.
            DateTime adiante = dataBase.AddDays(45);
            // This overload takes the base date explicitly, 45 days after the default one, before
            // the final null.
            var futura = LanlaLorSimulacao.SimularPropostaBPO(TipoProposta.Nova, empregador, 0, CodigoPromotora, produto.CodigoProduto.ToString(),
                Tabela(TipoCalculoOperacao.VlrSol_E_Taxa), "J56", 5000, 0, 24, 1.8, adiante, null);
            Assert.Equal(adiante, futura.DataBase);
            Assert.Equal(LanlaLorSimulacao.RetornaData1Vcto(15, 0, 10, adiante), futura.Vencimento1oData);
        }

        // The first due date rule on its own.
        [Fact]
        public void RetornaData1Vcto_CorteCarenciaEDiaDoMes()
        {
            // Past the cut-off: one more month; due day 31 kept in March.
            Assert.Equal(new DateTime(2025, 3, 31), LanlaLorSimulacao.RetornaData1Vcto(15, 0, 31, new DateTime(2025, 1, 20)));
            // On the cut-off: next month, due day clamped to February's end.
            Assert.Equal(new DateTime(2025, 2, 28), LanlaLorSimulacao.RetornaData1Vcto(15, 0, 30, new DateTime(2025, 1, 15)));
            // Grace adds its months.
            Assert.Equal(new DateTime(2025, 4, 5), LanlaLorSimulacao.RetornaData1Vcto(15, 2, 5, new DateTime(2025, 1, 10)));

            // Cut-off 20, due day 31 and one month of grace: 25 Jan is past the cut-off, which
            // leads to March; grace adds April; day 31 is clamped to April 30.
            int empregador = NovoEmpregador(diaCorte: 20, diaVencimento: 31, carencia: 1);
            var lido = new BoEmpregador().ConsultarEmpregador(empregador);
            Assert.Equal(new DateTime(2025, 4, 30), LanlaLorSimulacao.RetornaData1Vcto2(lido, new DateTime(2025, 1, 25)));
            // The calculation on a loaded employer must agree with the employer's own
            // DataPrimeiroVencimentoCalculada.
            Assert.Equal(lido.DataPrimeiroVencimentoCalculada(new DateTime(2025, 1, 25)), LanlaLorSimulacao.RetornaData1Vcto(lido, new DateTime(2025, 1, 25)));

            // An unknown employer code is rejected with a message that names the code.
            var ex = Assert.Throws<MsgErroException>(() => LanlaLorSimulacao.RetornaData1Vcto(-1, DateTime.Today));
            Assert.Contains("Empregador -1 não localizado", ex.Message);
        }

        // One simulation per extra day, each at the first one's instalment with its own first due date.
        [Fact]
        public void SimularPropostaBPOMultiData_UmaSimulacaoPorDiaComAMesmaParcela()
        {
            int empregador = NovoEmpregador(diaCorte: 15, diaVencimento: 10);
            var produto = NovoProduto();
            var tabela = Tabela(TipoCalculoOperacao.Taxa_E_VlrSol_OU_VlrParc);

            // Extra days {1, 20} are offsets from the base date, so three simulations come back:
            // the base date itself plus one per offset.
            var simulacoes = LanlaLorSimulacao.SimularPropostaBPOMultiData(new[] { 1, 20 }, TipoProposta.Nova, empregador, 0, CodigoPromotora,
                produto.CodigoProduto.ToString(), tabela, tabela.CodigoTabela, 5000, 0, 24, 1.8, null).ToList();

            DateTime dataBase = DiaUtil.ProximoDiaUtil(DateTime.Now.Date);
            Assert.Equal(new[] { dataBase, dataBase.AddDays(1), dataBase.AddDays(20) }, simulacoes.Select(s => s.DataBase));
            // Only the first simulation is checked for the requested amount; the later ones are
            // checked for its instalment.
            Assert.Equal(5000, simulacoes[0].ValorFinanciado);
            var lido = new BoEmpregador().ConsultarEmpregador(empregador);
            foreach (var simulacao in simulacoes)
            {
                // Each simulation's first due date follows from its own base date through the
                // employer's rule.
                Assert.Equal(LanlaLorSimulacao.RetornaData1Vcto2(lido, simulacao.DataBase), simulacao.Vencimento1oData);
                Assert.Equal(simulacoes[0].ValorParcela, simulacao.ValorParcela);
            }
        }

        // What the calculation type requires, and the lookups it rests on.
        [Fact]
        public void SimularPropostaBPO_RecusaTipoDeCalculoSemValoresERegistrosInexistentes()
        {
            // Default employer and product: cut-off 15, due day 10, amounts 500 to 50000.
            int empregador = NovoEmpregador();
            var produto = NovoProduto();

            // Instalment and rate: the amount is derived from the instalment, as their present value (days / 30).
            var pelaParcela = Simular(empregador, produto, Tabela(TipoCalculoOperacao.VlrParc_E_Taxa), 0, 257.86, 24, 1.8);
            // The first period is measured in 30-day months, the same convention ParcelaPrice
            // uses.
            double meses = (pelaParcela.Vencimento1oData - pelaParcela.DataBase).TotalDays / 30.0;
            // Present value of 24 instalments of 257.86, each one month further out than the
            // previous at 1.8% a month. The 1% tolerance absorbs the gap between whole months here
            // and the simulation's per-date day counts.
            double valorPresente = Enumerable.Range(0, 24).Sum(k => 257.86 / Math.Pow(1.018, meses + k));
            Assert.InRange(pelaParcela.ValorFinanciado, valorPresente * 0.99, valorPresente * 1.01);
            // With this calculation type, a zero instalment is rejected even though an amount is
            // given.
            var semParcela = Assert.Throws<InvalidOperationException>(() => Simular(empregador, produto, Tabela(TipoCalculoOperacao.VlrParc_E_Taxa), 5000, 0, 24, 1.8));
            Assert.Contains("Valor da Parcela e Taxa", semParcela.Message);
            // This type takes either the amount or the instalment; giving both is rejected.
            Assert.Throws<InvalidOperationException>(() => Simular(empregador, produto, Tabela(TipoCalculoOperacao.Taxa_E_VlrSol_OU_VlrParc), 5000, 257.86, 24, 1.8));

            Assert.Throws<MsgErroException>(() => Simular(empregador, produto, null, 5000, 0, 24, 1.8));
            var semEmpregador = Assert.Throws<MsgErroException>(() => Simular(-1, produto, Tabela(TipoCalculoOperacao.VlrSol_E_Taxa), 5000, 0, 24, 1.8));
            Assert.Contains("Empregador -1 não localizado", semEmpregador.Message);
            // A product object holding only the code -1 is enough to hit the product lookup.
            var semProduto = Assert.Throws<MsgErroException>(() => Simular(empregador, new Produto { CodigoProduto = -1 }, Tabela(TipoCalculoOperacao.VlrSol_E_Taxa), 5000, 0, 24, 1.8));
            Assert.Contains("Produto -1 não localizado", semProduto.Message);
        }

        [Fact]
        public void ValidarSimulacaoProposta_AceitaSimulacaoDentroDasRegras()
        {
            // The employer is loaded because validation takes the object, while simulation takes
            // its code.
            int codigoEmpregador = NovoEmpregador();
            var empregador = new BoEmpregador().ConsultarEmpregador(codigoEmpregador);
            var produto = NovoProduto();
            var tabela = Tabela(TipoCalculoOperacao.VlrSol_E_Taxa);
            var simulacao = Simular(codigoEmpregador, produto, tabela, 5000, 0, 24, 1.8);

            // Passing means no exception: a valid CPF, age 30, 5000 over 24 instalments on the
            // default employer and product.
            LanlaLorSimulacao.ValidarSimulacaoProposta(TipoProposta.Nova, Comum.NovoCpf(), "123456", DateTime.Today.AddYears(-30), empregador, produto,
                LanlaLorSimulacao.TipoValorMinimoOperacao.ValorFinanciado, simulacao, 0, tabela);
        }

        // The rules that reject.
        [Fact]
        public void ValidarSimulacaoProposta_RecusaCpfIdadeValorEPrazoForaDasRegras()
        {
            // The employer allows at most 12 instalments; the product allows ages 21 to 70 and
            // amounts 1000 to 4000.
            int codigoEmpregador = NovoEmpregador(prazoMaximo: 12);
            var empregador = new BoEmpregador().ConsultarEmpregador(codigoEmpregador);
            var produto = NovoProduto(idadeMinima: 21, idadeMaxima: 70, valorMinimo: 1000, valorMaximo: 4000);
            var tabela = Tabela(TipoCalculoOperacao.VlrSol_E_Taxa);
            string cpf = Comum.NovoCpf();
            DateTime adulto = DateTime.Today.AddYears(-30);

            void Validar(string pCpf, DateTime nascimento, Calculos.DML.Simulacao simulacao)
                => LanlaLorSimulacao.ValidarSimulacaoProposta(TipoProposta.Nova, pCpf, "123456", nascimento, empregador, produto,
                    LanlaLorSimulacao.TipoValorMinimoOperacao.ValorFinanciado, simulacao, 0, tabela);

            // 3000 over 12 instalments fits every rule, so each check below changes a single
            // input.
            var dentro = Simular(codigoEmpregador, produto, tabela, 3000, 0, 12, 1.8);

            // Replaces the last check digit d with (d + 1) % 10, e.g. 9 becomes 0, which always
            // yields a different digit and so an invalid CPF.
            var cpfInvalido = Assert.Throws<ArgumentException>(() => Validar(cpf.Substring(0, 10) + ((cpf[10] - '0' + 1) % 10), adulto, dentro));
            Assert.Equal("CPF inválido!", cpfInvalido.Message);

            // 24 instalments exceed the employer's 12.
            var prazo = Assert.Throws<InvalidOperationException>(() => Validar(cpf, adulto, Simular(codigoEmpregador, produto, tabela, 3000, 0, 24, 1.8)));
            Assert.Contains("Quantidade de parcelas", prazo.Message);

            // The minimum age is inclusive, the maximum exclusive.
            var idade = Assert.Throws<InvalidOperationException>(() => Validar(cpf, DateTime.Today.AddYears(-70), dentro));
            // Age 70 is rejected because the maximum is exclusive.
            Assert.Equal("Idade do cliente não permitida para este Produto!", idade.Message);
            // Age 20 is below the minimum of 21.
            Assert.Throws<InvalidOperationException>(() => Validar(cpf, DateTime.Today.AddYears(-20), dentro));

            // 800 is below the product minimum of 1000, and 4500 below is above the maximum of
            // 4000.
            var abaixo = Assert.Throws<InvalidOperationException>(() => Validar(cpf, adulto, Simular(codigoEmpregador, produto, tabela, 800, 0, 12, 1.8)));
            Assert.Contains("menor que o mínimo permitido para este produto", abaixo.Message);
            var acima = Assert.Throws<InvalidOperationException>(() => Validar(cpf, adulto, Simular(codigoEmpregador, produto, tabela, 4500, 0, 12, 1.8)));
            Assert.Contains("maior que o máximo permitido para este Produto", acima.Message);

            // A benefits-club adhesion runs its product's age and value rules first.
            Assert.Throws<InvalidOperationException>(() => LanlaLorSimulacao.ValidaAdesaoClubeBeneficios(cpf, dentro,
                new ClubeBeneficios { CodigoProduto = produto.CodigoProduto }, DateTime.Today.AddYears(-20), false));
            // A club adhesion whose product code is unknown fails the product lookup with
            // NotFoundException.
            Assert.Throws<NotFoundException>(() => LanlaLorSimulacao.ValidaAdesaoClubeBeneficios(cpf, dentro,
                new ClubeBeneficios { CodigoProduto = -1 }, adulto, false));
        }

        // CPF risk = back-office balance + open proposals + this proposal - refinanced balance, against the age
        // bracket of the system parameters or, with no bracket, the general cap.
        [Fact]
        public void ValidarRiscoCPF_SaldoMaisPropostaContraOTeto()
        {
            // A fresh CPF keeps other runs' operations and proposals out of the sum.
            string cpf = Comum.NovoCpf();
            var dados = FactoryDados.CreateDALDados("BPOCONSIG");
            // Seeds one back-office operation of 4000 for this CPF. The next statement attaches an
            // instalment to the operation just inserted, found as the highest operation number for
            // the CPF.
            dados.GetDataSet("", $"INSERT INTO BACK_OPERACAO (OPCPF, OPTPPROP, OPDTBASE, OPVLRFIN, OPTAXA) VALUES ('{cpf}', 1, '2024-01-10', 4000, 0)");
            dados.GetDataSet("", $"INSERT INTO BACK_PARCELA (PCNROPER, PCNRPARC, PCDTVCTO, PCVLRPARC) SELECT MAX(OPNROPER), 1, '2024-02-10', 4000 FROM BACK_OPERACAO WHERE OPCPF = '{cpf}'");
            // The general cap is 10000, supplied lazily rather than read from the database.
            var gerais = new IXTEREN.Util.Tipos.LazyLoad<ParametrosGerais>(() => new ParametrosGerais { ValorMaximoCPF = 10000 });
            DateTime nascimento = DateTime.Today.AddYears(-30);

            var bo = new BoParametros();
            // The stored risk brackets are saved here and restored in finally, because the tests
            // below overwrite them.
            var anteriores = bo.ConsultarParametrosGerais().LimitesRiscoMaximo;
            try
            {
                // With no brackets, the general cap applies: 4000 + 6000 = 10000 passes, and
                // 6000.01 goes over.
                bo.AtualizarParametrosGerais(new List<ParametroRiscoMaximo>());
                LanlaLorSimulacao.ValidarRiscoCPF(cpf, 6000, nascimento, 0, gerais);
                var acima = Assert.Throws<InvalidOperationException>(() => LanlaLorSimulacao.ValidarRiscoCPF(cpf, 6000.01, nascimento, 0, gerais));
                Assert.StartsWith("Risco Máximo do CPF atingido!", acima.Message);
                // A refinanced balance is subtracted: 4000 + 7000 - 1000 = 10000 passes.
                LanlaLorSimulacao.ValidarRiscoCPF(cpf, 7000, nascimento, 1000, gerais);

                // One bracket up to age 60 with cap 5000: at age 30, 4000 + 1000 passes and 4000 +
                // 2000 fails.
                bo.AtualizarParametrosGerais(new List<ParametroRiscoMaximo> { new ParametroRiscoMaximo { IdadeMaxima = 60, ValorMaximoOperacao = 5000 } });
                LanlaLorSimulacao.ValidarRiscoCPF(cpf, 1000, nascimento, 0, gerais);
                Assert.Throws<InvalidOperationException>(() => LanlaLorSimulacao.ValidarRiscoCPF(cpf, 2000, nascimento, 0, gerais));
                // Age 65 falls in no bracket, which is reported as NotFoundException rather than
                // as a cap breach.
                var foraDaIdade = Assert.Throws<NotFoundException>(() => LanlaLorSimulacao.ValidarRiscoCPF(cpf, 100, DateTime.Today.AddYears(-65), 0, gerais));
                Assert.Equal("Idade do cliente está fora das políticas do Sistema!", foraDaIdade.Message);
            }
            finally
            {
                bo.AtualizarParametrosGerais(anteriores);
            }
        }

        // With RegraProdutoOuTabFin (customer Vetor) the stricter of the table's and the product's minimum applies.
        [Fact]
        public void ValidarSimulacaoProposta_MinimoDaTabelaSoComRegraProdutoOuTabFin()
        {
            int codigoEmpregador = NovoEmpregador();
            var empregador = new BoEmpregador().ConsultarEmpregador(codigoEmpregador);
            // The product minimum is 500 and the table minimum is 3000; the simulated 2000 sits
            // between them.
            var produto = NovoProduto(valorMinimo: 500);
            var tabela = Tabela(TipoCalculoOperacao.VlrSol_E_Taxa, valorMinimoOperacao: 3000);
            var simulacao = Simular(codigoEmpregador, produto, tabela, 2000, 0, 24, 1.8);

            void Validar() => LanlaLorSimulacao.ValidarSimulacaoProposta(TipoProposta.Nova, Comum.NovoCpf(), "123456", DateTime.Today.AddYears(-30),
                empregador, produto, LanlaLorSimulacao.TipoValorMinimoOperacao.ValorFinanciado, simulacao, 0, tabela);

            // With the current customer setting, only the product's 500 applies, so 2000 passes.
            Validar();

            // Sigla.Cliente is process-wide, so it is saved here and restored in finally.
            var anterior = Sigla.Cliente;
            try
            {
                // Under Vetor, the table's 3000 also applies, so the same 2000 is rejected.
                Sigla.Cliente = Sigla.Clientes.Vetor;
                var ex = Assert.Throws<InvalidOperationException>(Validar);
                Assert.StartsWith("Valor Líquido é menor que o mínimo permitido para esta tabela de financiamento!", ex.Message);
                // A club adhesion has no table, so the product's minimum applies.
                LanlaLorSimulacao.ValidaAdesaoClubeBeneficios(Comum.NovoCpf(), simulacao, new ClubeBeneficios { CodigoProduto = produto.CodigoProduto }, DateTime.Today.AddYears(-30), false);
            }
            finally
            {
                // Restores the customer setting even when an assertion above fails.
                Sigla.Cliente = anterior;
            }
        }
    }
}
