/*
 * Integration tests that drive the payroll-loan workflows through a container built with the
 * stub's settings, so every partner call goes to stubs/PartnerApis and asynchronous answers come
 * back through StubFixture's webhook receiver. Each test builds its own promoter, employer,
 * product, pipeline and financing tables through the Bo classes, with unique names from Unico, and
 * uses raw SQL only where no writer exists or a row must be backdated. xUnit creates one instance
 * per test: field initializers capture the process-wide Sigla customer and integrations, and
 * Dispose restores them and deletes the eligibility rules the test inserted, because rules are
 * read globally and would leak into other tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using IXTEREN.Acesso.DML;
using IXTEREN.Clientes;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.Interfaces.Services;
using IXTEREN.Consig.Services;
using IXTEREN.Dados;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Tipos;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Xunit;
using static IXTEREN.Consig.DML.TiposConsig;
using Cliente = IXTEREN.Consig.DML.Cliente;
using Produto = IXTEREN.Consig.DML.Produto;
using TipoAcaoProcessoEsteira = IXTEREN.Padrao.Tipos.TipoAcaoProcessoEsteira;
using TipoDocumento = IXTEREN.Consig.DML.TiposConsig.TipoDocumento;
using TipoPessoa = IXTEREN.Padrao.DML.Tipos.TipoPessoa;
using TipoProposta = IXTEREN.Consig.DML.TiposConsig.TipoProposta;

namespace IXTEREN.Consig.Tests
{
    /// <summary>
    /// Payroll-loan workflows (BoPropostasWorkflow, BoPrivadoWorkflow, built by ConfigurationService.ConfigureDI) with the
    /// partners in real mode against stubs/PartnerApis; the partner query store, error map, rebates and credit analyses
    /// (BoQiTech); the Solvera credit conditions (BoSolvera).
    /// </summary>
    public class WorkflowPrivadoTests : IClassFixture<StubFixture>, IDisposable
    {
        // Workers of stubs/PartnerApis/data/trabalhadores.json.
        private const string CpfMaria = "52601815906";   // 100234 at 93786579000140, margin 1260.00
        private const string CpfJoao = "08301661305";    // 7781 at 93786579000140 (margin 2120.00), A-0032 at 75432319000195 (1085.00)

        /// <summary>
        /// One generator shared by all tests for user codes, contract numbers and names that only
        /// need to vary; keys that must not collide come from Unico's GUIDs instead.
        /// </summary>
        private static readonly Random Aleatorio = new Random();

        /// <summary>
        /// Captured when the test instance is created, before any test body switches Sigla.Cliente,
        /// so Dispose can put the original customer back.
        /// </summary>
        private readonly Sigla.Clientes clienteOriginal = Sigla.Cliente;
        /// <summary>
        /// Same capture for the integration list, which the CelCoin test replaces.
        /// </summary>
        private readonly List<IntegracaoAPI> integracoesOriginais = Sigla.Integracoes;
        /// <summary>
        /// IDs of the eligibility rules this instance inserted through NovaRegra; Dispose deletes
        /// each of them.
        /// </summary>
        private readonly List<int> regrasCriadas = new List<int>();

        /// <summary>
        /// Restores the global state first, then removes each rule in child-to-parent order: its
        /// criteria, its links to financing tables, then the rule row itself.
        /// </summary>
        public void Dispose()
        {
            Sigla.Cliente = clienteOriginal;
            Sigla.Integracoes = integracoesOriginais;
            // Eligibility rules are read globally (every rule at once): leave none behind.
            foreach (int regra in regrasCriadas)
                Sql("BPOCONSIG", $"DELETE FROM REGRAS_ELEGIBILIDADE_CRITERIO WHERE ECCODELI = {regra}; DELETE FROM TABFIN_REGRAS_ELEGIBILIDADE WHERE TRCODELI = {regra}; DELETE FROM REGRAS_ELEGIBILIDADE WHERE RECODELI = {regra};");
        }

        /// <summary>
        /// Appends the first 8 hex digits of a new GUID, for example "wp." becomes "wp.3f9a0c1e",
        /// so names and codes stay distinct across runs that share one database.
        /// </summary>
        private static string Unico(string prefixo) => prefixo + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Runs raw SQL on the named system's connection ("BPOCONSIG" or "BPOACECONSIG") and
        /// returns the DataSet, whose first table holds the result of a trailing SELECT.
        /// </summary>
        private static DataSet Sql(string sistema, string sql) => FactoryDados.CreateDALDados(sistema).GetDataSet("", sql);

        /// <summary>
        /// The library's start (ConfigurationService.ConfigureDI) on the stub's settings, in a container of this class:
        /// the process-wide one keeps whichever start ran first.
        /// </summary>
        private static readonly Lazy<IServiceProvider> Servicos = new Lazy<IServiceProvider>(() =>
        {
            var servicos = new ServiceCollection();
            ConfigurationService.ConfigureDI(servicos, new ConfigurationBuilder().AddInMemoryCollection(StubFixture.Configuracao()).Build());
            // Built once per test class through Lazy; every Servico call resolves from this
            // provider.
            return servicos.BuildServiceProvider();
        });

        /// <summary>
        /// GetRequiredService throws if the type was not registered by ConfigureDI, so a missing
        /// registration fails the test at once.
        /// </summary>
        private static T Servico<T>() => Servicos.Value.GetRequiredService<T>();

        private static BoPropostasWorkflow Workflow() => Servico<BoPropostasWorkflow>();

        /// <summary>
        /// Creates a promoter with a fixed CNPJ, address and bank data but a unique name and unique
        /// external and return codes; returns the new promoter's code.
        /// </summary>
        private static int NovaPromotora() =>
            new BoPromotora().IncluirPromotora("0", Unico("Promotora "), "11222333000181", "01001000", "Rua A", "10", "", "Centro", "Sao Paulo", "SP",
                "11", "33334444", "11", "999998888", new List<string> { "a@x.com" }, 0, Unico("EXT"), Unico("RET"), true, false, "341", "1234",
                "56789", "0", "teste", "Gerente", "", "", "", "", null);

        /// <summary>
        /// Every employer gets the same CNPJ, the one the stub's workers are linked to, so margin
        /// queries against the stub find them; the instalment range runs from 20.00 to
        /// parcelaMaxima, where the default 0 sets no cap in the tests that rely on it.
        /// </summary>
        private static Empregador NovoEmpregador(LayoutConsignacao layout, double parcelaMaxima = 0)
        {
            int codigo = new BoEmpregador().IncluirEmpregador(new Empregador
            {
                LayoutConsignacao = layout, NomeEmpregador = Unico("EMPREGADOR "), CNPJ = "93786579000140", PercentualMargem = 100,
                ValorMinimoParcela = 20, ValorMaximoParcela = parcelaMaxima, DiaCorte = 15, DiaVencimento = 10, QuantidadeDeContratos = 5,
                PrazoMaximo = 120
            });
            // Re-read after insertion so the returned object carries the stored code and fields as
            // the workflows will read them.
            return new BoEmpregador().ConsultarEmpregador(codigo);
        }

        /// <summary>
        /// Empregador.Codigo is converted to the int that the Bo and workflow methods take.
        /// </summary>
        private static int Codigo(Empregador empregador) => Convert.ToInt32(empregador.Codigo);

        private static Produto NovoProduto(TipoCalculoSimulacao calculo, int esteira = 0, int diasPagamento = 0, TipoValor tipoSeguro = TipoValor.Nenhum, double seguro = 0)
        {
            // INSERT IGNORE creates modality 901 on the first call and leaves it untouched
            // afterwards; every product created here references it through CodigoModalidade.
            Sql("BPOCONSIG", "INSERT IGNORE INTO BACK_MODALIDADE (MOCODMOD, MODESCRICAO, MOBASECLCJR) VALUES (901, 'CREDITO CONSIGNADO EXEMPLO', 'CL')");
            // Products accept ages 18 to 80 and operations from 100.00 to 100000.00, are IOC
            // exempt, and use the pipeline, payment days and insurance given; the calculation mode
            // decides which partner simulates.
            int codigo = new BoProduto().IncluirProduto(new Produto
            {
                NomeProduto = Unico("Produto "), TipoProduto = TipoProduto.EmprestimoConsignado, CodigoEsteira = esteira, IdadeMinima = 18,
                IdadeMaxima = 80, ValorMinimoOperacao = 100, ValorMaximoOperacao = 100000, TipoCalculoSimulacao = calculo, TipoIOC = TipoIOC.Isento,
                CodigoModalidade = 901, TipoValorTC = TipoValor.Fixo, TipoValorSeguro = tipoSeguro, ValorRegraSeguro = seguro,
                QtdeDiasPagto = diasPagamento, PrefixoOperacao = "", MascaraOperacao = "", IDTemplateCCB = ""
            });
            // Returned as stored, so CodigoProduto and the defaults filled in by the insert are
            // present.
            return new BoProduto().ConsultarProduto(codigo);
        }

        /// <summary>A flat financing table row (new loans, 24 months at 1.8 %, amount or instalment) of the promoter and employer; its ID.</summary>
        private static int NovaTabela(int promotora, int empregador, int produto)
        {
            string codigo = Unico("T");
            var bo = new BoTabelaFinanciamento();
            // Stored under user code 1 for the promoter and employer: one row of 24 months at 1.8
            // % with coefficient 0.0518, shown in simulations.
            bo.IncluirTabelaFinanciamento(1, promotora.ToString(), empregador, "teste", new TabelaFinanciamento
            {
                CodigoProduto = produto, CodigoTabela = codigo, NomeTabela = "Tabela " + codigo, Prazo = 24, Taxa = 1.8, Coeficiente = 0.0518,
                TipoDeCalculo = TipoCalculoOperacao.Taxa_E_VlrSol_OU_VlrParc, ExibirTabelaSimulacao = true
            });
            // The new row is picked by its unique code among all the promoter's rows for that
            // employer; Single throws if the insert produced none or more than one.
            return bo.ConsultarTabelasFinanciamento(1, promotora.ToString(), empregador).Single(t => t.CodigoTabela == codigo).ID;
        }

        /// <summary>An active TabFin of the promoter (terms ini..fim at 1.8 %, minimum premium in percent), synchronized into flat rows.</summary>
        private static int NovaTabFin(int empregador, int promotora, int produto, int prazoIni, int prazoFim, double agioMinimo = 0, params int[] regras)
        {
            var bo = new BoTabFin();
            string codigo = Unico("TF");
            // Creates the TabFin with one term band, prazoIni to prazoFim at 1.8 % with the
            // minimum premium given, for new digital proposals of the product, and with the
            // eligibility rules passed in.
            int id = bo.IncluirTabelaFinanciamento(0, codigo, "Tabela " + codigo, "obs", empregador, TipoCalculoOperacao.VlrSol_E_Taxa, "", true, 0, 0,
                new List<TabFinTaxas> { new TabFinTaxas { PrazoINI = prazoIni, PrazoFIM = prazoFim, Taxa = 1.8, PercentualAgioMinimo = agioMinimo } },
                new List<TabFinProduto> { new TabFinProduto { TipoProposta = TipoProposta.Nova, CodigoProduto = produto, TipoFormalizacao = TipoFormalizacao.Digital } },
                "teste", 0, "F", 0, "", regras.ToList());
            // The calls run in this order so the table belongs to the promoter and is active
            // before synchronization writes its flat rows.
            bo.IncluirTabelaFinanciamentoPromotora(id, promotora);
            bo.AlterarStatusTabelaFinanciamento(id, TipoSituacao.Ativo, "teste", null);
            // Synchronization expands the band into one flat row per term; each flat row carries
            // the TabFin id in IdTabela, and that id, not a flat row ID, is returned.
            bo.SincronizarTabelaFinanciamento(id, "teste");
            return id;
        }

        /// <summary>
        /// An eligibility rule (no writer in the library) of the credit engine given (4 = Solvera): from 120 months at the
        /// company, terms 97-98 with up to 500.00 of instalment. No other test's rule reaches those terms.
        /// </summary>
        private int NovaRegra(int motor)
        {
            // Inserts the rule for the engine given and reads LAST_INSERT_ID in the same batch;
            // the rule is recorded for cleanup before its criteria are written, so a failure on
            // the next insert still leaves nothing behind.
            int codigo = Convert.ToInt32(Sql("BPOCONSIG", $"INSERT INTO REGRAS_ELEGIBILIDADE (RENOMEELI, RECODMOTOR, RENRCESS) VALUES ('{Unico("Regra ")}', {motor}, ''); SELECT LAST_INSERT_ID();").Tables[0].Rows[0][0]);
            regrasCriadas.Add(codigo);
            // Criterion strings: instalment margin from 0 to 500.00, time at the company from 120
            // months with no upper bound, terms 97 to 98, and no capital criterion.
            Sql("BPOCONSIG", $"INSERT INTO REGRAS_ELEGIBILIDADE_CRITERIO (ECCODELI, ECCAPSOC, ECMARGEM, ECVINCEMPR, ECPRAZO) VALUES ({codigo}, '', '0-500.00', '[120-', '97-98')");
            return codigo;
        }

        /// <summary>
        /// Builds an eligible, completed private-payroll answer with a fresh key per call; the
        /// admission date is written as yyyy-MM-dd in the invariant culture, the form the stored
        /// JSON is read back in.
        /// </summary>
        private static QiTechWebhookPrivadoConsultaTrabalhador Trabalhador(string cpf, string matricula, DateTime admissao, double margem) =>
            new QiTechWebhookPrivadoConsultaTrabalhador
            {
                key = Guid.NewGuid().ToString(),
                status = "completed",
                data = new QiTechWebhookPrivadoConsultaTrabalhadorData
                {
                    name = "Trabalhador Teste", document_number = cpf, registration_number = matricula, birth_date = "1980-05-10",
                    admission_date = admissao.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), available_margin_amount = margem, eligible = true
                }
            };

        /// <summary>The worker's private-payroll answer as the partner's webhook leaves it in the query store.</summary>
        private static void GuardarConsultaQiTech(QiTechWebhookPrivadoConsultaTrabalhador trabalhador, int promotora) =>
            new BoQiTech().IncluirConsultaMargemComResposta("teste", trabalhador.data.document_number, "PRIVADO_QITECH", trabalhador.key, promotora, 0,
                JsonConvert.SerializeObject(trabalhador), StatusConsultaMargemQiTech.Sucesso);

        [Fact]
        public void QiTech_GuardaConsultasDeMargemERespostas()
        {
            // Exercises the partner query store directly: insert, answer by key, update by ID,
            // listing by CPF and purge.
            var bo = new BoQiTech();
            string cpf = Comum.NovoCpf(), chave = Guid.NewGuid().ToString();
            int promotora = NovaPromotora();

            // A query inserted without an answer starts in Aguardando and records the login and
            // promoter given.
            int id = bo.IncluirConsultaMargem("login.j36", cpf, "PRIVADO_QITECH", chave, promotora, 0);
            var consulta = bo.QiTechConsultarMargem(chave);
            Assert.Equal((id, cpf, "PRIVADO_QITECH", StatusConsultaMargemQiTech.Aguardando, "login.j36"), (consulta.ID, consulta.CPF, consulta.Origem, consulta.StatusConsulta, consulta.Login));
            Assert.Equal(new BoPromotora().ConsultarDescricaoPromotora(promotora), consulta.NomePromotora);
            // Listing by CPF returns only answered queries, so the pending one is absent here.
            Assert.Empty(bo.QiTechConsultarMargemCPF(cpf, "PRIVADO_QITECH"));

            // The webhook's answer, stored under the key.
            bo.AtualizarConsultaMargem(chave, "{\"status\":\"completed\"}", StatusConsultaMargemQiTech.Sucesso);
            consulta = bo.QiTechConsultarMargem(chave);
            Assert.Equal(("{\"status\":\"completed\"}", StatusConsultaMargemQiTech.Sucesso), (consulta.JSONResposta, consulta.StatusConsulta));
            // Storing the answer stamps DataResposta with the current date.
            Assert.Equal(DateTime.Today, consulta.DataResposta.Date);

            // The by-ID updaters change the answer, status, error-map entry and proposal number
            // independently; all four show up on the next read by key.
            bo.AtualizarConsultaMargemID(id, "{\"status\":\"failed\"}");
            bo.AtualizarStatusConsultaMargem(id, StatusConsultaMargemQiTech.Erro);
            bo.AtualizarConsultaMargemIDMapaErro(id, 7);
            bo.AtualizarConsultaMargemProposta(id, 123456);
            consulta = bo.QiTechConsultarMargem(chave);
            Assert.Equal(("{\"status\":\"failed\"}", StatusConsultaMargemQiTech.Erro, 7, (int?)123456), (consulta.JSONResposta, consulta.StatusConsulta, consulta.IDMapaErro, consulta.NumeroProposta));

            // Answered at once (CelCoin): listed with the CPF's answered queries of that origin, newest first; the
            // formatted CPF finds the same rows; an excluded one is left out.
            string chave2 = Guid.NewGuid().ToString(), chave3 = Guid.NewGuid().ToString();
            // Inserting with an answer creates the row already answered, with no webhook round
            // trip.
            bo.IncluirConsultaMargemComResposta("login.j36", cpf, "PRIVADO_QITECH", chave2, promotora, 0, "{}", StatusConsultaMargemQiTech.Sucesso);
            int excluida = bo.IncluirConsultaMargemComResposta("login.j36", cpf, "PRIVADO_QITECH", chave3, promotora, 0, "{}", StatusConsultaMargemQiTech.Sucesso);
            bo.AtualizarStatusConsultaMargem(excluida, StatusConsultaMargemQiTech.Excluido);
            // chave2 comes before chave because it is newer; chave3 is missing because it was
            // marked Excluido.
            Assert.Equal(new[] { chave2, chave }, bo.QiTechConsultarMargemCPF(cpf, "PRIVADO_QITECH").Select(c => c.Balance_Key));
            // The formatted CPF, with its punctuation, finds the same two rows as the bare digits.
            Assert.Equal(2, bo.QiTechConsultarMargemCPF(IXTEREN.Util.CpfCNPJ.FormataCpfCNPJ(cpf, IXTEREN.Util.CpfCNPJ.TipoCPFCNPJ.PessoaFisica), "PRIVADO_QITECH").Count);
            Assert.Empty(bo.QiTechConsultarMargemCPF(cpf, "FGTS"));
            // An unknown key yields null rather than an exception.
            Assert.Null(bo.QiTechConsultarMargem(Guid.NewGuid().ToString()));

            // Purge: the queries made before the cut-off go (this one is dated back; the cut-off leaves everyone else's).
            Sql("BPOCONSIG", $"UPDATE QI_CONSULTA_MARGEM SET QIDTREQ = '2001-01-01' WHERE QIID = {id}");
            // The cut-off removes only queries requested before it; every other row was made
            // today, so only the backdated query goes.
            bo.ExpurgarConsultaMargem(new DateTime(2001, 6, 1));
            Assert.Null(bo.QiTechConsultarMargem(chave));
            Assert.NotNull(bo.QiTechConsultarMargem(chave2));
        }

        [Fact]
        public void QiTech_ListaConsultasDoUsuarioComErrosLegiveis_EMantemMapaDeErros()
        {
            // BoQiTech reads the general parameters (FGTS window in years) once per process.
            Sql("BPOACECONSIG", "INSERT IGNORE INTO PARAMETROSJSON (PJNOME, PJVALOR) VALUES ('PRCONSIGPARAMETROSGERAIS', '{\"QtdPeriodoFGTS\":7}')");
            // Four queries under one unique login and CPF: pending, FGTS error, FGTS success and
            // private payroll.
            var bo = new BoQiTech();
            string login = Unico("j37."), cpf = Comum.NovoCpf();
            // The FGTS periods fall due tomorrow, so both count toward the balance.
            string amanha = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");

            bo.IncluirConsultaMargem(login, cpf, "FGTS", Guid.NewGuid().ToString(), 0, 0);
            bo.IncluirConsultaMargemComResposta(login, cpf, "FGTS", Guid.NewGuid().ToString(), 0, 0,
                "{\"status\":\"failed\",\"data\":{\"error_enumerator\":\"insufficient_balance\",\"error_description\":\"x\"}}", StatusConsultaMargemQiTech.Erro);
            bo.IncluirConsultaMargemComResposta(login, cpf, "FGTS", Guid.NewGuid().ToString(), 0, 0,
                "{\"status\":\"success\",\"data\":{\"periods\":[{\"amount\":100.5,\"due_date\":\"" + amanha + "\"},{\"amount\":200,\"due_date\":\"" + amanha + "\"}]}}", StatusConsultaMargemQiTech.Sucesso);
            bo.IncluirConsultaMargemComResposta(login, cpf, "PRIVADO_QITECH", Guid.NewGuid().ToString(), 0, 0,
                JsonConvert.SerializeObject(Trabalhador(cpf, "1", DateTime.Today.AddYears(-3), 812.34)), StatusConsultaMargemQiTech.Sucesso);

            // Listed newest first: the private query (margin 812.34), the FGTS success (100.5 +
            // 200 = 300.5), the error, then the pending query.
            var lista = bo.ConsultarMargemUsuario_ListaPaginada(login, DateTime.Now, StatusConsultaMargemQiTech.Todos, "", "", 0, 10);
            Assert.Equal(4, bo.ConsultarMargemUsuario_QtdeListaPaginada(login, DateTime.Now, StatusConsultaMargemQiTech.Todos, "", ""));
            Assert.Equal(4, lista.Count);
            Assert.Equal(812.34, lista[0].SaldoTotal);
            Assert.Equal(300.5, lista[1].SaldoTotal);
            // The stored error enumerator is turned into its readable message for the list.
            Assert.Equal((StatusConsultaMargemQiTech.Erro, "Trabalhador não possui saldo disponível para Operação Fiduciária!"), (lista[2].Status, lista[2].Erro));
            Assert.Equal(StatusConsultaMargemQiTech.Aguardando, lista[3].Status);

            // Sucesso filtered by CPF finds the FGTS success and the private query; the origin
            // filter alone finds only the private one.
            Assert.Equal(2, bo.ConsultarMargemUsuario_QtdeListaPaginada(login, DateTime.Now, StatusConsultaMargemQiTech.Sucesso, cpf, ""));
            Assert.Equal(1, bo.ConsultarMargemUsuario_QtdeListaPaginada(login, DateTime.Now, StatusConsultaMargemQiTech.Todos, "", "PRIVADO_QITECH"));
            // Arguments 1 and 2 return the rows at positions 1 and 2 of the full list, so the
            // first argument acts as a row offset and the second as a count.
            Assert.Equal(lista.Skip(1).Take(2).Select(c => c.ID), bo.ConsultarMargemUsuario_ListaPaginada(login, DateTime.Now, StatusConsultaMargemQiTech.Todos, "", "", 1, 2).Select(c => c.ID));
            // A date of yesterday finds none of the queries made today.
            Assert.Empty(bo.ConsultarMargemUsuario_ListaPaginada(login, DateTime.Now.AddDays(-1), StatusConsultaMargemQiTech.Todos, "", "", 0, 10));

            // For FGTS an enumerator the map does not know gives the partner's description behind
            // a fixed prefix; FGTS_J17 returns the description as is; PRIVADO_QITECH gives an
            // empty string.
            Assert.Equal("Erro consulta Saldo: sem saldo", BoQiTech.RetornaErroHumano("FGTS", "desconhecido", "sem saldo"));
            Assert.Equal("CPF bloqueado", BoQiTech.RetornaErroHumano("FGTS_J17", "x", "CPF bloqueado"));
            Assert.Equal("", BoQiTech.RetornaErroHumano("PRIVADO_QITECH", "x", "y"));

            // The error map: a new entry (id 0), then that entry changed.
            string erro = Unico("erro_");
            // ID 0 inserts a new entry; CacheDias is kept as the text given, "1;2;3".
            bo.QiTechAtualizarMapaErros(0, erro, "Erro de teste", true, "1;2;3", 30);
            var entrada = bo.QiTechConsultarMapaErros().Single(e => e.Erro == erro);
            Assert.Equal(("Erro de teste", true, "1;2;3", 30.0), (entrada.Descricao, entrada.HabilitaCache, entrada.CacheDias, entrada.CacheMinutos));
            // Passing the entry's ID updates it in place, here turning the cache off with zero
            // minutes.
            bo.QiTechAtualizarMapaErros(entrada.ID, erro, "Outro texto", false, "", 0);
            entrada = bo.QiTechConsultarMapaErros().Single(e => e.ID == entrada.ID);
            Assert.Equal(("Outro texto", false, 0.0), (entrada.Descricao, entrada.HabilitaCache, entrada.CacheMinutos));
        }

        /// <summary>
        /// A percentage TAC paid to a bank for proposals between 500.00 and 50000.00; the CNPJ can
        /// be overridden so a test can pass a value too long to store.
        /// </summary>
        private static QiTechRebateDetalhes Detalhe(double valor, string cnpj = "11222333000181") => new QiTechRebateDetalhes
        {
            FeeType = QiTechRebateFeeType.Tac, AmountType = QiTechRebateAmountType.Percentage, Amount = valor, Destinatario = QiTechRebateDestination.Banco,
            ValorMinimoProposta = 500, ValorMaximoProposta = 50000, DestinatarioNome = "Banco Teste", DestinatarioCNPJ = cnpj, DestinatarioBanco = "341",
            DestinatarioAgencia = "1234", DestinatarioConta = "56789", DestinatarioContaDV = "0"
        };

        [Fact]
        public void QiTech_MantemRebates_ESeusVinculos()
        {
            var bo = new BoQiTech();
            string nome = Unico("Rebate ");

            // ID 0 creates the rebate, which starts Ativo; its details are numbered 1 and 2 in
            // list order.
            int id = bo.AtualizarRebate(0, nome, "teste", new List<QiTechRebateDetalhes> { Detalhe(1.5), Detalhe(2.5) });
            var rebate = bo.QiTechConsultarRebate(id);
            Assert.Equal((nome, QiTechRebateStatus.Ativo), (rebate.NomeRebate, rebate.Status));
            Assert.Equal(new[] { (1, 1.5), (2, 2.5) }, rebate.RegraDetalhes.Select(d => (d.NumeroSequencial, d.Amount)));
            var d1 = rebate.RegraDetalhes[0];
            Assert.Equal((QiTechRebateFeeType.Tac, QiTechRebateAmountType.Percentage, QiTechRebateDestination.Banco, 500.0, 50000.0, "341", "56789", "0"),
                (d1.FeeType, d1.AmountType, d1.Destinatario, d1.ValorMinimoProposta, d1.ValorMaximoProposta, d1.DestinatarioBanco, d1.DestinatarioConta, d1.DestinatarioContaDV));

            // Renamed, and its details replaced by the new list.
            Assert.Equal(id, bo.AtualizarRebate(id, nome + " B", "teste", new List<QiTechRebateDetalhes> { Detalhe(3) }));
            rebate = bo.QiTechConsultarRebate(id);
            Assert.Equal((nome + " B", 3, 3.0), (rebate.NomeRebate, rebate.RegraDetalhes.Single().NumeroSequencial, rebate.RegraDetalhes.Single().Amount));
            // An empty list leaves the rebate with no details at all.
            Assert.Empty(bo.QiTechConsultarRebate(bo.AtualizarRebate(id, nome + " B", "teste", new List<QiTechRebateDetalhes>())).RegraDetalhes);

            // A failing detail undoes the rename and the removal of the details.
            bo.AtualizarRebate(id, nome + " B", "teste", new List<QiTechRebateDetalhes> { Detalhe(4) });
            // The second detail's 40-character CNPJ makes the update throw, with a message
            // starting with the text checked next.
            var falha = Assert.Throws<Exception>(() => bo.AtualizarRebate(id, nome + " C", "teste", new List<QiTechRebateDetalhes> { Detalhe(5), Detalhe(6, new string('9', 40)) }));
            Assert.StartsWith("Erro na atualização dos Rebates", falha.Message);
            rebate = bo.QiTechConsultarRebate(id);
            // After the failure the rebate keeps its earlier name and its single detail of 4, so
            // the rename and the detail replacement are undone together.
            Assert.Equal((nome + " B", 4.0), (rebate.NomeRebate, rebate.RegraDetalhes.Single().Amount));

            // Listing filters by status and name, so once deactivated the rebate leaves the Ativo
            // list but is still found by its ID.
            Assert.Equal(id, bo.QiTechListaRebates(QiTechRebateStatus.Ativo, 0, nome).Single().IDRebate);
            bo.AtualizarStatusRebate(id, QiTechRebateStatus.Desativado);
            Assert.Empty(bo.QiTechListaRebates(QiTechRebateStatus.Ativo, 0, nome));
            Assert.Equal(QiTechRebateStatus.Desativado, bo.QiTechListaRebates(pId: id).Single().Status);
            // A rebate ID that does not exist yields null.
            Assert.Null(bo.QiTechConsultarRebate(-1));

            // Links: a financing table and a cession-distribution detail that use the rebate.
            Assert.False(bo.ExisteRebateVinculadoATabFin(-id));
            Assert.False(bo.ExisteRebateVinculadoARegraDistribuicaoCessao(-id));
            // The rebate's ID goes in as the TabFin's rebate argument, making the table a user of
            // the rebate.
            new BoTabFin().IncluirTabelaFinanciamento(0, Unico("TR"), "Tabela rebate", "", Codigo(NovoEmpregador(LayoutConsignacao.Nenhuma)), TipoCalculoOperacao.VlrSol_E_Taxa,
                "", true, id, 0, new List<TabFinTaxas> { new TabFinTaxas { PrazoINI = 1, PrazoFIM = 12, Taxa = 1.8 } }, new List<TabFinProduto>(), "teste", 0, "F", 0, "", new List<int>());
            // A cession-distribution detail that names the rebate is the second kind of link.
            new BoDistribuicaoCessao().AtualizarDistribuicaoCessao(0, Unico("Distribuicao "), "teste",
                new List<DistribuicaoCessaoDetalhes> { new DistribuicaoCessaoDetalhes { DiasRecorrencia = 30, NumeroCessao = "C1", IDRebate = id } });
            Assert.True(bo.ExisteRebateVinculadoATabFin(id));
            Assert.True(bo.ExisteRebateVinculadoARegraDistribuicaoCessao(id));
        }

        [Fact]
        public void QiTech_GuardaAnalisesDeCredito_ANovaEncerraAsAnteriores()
        {
            var bo = new BoQiTech();
            string cpf = Comum.NovoCpf();
            DateTime agora = DateTime.Now;

            // An individual's analysis is valid until the day after today.
            bo.IncluirAnaliseDeCredito(new AnaliseDeCreditoQiTech { TipoPessoa = TipoPessoa.Fisica, CpfCnpj = cpf, DataConsulta = agora.AddMinutes(-5), IdConsulta = "A1", Decisao = "approved", Motivo = "", DataMovimentacao = DateTime.Today });
            var primeira = bo.ConsultarAnaliseDeCredito(cpf, agora);
            Assert.Equal(("A1", "approved", TipoPessoa.Fisica, (DateTime?)DateTime.Today.AddDays(1)), (primeira.IdConsulta, primeira.Decisao, primeira.TipoPessoa, primeira.DataValidadeConsulta));

            // A newer analysis for the same CPF becomes the one returned and closes the earlier
            // one.
            bo.IncluirAnaliseDeCredito(new AnaliseDeCreditoQiTech { TipoPessoa = TipoPessoa.Fisica, CpfCnpj = cpf, DataConsulta = agora, IdConsulta = "A2", Decisao = "denied", Motivo = "score", DataMovimentacao = DateTime.Today });
            Assert.Equal(("A2", "score"), (bo.ConsultarAnaliseDeCredito(cpf, agora).IdConsulta, bo.ConsultarAnaliseDeCredito(cpf, agora).Motivo));
            var lista = bo.ConsultarAnaliseDeCreditoLista(cpf, agora);
            Assert.Equal(new[] { "A2", "A1" }, lista.Select(a => a.IdConsulta));
            // The earlier analysis now ends today.
            Assert.Equal(DateTime.Today, lista[1].DataValidadeConsulta.Value);
            // Two days ahead no analysis is valid any longer.
            Assert.Null(bo.ConsultarAnaliseDeCredito(cpf, DateTime.Today.AddDays(2)));

            // A company's analysis counts for 30 days; one without a movement date gets the far-off movement date.
            string cnpj = "11222333000181" + Aleatorio.Next(100, 999);
            bo.IncluirAnaliseDeCredito(new AnaliseDeCreditoQiTech { TipoPessoa = TipoPessoa.Juridica, CpfCnpj = cnpj, DataConsulta = agora, IdConsulta = "J1", Decisao = "approved", DataMovimentacao = DateTime.Today });
            // A company's analysis stays valid for 30 days.
            Assert.Equal(DateTime.Today.AddDays(30), bo.ConsultarAnaliseDeCredito(cnpj, agora).DataValidadeConsulta.Value);
            bo.IncluirAnaliseDeCredito(new AnaliseDeCreditoQiTech { TipoPessoa = TipoPessoa.Juridica, CpfCnpj = cnpj, DataConsulta = agora, IdConsulta = "J2", Decisao = "approved" });
            Assert.Equal((DateTime.Today.AddDays(30), new DateTime(2079, 2, 2)),
                (bo.ConsultarAnaliseDeCredito(cnpj, agora).DataValidadeConsulta.Value, bo.ConsultarAnaliseDeCredito(cnpj, agora).DataMovimentacao.Value));

            // An unknown document yields null for the single analysis and for the list alike, not
            // an empty list.
            Assert.Null(bo.ConsultarAnaliseDeCredito(Comum.NovoCpf(), agora));
            Assert.Null(bo.ConsultarAnaliseDeCreditoLista(Comum.NovoCpf(), agora));
        }

        /// <summary>
        /// A promoter with a login (origin 'P' of product Consignado, and a user record), an employer (layout given)
        /// linked to it, a pipeline whose activity 1 runs the process given and approves to activity 2, a product on that
        /// pipeline (calculation given, locally by default; one payment date per day up to diasPagamento) and a flat
        /// 24-month table at 1.8 %.
        /// </summary>
        private sealed class Cenario
        {
            /// <summary>
            /// Field initializers run in declaration order before the constructor body, so the
            /// promoter, user code and login exist before the employer and pipeline are created.
            /// </summary>
            public readonly int Promotora = NovaPromotora();
            public readonly Empregador Empregador;
            /// <summary>
            /// A random nine-digit user code, used both in the USUARIO row and as the proposal
            /// author.
            /// </summary>
            public readonly int CodigoUsuario = Aleatorio.Next(100000000, 999999999);
            public readonly string Login = Unico("wp.");
            public readonly int Esteira;
            public readonly Produto Produto;
            public readonly int IdTabela;

            public Cenario(ProcessoEsteira processo = ProcessoEsteira.NaoDefinido, int diasPagamento = 0, LayoutConsignacao layout = LayoutConsignacao.Nenhuma,
                TipoCalculoSimulacao calculo = TipoCalculoSimulacao.LanlaLor)
            {
                Empregador = NovoEmpregador(layout);
                // Links the login to the promoter, which is how the workflows find the user's
                // promoter.
                Sql("BPOACECONSIG", $"INSERT INTO ORIGEM_USUARIO (OUPRODUTO, OULOGIN, OUTPORIG, OUCODORIG) VALUES (1, '{Login}', 'P', '{Promotora}')");
                // The user row that proposal lookups by login and user code join against.
                Sql("BPOCONSIG", $"INSERT INTO USUARIO (USCODUSU, USLOGIN, USNOMEUSU) VALUES ({CodigoUsuario}, '{Login}', 'Usuario {Login}')");
                // Without this link the promoter's employer and organ listings would not include
                // the employer.
                new BoEmpregador().IncluirPromotoraEmpregador(Promotora, Codigo(Empregador), false, false);
                var boEsteira = new BoEsteira();
                Esteira = boEsteira.IncluirEsteira(new Esteira { NomeEsteira = Unico("Esteira ") });
                // The activities are set before the product, which is created on this pipeline.
                TrocarAtividades(processo, false);
                Produto = NovoProduto(calculo, Esteira, diasPagamento);
                IdTabela = NovaTabela(Promotora, Codigo(Empregador), Produto.CodigoProduto);
            }

            /// <summary>
            /// Replaces the pipeline's activities; with validaFase true, activity 1 accepts only
            /// users whose scope holds its phase.
            /// </summary>
            public void TrocarAtividades(ProcessoEsteira processo, bool validaFase) =>
                new BoEsteira().AtualizarAtividadesEsteira(Esteira, "teste", new AtividadesEsteira
                {
                    new AtividadeEsteira
                    {
                        // Approving activity 1 moves the proposal to activity 2 with situation
                        // APR; activity 2 has no process of its own.
                        NumeroAtividade = 1, DescricaoAtividade = "Cadastro", NumeroFase = 1, ProcessoEsteira = processo, ValidaFase = validaFase,
                        AcaoProcessoEsteira = TipoAcaoProcessoEsteira.Aprovar, AtividadeAPR = 2, SituacaoAPR = "APR", HoraMaximaAprovacao = "23:59",
                        PermiteAprovacaoConsecutiva = true
                    },
                    new AtividadeEsteira { NumeroAtividade = 2, DescricaoAtividade = "Aprovada", NumeroFase = 2 }
                });

            /// <summary>
            /// A user of the scenario's login and code whose scope holds the phases given, none by
            /// default.
            /// </summary>
            public Usuario Usuario(params string[] fases) =>
                new Usuario { Login = Login, CodigoUsuario = CodigoUsuario, AlcadaUsuario = new AlcadaUsuario { Fases = fases } };

            /// <summary>
            /// Validation data pointing at the scenario's table, product, promoter and employer,
            /// with 900.00 of available margin.
            /// </summary>
            public PropostaValidacaoDados Validacao() => new PropostaValidacaoDados
            {
                IDTabela = IdTabela, CodigoProduto = Produto.CodigoProduto, CodigoPromotora = Promotora, CodigoEmpregador = Codigo(Empregador),
                TaxaCliente_AM = 1.8, ValorMargemDisponivel = 900
            };

            /// <summary>A proposal of 5000.00 in 24 instalments for a new customer.</summary>
            public int NovaProposta(Cliente cliente) =>
                Workflow().IncluirProposta(cliente, TipoProposta.Nova, Empregador, Produto, Validacao(), 5000, 0, 24, "ORIG" + Aleatorio.Next(1000, 9999),
                    "CT" + Aleatorio.Next(100000, 999999), null, null, null, CodigoUsuario, Login);
        }

        /// <summary>
        /// Builds a customer with a random eight-letter uppercase name, for example "Cliente
        /// QWERTYUI Teste", a fresh CPF unless one is given, and a random six-digit registration
        /// unless one is given.
        /// </summary>
        private static Cliente NovoCliente(string cpf = null, string matricula = null)
        {
            var cliente = new Cliente();
            cliente.DadosCliente.NomeCliente = "Cliente " + new string(Enumerable.Range(0, 8).Select(_ => (char)('A' + Aleatorio.Next(26))).ToArray()) + " Teste";
            cliente.DadosCliente.TipoPessoa = TipoPessoa.Fisica;
            cliente.DadosCliente.CPF = cpf ?? Comum.NovoCpf();
            cliente.DadosCliente.DataNascimento = new DateTime(1980, 5, 10);
            cliente.DadosCliente.Email = "cliente@teste.com";
            cliente.DadosCliente.DadosEmpresa.NumeroBeneficio = matricula ?? Aleatorio.Next(100000, 999999).ToString();
            cliente.DadosCliente.Telefones.Add(new Telefone { TipoTelefone = TipoTelefone.Celular, DDD = "11", NumeroTelefone = "988887777" });
            return cliente;
        }

        [Fact]
        public void Workflow_TabelasDaPromotora_RegrasCltPorAdmissaoESolvera()
        {
            var wf = Workflow();
            int promotora = NovaPromotora();
            // The employer caps instalments at 700.00, which the Solvera case below reaches.
            int empregador = Codigo(NovoEmpregador(LayoutConsignacao.Nenhuma, parcelaMaxima: 700));
            int produto = NovoProduto(TipoCalculoSimulacao.LanlaLor).CodigoProduto;
            // Two tables with terms 97 to 99: one tied to a Solvera rule (engine 4) and one with
            // no rule.
            int solvera = NovaTabFin(empregador, promotora, produto, 97, 99, 0, NovaRegra(4));
            int comum = NovaTabFin(empregador, promotora, produto, 97, 99);

            // The longest term of each table.
            Assert.Equal(new[] { (comum, 99), (solvera, 99) }.OrderBy(t => t.Item1),
                wf.ConsultarTabelasFinanciamento(promotora, empregador, TipoProposta.Nova, 0).Select(t => (t.IdTabela, t.Prazo)).OrderBy(t => t.Item1));
            // An employer with no tables gives NotFoundException rather than an empty list.
            Assert.Throws<NotFoundException>(() => wf.ConsultarTabelasFinanciamento(promotora, Codigo(NovoEmpregador(LayoutConsignacao.Nenhuma)), TipoProposta.Nova, 0));

            // CLT: the terms the eligibility rules allow for the time at the company (97 and 98 after 120 months).
            var clt = wf.ConsultarTabelasFinanciamentoCLT(promotora, empregador, TipoProposta.Nova, 0, new DateTime(2010, 1, 4), null, null, out double parcelaMaxima);
            // With no Solvera condition involved, the returned cap is 0.
            Assert.Equal(new[] { 97, 97, 98, 98 }, clt.Select(t => t.Prazo).OrderBy(p => p));
            Assert.Equal(0, parcelaMaxima);
            // An admission two months back fails the time-at-company criterion with this message.
            Assert.Equal("Analise de Credito: Tempo Minimo na Empresa", Assert.Throws<MsgErroException>(() =>
                wf.ConsultarTabelasFinanciamentoCLT(promotora, empregador, TipoProposta.Nova, 0, DateTime.Today.AddMonths(-2), null, null, out _)).Message);
            // With 12 in place of 0 and no admission date, no row is found.
            Assert.Throws<NotFoundException>(() => wf.ConsultarTabelasFinanciamentoCLT(promotora, empregador, TipoProposta.Nova, 12, null, null, null, out _));

            // With Solvera eligibility (customer QiTech), the worker's Solvera conditions (terms 6 to 48) leave the Solvera
            // table out, and the instalment cap is the smaller of Solvera's (900.00) and the employer's (700.00).
            string cpf = Comum.NovoCpf(), matricula = Unico("M");
            GuardarConsultaQiTech(Trabalhador(cpf, matricula, new DateTime(2015, 3, 2), 900), promotora);
            // Dispose restores the customer after the test.
            Sigla.Cliente = Sigla.Clientes.QiTech;
            clt = wf.ConsultarTabelasFinanciamentoCLT(promotora, empregador, TipoProposta.Nova, 0, new DateTime(2010, 1, 4), cpf, matricula, out parcelaMaxima);
            Assert.Equal(new[] { (comum, 97), (comum, 98) }, clt.Select(t => (t.IdTabela, t.Prazo)).OrderBy(t => t.Item2));
            // Solvera allows 900.00 and the employer 700.00, so the cap is 700.00.
            Assert.Equal(700, parcelaMaxima);
        }

        [Fact]
        public void Workflow_EmpregadoresEOrgaosDaPromotoraDoUsuario()
        {
            var wf = Workflow();
            var c = new Cenario();
            // A second employer not linked to the scenario's promoter, and a second promoter the
            // operator does not belong to.
            int empregador = Codigo(c.Empregador), semVinculo = Codigo(NovoEmpregador(LayoutConsignacao.Nenhuma)), outra = NovaPromotora();
            int orgao = new BoOrgao().IncluirOrgao(empregador, Unico("ORGAO "), "", "", "", "");
            var operador = new Usuario { Login = c.Login, TipoUsuario = TiposAcesso.TipoUsuario.Operador };

            // The operator's own promoter lists its single linked employer and that employer's
            // single organ.
            Assert.Equal(empregador, wf.ListarEmpregadoresPromotora(operador, c.Promotora).Single().CodigoEmpregador);
            Assert.Equal(orgao, int.Parse(wf.ListarOrgaosPromotora(operador, c.Promotora, empregador).Single().Codigo));

            // An operator asks only for their own promoter; other kinds of user for any.
            Assert.Throws<MsgErroException>(() => wf.ListarEmpregadoresPromotora(operador, outra));
            Assert.Throws<MsgErroException>(() => wf.ListarOrgaosPromotora(operador, outra, empregador));
            // A user of undefined type asking for another promoter gets an empty list, not an
            // exception.
            Assert.Empty(wf.ListarEmpregadoresPromotora(new Usuario { Login = c.Login, TipoUsuario = TiposAcesso.TipoUsuario.NaoDefinido }, outra));
            // Asking for the organs of an employer not linked to the promoter is refused with this
            // message.
            Assert.Equal("Empregador não vinculado a Promotora!", Assert.Throws<MsgErroException>(() => wf.ListarOrgaosPromotora(operador, c.Promotora, semVinculo)).Message);
        }

        [Fact]
        public void Workflow_AcompanhaPropostaDoUsuario_AdeDadosBancariosEDocumentos()
        {
            var wf = Workflow();
            // Activity 1 runs the bank-data update, so that update is what moves the proposal on.
            var c = new Cenario(ProcessoEsteira.LanlaLorAtualizarDadosBancarios);
            int numero = c.NovaProposta(NovoCliente());
            var usuario = c.Usuario();
            var outroUsuario = new Usuario { Login = Unico("outro."), CodigoUsuario = 1 };

            var consulta = wf.ConsultarPropostaUsuario(numero, c.Login, c.CodigoUsuario);
            Assert.Equal((numero, 5000.0), (consulta.Proposta.NumeroProposta, consulta.Proposta.ValorSolicitado));
            Assert.NotNull(consulta.SituacaoAtual);
            // Another user's lookup returns a result whose Proposta is null, not an exception.
            Assert.Null(wf.ConsultarPropostaUsuario(numero, outroUsuario.Login, 1).Proposta);

            // Records the ADE number on the proposal; another user is refused with the message
            // below.
            wf.AtualizarAdeProposta(numero, "ADE-" + numero, 1500, usuario);
            Assert.Equal("ADE-" + numero, wf.ConsultarPropostaUsuario(numero, c.Login, c.CodigoUsuario).Proposta.NumeroOperacaoConsignada);
            Assert.Equal("Número da proposta não localizado para este Usuário!", Assert.Throws<MsgErroException>(() => wf.AtualizarAdeProposta(numero, "X", 1, outroUsuario)).Message);

            // The bank data go to the proposal's client payout and the client's record, and the proposal moves on.
            wf.AtualizarDadosBancarios(numero, TipoConta.CCIndividual, "341", "1234", "56789", "0", usuario);
            var beneficiario = new BoProposta().ConsultarBeneficiarioProposta(numero);
            Assert.Equal(("341", "1234", "56789", "0"), (beneficiario.NumeroBanco, beneficiario.NumeroAgencia, beneficiario.NumeroConta, beneficiario.NumeroDVConta));
            var referencia = new BoCliente().ConsultarCliente_Codigo(consulta.Proposta.CodigoCliente).ReferenciaBancaria;
            Assert.Equal(("341", "56789"), (referencia.NumeroBanco, referencia.Conta));
            // The update approved activity 1, so the proposal now sits at activity 2.
            Assert.Equal(2, new BoEsteira().ConsultarAtividadeEsteiraProposta(numero).NumeroAtividade);
            // A second update fails because the proposal is no longer at the bank-data activity.
            Assert.Equal("Proposta não está disponível para Atualização de Dados Bancários!", Assert.Throws<MsgErroException>(() =>
                wf.AtualizarDadosBancarios(numero, TipoConta.CCIndividual, "001", "1", "2", "3", usuario)).Message);
            // For another user the proposal is not found at all.
            Assert.Equal("Proposta não localizada!", Assert.Throws<MsgErroException>(() =>
                wf.AtualizarDadosBancarios(numero, TipoConta.CCIndividual, "001", "1", "2", "3", outroUsuario)).Message);

            // In a phase the user does not hold: refused.
            int outra = c.NovaProposta(NovoCliente());
            // Turning phase validation on after the second proposal was created makes its activity
            // 1 check the user's phases; a user holding only "02" is refused.
            c.TrocarAtividades(ProcessoEsteira.LanlaLorAtualizarDadosBancarios, true);
            Assert.Throws<UnauthorizedException>(() => wf.AtualizarDadosBancarios(outra, TipoConta.CCIndividual, "001", "1", "2", "3", c.Usuario("02")));

            // Attached documents with their content.
            byte[] conteudo = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 rg " + numero);
            // Attached through the gateway registered in the container, with the scenario's user
            // as author.
            Servico<IArquivoPropostaGateway>().AnexarDocumentoProposta(numero, conteudo, "rg.pdf", TipoDocumento.RG, "pdf", false, c.CodigoUsuario);
            var documento = wf.ConsultarDocumentosAnexados(numero, TipoDocumento.RG).Single();
            Assert.Equal("rg.pdf", documento.NomeArquivo);
            // The attachment comes back with its content byte for byte; another document type
            // finds nothing.
            Assert.Equal(conteudo, documento.Arquivo);
            Assert.Empty(wf.ConsultarDocumentosAnexados(numero, TipoDocumento.CNH));
        }

        [Fact]
        public void Solvera_CondicoesEmCache_FiltramTabelasLimitamMargemEValidamProposta()
        {
            var bo = new BoSolvera();
            int promotora = NovaPromotora();
            int empregador = Codigo(NovoEmpregador(LayoutConsignacao.Nenhuma));
            int produto = NovoProduto(TipoCalculoSimulacao.LanlaLor).CodigoProduto;
            // Two tables with terms 42 to 50 and a 3.8 % minimum premium, only the first tied to a
            // Solvera rule.
            int solvera = NovaTabFin(empregador, promotora, produto, 42, 50, 3.8, NovaRegra(4));
            int comum = NovaTabFin(empregador, promotora, produto, 42, 50, 3.8);
            string cpf = Comum.NovoCpf(), matricula = Unico("M");

            // No earlier QiTech answer for the worker: an error, or nothing when asked not to throw.
            Assert.Contains("consulta prévia à QiTech", Assert.Throws<MsgErroException>(() => bo.ConsultaAutocontratacao(cpf, matricula, 36, promotora, null)).Message);
            Assert.Null(bo.ConsultaAutocontratacao(cpf, matricula, 36, promotora, null, false));
            Assert.Throws<ArgumentException>(() => bo.ConsultaAutocontratacao(cpf, "", 36, promotora, null));

            // Hired in 2015 with 800.00 of margin: terms 6 to 48, instalments up to 800.00; the answer is kept and served
            // from there.
            GuardarConsultaQiTech(Trabalhador(cpf, matricula, new DateTime(2015, 3, 2), 800), promotora);
            var condicoes = bo.ConsultaAutocontratacao(cpf, matricula, 36, promotora, null);
            Assert.Equal((6, 48, 800.0), (condicoes.Data.PrazoMin, condicoes.Data.PrazoMax, condicoes.Data.ValorParcelaMax));
            // A second call with another term returns the same DecisionId, so the conditions come
            // from the kept answer, not a new decision.
            Assert.Equal(condicoes.Data.DecisionId, bo.ConsultaAutocontratacao(cpf, matricula, 12, promotora, null).Data.DecisionId);

            // A Solvera table keeps the terms in Solvera's range whose premium reaches its minimum (3.8 %: 42 months
            // gives 3.5 %, 48 months 4 %); other tables stay whole.
            var tabelas = new BoTabelaFinanciamento().ConsultarTabelasFinanciamentoConsignado(promotora.ToString(), empregador, ConverterTipoProposta(TipoProposta.Nova), 0, 0, false);
            bo.FiltrarTabelas(cpf, matricula, promotora, tabelas, null, true, out double parcelaMaxima);
            // Terms 6 to 48 meet 42 to 50 in 42 to 48; 42 is then dropped for a premium below 3.8
            // %, leaving 43 to 48.
            Assert.Equal(new[] { 43, 44, 45, 46, 47, 48 }, tabelas.Where(t => t.IdTabela == solvera).Select(t => t.Prazo).OrderBy(p => p));
            // The common table keeps all 9 terms, 42 to 50.
            Assert.Equal(9, tabelas.Count(t => t.IdTabela == comum));
            Assert.Equal(800, parcelaMaxima);
            Assert.False(bo.TabelaAssociadaASolvera_TABFIN_TFIDTAB(comum, new BoRegraElegibilidade()));

            // On a Solvera table the margin is the smaller of Solvera's cap and the one given:
            // 1000 becomes 800, and 500 stays 500; the common table passes 1000 through.
            Assert.Equal(800, bo.RestringirMargem(solvera, cpf, matricula, 36, promotora, 1000, null));
            Assert.Equal(500, bo.RestringirMargem(solvera, cpf, matricula, 36, promotora, 500, null));
            Assert.Equal(1000, bo.RestringirMargem(comum, cpf, matricula, 36, promotora, 1000, null));
            // The premium is reported for term 48 and 0 for term 47; the common table always
            // reports 0 here.
            Assert.Equal(4.0, bo.ObterAgioDoPrazo(solvera, cpf, matricula, 48, promotora, null), 6);
            Assert.Equal(0, bo.ObterAgioDoPrazo(solvera, cpf, matricula, 47, promotora, null));
            Assert.Equal(0, bo.ObterAgioDoPrazo(comum, cpf, matricula, 48, promotora, null));

            // A proposal against the ranges: each value out of range adds its message; other tables pass.
            Assert.Equal((true, true), bo.ValidarProposta(solvera, cpf, matricula, 0, 5000, 300, 36, promotora, out var mensagens));
            Assert.Empty(mensagens);
            // Term 60 above 48 and instalment 900.00 above 800.00 each add one message, the term's
            // first.
            Assert.Equal((true, false), bo.ValidarProposta(solvera, cpf, matricula, 0, 5000, 900, 60, promotora, out mensagens));
            Assert.Equal(2, mensagens.Count);
            Assert.StartsWith("Prazo da proposta (60)", mensagens[0]);
            Assert.StartsWith("Valor da Parcela (900)", mensagens[1]);
            // The issue amount, when given, is what the released-amount range is checked against.
            Assert.False(bo.ValidarProposta(solvera, cpf, matricula, 999999, 5000, 300, 36, promotora, out mensagens).pValidoConformeSolvera);
            Assert.StartsWith("Valor de Emissão (999999)", mensagens.Single());
            // The common table passes even with values outside Solvera's ranges.
            Assert.Equal((true, true), bo.ValidarProposta(comum, cpf, matricula, 0, 5000, 900, 60, promotora, out _));
        }

        [Fact]
        public void Solvera_MotorDeCreditoDaProposta_SubstituiAsCondicoesGuardadas_ERelatorio()
        {
            var bo = new BoSolvera();
            int promotora = NovaPromotora();
            int empregador = Codigo(NovoEmpregador(LayoutConsignacao.Nenhuma));
            // A single Solvera table offering only term 36.
            int solvera = NovaTabFin(empregador, promotora, NovoProduto(TipoCalculoSimulacao.LanlaLor).CodigoProduto, 36, 36, 0, NovaRegra(4));
            string cpf = Comum.NovoCpf(), matricula = Unico("M");
            var trabalhador = Trabalhador(cpf, matricula, new DateTime(2015, 3, 2), 800);
            var proposta = new Proposta { NumeroProposta = Aleatorio.Next(100000, 999999), CPFCliente = cpf, CodigoPromotora = promotora, ValorSolicitado = 10000, ValorFinanciado = 10000, Prazo = 36 };

            // The engine runs on the proposal and the worker's payload; 10000.00 over 36
            // instalments is approved.
            var aprovada = bo.ExecutarMotorCreditoCltSolvera(proposta, trabalhador);
            Assert.True(aprovada.Data.Approved);
            // The engine's answer is what is kept for the worker.
            Assert.Equal(aprovada.Data.DecisionId, bo.ConsultaAutocontratacao(cpf, matricula, 36, promotora, null).Data.DecisionId);

            // Refused (more than 800.00 pays in 36 instalments): every Solvera table goes, and a proposal fails.
            proposta.ValorSolicitado = proposta.ValorFinanciado = 90000;
            Assert.False(bo.ExecutarMotorCreditoCltSolvera(proposta, trabalhador).Data.Approved);
            var tabelas = new BoTabelaFinanciamento().ConsultarTabelasFinanciamentoConsignado(promotora.ToString(), empregador, ConverterTipoProposta(TipoProposta.Nova), 0, 0, false);
            // After a refusal every Solvera table is removed; only a Solvera table exists here, so
            // nothing remains.
            bo.FiltrarTabelas(cpf, matricula, promotora, tabelas, null, true);
            Assert.Empty(tabelas);
            // Any proposal on a Solvera table then fails with the single out-of-eligibility
            // message.
            Assert.Equal((false, false), bo.ValidarProposta(solvera, cpf, matricula, 0, 5000, 300, 36, promotora, out var mensagens));
            Assert.Equal("Não há tabela disponível - Cliente fora da elegibilidade", mensagens.Single());

            // A null proposal, a proposal without CPF and a payload without registration are each
            // rejected before the engine runs.
            Assert.Throws<ArgumentNullException>(() => bo.ExecutarMotorCreditoCltSolvera(null, trabalhador));
            Assert.Contains("CPF", Assert.Throws<MsgErroException>(() => bo.ExecutarMotorCreditoCltSolvera(new Proposta(), trabalhador)).Message);
            Assert.Contains("Matrícula", Assert.Throws<MsgErroException>(() => bo.ExecutarMotorCreditoCltSolvera(proposta, Trabalhador(cpf, "", DateTime.Today, 1))).Message);

            // The answers obtained in the period, with the promoter's name.
            var linhas = bo.GerarRelatorioSolveraDecide(DateTime.Today, DateTime.Today).Tables[0].AsEnumerable().Where(r => r.Field<string>("SCCPF") == cpf).ToList();
            Assert.Equal(2, linhas.Count);
            Assert.All(linhas, r => Assert.Equal(matricula, r.Field<string>("SCMATRICULA")));
            Assert.Equal(new BoPromotora().ConsultarDescricaoPromotora(promotora), linhas[0].Field<string>("PRNOMEPROM"));
            // A period ending yesterday leaves today's rows out.
            Assert.DoesNotContain(bo.GerarRelatorioSolveraDecide(DateTime.Today.AddDays(-3), DateTime.Today.AddDays(-1)).Tables[0].AsEnumerable(), r => r.Field<string>("SCCPF") == cpf);
        }

        private static Cliente Formatado(Cliente cliente)
        {
            // Formats the CPF in place and returns the same object, for flows that store the
            // formatted CPF.
            cliente.DadosCliente.CPF = IXTEREN.Util.CpfCNPJ.FormataCpfCNPJ(cliente.DadosCliente.CPF, IXTEREN.Util.CpfCNPJ.TipoCPFCNPJ.PessoaFisica);
            return cliente;
        }

        /// <summary>
        /// Stores the customer's acceptance on the authorization: current time, a fixed IP and a
        /// random session ID.
        /// </summary>
        private static void Aceitar(int idAutorizacao) =>
            new BoClienteAutorizacao().IncluirAutorizacaoResponse(idAutorizacao,
                JsonConvert.SerializeObject(new ClienteAutorizacaoResponse { DateEHora = DateTime.Now, IP = "10.0.0.1", Session_ID = Guid.NewGuid().ToString("N") }));

        [Fact]
        public void Workflow_SimulaPropostaLocal_ComRateioDaLiberacaoECalendario()
        {
            var wf = Workflow();
            // Two payment days give three payment dates in the calendar.
            var c = new Cenario(diasPagamento: 2);
            var cliente = NovoCliente();
            var transfer = new PropostaTransfer { NumeroContrato = "TR-1", ValorBoleto = 1200.55 };
            var refins = new PropostasRefin { new PropostaRefin { NumeroContrato = "RF-1", Saldo = 800.10 } };

            // DateTime.MinValue asks for the default simulation date; the transfer and the
            // refinanced contract are paid out of the released amount.
            var resultado = wf.SimularProposta(cliente, TipoProposta.Nova, c.Empregador, c.Produto, c.Validacao(), 5000, 0, 24, DateTime.MinValue, null, transfer, refins);

            Assert.True(resultado.Sucesso);
            Assert.Equal((c.IdTabela, c.Produto.CodigoProduto, c.Promotora, 24, 1.8, 5000.0),
                (resultado.IDTabela, resultado.CodigoProduto, resultado.CodigoPromotora, resultado.Prazo, resultado.TaxaCliente_AM, resultado.ValorSolicitado));
            // The default base date is the next business day from today.
            Assert.Equal(IXTEREN.Back.DML.DiaUtil.ProximoDiaUtil(DateTime.Now.Date), resultado.DataBase);
            // One simulation per payment date: the base date and the next 2 days.
            Assert.Equal(new[] { 0, 1, 2 }, resultado.CalendarioDesembolsos.Select(d => (d.DataLiberacao - resultado.DataBase).Days));
            // The third party and the refinanced contract are paid first; the client gets what remains.
            var semDescontos = wf.SimularProposta(cliente, TipoProposta.Nova, c.Empregador, c.Produto, c.Validacao(), 5000, 0, 24, DateTime.MinValue, null, null, null);
            // Worked example: the net to the client is the net with no deductions minus 1200.55
            // and 800.10, rounded to cents.
            Assert.Equal(Math.Round(semDescontos.ValorLiquidoCliente - 1200.55 - 800.10, 2), resultado.ValorLiquidoCliente);
            // Releases are numbered in payment order: third party, refinanced contract, then the
            // client.
            Assert.Equal(new[] { (1, TipoBeneficiarioProposta.Terceiro, "TR-1", 1200.55), (2, TipoBeneficiarioProposta.Refin, "RF-1", 800.10), (3, TipoBeneficiarioProposta.Cliente, "", resultado.ValorLiquidoCliente) },
                resultado.Liberacoes.Select(l => (l.NumeroLiberacao, l.TipoBeneficiario, l.NumeroContrato, l.Valor)));

            // A third-party payment equal to the whole net leaves nothing for the client and is
            // refused.
            Assert.Equal("Valor da Operação insuficiente!", Assert.Throws<MsgErroException>(() => wf.SimularProposta(cliente, TipoProposta.Nova, c.Empregador, c.Produto,
                c.Validacao(), 5000, 0, 24, DateTime.MinValue, null, new PropostaTransfer { ValorBoleto = semDescontos.ValorLiquidoCliente }, null)).Message);
            // A simulation date before today is refused.
            Assert.Equal("pDataSimulacao não pode ser menor que a data de hoje!", Assert.Throws<MsgErroException>(() => wf.SimularProposta(cliente, TipoProposta.Nova,
                c.Empregador, c.Produto, c.Validacao(), 5000, 0, 24, DateTime.Today.AddDays(-1), null, null, null)).Message);
        }

        [Fact]
        public void Workflow_SimulaPropostaNaQiTech_ERecusaForaDasCondicoesSolvera()
        {
            var wf = Workflow();
            // A federal payroll employer and a product simulated at QiTech.
            var c = new Cenario(layout: LayoutConsignacao.IXTEREN_Federal, calculo: TipoCalculoSimulacao.QiTech);

            // The QiTech calculation keeps the term, rate and requested amount given.
            var resultado = wf.SimularProposta(NovoCliente(), TipoProposta.Nova, c.Empregador, c.Produto, c.Validacao(), 5000, 0, 24, DateTime.MinValue, null, null, null);

            Assert.Equal((24, 1.8, 5000.0), (resultado.Prazo, resultado.TaxaCliente_AM, resultado.ValorSolicitado));
            // The first due date follows the employer's cut-off and due days from the base date.
            Assert.Equal(LanlaLorSimulacao.RetornaData1Vcto(c.Empregador, resultado.DataBase), resultado.DataPrimeiroVencimento);
            // The financed amount exceeds the 5000.00 requested, since costs are added on top.
            Assert.True(resultado.ValorFinanciado > 5000);
            // With no deductions, the whole net goes to the client in one release.
            Assert.Equal(resultado.ValorLiquidoCliente, resultado.Liberacoes.Single().Valor);

            // Solvera eligibility (customer QiTech) on a Solvera table: a worker with 100.00 of margin gets no instalment
            // above it.
            int solvera = NovaTabFin(Codigo(c.Empregador), c.Promotora, c.Produto.CodigoProduto, 24, 24, 0, NovaRegra(4));
            var validacao = c.Validacao();
            // IDTabela takes the flat row ID of the Solvera table's term-24 row, not the TabFin
            // id.
            validacao.IDTabela = new BoTabelaFinanciamento().ConsultarTabelasFinanciamentoConsignado(c.Promotora.ToString(), Codigo(c.Empregador),
                ConverterTipoProposta(TipoProposta.Nova), 24, 0, false).Single(t => t.IdTabela == solvera).ID;
            string cpf = Comum.NovoCpf(), matricula = Unico("M");
            GuardarConsultaQiTech(Trabalhador(cpf, matricula, new DateTime(2015, 3, 2), 100), c.Promotora);
            Sigla.Cliente = Sigla.Clientes.QiTech;

            // 5000.00 over 24 months needs an instalment above the worker's 100.00 margin, so the
            // simulation is refused with a warning.
            var recusa = Assert.Throws<MsgWarningException>(() => wf.SimularProposta(NovoCliente(cpf, matricula), TipoProposta.Nova, c.Empregador, c.Produto, validacao,
                5000, 0, 24, DateTime.MinValue, null, null, null));
            Assert.StartsWith("Valor da Parcela (", recusa.Message);
            // The smaller 1500.00 passes on the same table and worker.
            Assert.True(wf.SimularProposta(NovoCliente(cpf, matricula), TipoProposta.Nova, c.Empregador, c.Produto, validacao, 1500, 0, 24, DateTime.MinValue, null, null, null).Sucesso);
        }

        // With a J17 product: the partner's simulation, whose IRR comes from its instalments, and the proposal.
        [Fact]
        public void Workflow_SimulaEIncluiPropostaNaJ17()
        {
            // The CpfMaria worker exists in the stub, so the J17 simulation finds her.
            var c = new Cenario(calculo: TipoCalculoSimulacao.J17);
            var cliente = NovoCliente(CpfMaria);
            var resultado = Workflow().SimularProposta(cliente, TipoProposta.Nova, c.Empregador, c.Produto, c.Validacao(), 5000, 0, 24, DateTime.MinValue, null, null, null);
            Assert.Equal((24, 1.8, 5000.0), (resultado.Prazo, resultado.TaxaCliente_AM, resultado.ValorSolicitado));
            // The proposal stores the same instalment that the J17 simulation gave.
            Assert.Equal(resultado.ValorParcela, new BoProposta().ConsultarProposta_Usuario(c.NovaProposta(cliente), c.Login).ValorParcela);
        }

        [Fact]
        public void Workflow_RegrasDoPrivado_ESimulacaoPrivada()
        {
            var wf = Workflow();
            var privado = NovoEmpregador(LayoutConsignacao.QiTechConsigPrivado);
            int promotora = NovaPromotora();
            // A rule of engine 0, used by the private-payroll eligibility; Dispose removes it.
            NovaRegra(0);

            // João, registration 7781 (hired 2012, margin 2120.00): term 97 is allowed after 120 months, with instalments up
            // to 500.00; the raw margin comes back beside the instalment.
            Assert.Equal((500.0, 2120.0), wf.AplicarRegrasElegibilidadePrivado(privado, TipoProposta.Nova, Codigo(privado), 0, promotora, CpfJoao, "7781", "93786579000140", null, 97, 800, ""));
            // An instalment under the cap is returned as asked.
            Assert.Equal(300, wf.AplicarRegrasElegibilidadePrivado(privado, TipoProposta.Nova, Codigo(privado), 0, promotora, CpfJoao, "7781", "93786579000140", null, 97, 300, "").ValorParcela);
            // Term 99 is outside the rule's 97 to 98 and is refused with this message.
            Assert.Equal("Prazo 99 não está elegível para a data de admissão informada.", Assert.Throws<MsgErroException>(() =>
                wf.AplicarRegrasElegibilidadePrivado(privado, TipoProposta.Nova, Codigo(privado), 0, promotora, CpfJoao, "7781", "93786579000140", null, 99, 300, "")).Message);
            // Without CPF and CNPJ the registration is not found and is refused as not eligible.
            Assert.Equal("Matrícula não está Elegível para Empréstimo!", Assert.Throws<MsgErroException>(() =>
                wf.AplicarRegrasElegibilidadePrivado(privado, TipoProposta.Nova, Codigo(privado), 0, promotora, "", "7781", "", null, 97, 300, "")).Message);
            // Not a private-payroll employer: the instalment as asked.
            var publico = NovoEmpregador(LayoutConsignacao.Nenhuma);
            Assert.Equal((800.0, 0.0), wf.AplicarRegrasElegibilidadePrivado(publico, TipoProposta.Nova, Codigo(publico), 0, promotora, CpfJoao, "7781", "", null, 97, 800, ""));

            // The private simulation of a table and product (QiTech).
            var produto = NovoProduto(TipoCalculoSimulacao.QiTech);
            int tabela = NovaTabela(promotora, Codigo(privado), produto.CodigoProduto);
            // Store code 7 is carried through to the result unchanged.
            var simulacao = wf.SimularPropostaPrivado(CpfJoao, promotora, 7, Codigo(privado), tabela.ToString(), produto.CodigoProduto, 5000, 0, 24, 1.8);
            Assert.Equal((tabela, produto.CodigoProduto, 7, 24, 5000.0, 1.8), (simulacao.IDTabela, simulacao.CodigoProduto, simulacao.CodigoLoja, simulacao.Prazo, simulacao.ValorSolicitado, simulacao.TaxaCliente_AM));
            Assert.Equal(LanlaLorSimulacao.RetornaData1Vcto(privado, DateTime.Today), simulacao.DataPrimeiroVencimento);
            // An unknown product code is refused.
            Assert.Equal("Produto nao localizado.", Assert.Throws<MsgErroException>(() =>
                wf.SimularPropostaPrivado(CpfJoao, promotora, 7, Codigo(privado), tabela.ToString(), -1, 5000, 0, 24, 1.8)).Message);
        }

        [Fact]
        public void Privado_SimulaNoParceiroDoProduto()
        {
            var wf = Servico<BoPrivadoWorkflow>();
            var empregador = NovoEmpregador(LayoutConsignacao.QiTechConsigPrivado);
            int codigo = Codigo(empregador), promotora = NovaPromotora();
            DateTimeOffset hoje = DateTimeOffset.Now.Date;
            // Creates a flat table for the product and reads it back as the TabelaFinanciamento
            // the simulation takes.
            TabelaFinanciamento Tabela(Produto produto) => new BoTabelaFinanciamento().ConsultarTabelaFinanciamento(NovaTabela(promotora, codigo, produto.CodigoProduto));

            var qitech = NovoProduto(TipoCalculoSimulacao.QiTech);
            // The QiTech simulation keeps instalments, amount and monthly rate as given.
            var simulacao = wf.Simular(empregador, codigo, 5000, 0, 24, 1.8, hoje, Tabela(qitech), qitech, promotora);
            Assert.Equal((24, 5000.0, 1.8), (simulacao.QuantidadeParcelas, simulacao.ValorFinanciado, simulacao.Taxa.Cl.Mes));

            // CelCoin with a 2 % insurance: simulated first without it, then with the premium on the amount as the table's
            // expense; a fixed insurance is the expense at once.
            var percentual = NovoProduto(TipoCalculoSimulacao.CelCoin, tipoSeguro: TipoValor.Percentual, seguro: 2);
            var tabela = Tabela(percentual);
            // 2 % of 3000.00 is 60.00, written into the table's ValorDespesa and listed among the
            // expenses.
            simulacao = wf.Simular(empregador, codigo, 3000, 0, 24, 3.2, hoje, tabela, percentual, promotora);
            Assert.Equal(60, tabela.ValorDespesa);
            Assert.Contains(simulacao.Despesas, d => d.Valor == 60);
            var fixo = NovoProduto(TipoCalculoSimulacao.CelCoin, tipoSeguro: TipoValor.Fixo, seguro: 25);
            tabela = Tabela(fixo);
            // A fixed 25.00 insurance becomes the table's expense directly, and the net stays
            // 3000.00.
            Assert.Equal(3000, wf.Simular(empregador, codigo, 3000, 0, 24, 3.2, hoje, tabela, fixo, promotora).ValorLiquido);
            Assert.Equal(25, tabela.ValorDespesa);

            // J17: the worker's CLT simulation.
            var j17 = NovoProduto(TipoCalculoSimulacao.J17);
            // J17 needs the worker's identity and contact to run the CLT simulation.
            simulacao = wf.Simular(empregador, codigo, 4000, 0, 24, 2.9, hoje, Tabela(j17), j17, promotora, CpfMaria, "Maria Aparecida Souza", "maria@exemplo.com", "11988887777");
            Assert.Equal((24, 4000.0, 2.9), (simulacao.QuantidadeParcelas, simulacao.ValorFinanciado, simulacao.Taxa.Cl.Mes));
            // The annual IRR of the principal against the 24 instalments: 2.9 % a month (of 30 days), 1.029^12 - 1 = 40.92 %.
            Assert.InRange(simulacao.TaxaTir, 40.87, 40.97);
            // The partner's authorization code comes back with the simulation.
            Assert.False(string.IsNullOrEmpty(simulacao.CodigoAutorizacao));

            // Any other product: the local calculation on the table.
            var local = NovoProduto(TipoCalculoSimulacao.LanlaLor);
            // Any other calculation mode simulates locally, with the first due date from the
            // employer's days.
            simulacao = wf.Simular(empregador, codigo, 5000, 0, 24, 1.8, hoje, Tabela(local), local, promotora);
            Assert.Equal((5000.0, 24, LanlaLorSimulacao.RetornaData1Vcto(empregador, DateTime.Today)), (simulacao.ValorPrincipal, simulacao.QuantidadeParcelas, simulacao.Vencimento1oData));
        }

        [Fact]
        public void Workflow_IncluiPropostaResimulada_ComCalendarioDeDesembolsos()
        {
            var wf = Workflow();
            var c = new Cenario(diasPagamento: 2);
            var cliente = NovoCliente();
            var simulada = wf.SimularProposta(cliente, TipoProposta.Nova, c.Empregador, c.Produto, c.Validacao(), 5000, 0, 24, DateTime.MinValue, null, null, null);

            // Inclusion simulates again, so the stored instalment matches the earlier simulation.
            int numero = c.NovaProposta(cliente);

            var proposta = new BoProposta().ConsultarProposta_Usuario(numero, c.Login);
            Assert.Equal((5000.0, 24, simulada.ValorParcela, cliente.DadosCliente.CPF), (proposta.ValorSolicitado, proposta.Prazo, proposta.ValorParcela, proposta.CPFCliente));
            // A disbursement per payment date of the calendar.
            Assert.Equal(simulada.CalendarioDesembolsos.Select(d => d.DataLiberacao), new BoDesembolso().ConsultarDesembolso(numero).Select(d => d.DataLiberacao).OrderBy(d => d));

            // Missing validation data and a missing product are each refused with their own
            // message.
            Assert.Equal("Dados de validação da proposta não localizados!", Assert.Throws<MsgErroException>(() =>
                wf.IncluirProposta(cliente, TipoProposta.Nova, c.Empregador, c.Produto, null, 5000, 0, 24, "", "", null, null, null, c.CodigoUsuario, c.Login)).Message);
            Assert.Equal("Produto não localizado para inclusão da proposta!", Assert.Throws<MsgErroException>(() =>
                wf.IncluirProposta(cliente, TipoProposta.Nova, c.Empregador, null, c.Validacao(), 5000, 0, 24, "", "", null, null, null, c.CodigoUsuario, c.Login)).Message);
        }

        [Fact]
        public void Privado_AutorizacaoQiTech_PendenteAteOAceite_EntaoVinculos()
        {
            var wf = Workflow();
            string cpf = Comum.NovoCpf();

            // QiTech has no consent request of its own: the CPF serves as permission ID and token.
            var pedido = wf.SolicitarAutorizacaoPrivado(cpf, "Cliente Teste", new DateTime(1980, 5, 10), "c@x.com", "11", "98888-7777", "", "login.j7");
            Assert.True(pedido.IdAutorizacao > 0);
            // QiTech gives no request id: the CPF stands for it; the consent is valid for 25 days.
            Assert.Equal((cpf, cpf, "QiTechConsigPrivado", false, false), (pedido.PermissionId, pedido.Token, pedido.Layout, pedido.Autorizado, pedido.Pendente));
            Assert.Equal(DateTime.Today.AddDays(25), pedido.DataExpiracao.Date);

            // Until the customer's acceptance is stored the consent is pending.
            var consulta = wf.ConsultarAutorizacaoPrivado(cpf, 0, 0, out bool autorizado);
            Assert.Equal((false, true, false), (autorizado, consulta.Pendente, consulta.Autorizado));
            Assert.Empty(consulta.Matriculas);

            // João accepted: authorized, with his employments at QiTech.
            Aceitar(wf.SolicitarAutorizacaoPrivado(CpfJoao, "João Carlos Pereira", new DateTime(1979, 11, 2), "joao@exemplo.com", "11", "98888-7777", "", "login.j7").IdAutorizacao);
            consulta = wf.ConsultarAutorizacaoPrivado(CpfJoao, 0, 0, out autorizado);
            Assert.Equal((true, true, false), (autorizado, consulta.Autorizado, consulta.Pendente));
            // The stub's two registrations for that worker, in the stub's order.
            Assert.Equal(new[] { "7781", "A-0032" }, consulta.Matriculas.Select(m => m.RegistrationNumber));

            // The overload without birth date checks the CPF, a two-character area code and a
            // nine-character mobile number, each with its own message.
            Assert.Equal("CPF é obrigatório.", Assert.Throws<MsgErroException>(() => wf.SolicitarAutorizacaoPrivado("", "Nome", "e@x.com", "11", "988887777", "", "l")).Message);
            Assert.Equal("DDD precisa conter 2 caracteres.", Assert.Throws<MsgErroException>(() => wf.SolicitarAutorizacaoPrivado(cpf, "Nome", "e@x.com", "1", "988887777", "", "l")).Message);
            Assert.Equal("Celular precisa conter 9 caracteres.", Assert.Throws<MsgErroException>(() => wf.SolicitarAutorizacaoPrivado(cpf, "Nome", "e@x.com", "11", "8888-777", "", "l")).Message);
        }

        [Fact]
        public void Privado_MargemPorMatricula_ECadaVinculoDaAutorizacao()
        {
            var wf = Workflow();

            // With registration and company CNPJ given, the margin comes from the stub for that
            // single employment.
            var margem = wf.ConsultarMargemPrivado(CpfJoao, "A-0032", "75432319000195", 0, 0).Single();

            Assert.Equal(("A-0032", true, 1085.0, 1085.0), (margem.RegistrationNumber, margem.Elegivel, margem.ValorMargem, margem.AvailableMarginAmount));
            Assert.Equal(((DateTime?)new DateTime(2021, 2, 1), (DateTime?)new DateTime(1979, 11, 2)), (margem.AdmissionDate, margem.BirthDate));
            Assert.Empty(margem.Criticas);
            // Over 18 months at the company: terms 12, 24 and 36.
            Assert.Equal(new[] { 12, 24, 36 }, margem.PrazosMargem.Select(p => p.Prazo));
            // The raw partner data is kept and holds the registration asked for.
            Assert.Contains("\"registration_number\":\"A-0032\"", margem.DadosIntegracaoRaw);

            // Without a registration: the employments of the newest valid consent.
            Aceitar(wf.SolicitarAutorizacaoPrivado(CpfJoao, "João Carlos Pereira", new DateTime(1979, 11, 2), "joao@exemplo.com", "11", "98888-7777", "", "login.j9").IdAutorizacao);
            Assert.Equal(new[] { "7781", "A-0032" }, wf.ConsultarMargemPrivado(CpfJoao, "", "", 0, 0).Select(m => m.RegistrationNumber));
            // A CPF with no valid consent gives a warning instead of an empty list.
            Assert.Equal("Não existe autorização vigente para o CPF informado.", Assert.Throws<MsgWarningException>(() => wf.ConsultarMargemPrivado(Comum.NovoCpf(), "", "", 0, 0)).Message);
        }

        // With CelCoin (customer CalmeVio with the CelCoin integration).
        [Fact]
        public void Privado_CelCoin_PermissaoPendenteAteAssinarEMargem()
        {
            // Switches to a customer using CelCoin; Dispose restores both settings.
            Sigla.Cliente = Sigla.Clientes.CalmeVio;
            Sigla.Integracoes = new List<IntegracaoAPI> { IntegracaoAPI.CelCoin };
            var wf = Workflow();
            string cpf = Comum.NovoCpf();

            var pedido = wf.SolicitarAutorizacaoPrivado(cpf, "Cliente Teste", new DateTime(1986, 4, 17), "cliente@teste.com", "11", "98888-7777", "", "login.celcoin");
            // CelCoin answers with a pending permission expiring today and its own permission ID,
            // not the CPF.
            Assert.Equal(("CelCoinConsigPrivado", true, DateTime.Today), (pedido.Layout, pedido.Pendente, pedido.DataExpiracao));
            Assert.NotEqual(cpf, pedido.PermissionId);
            var consulta = wf.ConsultarAutorizacaoPrivado(cpf, 0, 0, out bool autorizado);
            Assert.Equal((false, true), (autorizado, consulta.Pendente));

            // A consent CelCoin reports signed.
            var bo = new BoClienteAutorizacao();
            // A consent stored directly with a response marking it authorized, newer than the
            // pending one.
            int assinada = bo.IncluirAutorizacao(LayoutConsignacao.CelCoinConsigPrivado, cpf, "Cliente Teste", new DateTime(1986, 4, 17), "", "cliente@teste.com",
                "11", "988887777", Guid.NewGuid().ToString(), DateTime.Now, DateTime.Today, "login.celcoin");
            bo.IncluirAutorizacaoResponse(assinada, "{\"provider\":\"celcoin\",\"status\":\"AUTHORIZED\"}");
            // Confirmed with CelCoin: refused while the worker has not signed there, accepted once signed.
            Assert.Throws<MsgWarningException>(() => wf.ConsultarAutorizacaoPrivado(cpf, 0, 0, out autorizado));
            using (var http = new System.Net.Http.HttpClient())
            {
                http.DefaultRequestHeaders.Add("X-Api-Key", "stub-celcoin-key");
                // Signs the permission on the stub, with the API key from the stub's settings.
                http.PostAsync(StubFixture.StubUrl + "/celcoin/permission/" + pedido.PermissionId + "/sign", null).Result.EnsureSuccessStatusCode();
            }
            consulta = wf.ConsultarAutorizacaoPrivado(cpf, 0, 0, out autorizado);
            Assert.Equal((true, true, false), (autorizado, consulta.Autorizado, consulta.Pendente));

            // With CelCoin integrated, the margin comes from CelCoin for the CpfMaria worker's
            // employment.
            var margem = wf.ConsultarMargemPrivado(CpfMaria, "100234", "93786579000140", 0, 0).Single();
            Assert.Equal((1260.0, 1260.0), (margem.ValorMargem, margem.AvailableMarginAmount));
            // The margin query is recorded under origin PRIVADO_CELCOIN within the last five
            // minutes.
            Assert.Contains(new BoQiTech().QiTechConsultarMargemCPF(CpfMaria, "PRIVADO_CELCOIN"), q => q.DataRequisicao > DateTime.Now.AddMinutes(-5));
        }

        // The traditional margin query
        [Fact]
        public void Workflow_MargemConsignado_DoArquivoDoEmpregadorOuNoParceiro()
        {
            var wf = Workflow();
            // IXTEREN's own layout: the employee file's margin less the proposals of the worker in the pipeline.
            var c = new Cenario(layout: LayoutConsignacao.IXTEREN);
            // The CPF is formatted so it matches the employee file row written next.
            var cliente = Formatado(NovoCliente());
            string matricula = cliente.DadosCliente.DadosEmpresa.NumeroBeneficio;
            // One employee row with 900.00 of available margin for the scenario's employer.
            new BoEmpregadorFuncionario().IncluirFuncionarios(1, Codigo(c.Empregador), true, new EmpregadorFuncionarios
            {
                new EmpregadorFuncionario
                {
                    CodigoOrgao = 0, CPF = cliente.DadosCliente.CPF, Matricula = matricula, Nome = "FUNCIONARIO TESTE", DataNascimento = new DateTime(1980, 5, 10),
                    CEP = "01001000", Logradouro = "RUA X", LogradouroNR = "1", UF = "SP", Banco = "341", Conta = "123", ContaDV = "4", Renda = 4000, MargemDisponivel = 900
                }
            });
            // Margin query for the customer under the scenario's employer and promoter.
            ConsultaMargem Margem() => wf.ConsultarMargemConsignado(TipoProposta.Nova, Codigo(c.Empregador), 0, cliente.DadosCliente.CPF, matricula, "", DateTime.MinValue,
                null, null, null, null, null, c.Promotora, 0);

            Assert.Equal(900, Margem().ValorMargem);
            int numero = c.NovaProposta(cliente);
            // Worked example: after one proposal the margin is 900.00 minus its instalment rounded
            // to cents.
            Assert.Equal(Math.Round(900 - Math.Round(new BoProposta().ConsultarProposta_Usuario(numero, c.Login).ValorParcela, 2), 2), Margem().ValorMargem, 2);

            // A QiTech private-payroll employer: the worker's margin at QiTech.
            var privado = NovoEmpregador(LayoutConsignacao.QiTechConsigPrivado);
            // A private-payroll employer takes the margin from the stub, 2120.00 for registration
            // 7781.
            Assert.Equal(2120, wf.ConsultarMargemConsignado(TipoProposta.Nova, Codigo(privado), 0, CpfJoao, "7781", "93786579000140", DateTime.MinValue, null, null, null, null, null, 0, 0).ValorMargem);

            // An unknown employer and a layout with no margin source are each refused.
            Assert.Equal("Empregador nao localizado.", Assert.Throws<MsgErroException>(() =>
                wf.ConsultarMargemConsignado(TipoProposta.Nova, -1, 0, CpfJoao, "7781", "", DateTime.MinValue, null, null, null, null, null, 0, 0)).Message);
            Assert.Contains("nao configurada", Assert.Throws<MsgErroException>(() => wf.ConsultarMargemConsignado(TipoProposta.Nova,
                Codigo(NovoEmpregador(LayoutConsignacao._38)), 0, CpfJoao, "7781", "", DateTime.MinValue, null, null, null, null, null, 0, 0)).Message);
        }

        [Fact]
        public void J17Clt_PropostaExternaPeloGateway()
        {
            var gateway = Servico<IJ17CltGateway>();

            // Creates the external proposal for the CpfMaria worker; its terms page carries her
            // name.
            string id = gateway.CriarPropostaExterna(0, CpfMaria, "Maria Aparecida Souza", "maria@exemplo.com", "(11) 98888-7777");
            Assert.Contains("Maria Aparecida Souza", gateway.ObterTermoHtml(id));
            // Advancing before the terms are signed fails with a warning naming terms_not_signed.
            Assert.Contains("terms_not_signed", Assert.Throws<MsgWarningException>(() => gateway.AvancarStatusProposta(int.Parse(id))).Message);
            gateway.AssinarTermos(id);
            // Once signed, advancing completes without an exception.
            gateway.AvancarStatusProposta(int.Parse(id));
        }
    }
}
