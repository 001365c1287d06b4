/*
 * Integration tests that run the consigned-loan business objects against the "BPOCONSIG" database.
 * They cover products with age-based risk limits, financing tables (TabFin) and the flat per-term
 * rows they are synchronized into, release histories, eligibility rules, cession distributions,
 * employer refin/purchase rules and query plans. Helpers create uniquely named employers,
 * promoters, products and tables through the business objects. Sql writes the rows those objects
 * cannot write (rules, clubs, clients, proposals, consumption) and reads back what a check needs.
 * Names carry a GUID fragment and keys are random, so lookups by name or code with Single find
 * only the current test's rows. Only eligibility rules are deleted afterwards, in Dispose, because
 * rule queries read every rule at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Dados;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Tipos;
using Xunit;
using TipoConsultaFonte = IXTEREN.Back.DML.TiposBack.TipoConsultaFonte;
using MetodoConsultaFonte = IXTEREN.Back.DML.TiposBack.MetodoConsultaFonte;
using TipoHistoricoLiberacao = IXTEREN.Back.DML.TiposBack.TipoHistoricoLiberacao;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.Tests
{
    /// <summary>Products, financing tables (TabFin and flat rows), release histories, eligibility rules, cession
    /// distributions, employer refin/purchase rules and credit-bureau query plans.</summary>
    public class ProdutoTabelaTests : IDisposable
    {
        /// <summary>
        /// One shared generator feeds Codigo and the random capital value in the eligibility tests.
        /// </summary>
        private static readonly Random Aleatorio = new Random();
        /// <summary>
        /// Codes of the rules NovaRegra inserted. xUnit builds a new instance for each test and
        /// disposes it afterwards, so this list holds only the current test's rules.
        /// </summary>
        private readonly List<int> regrasCriadas = new List<int>();

        /// <summary>
        /// The prefix, a space and the first 8 hex digits of a GUID in "N" format, e.g. "Produto
        /// J11 3f2a9c1b". Table codes strip the space with Replace so the code is one token.
        /// </summary>
        private static string Unico(string prefixo) => prefixo + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// A value in [100000000, 2000000000), with the upper bound excluded. It stays below
        /// int.MaxValue, so adding 1, as the cession test does, cannot overflow. It serves as an
        /// employer, promoter or motor code that needs no existing row. As a CPF it is padded with
        /// ToString("D11").
        /// </summary>
        private static int Codigo() => Aleatorio.Next(100000000, 2000000000);

        /// <summary>
        /// Each call opens a data layer for "BPOCONSIG" and runs the whole text, so several
        /// statements separated by ';' can go in one call. An "INSERT ...; SELECT
        /// LAST_INSERT_ID();" pair returns the new key in Tables[0].Rows[0][0], since the INSERT
        /// yields no result set.
        /// </summary>
        private static DataSet Sql(string sql) => FactoryDados.CreateDALDados("BPOCONSIG").GetDataSet("", sql);

        /// <summary>
        /// Invariant culture keeps '.' as the decimal separator on any machine. The capital text
        /// stored in a criterion then matches the double the rule queries receive.
        /// </summary>
        private static string Num(double valor) => valor.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Criteria and table links are deleted before the rule row itself, so no child rows are
        /// left that point to a missing rule.
        /// </summary>
        public void Dispose()
        {
            // Eligibility rules are read globally (every rule at once): leave none behind.
            foreach (int regra in regrasCriadas)
                Sql($"DELETE FROM REGRAS_ELEGIBILIDADE_CRITERIO WHERE ECCODELI = {regra}; DELETE FROM TABFIN_REGRAS_ELEGIBILIDADE WHERE TRCODELI = {regra}; DELETE FROM REGRAS_ELEGIBILIDADE WHERE RECODELI = {regra};");
        }

        /// <summary>A rule with one criterion per (capital, margin, months employed, terms) spec; no writer in the library.</summary>
        private int NovaRegra(string nome, int motor, params (string capital, string margem, string vinculo, string prazos)[] criterios)
        {
            // Stores the name, the motor code and the fixed cession number "CESS-REGRA", which the
            // rule query test reads back as NumeroCessao. The new key comes from LAST_INSERT_ID in
            // the same call.
            int codigo = Convert.ToInt32(Sql($"INSERT INTO REGRAS_ELEGIBILIDADE (RENOMEELI, RECODMOTOR, RENRCESS) VALUES ('{nome}', {motor}, 'CESS-REGRA'); SELECT LAST_INSERT_ID();").Tables[0].Rows[0][0]);
            // The code is recorded before any criterion is written, so Dispose still removes the
            // rule if a criterion insert throws.
            regrasCriadas.Add(codigo);
            // Each tuple becomes one criterion row, with its four texts stored as given, e.g.
            // ("0-0", "0-1000.00", "", "1-24"). An empty string stores an empty interval.
            foreach (var c in criterios)
                Sql($"INSERT INTO REGRAS_ELEGIBILIDADE_CRITERIO (ECCODELI, ECCAPSOC, ECMARGEM, ECVINCEMPR, ECPRAZO) VALUES ({codigo}, '{c.capital}', '{c.margem}', '{c.vinculo}', '{c.prazos}')");
            return codigo;
        }

        /// <summary>
        /// The layout defaults to Nenhuma and the CNPJ is left empty. Returns the employer code
        /// from IncluirEmpregador.
        /// </summary>
        private static int NovoEmpregador(LayoutConsignacao layout = LayoutConsignacao.Nenhuma) =>
            new BoEmpregador().IncluirEmpregador(new Empregador { LayoutConsignacao = layout, NomeEmpregador = Unico("Empregador"), CNPJ = "" });

        /// <summary>
        /// Every positional argument is empty or zero except the unique name and "teste". Returns
        /// the promoter code, which callers format with "D6" wherever the business objects want the
        /// promoter as text.
        /// </summary>
        private static int NovaPromotora() =>
            new BoPromotora().IncluirPromotora("0", Unico("Promotora"), "", "", "", "", "", "", "", "", "", "", "", "", new List<string>(), 0,
                "", "", false, false, "", "", "", "", "teste", "", "", "", "", "", "");

        /// <summary>
        /// Fixed field values that Produto_IncluiConsultaAlteraListaEExclui reads back one by one.
        /// Each (idade, valor) pair becomes a risk band of maximum age and maximum operation value.
        /// </summary>
        private static Produto ProdutoNovo(string nome, params (int idade, double valor)[] limites) => new Produto
        {
            NomeProduto = nome, TipoProduto = TipoProduto.EmprestimoConsignado, IdadeMinima = 18, IdadeMaxima = 80,
            ValorMinimoOperacao = 500, ValorMaximoOperacao = 50000, TipoCalculoSimulacao = TipoCalculoSimulacao.QiTech,
            TipoIOC = TipoIOC.Decreto2219, FinanciaIOC = true, PrefixoOperacao = "CX", MascaraOperacao = "000000",
            CodigoModalidade = 901, IDTemplateCCB = "CCB-1", TemplateCCB = "<ccb/>", TipoValorTC = TipoValor.Percentual, ValorTC = 2.5,
            TipoValorSeguro = TipoValor.Fixo, ValorRegraSeguro = 10, QtdeDiasPagto = 3,
            LimitesRiscoMaximo = limites.Select(l => new ProdRiscoMaximo { IdadeMaxima = l.idade, ValorMaximoOperacao = l.valor }).ToList()
        };

        /// <summary>
        /// A product with an empty risk-band list, used where only a product code is needed.
        /// </summary>
        private static int NovoProduto() => new BoProduto().IncluirProduto(ProdutoNovo(Unico("Produto")));

        /// <summary>
        /// Each (ini, fim, taxa) becomes a term band with fixed cost 1, commission 3, cession 4 and
        /// minimum premium 0.5. After synchronization that 0.5 shows up as PercentualMinimoAgio on
        /// every flat row.
        /// </summary>
        private static List<TabFinTaxas> Faixas(params (int ini, int fim, double taxa)[] faixas) =>
            faixas.Select(f => new TabFinTaxas { PrazoINI = f.ini, PrazoFIM = f.fim, Taxa = f.taxa, TaxaCusto = 1, PorcentagemComissao = 3, PorcentagemCessao = 4, PercentualAgioMinimo = 0.5 }).ToList();

        /// <summary>
        /// With idOriginal 0 a new table is created; an existing ID rewrites that table, as
        /// TabFin_IncluiAtivaSincronizaEConsulta shows. The fixed arguments (VlrSol_E_Taxa,
        /// "CESS1", rebate 5, TC 10.5, minimum 100, "CESS2") are the values the table tests read
        /// back. The single product entry is for new proposals with digital formalization. A null
        /// rule list is passed as an empty list.
        /// </summary>
        private static int NovaTabFin(string codigo, int empregador, int produto, List<TabFinTaxas> faixas, List<int> regras = null, int idOriginal = 0) =>
            new BoTabFin().IncluirTabelaFinanciamento(idOriginal, codigo, "Tabela " + codigo, "obs", empregador, TipoCalculoOperacao.VlrSol_E_Taxa, "CESS1", true, 5, 0,
                faixas, new List<TabFinProduto> { new TabFinProduto { TipoProposta = TipoProposta.Nova, CodigoProduto = produto, TipoFormalizacao = TipoFormalizacao.Digital } },
                "teste", 10.5, "P", 100, "CESS2", regras ?? new List<int>());

        /// <summary>An active TabFin of the promoter, synchronized into flat rows.</summary>
        private static int TabFinAtiva(string codigo, int empregador, int promotora, int produto, List<TabFinTaxas> faixas, List<int> regras = null)
        {
            // Creates the table, links it to the promoter, activates it, then synchronizes. The
            // new table starts as Pendente. BoTabelaFinanciamento reads only the flat rows, and
            // TabelasConsignado_RegrasVinculosClubesEStatus shows that a status change reaches
            // those rows only after the next sync. Synchronizing must therefore come after
            // activation.
            var bo = new BoTabFin();
            int id = NovaTabFin(codigo, empregador, produto, faixas, regras);
            bo.IncluirTabelaFinanciamentoPromotora(id, promotora);
            bo.AlterarStatusTabelaFinanciamento(id, TipoSituacao.Ativo, "teste", null);
            bo.SincronizarTabelaFinanciamento(id, "teste");
            return id;
        }

        /// <summary>
        /// Covers one product from creation to deletion: read-back of every field group, an update,
        /// list and paged queries, the CSV export, lookup through a proposal, and removal.
        /// </summary>
        [Fact]
        public void Produto_IncluiConsultaAlteraListaEExclui()
        {
            var bo = new BoProduto();
            string nome = Unico("Produto J11");
            // The bands are passed out of age order, (75, 5000) before (60, 10000), to show that
            // they are read back sorted by age.
            int codigo = bo.IncluirProduto(ProdutoNovo(nome, (75, 5000), (60, 10000)));

            Produto lido = bo.ConsultarProduto(codigo);
            // Tuples compare a group of fields in one assertion, and a failure shows the whole
            // group.
            Assert.Equal((nome, TipoProduto.EmprestimoConsignado, 18, 80), (lido.NomeProduto, lido.TipoProduto, lido.IdadeMinima, lido.IdadeMaxima));
            Assert.Equal((TipoCalculoSimulacao.QiTech, TipoIOC.Decreto2219, true, 901), (lido.TipoCalculoSimulacao, lido.TipoIOC, lido.FinanciaIOC, lido.CodigoModalidade));
            Assert.Equal(("CX", "000000", "CCB-1", "<ccb/>", 3), (lido.PrefixoOperacao, lido.MascaraOperacao, lido.IDTemplateCCB, lido.TemplateCCB, lido.QtdeDiasPagto));
            Assert.Equal((TipoValor.Percentual, 2.5, TipoValor.Fixo, 10.0), (lido.TipoValorTC, lido.ValorTC, lido.TipoValorSeguro, lido.ValorRegraSeguro));
            // Read back as 60 then 75, the reverse of the order they were given.
            Assert.Equal(new[] { 60, 75 }, lido.LimitesRiscoMaximo.Select(l => l.IdadeMaxima));
            Assert.Equal(nome, bo.ConsultarDescricaoProduto(codigo));

            // Updating with a one-band list replaces both stored bands instead of adding a third.
            lido.NomeProduto = nome + " alt";
            lido.TipoProduto = TipoProduto.CLT;
            lido.LimitesRiscoMaximo = new List<ProdRiscoMaximo> { new ProdRiscoMaximo { IdadeMaxima = 70, ValorMaximoOperacao = 3000 } };
            bo.AlterarProduto(lido);
            Produto alterado = bo.ConsultarProduto(codigo);
            Assert.Equal((nome + " alt", TipoProduto.CLT), (alterado.NomeProduto, alterado.TipoProduto));
            Assert.Equal((70, 3000.0), (alterado.LimitesRiscoMaximo.Single().IdadeMaxima, alterado.LimitesRiscoMaximo.Single().ValorMaximoOperacao));

            // The first argument filters by product code. The count query instead filters by name
            // and by the numeric type code from ConverterTipoProduto.
            Assert.Equal(codigo, bo.ConsultarProduto_ListaPaginada(codigo, "", 0, 0, 0, 10).Single().CodigoProduto);
            Assert.Equal(1, bo.ConsultarProduto_QtdListaPaginada(0, nome + " alt", ConverterTipoProduto(TipoProduto.CLT), 0));
            Assert.Contains(bo.ObterListaProdutos(), p => p.CodigoProduto == codigo);
            var clt = bo.ObterListaProdutosTipoProduto(TipoProduto.CLT);
            Assert.Contains(clt, p => p.CodigoProduto == codigo);
            // Every product in the by-type list has type CLT, not just the one created here.
            Assert.All(clt, p => Assert.Equal(TipoProduto.CLT, p.TipoProduto));
            // The export's first table has a PRCODPROD column that carries the new product.
            Assert.Contains(bo.GetDataSetToCSV("teste").Tables[0].Rows.Cast<DataRow>(), r => Convert.ToInt32(r["PRCODPROD"]) == codigo);

            // A minimal proposal row pointing at the product. ConsultarProdutoProposta resolves
            // the product through the proposal key.
            int proposta = Convert.ToInt32(Sql($"INSERT INTO PROPOSTA (PRDTBASE, PRCODPRD, PRDTCAD, PRDTALT) VALUES (NOW(), {codigo}, NOW(), NOW()); SELECT LAST_INSERT_ID();").Tables[0].Rows[0][0]);
            Assert.Equal(codigo, bo.ConsultarProdutoProposta(proposta).CodigoProduto);

            // ExcluirProduto takes the code as a string.
            bo.ExcluirProduto(codigo.ToString());
            Assert.Null(bo.ConsultarProduto(codigo));
            // After deletion the single read and the paged list both return null, not an empty
            // object or an empty list.
            Assert.Null(bo.ConsultarProduto_ListaPaginada(codigo, "", 0, 0, 0, 10));
            // A code that is not numeric throws FormatException.
            Assert.Throws<FormatException>(() => bo.ExcluirProduto("abc"));
        }

        // Bands come back ordered by age from the database, whatever the order they were stored in.
        [Fact]
        public void Produto_ValidaValorContraLimiteDeRiscoPorIdade()
        {
            // The stored bands, sorted by age, are (60, 10000) and (75, 5000). maximo is a ref
            // output, and each call overwrites it.
            var bo = new BoProduto();
            Produto produto = bo.ConsultarProduto(bo.IncluirProduto(ProdutoNovo(Unico("Produto J12"), (75, 5000), (60, 10000))));
            double maximo = -1;

            // Age 59 is below 60, so the first band applies: the maximum is 10000, and a value
            // equal to it passes.
            Assert.True(bo.ValidarRiscoLimiteIdade(produto, 10000, 59, ref maximo));
            Assert.Equal(10000, maximo);
            // Age 60 already falls into the band that ends at 75, so the maximum is 5000. A value
            // of 5000.004 is still accepted against it.
            Assert.True(bo.ValidarRiscoLimiteIdade(produto, 5000.004, 60, ref maximo));
            Assert.Equal(5000, maximo);
            // 5000.01 is above the 5000 limit and is rejected.
            Assert.False(bo.ValidarRiscoLimiteIdade(produto, 5000.01, 60, ref maximo));
            // Age 75 is past the last band: the check fails and maximo is reset to 0.
            Assert.False(bo.ValidarRiscoLimiteIdade(produto, 100, 75, ref maximo));
            Assert.Equal(0, maximo);
            // A product with no band list fails the check for any age.
            produto.LimitesRiscoMaximo = null;
            Assert.False(bo.ValidarRiscoLimiteIdade(produto, 100, 30, ref maximo));
        }

        /// <summary>
        /// Covers a TabFin from creation (pending) through activation and synchronization into flat
        /// rows, the list queries, a rewrite under the same ID, and an unknown ID.
        /// </summary>
        [Fact]
        public void TabFin_IncluiAtivaSincronizaEConsulta()
        {
            var bo = new BoTabFin();
            int empregador = NovoEmpregador(), promotora = NovaPromotora(), produto = NovoProduto();
            // A rule with only a terms interval "1-24", linked to the table so its rule list can
            // be read back.
            int regra = NovaRegra(Unico("Regra T1"), 0, ("", "", "", "1-24"));
            string codigo = Unico("T1").Replace(" ", "");

            // The bands are given as 13-24 before 1-12 and read back ordered by start term.
            int id = NovaTabFin(codigo, empregador, produto, Faixas((13, 24, 2.0), (1, 12, 1.5)), new List<int> { regra });
            TabFin tab = bo.ConsultarTabelaFinanciamento_ID(id);
            // A newly created table is Pendente until AlterarStatusTabelaFinanciamento activates
            // it.
            Assert.Equal((codigo, empregador, TipoSituacao.Pendente, TipoCalculoOperacao.VlrSol_E_Taxa), (tab.CodigoTabela, tab.CodigoEmpregador, tab.StatusCadastro, tab.TipoDeCalculo));
            Assert.Equal(("CESS1", "CESS2", 5, TipoValor.Percentual, 10.5, 100.0), (tab.NumeroCessao, tab.NumeroCessao2, tab.IDRebates, tab.TipoValorTC, tab.ValorTC, tab.ValorMinimoOperacao));
            // The employer name is filled in from the employer record, not from anything passed to
            // NovaTabFin.
            Assert.False(string.IsNullOrEmpty(tab.NomeEmpregador));
            Assert.Equal(new[] { 1, 13 }, tab.TaxasPrazos.Select(t => t.PrazoINI));
            Assert.Equal((TipoProposta.Nova, produto, TipoFormalizacao.Digital), (tab.Produtos.Single().TipoProposta, tab.Produtos.Single().CodigoProduto, tab.Produtos.Single().TipoFormalizacao));
            Assert.False(string.IsNullOrEmpty(tab.Produtos.Single().NomeProduto));
            Assert.Equal(regra, tab.RegrasElegibilidade.Single().CodRegra);
            Assert.Equal(id, bo.ConsultarTabelaFinanciamento_Codigo(codigo).IDTabela);

            // The promoter link must exist before synchronizing, because the flat rows are looked
            // up by promoter code.
            bo.IncluirTabelaFinanciamentoPromotora(id, promotora);
            // The last argument is stored as the table's Observacao.
            bo.AlterarStatusTabelaFinanciamento(id, TipoSituacao.Ativo, "teste", "ativada");
            tab = bo.ConsultarTabelaFinanciamento_ID(id);
            Assert.Equal((TipoSituacao.Ativo, "ativada"), (tab.StatusCadastro, tab.Observacao));

            // Synchronizing writes one flat row for each term of each band: 1-12 and 13-24 give 24
            // rows, terms 1 to 24. They are read by numeric proposal type, 6-digit promoter text
            // and employer.
            bo.SincronizarTabelaFinanciamento(id, "teste");
            var linhas = new BoTabelaFinanciamento().ConsultarTabelasFinanciamento(ConverterTipoProposta(TipoProposta.Nova), promotora.ToString("D6"), empregador);
            Assert.Equal(Enumerable.Range(1, 24), linhas.Select(l => l.Prazo).OrderBy(p => p));
            var doze = linhas.Single(l => l.Prazo == 12);
            // The term-12 row takes rate 1.5 from the 1-12 band and minimum premium 0.5 from
            // Faixas, and is active.
            Assert.Equal((id, codigo, produto, 1.5, true, 0.5), (doze.IdTabela, doze.CodigoTabela, doze.CodigoProduto, doze.Taxa, doze.Ativo, doze.PercentualMinimoAgio));
            // The coefficient is the level-instalment factor rate / (1 - (1 + rate)^-n). For 1.5%
            // over 12 terms that is 0.015 / (1 - 1.015^-12) ≈ 0.09168, compared to 10 decimals.
            Assert.Equal(0.015 / (1 - Math.Pow(1.015, -12)), doze.Coeficiente, 10);
            // Term 13 is the first term of the second band, so it carries that band's rate of 2.0.
            Assert.Equal(2.0, linhas.Single(l => l.Prazo == 13).Taxa);

            Assert.Equal(id, bo.ConsultarTabFin_ListaPaginada(codigo, "", empregador, TipoSituacao.Todos, 0, 10).Single().IDTabela);
            // The count filters by status: the active table counts under Ativo and not under
            // Inativo.
            Assert.Equal(1, bo.ConsultarTabFin_QtdListaPaginada(codigo, "", 0, TipoSituacao.Ativo));
            Assert.Equal(0, bo.ConsultarTabFin_QtdListaPaginada(codigo, "", 0, TipoSituacao.Inativo));
            Assert.Contains(bo.ConsultarListaTabsFin(), t => t.IDTabela == id);
            // The table export has a TFIDTAB column that carries the new ID.
            Assert.Contains(bo.GetDataSetToCSV("teste").Tables[0].Rows.Cast<DataRow>(), r => Convert.ToInt32(r["TFIDTAB"]) == id);

            // Saving again under the same ID rewrites the header and replaces its child lists.
            Assert.Equal(id, NovaTabFin(codigo, empregador, produto, Faixas((1, 36, 1.9)), idOriginal: id));
            // The rewrite passed one band 1-36 and no rules, so the old two bands and the linked
            // rule are both gone.
            tab = bo.ConsultarTabelaFinanciamento_ID(id);
            Assert.Equal((1, 36), (tab.TaxasPrazos.Single().PrazoINI, tab.TaxasPrazos.Single().PrazoFIM));
            Assert.Empty(tab.RegrasElegibilidade);
            // An ID with no table returns null.
            Assert.Null(bo.ConsultarTabelaFinanciamento_ID(-1));
        }

        // A failure after the header and bands were written rolls the whole table back.
        [Fact]
        public void TabFin_FalhaNaInclusaoDesfazTudo()
        {
            // Shows that a failure after the header and bands are written leaves neither behind.
            var bo = new BoTabFin();
            int regra = NovaRegra(Unico("Regra T1 rollback"), 0, ("", "", "", ""));
            string codigo = Unico("T1R").Replace(" ", "");
            // The highest table ID before the attempt, or 0 via IFNULL when the table is empty.
            // Bands above it whose ID has no header would be left over from the failed insert.
            int ultimo = Convert.ToInt32(Sql("SELECT IFNULL(MAX(TFIDTAB), 0) FROM TABFIN").Tables[0].Rows[0][0]);

            // Linking the same rule twice makes the rule insert fail after the header and bands.
            // The caller receives an Exception, exactly of that type, whose message starts with
            // the text checked below.
            var erro = Assert.Throws<Exception>(() => NovaTabFin(codigo, NovoEmpregador(), NovoProduto(), Faixas((1, 12, 1.5)), new List<int> { regra, regra }));
            Assert.StartsWith("Erro na inclusão da Tabela de Financiamento", erro.Message);
            // The header is not found by its code.
            Assert.Null(bo.ConsultarTabelaFinanciamento_Codigo(codigo));
            // No band rows newer than the starting ID are left without a header.
            Assert.Equal(0L, Convert.ToInt64(Sql($"SELECT COUNT(*) FROM TABFIN_TAXAS WHERE TTIDTAB > {ultimo} AND TTIDTAB NOT IN (SELECT TFIDTAB FROM TABFIN)").Tables[0].Rows[0][0]));
        }

        /// <summary>
        /// Covers promoter links, benefit clubs, special links and eligibility-rule links of one
        /// pending table.
        /// </summary>
        [Fact]
        public void TabFin_PromotorasClubesVinculosERegras()
        {
            var bo = new BoTabFin();
            int p1 = NovaPromotora(), p2 = NovaPromotora();
            int id = NovaTabFin(Unico("T2").Replace(" ", ""), NovoEmpregador(), NovoProduto(), Faixas((1, 12, 1.5)));

            // Replaces the table's promoter list with p1 and p2.
            bo.AtualizarListaPromotoras(id, new List<TabFinPromotoras> { new TabFinPromotoras { CodigoPromotora = p1 }, new TabFinPromotoras { CodigoPromotora = p2 } });
            // "T" reads the promoters linked to a table ID, each with its name filled in. "P"
            // reads the tables linked to a promoter code.
            var porTabela = bo.ConsultarTabelaFinanciamentoPromotoras("T", id);
            Assert.Equal(new[] { p1, p2 }, porTabela.Select(p => p.CodigoPromotora));
            Assert.All(porTabela, p => Assert.False(string.IsNullOrEmpty(p.NomePromotora)));
            var porPromotora = bo.ConsultarTabelaFinanciamentoPromotoras("P", p1).Single();
            // The link read by promoter shows Status "P".
            Assert.Equal((id, "P"), (porPromotora.IDTabela, porPromotora.Status));
            // Removes only the p2 link; p1 stays.
            bo.ExcluirTabelaFinanciamentoPromotoras(id, p2);
            Assert.Equal(p1, bo.ConsultarTabelaFinanciamentoPromotoras("T", id).Single().CodigoPromotora);
            // A duplicate in the new list fails the transaction: the previous list stays.
            Assert.Throws<Exception>(() => bo.AtualizarListaPromotoras(id, new List<TabFinPromotoras> { new TabFinPromotoras { CodigoPromotora = p2 }, new TabFinPromotoras { CodigoPromotora = p2 } }));
            Assert.Equal(p1, bo.ConsultarTabelaFinanciamentoPromotoras("T", id).Single().CodigoPromotora);
            // Called with table ID 0, the p1 link is removed too, and the by-promoter query then
            // returns nothing.
            bo.ExcluirTabelaFinanciamentoPromotoras(0, p1);
            Assert.Empty(bo.ConsultarTabelaFinanciamentoPromotoras("P", p1));

            string clubeNome = Unico("Clube");
            // Clubs have no writer here, so one is inserted directly with type 1, and its key is
            // read back.
            int clube = Convert.ToInt32(Sql($"INSERT INTO CLUBE_BENEFICIOS (CBNOME, CBDTCAD, CBTPCLUBE) VALUES ('{clubeNome}', NOW(), 1); SELECT LAST_INSERT_ID();").Tables[0].Rows[0][0]);
            bo.AtualizarListaClubeBeneficios(id, new List<int> { clube });
            // Both calls pass 0 as the first argument. The second call adds a Fundo link without
            // dropping the first two: all three are read back.
            bo.AtualizarListaVinculosEspeciais(0, id, new List<TabFinVinculosEspeciais>
            {
                new TabFinVinculosEspeciais { TipoVinculoEspecial = TipoVinculoEspecial.Contrato, Conteudo = "CT-9" },
                new TabFinVinculosEspeciais { TipoVinculoEspecial = TipoVinculoEspecial.CPF, Conteudo = "52998224725" }
            });
            bo.AtualizarListaVinculosEspeciais(0, id, new List<TabFinVinculosEspeciais> { new TabFinVinculosEspeciais { TipoVinculoEspecial = TipoVinculoEspecial.Fundo, Conteudo = "F1" } });
            TabFin tab = bo.ConsultarTabelaFinanciamento_ID(id);
            Assert.Equal((clube, clubeNome), (tab.ClubesBeneficios.Single().CodigoClube, tab.ClubesBeneficios.Single().NomeClubeBeneficios));
            // The links come back as CPF, Contrato, Fundo, not in the order they were added.
            Assert.Equal(new[] { TipoVinculoEspecial.CPF, TipoVinculoEspecial.Contrato, TipoVinculoEspecial.Fundo }, tab.VinculosEspeciais.Select(v => v.TipoVinculoEspecial));

            int r1 = NovaRegra(Unico("Regra T2a"), 0, ("", "", "", "")), r2 = NovaRegra(Unico("Regra T2b"), 0, ("", "", "", ""));
            // Each IncluirTabFinRegraElegibilidade call adds one rule link, and they are read back
            // in insertion order.
            bo.IncluirTabFinRegraElegibilidade(id, r1);
            bo.IncluirTabFinRegraElegibilidade(id, r2);
            Assert.Equal(new[] { r1, r2 }, bo.ConsultarRegrasElegibilidade(id).Select(r => r.CodRegra));
            // AtualizarRegraElegibilidade leaves exactly the given rule linked. With 0 it leaves
            // none.
            bo.AtualizarRegraElegibilidade(id, r2);
            Assert.Equal(r2, bo.ConsultarRegrasElegibilidade(id).Single().CodRegra);
            bo.AtualizarRegraElegibilidade(id, 0);
            Assert.Empty(bo.ConsultarRegrasElegibilidade(id));
            bo.IncluirTabFinRegraElegibilidade(id, r1);
            // ExcluirTabFinRegrasElegibilidade removes every rule link of the table.
            bo.ExcluirTabFinRegrasElegibilidade(id);
            Assert.Empty(bo.ConsultarRegrasElegibilidade(id));
        }

        /// <summary>
        /// Covers the flat-row queries used to offer tables on new proposals: by term, longest
        /// term, layout group, table code and the term lists.
        /// </summary>
        [Fact]
        public void TabelasConsignado_TabelasEPrazosElegiveis()
        {
            var bo = new BoTabelaFinanciamento();
            int promotora = NovaPromotora(), produto = NovoProduto();
            // Two employers in layouts 68 and 157. The only table belongs to the 157 employer.
            int empr68 = NovoEmpregador(LayoutConsignacao._68), empr157 = NovoEmpregador(LayoutConsignacao._157);
            // The promoter goes to these queries as six-digit text, e.g. 42 becomes "000042".
            string prom = promotora.ToString("D6"), codigo = Unico("F1").Replace(" ", "");
            int nova = ConverterTipoProposta(TipoProposta.Nova);
            // Bands 1-12 at 2.0 and 13-36 at 1.8 give 36 flat rows once synchronized.
            int id = TabFinAtiva(codigo, empr157, promotora, produto, Faixas((1, 12, 2.0), (13, 36, 1.8)));

            // Term 12 filters to one row, and that row carries the product's simulation
            // calculation type.
            var doze = bo.ConsultarTabelasFinanciamentoConsignado(prom, empr157, nova, 12, "", 0, false).Single();
            Assert.Equal((id, 12, 2.0, TipoCalculoSimulacao.QiTech), (doze.IdTabela, doze.Prazo, doze.Taxa, doze.TipoCalculoSimulacao));
            // Term 0 means no term filter, so all 36 rows come back.
            Assert.Equal(36, bo.ConsultarTabelasFinanciamentoConsignado(prom, empr157, nova, 0, "", 0, false).Count);
            // With the flag true only the longest-term row per table comes back, here 36. With
            // false every row is returned, as the status checks in the next test show.
            Assert.Equal(36, bo.ConsultarTabelasFinanciamentoConsignado(prom, empr157, nova, 0, 0, true).Single().Prazo);
            // The enum layout expands to its group (68, 157): the 157 employer's table serves the 68 employer.
            Assert.Equal(36, bo.ConsultarTabelasFinanciamentoConsignado(prom, empr68, nova, 0, LayoutConsignacao._68).Single().Prazo);
            // This overload takes no layout, so the 157 table is not offered to the 68 employer.
            Assert.Empty(bo.ConsultarTabelasFinanciamentoConsignado(prom, empr68, nova, 0, 0, true));

            // With an empty layout list the terms of the employer's own table come back, 1 to 36
            // in order.
            Assert.Equal(Enumerable.Range(1, 36), bo.ConsultarPrazoTabelasConsignado(nova, prom, empr157, "").Select(t => t.Prazo));
            // Layouts can be passed as text; "68, 157" lets the 68 employer see the 157 table's 36
            // terms.
            Assert.Equal(36, bo.ConsultarPrazoTabelasConsignado(nova, prom, empr68, "68, 157").Count);
            Assert.Equal(36, bo.ConsultarPrazoTabelasConsignadoPorTabela(nova, prom, empr157, codigo).Count);
            // By table code and term 24, only that one row comes back.
            Assert.Equal(24, bo.ConsultarCodigoTabelaFinanciamentoConsignado(codigo, prom, empr157, nova, 24).Single().Prazo);
            // An overload taking "SP" and 2024 still finds the table at term 24. With term 0 it
            // returns every row, and 12 of them, terms 1 to 12, carry rate 2.0.
            Assert.Equal(codigo, bo.ConsultarTabelasFinanciamento(prom, empr157, "SP", 2024, 24).Single().CodigoTabela);
            Assert.Equal(12, bo.ConsultarTabelasFinanciamento(prom, empr157, "SP", 2024, 0).Count(t => t.Taxa == 2.0));
        }

        // Eligibility rules, special links, benefit clubs and the table status decide what is offered.
        [Fact]
        public void TabelasConsignado_RegrasVinculosClubesEStatus()
        {
            // Shows how eligibility rules, special links, benefit clubs and table status each
            // change which rows are offered.
            var bo = new BoTabelaFinanciamento();
            var boTabFin = new BoTabFin();
            int promotora = NovaPromotora(), produto = NovoProduto(), empregador = NovoEmpregador();
            string prom = promotora.ToString("D6");
            int nova = ConverterTipoProposta(TipoProposta.Nova);
            // The rule has two criteria. A margin up to 1000.00 allows terms 1-24; a margin of
            // 1000.01-9999.00 allows terms 1-36.
            int regra = NovaRegra(Unico("Regra F1"), 0, ("0-0", "0-1000.00", "", "1-24"), ("0-0", "1000.01-9999.00", "", "1-36"));
            // Allows terms 1-36 with any margin, but it is never linked to the table.
            int outra = NovaRegra(Unico("Regra F1b"), 0, ("0-0", "", "", "1-36"));
            int id = TabFinAtiva(Unico("F1R").Replace(" ", ""), empregador, promotora, produto, Faixas((1, 36, 1.8)), new List<int> { regra });

            // The passed rule, kept only with the criteria that a margin of 500 meets, caps the longest term at 24;
            // a table none of whose rules is passed offers nothing.
            var regras = BoRegraElegibilidade.FiltrarRegrasElegibilidadeAplicaveis(new BoRegraElegibilidade().ConsultarRegras_IDTabela(id), new RegraElegibilidadeFiltro { ValorMargem = 500 });
            // One row comes back, the longest allowed term: 24 out of the band's 36.
            Assert.Equal(24, bo.ConsultarTabelasFinanciamentoConsignadoComElegibilidade(prom, empregador, nova, 0, LayoutConsignacao.Nenhuma, regras).Single().Prazo);
            Assert.Empty(bo.ConsultarTabelasFinanciamentoConsignadoComElegibilidade(prom, empregador, nova, 0, LayoutConsignacao.Nenhuma,
                new List<RegraElegibilidade> { new BoRegraElegibilidade().ConsultarRegraElegibilidade(outra) }));
            // Without rules the same table offers its full 36 terms.
            Assert.Equal(36, bo.ConsultarTabelasFinanciamentoConsignado(prom, empregador, nova, 0, LayoutConsignacao.Nenhuma).Single().Prazo);

            // A table with special links is offered only to what it lists.
            int especial = TabFinAtiva(Unico("F1V").Replace(" ", ""), empregador, promotora, produto, Faixas((48, 48, 1.7)));
            boTabFin.AtualizarListaVinculosEspeciais(0, especial, new List<TabFinVinculosEspeciais> { new TabFinVinculosEspeciais { TipoVinculoEspecial = TipoVinculoEspecial.CPF, Conteudo = "52998224725" } });
            // Without a CPF, the longest term is still 36: the CPF-restricted table is hidden.
            Assert.Equal(36, bo.ConsultarPrazoTabelasConsignado(nova, prom, empregador, "").Max(t => t.Prazo));
            // Passing the listed CPF as one of the extra text arguments adds that table, and the
            // longest term becomes 48.
            Assert.Equal(48, bo.ConsultarPrazoTabelasConsignado(nova, prom, empregador, "", "52998224725", "", "").Max(t => t.Prazo));

            int clube = Convert.ToInt32(Sql($"INSERT INTO CLUBE_BENEFICIOS (CBNOME, CBDTCAD, CBTPCLUBE) VALUES ('{Unico("Clube")}', NOW(), 1); SELECT LAST_INSERT_ID();").Tables[0].Rows[0][0]);
            boTabFin.AtualizarListaClubeBeneficios(especial, new List<int> { clube });
            // Queried with the club code and the flag true, only the table linked to that club
            // comes back.
            Assert.Equal(especial, bo.ConsultarTabelasFinanciamentoConsignado(prom, empregador, nova, 0, clube, true).Single().IdTabela);

            boTabFin.AlterarStatusTabelaFinanciamento(id, TipoSituacao.Inativo, "teste", "inativada");
            // Right after inactivation the flat rows still offer all 36 terms of that table.
            Assert.Equal(36, bo.ConsultarTabelasFinanciamentoConsignado(prom, empregador, nova, 0, 0, false).Count(t => t.IdTabela == id));
            // Only after synchronizing are the inactive table's rows gone from the offer.
            boTabFin.SincronizarTabelaFinanciamento(id, "teste");
            Assert.DoesNotContain(bo.ConsultarTabelasFinanciamentoConsignado(prom, empregador, nova, 0, 0, false), t => t.IdTabela == id);
        }

        /// <summary>
        /// Covers flat rows written directly, without a TabFin, keyed by proposal category,
        /// promoter text and employer.
        /// </summary>
        [Fact]
        public void TabelaFinanciamentoPlana_IncluiAlteraConsultaExclui()
        {
            var bo = new BoTabelaFinanciamento();
            // Random employer and promoter codes need no existing rows, because the flat rows only
            // store them.
            int empregador = Codigo(), categoria = ConverterTipoProposta(TipoProposta.Refinanciamento);
            string prom = Codigo().ToString(), codigo = Unico("F2").Replace(" ", "");
            // Builds a row in which only the term varies, so each check can tell rows apart by
            // Prazo.
            TabelaFinanciamento Linha(int prazo) => new TabelaFinanciamento
            {
                CodigoTabela = codigo, NomeTabela = "Tabela " + codigo, CodigoProduto = 7, CodigoProdutoExterno = "EXT7", Prazo = prazo,
                Coeficiente = 0.05, Taxa = 1.9, ValorTC = 30, ValorDespesa = 12, Carencia = 1, PorcentagemComissao = 2, IntegracaoOnline = true,
                TipoDeCalculo = TipoCalculoOperacao.VlrParc_E_Taxa, TipoFormalizacao = TipoFormalizacao.Fisica, NumeroCessao = "C9",
                ExibirTabelaSimulacao = true, ValorMinimoOperacao = 300, TipoValorTC = TipoValor.Percentual
            };

            // Stores both rows under the key, with "teste" as the registering user.
            bo.IncluirListaTabelaFinanciamento(categoria, prom, empregador, "teste", new TabelasFinanciamento { Linha(12), Linha(24) });
            var linhas = bo.ConsultarTabelasFinanciamento(categoria, prom, empregador);
            // The rows come back in term order.
            Assert.Equal(new[] { 12, 24 }, linhas.Select(l => l.Prazo));
            // The table list holds one entry per table code, not one per term.
            Assert.Equal(codigo, bo.ConsultarListaTabelasFinanciamento(categoria, prom, empregador).Single().CodigoTabela);
            // The proposal types on offer for the promoter come back as enum values, here only
            // Refinanciamento.
            Assert.Equal(new[] { TipoProposta.Refinanciamento }, bo.ConsultarTabelaFinanciamentoTiposPropostaPorPromotora(int.Parse(prom)));

            int id = linhas[0].ID;
            var lida = bo.ConsultarTabelaFinanciamento(id);
            // TipoProposta is derived from the numeric category used as the key.
            Assert.Equal((TipoProposta.Refinanciamento, "EXT7", 1.9, 30.0, true, TipoFormalizacao.Fisica), (lida.TipoProposta, lida.CodigoProdutoExterno, lida.Taxa, lida.ValorTC, lida.IntegracaoOnline, lida.TipoFormalizacao));
            Assert.Equal((TipoValor.Percentual, 300.0, "teste"), (lida.TipoValorTC, lida.ValorMinimoOperacao, lida.UsuarioCadastro));
            Assert.Equal("Tabela " + codigo, bo.ConsultarDescricaoTabela(id));

            var alterada = Linha(18);
            alterada.Taxa = 2.1;
            alterada.TipoValorTC = TipoValor.Fixo;
            // The update rewrites the row under its ID, moving it from term 12 to 18. "outro" is
            // recorded as UsuarioAlteracao, while UsuarioCadastro stays as it was.
            bo.AlterarTabelaFinanciamento(id, "outro", alterada);
            lida = bo.ConsultarTabelaFinanciamento(id);
            Assert.Equal((18, 2.1, TipoValor.Fixo, "outro"), (lida.Prazo, lida.Taxa, lida.TipoValorTC, lida.UsuarioAlteracao));

            bo.ExcluirTabelaFinanciamentoPorID(id, "teste");
            // A deleted ID returns an empty object with ID 0, not null.
            Assert.Equal(0, bo.ConsultarTabelaFinanciamento(id).ID);
            // The term-24 row still existed, yet afterwards only term 36 is read: inserting a list
            // replaces every row under the key.
            bo.IncluirListaTabelaFinanciamento(categoria, prom, empregador, "teste", new TabelasFinanciamento { Linha(36) });
            Assert.Equal(36, bo.ConsultarTabelasFinanciamento(categoria, prom, empregador).Single().Prazo);
            // Removes every row under the key.
            bo.ExcluirTabelaFinanciamento(categoria, prom, empregador, "teste");
            Assert.Empty(bo.ConsultarTabelasFinanciamento(categoria, prom, empregador));
            // A promoter text that is not numeric throws FormatException.
            Assert.Throws<FormatException>(() => bo.ExcluirTabelaFinanciamento(categoria, "abc", empregador, "teste"));
        }

        /// <summary>
        /// Covers release histories, keyed by proposal type, promoter and employer.
        /// </summary>
        [Fact]
        public void HistoricosLiberacao_SubstituiEConsulta()
        {
            var bo = new BoTabelaLiberacoes();
            // Random codes, because histories only store the promoter and employer keys.
            int promotora = Codigo(), empregador = Codigo();
            TabelaLiberacoes Historico(string codigo, TipoHistoricoLiberacao tipo) => new TabelaLiberacoes { CodigoHistorico = codigo, TipoHistorico = tipo, DescricaoHistorico = "Hist " + codigo };

            // One credit and one debit history for new proposals.
            bo.IncluirHistoricosLiberacao(TipoProposta.Nova, promotora, empregador, new TabelasLiberacoes { Historico("101", TipoHistoricoLiberacao.Credito), Historico("202", TipoHistoricoLiberacao.Debito) });
            Assert.Equal(new[] { "101", "202" }, bo.ConsultarTabelasLiberacoes(TipoProposta.Nova, promotora, empregador).Select(h => h.CodigoHistorico));
            // A history looked up by its code also carries the promoter code of its key.
            var debito = bo.ConsultarHistoricoLiberacao(TipoProposta.Nova, promotora, empregador, "202");
            Assert.Equal((TipoHistoricoLiberacao.Debito, "Hist 202", promotora), (debito.TipoHistorico, debito.DescricaoHistorico, debito.CodigoPromotora));
            // A history can also be looked up by its type: Credito gives code "101".
            Assert.Equal("101", bo.ConsultarHistoricoLiberacaoPorTipoHistFin(TipoProposta.Nova, promotora, empregador, TipoHistoricoLiberacao.Credito).CodigoHistorico);
            // For a type with no history the result is an object whose code is null, not a null
            // result.
            Assert.Null(bo.ConsultarHistoricoLiberacaoPorTipoHistFin(TipoProposta.Nova, promotora, empregador, TipoHistoricoLiberacao.Liquidacao).CodigoHistorico);
            Assert.Equal(new[] { "Hist 101", "Hist 202" }, bo.ConsultarTabelasLiberacoesEsteira(TipoProposta.Nova, promotora, empregador).Select(h => h.DescricaoHistorico));
            // The proposal type is part of the key, so Refinanciamento sees none of these rows.
            Assert.Empty(bo.ConsultarTabelasLiberacoes(TipoProposta.Refinanciamento, promotora, empregador));

            // A repeated code fails the replace: the transaction keeps the previous set.
            Assert.Throws<Exception>(() => bo.IncluirHistoricosLiberacao(TipoProposta.Nova, promotora, empregador, new TabelasLiberacoes { Historico("303", TipoHistoricoLiberacao.Liquidacao), Historico("303", TipoHistoricoLiberacao.Liquidacao) }));
            Assert.Equal(2, bo.ConsultarTabelasLiberacoes(TipoProposta.Nova, promotora, empregador).Count);
            // A valid list replaces both earlier histories with the single "303".
            bo.IncluirHistoricosLiberacao(TipoProposta.Nova, promotora, empregador, new TabelasLiberacoes { Historico("303", TipoHistoricoLiberacao.Liquidacao) });
            Assert.Equal("303", bo.ConsultarTabelasLiberacoes(TipoProposta.Nova, promotora, empregador).Single().CodigoHistorico);
        }

        /// <summary>
        /// Covers reading eligibility rules by code, by motor, for a table, and their criteria.
        /// </summary>
        [Fact]
        public void RegrasElegibilidade_ConsultaPorCodigoMotorETabela()
        {
            var bo = new BoRegraElegibilidade();
            // A random motor code, so the query by motor returns only this rule.
            int motor = Codigo();
            string nome = Unico("Regra J41");
            // Capital, months employed and other intervals are stored as the texts given, brackets
            // included.
            int regra = NovaRegra(nome, motor, ("100000.01", "0-2000.00", "[12-", "12-48"), ("(100000.00-200000.00]", "0-4000.00", "[24-", "49-96"));
            int outra = NovaRegra(Unico("Regra J41b"), 0, ("", "", "", "1-12"));

            var lida = bo.ConsultarRegraElegibilidade(regra);
            Assert.Equal((nome, motor, "CESS-REGRA"), (lida.Nome, lida.CodMotorCredito, lida.NumeroCessao));
            Assert.Equal(new[] { "12-48", "49-96" }, lida.Criterios.Select(c => c.IntervalosPrazos));
            Assert.Equal(("0-2000.00", "[12-"), (lida.Criterios[0].IntervaloMargem, lida.Criterios[0].IntervaloVinculoMeses));
            // PrazoMaximo is the largest upper bound among the criteria's terms: 96 from "49-96".
            Assert.Equal(96, lida.PrazoMaximo);
            Assert.Null(bo.ConsultarRegraElegibilidade(-1));

            // This query returns every rule in the database, which is why Dispose removes the
            // rules it created.
            Assert.Contains(bo.ConsultarRegrasElegibilidade(), r => r.CodRegraElegibilidade == outra);
            Assert.Contains(bo.ConsultarRegrasLista(), r => r.CodRegra == regra && r.NomeRegra == nome);
            Assert.Equal(regra, bo.ConsultarRegrasPorCodMotor(motor).Single().CodRegraElegibilidade);

            int id = NovaTabFin(Unico("J41").Replace(" ", ""), NovoEmpregador(), NovoProduto(), Faixas((1, 12, 1.5)), new List<int> { outra, regra });
            // Linked as outra then regra, but returned ordered by rule code.
            Assert.Equal(new[] { regra, outra }.OrderBy(c => c), bo.ConsultarRegras_IDTabela(id).Select(r => r.CodRegraElegibilidade));
            Assert.Equal(new[] { "12-48", "49-96" }, bo.ConsultarCriterios(regra).Select(c => c.IntervalosPrazos));
            Assert.Equal("1-12", bo.ConsultarCriterios(outra).Single().IntervalosPrazos);
            // An unknown rule returns an empty criteria list, not null.
            Assert.Empty(bo.ConsultarCriterios(-1));
        }

        // The criteria carry a capital value unique to this run, so only this rule applies.
        [Fact]
        public void RegrasElegibilidade_PrazosMargemETabelasPermitidos()
        {
            // Covers term and margin limits derived from rules matched on capital, margin and
            // months employed.
            var bo = new BoRegraElegibilidade();
            // A whole number from 1,000,000 to 8,999,999 that no other rule's capital criterion
            // matches.
            double capital = Aleatorio.Next(1000000, 9000000);
            // Criterion one: margin up to 2000, 12 or more months ("[12-"), terms 12-48. Criterion
            // two: margin up to 4000, 24 or more months, terms 49-96.
            NovaRegra(Unico("Regra J42"), 0, (Num(capital), "0-2000.00", "[12-", "12-48"), (Num(capital), "0-4000.00", "[24-", "49-96"));
            DateTime admitido15 = DateTime.Now.AddMonths(-15), admitido30 = DateTime.Now.AddMonths(-30);

            // At 15 months only criterion one is met, giving the single interval (12, 48).
            Assert.Equal(new[] { Tuple.Create(12, 48) }, bo.ObterIntervalosDePrazosPermitidos(admitido15, capital));
            Assert.Equal(2, bo.ObterIntervalosDePrazosPermitidos(admitido30, capital).Count());
            // At 3 months neither criterion is met, so no term is allowed.
            Assert.Empty(bo.ObterIntervalosDePrazosPermitidos(DateTime.Now.AddMonths(-3), capital));
            // At 15 months the interval 12-48 keeps 12 and 48, so both ends count, and drops 6 and
            // 60.
            Assert.Equal(new[] { 12, 48 }, bo.FiltrarPrazosPermitidos(new[] { 6, 12, 48, 60 }, admitido15, capital));

            var tabelas = new TabelasFinanciamento { new TabelaFinanciamento { Prazo = 6 }, new TabelaFinanciamento { Prazo = 24 }, new TabelaFinanciamento { Prazo = 60 } };
            // The list is filtered in place. At 30 months the intervals 12-48 and 49-96 drop term
            // 6 and keep 24 and 60.
            bo.FiltrarTabelasFinanciamentoPorPrazoPermitido(tabelas, admitido30, capital, null);
            Assert.Equal(new[] { 24, 60 }, tabelas.Select(t => t.Prazo));

            // At 30 months both criteria apply, so a margin of 5000 is cut to the highest ceiling,
            // 4000, and ajustou is set.
            Assert.Equal((double?)4000, bo.ObterMargemAjustada(5000, admitido30, capital, out bool ajustou));
            Assert.True(ajustou);
            // For term 24 only criterion one covers the term, so the margin is cut to its 2000
            // ceiling.
            Assert.Equal((double?)2000, bo.ObterMargemAjustada(5000, admitido30, capital, 24, out ajustou));
            // 1500 is under every ceiling and is returned unchanged with ajustou false.
            Assert.Equal((double?)1500, bo.ObterMargemAjustada(1500, admitido30, capital, out ajustou));
            Assert.False(ajustou);
            // Capital + 1 matches no criterion, so no ceiling applies and 5000 comes back.
            Assert.Equal((double?)5000, bo.ObterMargemAjustada(5000, admitido30, capital + 1, out ajustou));

            // A margin of 3000 fails criterion one's 0-2000, so the rule is returned holding only
            // criterion two.
            var aplicavel = bo.ConsultarRegrasElegibilidadeAplicaveis(new RegraElegibilidadeFiltro { CapitalSocial = capital, ValorMargem = 3000, VinculoEmpregaticioMeses = 30 }).Single();
            Assert.Equal("49-96", aplicavel.Criterios.Single().IntervalosPrazos);
            Assert.Single(bo.ObterRegrasAplicaveis(admitido30, capital, 3000, 60));
            // At 15 months with margin 3000, criterion one fails on margin and criterion two on
            // months, so no rule applies.
            Assert.Empty(bo.ObterRegrasAplicaveis(admitido15, capital, 3000));
            Assert.True(BoRegraElegibilidade.RegraSeAplica(aplicavel, capital, 3000, admitido30, 60));
            // The rule now holds only terms 49-96, so term 60 passes and 48 does not.
            Assert.False(BoRegraElegibilidade.RegraSeAplica(aplicavel, capital, 3000, admitido30, 48));
            // Counts whole months: 31 January to 15 March 2020 gives 1, not the 2 that subtracting
            // month numbers would.
            Assert.Equal(1, BoRegraElegibilidade.CalcularMesesCompletos(new DateTime(2020, 1, 31), new DateTime(2020, 3, 15)));
        }

        // Margin available under the employer's percentage and instalment limits.
        [Fact]
        public void RegrasElegibilidade_MargemDisponivelDoEmpregador()
        {
            // The margin is the income times the employer's percentage, capped by the maximum
            // instalment and checked against the minimum.
            var bo = new BoRegraElegibilidade();
            // 35% of 3000 is 1050.
            Assert.Equal(1050, bo.CalcularValorMargemDisponivel(3000, new Empregador { PercentualMargem = 35 }));
            // 1050 is capped to the maximum instalment of 1000.
            Assert.Equal(1000, bo.CalcularValorMargemDisponivel(3000, new Empregador { PercentualMargem = 35, ValorMaximoParcela = 1000 }));
            // A negative income of -10 is returned unchanged, without the minimum-instalment check
            // failing.
            Assert.Equal(-10, bo.CalcularValorMargemDisponivel(-10, new Empregador { PercentualMargem = 35, ValorMinimoParcela = 50 }));
            // 35% of 3000 is 1050, below the minimum instalment of 2000, so an exception naming
            // that minimum is thrown.
            var erro = Assert.Throws<Exception>(() => bo.CalcularValorMargemDisponivel(3000, new Empregador { PercentualMargem = 35, ValorMinimoParcela = 2000, Codigo = "77" }));
            Assert.Contains("mínimo de parcela (2000)", erro.Message);
        }

        [Fact]
        public void DistribuicaoCessao_IncluiAlteraListaEStatus()
        {
            // Covers cession distributions: creation, replacement of details, rollback on failure,
            // list filters and status.
            var bo = new BoDistribuicaoCessao();
            string nome = Unico("Distribuicao");
            // ID 0 creates a distribution and returns its new ID. Details are numbered 1, 2 in the
            // order given.
            int id = bo.AtualizarDistribuicaoCessao(0, nome, "teste", new List<DistribuicaoCessaoDetalhes>
            {
                new DistribuicaoCessaoDetalhes { DiasRecorrencia = 30, NumeroCessao = "C30", IDRebate = 1 },
                new DistribuicaoCessaoDetalhes { DiasRecorrencia = 90, NumeroCessao = "C90", IDRebate = 2 }
            });
            var lida = bo.ConsultarDistribuicaoCessao(id);
            // A new distribution starts as Ativo.
            Assert.Equal((nome, DistribuicaoCessaoStatus.Ativo), (lida.NomeDistribuicaoCessao, lida.Status));
            Assert.Equal(new[] { (1, 30, "C30", 1), (2, 90, "C90", 2) }, lida.DistribCessaoDetalhes.Select(d => (d.NumeroSequencial, d.DiasRecorrencia, d.NumeroCessao, d.IDRebate)));

            // Updating returns the same ID and replaces the details. The new detail is numbered 3,
            // continuing after 1 and 2 instead of restarting at 1.
            Assert.Equal(id, bo.AtualizarDistribuicaoCessao(id, nome + " alt", "teste", new List<DistribuicaoCessaoDetalhes> { new DistribuicaoCessaoDetalhes { DiasRecorrencia = 60, NumeroCessao = "C60", IDRebate = 3 } }));
            lida = bo.ConsultarDistribuicaoCessao(id);
            Assert.Equal((nome + " alt", 3, "C60"), (lida.NomeDistribuicaoCessao, lida.DistribCessaoDetalhes.Single().NumeroSequencial, lida.DistribCessaoDetalhes.Single().NumeroCessao));

            // A null detail list fails inside the transaction: the rename is undone.
            Assert.Throws<Exception>(() => bo.AtualizarDistribuicaoCessao(id, nome + " x", "teste", null));
            Assert.Equal(nome + " alt", bo.ConsultarDistribuicaoCessao(id).NomeDistribuicaoCessao);

            // With status Nenhum the list does not filter by status, so the active distribution is
            // found by ID.
            Assert.Equal(id, bo.ConsultarDistribuicaoCessao_Lista(id, "", DistribuicaoCessaoStatus.Nenhum).Single().IDDistribuicaoCessao);
            bo.AtualizarStatusDistribuicaoCessao(id, DistribuicaoCessaoStatus.Desativado);
            // Searched by name with Desativado, the distribution now shows that status.
            Assert.Equal(DistribuicaoCessaoStatus.Desativado, bo.ConsultarDistribuicaoCessao_Lista(0, nome, DistribuicaoCessaoStatus.Desativado).Single().Status);
            Assert.Empty(bo.ConsultarDistribuicaoCessao_Lista(id, "", DistribuicaoCessaoStatus.Ativo));
            // An unknown ID returns null.
            Assert.Null(bo.ConsultarDistribuicaoCessao(-1));
        }

        [Fact]
        public void DistribuicaoCessao_CessaoERebatePorDiasDesdeAUltimaProposta()
        {
            // Shows that the chosen cession number and rebate depend on how many days ago the
            // client's latest proposal with the same employer was registered.
            var bo = new BoDistribuicaoCessao();
            // An 11-digit CPF text, zero-padded, that belongs to no existing client.
            string cpf = Codigo().ToString("D11");
            int empregador = Codigo();
            // A 30-day step gives C30 and rebate 11; a 60-day step gives C60 and rebate 22.
            int id = bo.AtualizarDistribuicaoCessao(0, Unico("Distribuicao DC2"), "teste", new List<DistribuicaoCessaoDetalhes>
            {
                new DistribuicaoCessaoDetalhes { DiasRecorrencia = 30, NumeroCessao = "C30", IDRebate = 11 },
                new DistribuicaoCessaoDetalhes { DiasRecorrencia = 60, NumeroCessao = "C60", IDRebate = 22 }
            });
            string cessao = "x";
            int rebate = -1;
            bo.RetornarRebateECessaoPorDiasRecorrencia(cpf, empregador, id, ref cessao, ref rebate);
            // With no client for the CPF, the starting "x" and -1 are overwritten with "" and 0.
            Assert.Equal(("", 0), (cessao, rebate));

            int cliente = Convert.ToInt32(Sql($"INSERT INTO CLIENTE (CLNOMECLI, CLCPF, CLDTCAD, CLDTALT) VALUES ('Cliente DC2', '{cpf}', NOW(), NOW()); SELECT LAST_INSERT_ID();").Tables[0].Rows[0][0]);
            // For the employer, the last proposal was registered 40 days ago.
            Sql($"INSERT INTO PROPOSTA (PRDTBASE, PRCODCLI, PRCODEMPR, PRDTCAD, PRDTALT) VALUES (NOW(), {cliente}, {empregador}, NOW() - INTERVAL 40 DAY, NOW())");
            // For employer + 1, a more recent proposal was registered 5 days ago.
            Sql($"INSERT INTO PROPOSTA (PRDTBASE, PRCODCLI, PRCODEMPR, PRDTCAD, PRDTALT) VALUES (NOW(), {cliente}, {empregador + 1}, NOW() - INTERVAL 5 DAY, NOW())");
            bo.RetornarRebateECessaoPorDiasRecorrencia(cpf, empregador, id, ref cessao, ref rebate);
            // 40 days is past the 30-day step, so the 60-day detail gives C60 and 22. The 5-day
            // proposal of the other employer is not counted.
            Assert.Equal(("C60", 22), (cessao, rebate));
            bo.RetornarRebateECessaoPorDiasRecorrencia(cpf, empregador + 1, id, ref cessao, ref rebate);
            // For employer + 1, 5 days falls within the 30-day step, giving C30 and 11.
            Assert.Equal(("C30", 11), (cessao, rebate));

            bo.AtualizarStatusDistribuicaoCessao(id, DistribuicaoCessaoStatus.Desativado);
            // Once the distribution is deactivated, "" and 0 come back even though proposals
            // exist.
            bo.RetornarRebateECessaoPorDiasRecorrencia(cpf, empregador, id, ref cessao, ref rebate);
            Assert.Equal(("", 0), (cessao, rebate));
        }

        [Fact]
        public void RefinCompra_RegrasDeTrocoEValidacao()
        {
            // Covers the employer's refin/purchase bands, which set the minimum change by financed
            // value.
            var bo = new BoEmpregadorRefinCompra();
            int empregador = NovoEmpregador();
            // Up to 5000 the minimum change is 100 or 2%. From 5000.01 to 20000 it is 300 or 5%.
            bo.IncluirEmprRefinCompra(new List<EmpregadorRefinCompra>
            {
                new EmpregadorRefinCompra { ValorFinanciadoInicial = 0, ValorFinanciadoFinal = 5000, ValorTrocoMinimo = 100, PercentualTrocoMinimo = 2 },
                new EmpregadorRefinCompra { ValorFinanciadoInicial = 5000.01, ValorFinanciadoFinal = 20000, ValorTrocoMinimo = 300, PercentualTrocoMinimo = 5 }
            }, empregador);
            var regras = bo.ConsultarEmprRefinCompra(empregador);
            Assert.Equal(new[] { (0.0, 5000.0, 100.0, 2.0), (5000.01, 20000.0, 300.0, 5.0) }, regras.Select(r => (r.ValorFinanciadoInicial, r.ValorFinanciadoFinal, r.ValorTrocoMinimo, r.PercentualTrocoMinimo)));

            // 10000 falls in the second band: 5% of it is 500, above the fixed 300, so 500 passes.
            Assert.True(bo.ValidaRegraRefinCompraSimProp(empregador, 10000, 500));
            // 400 clears the fixed 300 but not 5% of 10000 (500), so both minimums must be met.
            Assert.Contains("valor de troco", Assert.Throws<Exception>(() => bo.ValidaRegraRefinCompraSimProp(empregador, 10000, 400)).Message);
            // 30000 is outside every band, and the error is about the financed value.
            Assert.Contains("valor financiado", Assert.Throws<Exception>(() => bo.ValidaRegraRefinCompraSimProp(empregador, 30000, 5000)).Message);
            bo.ExcluirEmprRefinCompra(empregador);
            Assert.Empty(bo.ConsultarEmprRefinCompra(empregador));
            // With no bands at all, validation throws instead of passing.
            Assert.StartsWith("Favor cadastrar", Assert.Throws<Exception>(() => bo.ValidaRegraRefinCompraSimProp(empregador, 10000, 500)).Message);
        }

        [Fact]
        public void RefinCompra_EmpregadoresConsultaveis()
        {
            // Covers the list of other employers whose contracts one employer may consult for
            // refin.
            var bo = new BoEmpregadorRefinCompra();
            int empregador = NovoEmpregador(), e2 = NovoEmpregador(LayoutConsignacao._68), e3 = NovoEmpregador(LayoutConsignacao._157);
            // Stored by employer code; name and layout are filled in when the list is read.
            bo.IncluirEmpregadoresRefinConsulta(empregador, new Empregadores { new Empregador { Codigo = e2.ToString() }, new Empregador { Codigo = e3.ToString() } });
            var lista = bo.ConsultarEmpregadoresRefinConsulta(empregador);
            Assert.Equal(new[] { (e2.ToString(), LayoutConsignacao._68), (e3.ToString(), LayoutConsignacao._157) }, lista.Select(e => (e.Codigo, e.LayoutConsignacao)));
            Assert.All(lista, e => Assert.StartsWith("Empregador", e.NomeEmpregador));

            // A second call replaces the list: only e3 remains.
            bo.IncluirEmpregadoresRefinConsulta(empregador, new Empregadores { new Empregador { Codigo = e3.ToString() } });
            Assert.Equal(e3.ToString(), bo.ConsultarEmpregadoresRefinConsulta(empregador).Single().Codigo);
        }

        [Fact]
        public void RefinCompra_RegrasDeCessao()
        {
            // Covers cession rules by number of instalments paid.
            var bo = new BoEmpregadorRefinCompra();
            int empregador = NovoEmpregador();
            // Paid instalments 0-12 raise the instalment by 1.5% with fund code 7. Paid
            // instalments 13-96 raise it by 3% with fund 8.
            bo.IncluirRegraCessaoRefinCompra(new List<RegraCessaoRefinCompra>
            {
                new RegraCessaoRefinCompra { QtdParcelasPagasDe = 0, QtdParcelasPagasAte = 12, PercentualAumentoParcela = 1.5, CodigoFidc = 7 },
                new RegraCessaoRefinCompra { QtdParcelasPagasDe = 13, QtdParcelasPagasAte = 96, PercentualAumentoParcela = 3, CodigoFidc = 8 }
            }, empregador);
            var regras = bo.ConsultarRegrasCessaoRefinCompra(empregador);
            // The fields are nullable, hence .Value. CodigoDescricaoFidc reads back as the fund
            // code's text.
            Assert.Equal(new[] { (0, 12, 1.5, 7, "7"), (13, 96, 3.0, 8, "8") }, regras.Select(r => (r.QtdParcelasPagasDe.Value, r.QtdParcelasPagasAte.Value, r.PercentualAumentoParcela.Value, r.CodigoFidc.Value, r.CodigoDescricaoFidc)));

            // An edited rule (with its code) is deleted and stored again under a new code.
            var editada = regras[0];
            int codigoAntigo = editada.Codigo.Value;
            editada.PercentualAumentoParcela = 2;
            bo.IncluirRegraCessaoRefinCompra(new List<RegraCessaoRefinCompra> { editada }, empregador);
            regras = bo.ConsultarRegrasCessaoRefinCompra(empregador);
            // Only the edited rule is rewritten; the other keeps its place, so there are still
            // two.
            Assert.Equal(2, regras.Count);
            Assert.DoesNotContain(regras, r => r.Codigo == codigoAntigo);
            Assert.Equal(2.0, regras.Single(r => r.QtdParcelasPagasDe == 0).PercentualAumentoParcela);

            // Deletion by rule code removes just that one rule.
            bo.ExcluirRegraCessaoRefinCompra(regras[0].Codigo.Value);
            Assert.Single(bo.ConsultarRegrasCessaoRefinCompra(empregador));
        }

        [Fact]
        public void RefinCompra_RegrasDeSaldoEValorDeParcela()
        {
            // Covers the employer's rules for raising the instalment by outstanding balance or by
            // instalment value.
            var bo = new BoEmpregadorRefinCompra();
            int empregador = NovoEmpregador();
            RegraSaldoValorParcelaRefinCompra Regra(TipoCalculoRegrasSaldoValorParcela tipo, double ini, double fim, double perc) =>
                new RegraSaldoValorParcelaRefinCompra { CodigoEmpregador = empregador, TipoCalculoRegrasSaldoValorParcela = tipo, ValorInicial = ini, ValorFinal = fim, PercentualAumentoParcela = perc };

            // A single rule for balances 0-1000.
            bo.IncluirRegraSaldoValorParcelaRefinCompra(Regra(TipoCalculoRegrasSaldoValorParcela.SaldoDevedor, 0, 1000, 1));
            // Replacing the list drops the 1000 rule and leaves one balance rule and one
            // instalment rule.
            bo.AlterarRegraSaldoValorParcelaRefinCompra(empregador, new RegrasSaldoValorParcelaRefinCompra
            {
                Regra(TipoCalculoRegrasSaldoValorParcela.SaldoDevedor, 0, 5000, 2),
                Regra(TipoCalculoRegrasSaldoValorParcela.ValorParcela, 0, 300, 4)
            });
            var regras = bo.ConsultarRegraSaldoValorParcelaRefinCompra(empregador);
            Assert.Equal(new[] { (TipoCalculoRegrasSaldoValorParcela.SaldoDevedor, 5000.0, 2.0), (TipoCalculoRegrasSaldoValorParcela.ValorParcela, 300.0, 4.0) },
                regras.Select(r => (r.TipoCalculoRegrasSaldoValorParcela, r.ValorFinal, r.PercentualAumentoParcela)));

            // A value the table cannot hold fails the replace: the previous rules stay.
            Assert.Throws<MsgErroException>(() => bo.AlterarRegraSaldoValorParcelaRefinCompra(empregador, new RegrasSaldoValorParcelaRefinCompra { Regra(TipoCalculoRegrasSaldoValorParcela.SaldoDevedor, 0, 1e20, 1) }));
            Assert.Equal(2, bo.ConsultarRegraSaldoValorParcelaRefinCompra(empregador).Count);

            // A null list clears every rule of the employer.
            bo.AlterarRegraSaldoValorParcelaRefinCompra(empregador, null);
            Assert.Empty(bo.ConsultarRegraSaldoValorParcelaRefinCompra(empregador));
            bo.IncluirRegraSaldoValorParcelaRefinCompra(Regra(TipoCalculoRegrasSaldoValorParcela.ValorParcela, 0, 100, 1));
            // Deletes every rule of the employer.
            bo.ExcluirRegraSaldoValorParcelaRefinCompra(empregador);
            Assert.Empty(bo.ConsultarRegraSaldoValorParcelaRefinCompra(empregador));
        }

        /// <summary>
        /// Each tuple becomes one plan line with a fixed unit value of 1.25 and the given monthly
        /// and additional quantities.
        /// </summary>
        private static List<PlanoConsultaDetalhes> Linhas(params (TipoConsultaFonte fonte, MetodoConsultaFonte metodo, int qtd, int adic)[] linhas) =>
            linhas.Select(l => new PlanoConsultaDetalhes { EmpresaConsulta = l.fonte, Metodo = l.metodo, QuantidadeMes = l.qtd, QuantidadeAdic = l.adic, ValorUnitario = 1.25 }).ToList();

        /// <summary>
        /// Finds the plan code by its unique name among every plan. Single throws if the name is
        /// missing or appears twice.
        /// </summary>
        private static int CodigoDoPlano(string nome) => new BoPlanoConsulta().ConsultarListaDePlanos(0, 0).Single(p => p.NomePlano == nome).CodigoPlano;

        [Fact]
        public void PlanoConsulta_IncluiVersionaEConsulta()
        {
            var bo = new BoPlanoConsulta();
            int promotora = NovaPromotora();
            string nome = Unico("Plano J5");
            // A plan of type "M" with two lines, linked to one promoter. The plan code is found
            // afterwards by name.
            bo.IncluirPlanoConsulta(nome, "M", Linhas((TipoConsultaFonte.Serasa, MetodoConsultaFonte.Simples, 10, 5), (TipoConsultaFonte.SPC, MetodoConsultaFonte.Completa, 3, 0)), new List<int> { promotora });
            int plano = CodigoDoPlano(nome);

            // The second argument is the version; a new plan starts at version 1.
            PlanoConsulta lido = bo.ConsultasDetalhesPlano(plano, 1);
            Assert.Equal((nome, "M", 1), (lido.NomePlano, lido.TipoPlano, lido.Sequencial));
            // The lines come back in a different order from the one given.
            Assert.Equal(new[] { (TipoConsultaFonte.SPC, MetodoConsultaFonte.Completa, 3, 0), (TipoConsultaFonte.Serasa, MetodoConsultaFonte.Simples, 10, 5) },
                lido.DetalhesPlano.Select(d => (d.EmpresaConsulta, d.Metodo, d.QuantidadeMes, d.QuantidadeAdic)));
            // Linked promoters come back as six-digit codes.
            Assert.Equal(promotora.ToString("D6"), lido.Promotoras.Single().Codigo);

            // With version control a new version gets the new lines; the old one keeps its own.
            int outra = NovaPromotora();
            // The fourth argument 1 turns on version control, so the change is written as version
            // 2 with its own lines and promoter.
            bo.AlterarPlanoConsulta(plano, nome, "M", 1, Linhas((TipoConsultaFonte.Serasa, MetodoConsultaFonte.Simples, 20, 5)), new List<int> { outra });
            // Versions are listed newest first.
            Assert.Equal(new[] { 2, 1 }, bo.ConsultarListaDePlanos(plano, 0).Select(p => p.Sequencial));
            Assert.Equal(20, bo.ConsultasDetalhesPlano(plano, 2).DetalhesPlano.Single().QuantidadeMes);
            // Version 1 still has its two original lines.
            Assert.Equal(2, bo.ConsultasDetalhesPlano(plano, 1).DetalhesPlano.Count);
            Assert.Equal(outra.ToString("D6"), bo.ConsultasDetalhesPlano(plano, 2).Promotoras.Single().Codigo);

            // Without it the current version is rewritten.
            bo.AlterarPlanoConsulta(plano, nome + " alt", "A", 0, Linhas((TipoConsultaFonte.BoaVista, MetodoConsultaFonte.Simples, 1, 0)), new List<int> { outra });
            Assert.Equal(2, bo.ConsultarListaDePlanos(plano, 0).Count);
            lido = bo.ConsultasDetalhesPlano(plano, 2);
            Assert.Equal((nome + " alt", "A", TipoConsultaFonte.BoaVista), (lido.NomePlano, lido.TipoPlano, lido.DetalhesPlano.Single().EmpresaConsulta));

            string falho = Unico("Plano J5 falho");
            // A null promoter list fails the insert, and no plan with that name remains.
            Assert.Throws<Exception>(() => bo.IncluirPlanoConsulta(falho, "M", Linhas((TipoConsultaFonte.SPC, MetodoConsultaFonte.Simples, 1, 0)), null));
            Assert.DoesNotContain(bo.ConsultarListaDePlanos(0, 0), p => p.NomePlano == falho);
        }

        [Fact]
        public void PlanoConsulta_ValidadeESaldo()
        {
            // Covers the monthly plan balance and the checks ValidarPlano makes before a query.
            var bo = new BoPlanoConsulta();
            int promotora = NovaPromotora();
            string nome = Unico("Plano J6");
            // The plan allows 2 queries a month plus 1 additional for this source and method.
            bo.IncluirPlanoConsulta(nome, "M", Linhas((TipoConsultaFonte.Serasa, MetodoConsultaFonte.Simples, 2, 1)), new List<int> { promotora });
            int plano = CodigoDoPlano(nome);
            // Writes one consumption row for this promoter, store 1, source and method, timed the
            // given number of seconds ago.
            void Consulta(int diasAtras) => Sql($"INSERT INTO PLANOCONSULTA_CONSUMO (PUCODPROM, PUCODLOJA, PUCODFONTE, PUMETODO, PUDTCONS) VALUES ({promotora}, 1, {(int)TipoConsultaFonte.Serasa}, {(int)MetodoConsultaFonte.Simples}, NOW() - INTERVAL {diasAtras} SECOND)");

            // Two queries this month use up the monthly quantity.
            Consulta(1);
            Consulta(2);
            // A row dated the last day of the previous month, which the balance does not count.
            Sql($"INSERT INTO PLANOCONSULTA_CONSUMO (PUCODPROM, PUCODLOJA, PUCODFONTE, PUMETODO, PUDTCONS) VALUES ({promotora}, 1, {(int)TipoConsultaFonte.Serasa}, {(int)MetodoConsultaFonte.Simples}, DATE_FORMAT(NOW(), '%Y-%m-01') - INTERVAL 1 DAY)");
            var saldo = bo.ConsultarSaldoPlano(promotora).Single();
            // Balance: 2 used of the monthly quantity, 0 of the additional.
            Assert.Equal((plano, 1, 2, 0), (saldo.CodigoPlano, saldo.Sequencial, saldo.QuantidadeConsumidaMes, saldo.QuantidadeConsumidaAdic));

            PlanoConsulta valido = bo.ValidarPlano(promotora, 1, TipoConsultaFonte.Serasa, MetodoConsultaFonte.Simples);
            // The plan is valid until the last day of the current month, returned as dd/MM/yyyy.
            var fimDoMes = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
            Assert.Equal((plano, 1, fimDoMes.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)), (valido.CodigoPlano, valido.Sequencial, valido.ValidadePlano));

            Consulta(3);
            saldo = bo.ConsultarSaldoPlano(promotora).Single();
            // The third query this month goes to the additional quantity, giving (2, 1).
            Assert.Equal((2, 1), (saldo.QuantidadeConsumidaMes, saldo.QuantidadeConsumidaAdic));
            // With both quantities used up, validation fails with the limit message.
            Assert.StartsWith("O limite de consultas", Assert.Throws<Exception>(() => bo.ValidarPlano(promotora, 1, TipoConsultaFonte.Serasa, MetodoConsultaFonte.Simples)).Message);
            // A source without a line in the plan counts as an unregistered plan.
            Assert.StartsWith("Plano de Consulta não cadastrado", Assert.Throws<Exception>(() => bo.ValidarPlano(promotora, 1, TipoConsultaFonte.SPC, MetodoConsultaFonte.Simples)).Message);
            Assert.StartsWith("Plano de Consulta não cadastrado", Assert.Throws<Exception>(() => bo.ValidarPlano(NovaPromotora(), 1, TipoConsultaFonte.Serasa, MetodoConsultaFonte.Simples)).Message);
            // A promoter without a plan has no balance rows.
            Assert.Empty(bo.ConsultarSaldoPlano(NovaPromotora()));
        }
    }
}
