/*
 * Integration tests that drive the proposal business objects against live databases reached
 * through FactoryDados, so each test builds its own fixtures instead of relying on existing rows.
 * Helpers produce unique names and random codes, and the nested Cenario builds, in dependency
 * order, an employer, a promoter with a linked login, a pipeline, a product on that pipeline and
 * one financing table. Tests create proposals through either the workflow entry point or the
 * screen entry point and read them back through query methods. They check stored fields, pipeline
 * steps, documents, locks, instalments and list filters. Some tests write raw SQL to set up or
 * remove state the business objects do not expose, such as quota rows, a trigger or eligibility
 * rules.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXTEREN.Acesso.DML;
using IXTEREN.Calculos.DML;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Dados;
using IXTEREN.Padrao.Exceptions;
using Xunit;
using static IXTEREN.Consig.DML.TiposConsig;
using Cliente = IXTEREN.Consig.DML.Cliente;
using TipoAcaoProcessoEsteira = IXTEREN.Padrao.Tipos.TipoAcaoProcessoEsteira;
using TipoPessoa = IXTEREN.Padrao.DML.Tipos.TipoPessoa;
using TipoProposta = IXTEREN.Consig.DML.TiposConsig.TipoProposta;
using TipoDocumento = IXTEREN.Consig.DML.TiposConsig.TipoDocumento;
using Produto = IXTEREN.Consig.DML.Produto;

namespace IXTEREN.Consig.Tests
{
    /// <summary>Proposals (BoProposta, BoPropostaWorkflow, BoPropostaSituacao), disbursements, mandatory documents and
    /// batch-capture control.</summary>
    public class PropostaTests
    {
        /// <summary>
        /// One generator shared by the helpers below; it feeds random letters and numeric codes, so
        /// values differ between runs and tests never assume fixed keys.
        /// </summary>
        private static readonly Random Aleatorio = new Random();

        /// <summary>
        /// Appends the first 8 hex digits of a new GUID to the prefix after a space, so names that
        /// must be unique in shared tables do not clash between tests or runs.
        /// </summary>
        private static string Unico(string prefixo) => prefixo + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Builds n uppercase letters, since Next(26) yields 0 to 25 added to 'A'; used where a
        /// text field must vary, such as client names and external ids.
        /// </summary>
        private static string Letras(int n) => new string(Enumerable.Range(0, n).Select(_ => (char)('A' + Aleatorio.Next(26))).ToArray());

        /// <summary>
        /// Returns a nine-digit number from 100000000 up to 999999998, because Next excludes its
        /// upper bound; used for user, file and engine codes that no business object creates.
        /// </summary>
        private static int Codigo() => Aleatorio.Next(100000000, 999999999);

        /// <summary>
        /// Runs a raw statement on the named database through the data layer's GetDataSet and
        /// discards the result; tests use it for inserts, updates, deletes and trigger DDL that the
        /// business objects do not offer.
        /// </summary>
        private static void Sql(string sistema, string sql) => FactoryDados.CreateDALDados(sistema).GetDataSet("", sql);

        /// <summary>The login works for the promoter (origin 'P' of product Consignado) and has a user record.</summary>
        private static void UsuarioDaPromotora(string login, int codigoUsuario, int promotora)
        {
            // The access database gets the origin row tying the login to the promoter; the
            // login-restricted queries, such as ConsultarProposta_Usuario and the pipeline lists,
            // find proposals for this login through this link.
            Sql("BPOACECONSIG", $"INSERT INTO ORIGEM_USUARIO (OUPRODUTO, OULOGIN, OUTPORIG, OUCODORIG) VALUES (1, '{login}', 'P', '{promotora}')");
            // The consigned database gets the user record with the same code and login, so steps
            // and notes written under this code can show the login, as the later assertions on
            // LoginUsuario expect.
            Sql("BPOCONSIG", $"INSERT INTO USUARIO (USCODUSU, USLOGIN, USNOMEUSU) VALUES ({codigoUsuario}, '{login}', 'Usuario {login}')");
        }

        /// <summary>
        /// Creates a promoter with fixed address and bank data but a unique name and unique
        /// external codes, and returns its new code; Cenario uses it, and one test calls it again
        /// to get a promoter the scenario login is not linked to.
        /// </summary>
        private static int NovaPromotora() =>
            new BoPromotora().IncluirPromotora("0", Unico("Promotora"), "11222333000181", "01001000", "Rua A", "10", "", "Centro", "Sao Paulo", "SP",
                "11", "33334444", "11", "999998888", new List<string> { "a@x.com" }, 0, Unico("EXT"), Unico("RET"), true, false, "341", "1234",
                "56789", "0", "teste", "Gerente", "", "", "", "", null);

        /// <summary>Pipeline: 1 (phase 1) approves to 2 'APR', rejects to 3 'REP'; 2 and 3 end it.</summary>
        private static int NovaEsteira(bool aprovacaoConsecutiva = true)
        {
            var bo = new BoEsteira();
            // Registers the pipeline under a unique name and keeps the returned code, which the
            // product created in Cenario points at.
            int codigo = bo.IncluirEsteira(new Esteira { NomeEsteira = Unico("Esteira proposta") });
            // Replaces the pipeline's activities with three; only activity 1 has routing, and
            // activities 2 and 3 carry no actions, so a proposal that reaches them stays there.
            bo.AtualizarAtividadesEsteira(codigo, "teste", new AtividadesEsteira
            {
                new AtividadeEsteira
                {
                    // Activity 1 sends an approval to activity 2 with situation 'APR' and a
                    // rejection to activity 3 with 'REP'. PermiteAprovacaoConsecutiva comes from
                    // the caller: when false, AprovarProposta refuses the user already on the
                    // current step. PermiteRetornoFluxo lets RetornarFluxoEsteira send a proposal
                    // back to this activity.
                    NumeroAtividade = 1, DescricaoAtividade = "Analise", NumeroFase = 1, ProcessoEsteira = ProcessoEsteira.NaoDefinido,
                    AcaoProcessoEsteira = TipoAcaoProcessoEsteira.Aprovar, AtividadeAPR = 2, AtividadeAPRF = 2, SituacaoAPR = "APR",
                    AcaoRepProcessoEsteira = TipoAcaoProcessoEsteira.Aprovar, AtividadeREP = 3, SituacaoREP = "REP",
                    HoraMaximaAprovacao = "23:59", PermiteAprovacaoConsecutiva = aprovacaoConsecutiva, PermiteRetornoFluxo = true
                },
                new AtividadeEsteira { NumeroAtividade = 2, DescricaoAtividade = "Aprovada", NumeroFase = 2 },
                new AtividadeEsteira { NumeroAtividade = 3, DescricaoAtividade = "Reprovada", NumeroFase = 2 }
            });
            // The caller stores this code as the scenario's pipeline and as the product's
            // CodigoEsteira.
            return codigo;
        }

        /// <summary>A promoter code with a login, and a financing table of a product running on a new pipeline.</summary>
        private sealed class Cenario
        {
            /// <summary>
            /// Code returned by NovaPromotora; tables, proposals and list filters are keyed by it,
            /// and originator-id lookups are scoped to it.
            /// </summary>
            public int Promotora;
            public int Empregador;
            /// <summary>
            /// Random user code paired with a login holding 10 hex digits of a GUID, so each
            /// scenario has its own user, linked only to its own promoter.
            /// </summary>
            public int CodigoUsuario = Codigo();
            public string Login = "login" + Guid.NewGuid().ToString("N").Substring(0, 10);
            public int Esteira;
            public int Produto;
            /// <summary>
            /// Database id of the single financing table, read back after insertion; simulations
            /// reference the table by this id, while CodigoTabela is the visible code compared with
            /// NumeroTabela.
            /// </summary>
            public int IdTabela;
            /// <summary>
            /// Visible table code, 'T' plus 8 hex digits; NomeTabela derives the table's name from
            /// it.
            /// </summary>
            public string CodigoTabela = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);

            /// <summary>
            /// Builds every fixture a proposal needs, in an order that matters: the product needs
            /// the pipeline code, and the table needs the product, promoter and employer codes. The
            /// two optional arguments pass through to the pipeline's consecutive-approval flag and
            /// to the product's mandatory-document checklist, where 0 means no checklist.
            /// </summary>
            public Cenario(bool aprovacaoConsecutiva = true, int idDocumentosObrigatorios = 0)
            {
                // The employer uses layout 38, which
                // IncluirPropostaConsignado_GravaPropostaEPrimeiraEtapa relies on when it seeds a
                // margin-query quota row for layout '38'.
                Empregador = new BoEmpregador().IncluirEmpregador(new Empregador
                {
                    LayoutConsignacao = IXTEREN.Padrao.Tipos.LayoutConsignacao._38, NomeEmpregador = Unico("EMPREGADOR"), CNPJ = "44555666000102",
                    PercentualMargem = 35, ValorMinimoParcela = 50, ValorMaximoParcela = 5000, DiaCorte = 15, DiaVencimento = 10, PrazoMaximo = 96
                });
                Promotora = NovaPromotora();
                // Links the scenario login to the new promoter in both databases before any
                // proposal is created.
                UsuarioDaPromotora(Login, CodigoUsuario, Promotora);
                Esteira = NovaEsteira(aprovacaoConsecutiva);
                // The product allows ages 18 to 80 and values 100 to 100000; the client from
                // NovoCliente and the 10000 request of Simulacao fall inside these limits.
                Produto = new BoProduto().IncluirProduto(new Produto
                {
                    NomeProduto = Unico("Produto proposta"), TipoProduto = TipoProduto.EmprestimoConsignado, CodigoEsteira = Esteira,
                    IDDocumentosObrigatorios = idDocumentosObrigatorios, IdadeMinima = 18, IdadeMaxima = 80, ValorMinimoOperacao = 100,
                    ValorMaximoOperacao = 100000
                });
                var boTabela = new BoTabelaFinanciamento();
                // Adds one 24-month table at coefficient 0.0518 and rate 1.8 for this promoter and
                // employer. The term 24 matches the term in Simulacao and the term filter in
                // Workflow_EmpregadoresOrgaosETabelasDaPromotora.
                boTabela.IncluirTabelaFinanciamento(1, Promotora.ToString(), Empregador, "teste", new TabelaFinanciamento
                {
                    CodigoProduto = Produto, CodigoTabela = CodigoTabela, NomeTabela = "Tabela " + CodigoTabela, Prazo = 24,
                    Coeficiente = 0.0518, Taxa = 1.8, ExibirTabelaSimulacao = true
                });
                // Single() needs exactly one table for this promoter and employer, which holds
                // because both were just created; the id is read back because the insert's result
                // is not used.
                IdTabela = boTabela.ConsultarTabelasFinanciamento(1, Promotora.ToString(), Empregador).Single().ID;
            }

            /// <summary>
            /// Rebuilds the name given to the table in the constructor, so list assertions can
            /// compare it with NomeTabela.
            /// </summary>
            public string NomeTabela() => "Tabela " + CodigoTabela;

            /// <summary>
            /// Builds a user for this login whose approval scope is the given phase strings, e.g.
            /// Usuario("01") for phase 1 of the pipeline.
            /// </summary>
            public Usuario Usuario(params string[] fases) =>
                new Usuario { Login = Login, CodigoUsuario = CodigoUsuario, AlcadaUsuario = new AlcadaUsuario { Fases = fases } };

            /// <summary>
            /// A natural person with a random name, a random benefit number and a generated CPF;
            /// tests expect the stored name in upper case and compare it through ToUpperInvariant.
            /// </summary>
            public Cliente NovoCliente() => new Cliente
            {
                DadosCliente =
                {
                    NomeCliente = "Cliente " + Letras(10), TipoPessoa = TipoPessoa.Fisica, CPF = Comum.NovoCpf(), DataNascimento = new DateTime(1980, 3, 15),
                    Email = "cliente@teste.com", DadosEmpresa = { NumeroBeneficio = Aleatorio.Next(100000, 999999).ToString(), Cargo = "ANALISTA" }
                }
            };

            /// <summary>
            /// The simulation NovaProposta stores. Financed 10120.5 is the requested 10000 plus IOC
            /// 120.5, and the client's net is the full 10000. The term of 24 matches the table and
            /// the last due date 24 months ahead. The fixed codes 7 to 11 reappear in the
            /// assertions, and the random IDExterno lets ConsultarPropostaIDExterno find a single
            /// proposal.
            /// </summary>
            public PropostaSimulacaoDados Simulacao() => new PropostaSimulacaoDados
            {
                DataBase = DateTime.Today, DataPrimeiroVencimento = DateTime.Today.AddMonths(1), DataUltimoVencimento = DateTime.Today.AddMonths(24),
                IDTabela = IdTabela, CodigoMatriz = 7, CodigoPromotora = Promotora, CodigoGerente = 8, CodigoOperador = 9, CodigoLoja = 10,
                CodigoEmpregador = Empregador, CodigoOrgao = 11, ValorMargemDisponivel = 600, ValorSolicitado = 10000, ValorIOC = 120.5,
                ValorFinanciado = 10120.5, ValorLiquidoCliente = 10000, ValorParcela = 524.25, ValorBruto = 12582, TaxaCliente_AM = 1.8,
                TaxaCliente_AA = 23.87, TaxaCET_AM = 1.95, TaxaCET_AA = 26.11, Prazo = 24, IDExterno = "EXT" + Letras(8), NumeroCessao = "CESS1"
            };

            /// <summary>
            /// Numbers instalments from 1; principal 400+n and interest 100-n always add to 500,
            /// e.g. instalment 1 is 401 and 99. Zero gives an empty list, for proposals that need
            /// no instalments.
            /// </summary>
            public static List<Parcela> Parcelas(int quantidade) => Enumerable.Range(1, quantidade).Select(n => new Parcela
            {
                Numero = n, PrincipalParcela = 400 + n, JurosParcela = 100 - n, IOCParcela = 1, DataVencimento = DateTime.Today.AddMonths(n),
                Datajuros1 = DateTime.Today, Datajuros2 = DateTime.Today.AddMonths(n)
            }).ToList();

            /// <summary>Client, applicant, proposal (in Simulacao), simulation parameters and instalments.</summary>
            public int NovaProposta(Cliente cliente = null, int parcelas = 2, TipoProposta tipo = TipoProposta.Nova) =>
                new BoPropostaWorkflow().IncluirPropostaConsignado(cliente ?? NovoCliente(), tipo, Simulacao(), "CTR" + Letras(6),
                    "ORIG" + Letras(6), CodigoUsuario, Login, Parcelas(parcelas));
        }

        // BoPropostaWorkflow.IncluirPropostaConsignado.
        [Fact]
        public void Workflow_IncluiClienteProponentePropostaParametrosEParcelas()
        {
            // Uses the workflow's IncluirPropostaConsignado, which creates the client, the
            // applicant and the proposal in one call and returns the proposal number, positive on
            // success.
            var c = new Cenario();
            Cliente cliente = c.NovoCliente();
            int numero = c.NovaProposta(cliente, 3);
            Assert.True(numero > 0);

            var bo = new BoProposta();
            Proposta p = bo.ConsultarProposta(numero);
            // The CPF is kept as given, while the name is stored in upper case.
            Assert.Equal((cliente.DadosCliente.CPF, cliente.DadosCliente.NomeCliente.ToUpperInvariant()), (p.CPFCliente, p.NomeCliente));
            Assert.True(p.CodigoCliente > 0 && p.CodigoProponente > 0);
            // The origin is the web-service one, unlike the screen origin set by the BoProposta
            // entry point in the next tests; the orgao 11 comes from Simulacao.
            Assert.Equal((OrigemProposta.WsPropostaConsignado, TipoProposta.Nova, c.Promotora, c.Empregador, 11), (p.OrigemProposta, p.TipoProposta, p.CodigoPromotora, p.CodigoEmpregador, p.CodigoOrgao));
            Assert.Equal((c.IdTabela, c.CodigoTabela, c.Produto, c.Esteira), (p.IDTabelaFinanciamento, p.NumeroTabela, p.CodigoProduto, p.CodigoEsteira));
            // Values come straight from Simulacao: requested 10000, financed 10120.5, instalment
            // 524.25, term 24 and monthly rate 1.8.
            Assert.Equal((10000.0, 10120.5, 524.25, 24, 1.8), (p.ValorSolicitado, p.ValorFinanciado, p.ValorParcela, p.Prazo, p.TaxaCLMes));
            // The simulation parameters take the margin of 600 as the total margin and the
            // requested 10000 as the simulated value, with calculation type 0.
            Assert.Equal((600.0, 10000.0, 0), (p.ParametrosSimulacao.ValorMargemTotal, p.ParametrosSimulacao.ValorSimulado, p.ParametrosSimulacao.TpCalcSimulacao));
            Assert.Equal((TipoAutenticacaoFormalizacao.Padrao, c.Login), (p.AutenticacaoFormalizacao, p.LoginUsuario));

            // A new proposal has exactly one step: situation Simulacao on activity 1, the
            // pipeline's first activity, described as 'Analise'.
            PropostaSituacao situacao = bo.ConsultarSituacaoProposta(numero).Single();
            Assert.Equal((TipoSituacaoProposta.Simulacao, 1, TipoAcaoEsteira.Aprovar, "Analise"), (situacao.SituacaoProposta, situacao.NumeroAtividade, situacao.AcaoEsteira, situacao.DescricaoAtividade));

            PropostaParcelas parcelas = bo.ConsultarParcelas(numero);
            // Three instalments were requested, so numbers 1 to 3 come back in order.
            Assert.Equal(new[] { 1, 2, 3 }, parcelas.Select(x => x.NumeroParcela));
            // Instalment 1 is principal 401 plus interest 99, giving 500; the IOC of 1 is not part
            // of the expected instalment value.
            Assert.Equal((401.0, 99.0, 500.0), (parcelas[0].ValorPrincipal, parcelas[0].ValorJuros, parcelas[0].ValorParcela));
        }

        /// <summary>
        /// Covers the screen entry point BoProposta.IncluirPropostaConsignado: a refinancing
        /// proposal that reuses an existing client and applicant, its first pipeline step, and the
        /// margin-query quota it gives back.
        /// </summary>
        [Fact]
        public void IncluirPropostaConsignado_GravaPropostaEPrimeiraEtapa()
        {
            var c = new Cenario();
            // A first proposal with no instalments supplies client and applicant codes to reuse,
            // and a number the new proposal must exceed.
            Proposta base_ = new BoProposta().ConsultarProposta(c.NovaProposta(parcelas: 0));
            // The login used two margin queries today on the employer's layout: the proposal gives one back.
            Sql("BPOCONSIG", $"INSERT INTO COTA_MARGEM_CONSUMO (LOGIN, LAYOUT, DATA, QUANTIDADE) VALUES ('{c.Login}', '38', CURDATE(), 2)");
            // Starts the new proposal in Cadastro under the scenario user.
            int numero = NovaPropostaConsignado(c, base_.CodigoCliente, base_.CodigoProponente, TipoSituacaoProposta.Cadastro, c.CodigoUsuario);
            // Numbers grow with each insertion, so the later proposal has the larger number.
            Assert.True(numero > base_.NumeroProposta);

            var bo = new BoProposta();
            Proposta p = bo.ConsultarProposta(numero);
            Assert.Equal((OrigemProposta.TelaConsignado, TipoProposta.Refinanciamento, base_.CodigoCliente, base_.CodigoProponente), (p.OrigemProposta, p.TipoProposta, p.CodigoCliente, p.CodigoProponente));
            Assert.Equal((7, c.Promotora, 8, 9, 10), (p.CodigoMatriz, p.CodigoPromotora, p.CodigoGerente, p.CodigoOperador, p.CodigoLoja));
            // These values echo the literals in NovaPropostaConsignado, e.g. financed 5050.25 is
            // the requested 5000 plus IOF 50.25.
            Assert.Equal(("CT-J17", 5000.0, 50.25, 5050.25, 4900.0, 100.0, 30.0), (p.NumeroContrato, p.ValorSolicitado, p.ValorIOF, p.ValorFinanciado, p.ValorLiquidoCliente, p.ValorCompra, p.ValorRefin));
            Assert.Equal((1.5, 19.56, 1.6, 20.98, 36, 200.5), (p.TaxaCLMes, p.TaxaCLAno, p.TaxaCETMes, p.TaxaCETAno, p.Prazo, p.ValorParcela));
            Assert.Equal((true, "IDEXT-J17", 4, 12, "CES-J17", TipoAutenticacaoFormalizacao.Token, "ORIG-J17"),
                (p.PropostaSaqueTotalFGTS, p.IDExterno, p.NumeroLote, p.NumeroPropostaOriginalTransfer, p.NumeroCessao, p.AutenticacaoFormalizacao, p.IDOriginador));
            Assert.Equal((new DateTime(2030, 1, 10), new DateTime(2032, 12, 10)), (p.DataPrimeiroVencimento, p.DataUltimoVencimento));

            // The true argument narrows the query to the current step, here the only one: activity
            // 1 in phase 1, with no refusal reason.
            PropostaSituacao etapa = bo.ConsultarSituacaoProposta(numero, true).Single();
            Assert.Equal((TipoSituacaoProposta.Cadastro, 1, 0, c.CodigoUsuario, TipoAcaoEsteira.Aprovar, 1),
                (etapa.SituacaoProposta, etapa.NumeroAtividade, etapa.MotivoRecusa.CodigoMotivo, etapa.CodigoUsuario, etapa.AcaoEsteira, etapa.Fase));
            // Reads the quota row seeded above; only one row exists for this login because the
            // login is unique to the scenario.
            var consumo = FactoryDados.CreateDALDados("BPOCONSIG").GetDataSet("", $"SELECT QUANTIDADE FROM COTA_MARGEM_CONSUMO WHERE LOGIN = '{c.Login}'");
            Assert.Equal(1, Convert.ToInt32(consumo.Tables[0].Rows[0][0]));
        }

        /// <summary>
        /// Calls the screen entry point with fixed values tagged J17 and returns the new proposal
        /// number, or 0 when the insertion fails. The client, applicant, starting situation and
        /// user vary per test, while the table, promoter and employer come from the scenario. Each
        /// Cenario has its own promoter and originator lookups are scoped by promoter, so reusing
        /// 'ORIG-J17' across tests does not collide.
        /// </summary>
        private static int NovaPropostaConsignado(Cenario c, int cliente, int proponente, TipoSituacaoProposta situacao, int usuario) =>
            BoProposta.New().IncluirPropostaConsignado(OrigemProposta.TelaConsignado, DateTime.Today, cliente, proponente, TipoProposta.Refinanciamento,
                c.IdTabela, "7", c.Promotora.ToString(), "8", "9", "10", c.Empregador, 11, "CT-J17", 5000, 50.25, 5050.25, 4900, 100, 30, 0, 0,
                1.5, 19.56, 1.5, 19.56, 1.4, 18.2, 1.6, 20.98, 36, 200.5, 7218, new DateTime(2030, 1, 10), new DateTime(2032, 12, 10),
                situacao, true, "IDEXT-J17", 4, usuario, 12, "CES-J17", 0, TipoAutenticacaoFormalizacao.Token, "ORIG-J17");

        /// <summary>
        /// Checks that insertion is all-or-nothing: a trigger rejects the pipeline step for one
        /// user code only, so nothing from the failed call may remain.
        /// </summary>
        [Fact]
        public void IncluirPropostaConsignado_EtapaQueFalhaDesfazAProposta()
        {
            // The first pipeline step of a proposal registered by this user fails in the database: the transaction
            // undoes the proposal already inserted and the call answers 0.
            var c = new Cenario();
            // A negative code no real user carries, so the trigger below fires only for this
            // test's calls.
            int usuario = -Codigo();
            // Random trigger name, so the trigger does not clash with one left by another run.
            string gatilho = "TRG_TESTE_" + Letras(8);
            // Raises SQLSTATE 45000, a user-defined error, before inserting any pipeline-step row
            // whose PEUSUCAD equals the test user.
            Sql("BPOCONSIG", $"CREATE TRIGGER {gatilho} BEFORE INSERT ON PROPOSTA_ESTEIRA FOR EACH ROW " +
                             $"BEGIN IF NEW.PEUSUCAD = {usuario} THEN SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'etapa recusada'; END IF; END");
            // The finally block drops the trigger even when the assertion fails; left in place, it
            // would keep rejecting steps for this code.
            try
            {
                Assert.Equal(0, NovaPropostaConsignado(c, 0, 0, TipoSituacaoProposta.Cadastro, usuario));
            }
            finally
            {
                Sql("BPOCONSIG", $"DROP TRIGGER {gatilho}");
            }
            // No proposal with this originator id exists for the promoter, so the inserted
            // proposal row was undone.
            Assert.Null(new BoProposta().ConsultarPropostaIDOriginador("ORIG-J17", c.Promotora));
            // Without the trigger the same call succeeds, which shows the 0 came from the failed
            // step and not from the arguments.
            Assert.True(NovaPropostaConsignado(c, 0, 0, TipoSituacaoProposta.Cadastro, usuario) > 0);
            Assert.NotNull(new BoProposta().ConsultarPropostaIDOriginador("ORIG-J17", c.Promotora));
        }

        /// <summary>
        /// Calls each single-field update on one proposal and reads everything back in one query,
        /// then exercises the approving-engine, client-link and instalment operations.
        /// </summary>
        [Fact]
        public void AtualizarProposta_CamposParametrosEParcelas()
        {
            var c = new Cenario();
            // Two instalments give two due dates for the date update below to move.
            int numero = c.NovaProposta(parcelas: 2);
            var bo = new BoProposta();
            DateTime d1 = new DateTime(2031, 2, 5), dUlt = new DateTime(2032, 7, 5);

            // Overwrites, in order, requested, IOF, financed, net, term, instalment, gross and the
            // four yearly rates, as the first two assertions map them. The dates d1 and dUlt are
            // replaced later by AtualizarPropostaDataVcto, so the asserted dates come from that
            // call.
            bo.AtualizarProposta(numero, DateTime.Today.AddDays(1), 8000, 90, 8090, 7900, 18, 500, 9000, 22, 22.5, 21, 25, d1, dUlt, c.CodigoUsuario);
            bo.AtualizarPropostaOrigens(numero, 55, c.CodigoUsuario);
            bo.AtualizarPropostaTipoFormalizacao(numero, TipoFormalizacao.Digital, c.CodigoUsuario);
            // Stores the value as IDFormalizacao together with the token authentication type, as
            // asserted below.
            bo.AtualizarPropostaKapMug(numero, "KAP" + numero, c.CodigoUsuario, TipoAutenticacaoFormalizacao.Token);
            bo.AtualizarPropostaIDExterno(numero, "IDX" + numero, c.CodigoUsuario);
            // CodMotor 3 here is not what CodigoMotorAprovador shows; that field is set to 4 by
            // AtualizarCodMotorAprovador further down.
            bo.AtualizarPropostaIdMotorCredito(numero, "MOTOR-1", new MotorCredito { CodMotor = 3 });
            bo.AtualizarPropostaDataBase(numero, new DateTime(2030, 12, 1));
            // With true, the instalment due dates are moved as well, as checked after the history
            // assertion.
            bo.AtualizarPropostaDataVcto(numero, new DateTime(2031, 3, 10), new DateTime(2031, 4, 10), true);
            bo.AtualizarPropostaOperacaoConsignada(numero, "OPC1");
            bo.AtualizarPropostaValorComissao(numero, 77.7);
            bo.AtualizarPropostaValorCompra(numero, 1234.56);
            bo.AtualizarPropostaADE(numero, "ADE1");
            bo.AtualizarPropostaURLCCB(numero, "http://ccb/1");
            bo.AtualizarPropostaURLCCB2(numero, "http://ccb/2");
            bo.AtualizarPropostaNRLOTE(numero, 321, c.CodigoUsuario);
            bo.AtualizarPropostaIDCCB(numero, "CCB" + numero);
            bo.AtualizarPropostaURLFormalizacao(numero, "http://formaliza");
            bo.AtualizarPropostaTipoEnvioFormalizacao(numero, TipoEnvioFormalizacao.WhatsApp);
            // Averbado is read back as PropostaAverbada true.
            bo.AtualizarPropostaAverbada(numero, SituacaoAverbacao.Averbado);
            bo.AtualizarPropostaTaxaCessao(numero, 2.75);
            bo.AtualizarPropostaIdApolice(numero, "APO1");
            bo.AtualizarPropostaIdCotacao(numero, "COT1");
            bo.AtualizarPropostaCodProdutoSeguro(numero, "PS1");
            bo.AtualizarPropostaIdPropSeguro(numero, "PRS1");
            // The value lands in NumeroContrato, which is asserted to be 'OPER' plus the proposal
            // number.
            bo.AtualizarPropostaNROper(numero, "OPER" + numero);
            // The true flag is read back as PropostaPaga.
            bo.AtualizarPropostaDtDesembolso(numero, new DateTime(2031, 1, 20), true);
            // This date is kept on the pipeline record, so it is checked through
            // ConsultarPropostaEsteira rather than ConsultarProposta.
            bo.AtualizarPropostaDtLimiteFormalizacao(numero, new DateTime(2031, 1, 15));
            bo.AtualizarPropostaTCeSeguroeDespesas(numero, 11, 22, 33);
            bo.AtualizarCodMotorAprovador(numero, new MotorCredito { CodMotor = 4 });
            // Replaces the simulation parameters written at creation with type 2, simulated 7000,
            // grace 30 and total margin 450.
            bo.IncluirPropostaParametrosSimulacao(numero, new PropostaParametrosSimulacao { TpCalcSimulacao = 2, ValorSimulado = 7000, CarenciaSimulada = 30, ValorMargemTotal = 450 });

            Proposta p = bo.ConsultarProposta(numero);
            Assert.Equal((8000.0, 90.0, 8090.0, 7900.0, 18, 500.0, 9000.0), (p.ValorSolicitado, p.ValorIOF, p.ValorFinanciado, p.ValorLiquidoCliente, p.Prazo, p.ValorParcela, p.ValorBruto));
            // TaxaCLMes still holds the 1.8 from Simulacao; none of the calls above changed it.
            Assert.Equal((22.0, 22.5, 21.0, 25.0, 1.8), (p.TaxaCLAno, p.TaxaAPAno, p.TaxaNominalAno, p.TaxaCETAno, p.TaxaCLMes));
            Assert.Equal((55, TipoFormalizacao.Digital, "KAP" + numero, TipoAutenticacaoFormalizacao.Token, "IDX" + numero),
                (p.CodigoOrgao, p.TipoFormalizacao, p.IDFormalizacao, p.AutenticacaoFormalizacao, p.IDExterno));
            Assert.Equal(("MOTOR-1", 4, new DateTime(2030, 12, 1), new DateTime(2031, 3, 10), new DateTime(2031, 4, 10)),
                (p.IdMotorCredito, p.CodigoMotorAprovador, p.DataBase, p.DataPrimeiroVencimento, p.DataUltimoVencimento));
            Assert.Equal(("OPC1", 77.7, 1234.56, "ADE1", "http://ccb/1", "http://ccb/2", 321), (p.NumeroOperacaoConsignada, p.ValorComissao, p.ValorCompra, p.NumeroADE, p.URLCCB, p.URLCCB2, p.NumeroLote));
            Assert.Equal(("CCB" + numero, "http://formaliza", TipoEnvioFormalizacao.WhatsApp, true, 2.75), (p.IDCCB, p.URLFormalizacao, p.TipoEnvioFormalizacao, p.PropostaAverbada, p.TaxaCessao));
            Assert.Equal(("APO1", "COT1", "PS1", "PRS1", "OPER" + numero), (p.IdApoliceSeguro, p.IdCotacaoSeguro, p.CodProdutoSeguro, p.IdPropostaSeguro, p.NumeroContrato));
            Assert.Equal((new DateTime(2031, 1, 20), true, 11.0, 22.0, 33.0), (p.DataDesembolso, p.PropostaPaga, p.ValorTC, p.ValorSeguro, p.ValorDespesas));
            Assert.Equal((2, 7000.0, 30, 450.0), (p.ParametrosSimulacao.TpCalcSimulacao, p.ParametrosSimulacao.ValorSimulado, p.ParametrosSimulacao.CarenciaSimulada, p.ParametrosSimulacao.ValorMargemTotal));
            Assert.Equal(new DateTime(2031, 1, 15), bo.ConsultarPropostaEsteira(numero).DataLimiteFormalizacao);
            // The due dates of the instalments follow the new first due date.
            Assert.Equal(new[] { new DateTime(2031, 3, 10), new DateTime(2031, 4, 10) }, bo.ConsultarParcelas(numero).Select(x => x.DataVencimento));
            // AtualizarProposta kept the values it replaced.
            Proposta anterior = bo.ConsultarHistoricoProposta(numero, TipoMovimentoHistoricoProposta.RecalculoDePortabilidade).Single();
            // The history row holds the creation values, requested 10000 and term 24, under the
            // scenario login.
            Assert.Equal((10000.0, 24, c.Login), (anterior.ValorSolicitado, anterior.Prazo, anterior.LoginUsuario));

            // Approving engine: the cession number comes from the engine's first eligibility rule.
            int motor = Codigo();
            // Seeds one rule for a random engine code, with cession number 'CESS-' plus that code,
            // and a criterion row linked to the rule through LAST_INSERT_ID.
            Sql("BPOCONSIG", $"INSERT INTO REGRAS_ELEGIBILIDADE (RENOMEELI, RECODMOTOR, RENRCESS) VALUES ('Regra {motor}', {motor}, 'CESS-{motor}'); " +
                             "INSERT INTO REGRAS_ELEGIBILIDADE_CRITERIO (ECCODELI, ECCAPSOC, ECPRAZO) VALUES (LAST_INSERT_ID(), '0-0', '12-96')");
            // Writes the engine code and the CCB id, and takes the cession number from the rule
            // seeded above.
            bo.AtualizarDadosMotorAprovador(numero, new MotorCredito { CodMotor = motor }, "CCB-M");
            p = bo.ConsultarProposta(numero);
            Assert.Equal((motor, "CCB-M", "CESS-" + motor), (p.CodigoMotorAprovador, p.IDCCB, p.NumeroCessao));
            // A direct cession update replaces the number the engine wrote.
            bo.AtualizarNumeroCessao(numero, "CESS-X");
            Assert.Equal("CESS-X", bo.ConsultarProposta(numero).NumeroCessao);
            // An engine without rules is written with no cession number.
            bo.AtualizarDadosMotorAprovador(numero, new MotorCredito { CodMotor = -motor }, "CCB-Z");
            p = bo.ConsultarProposta(numero);
            // The negated code matches no rule, so the cession becomes an empty string instead of
            // staying 'CESS-X'.
            Assert.Equal((-motor, "CCB-Z", ""), (p.CodigoMotorAprovador, p.IDCCB, p.NumeroCessao));
            // Eligibility rules are global: its capital of 0 keeps the rule tests' filters off it, and it is dropped.
            Sql("BPOCONSIG", $"DELETE c FROM REGRAS_ELEGIBILIDADE_CRITERIO c JOIN REGRAS_ELEGIBILIDADE r ON r.RECODELI = c.ECCODELI WHERE r.RECODMOTOR = {motor}; " +
                             $"DELETE FROM REGRAS_ELEGIBILIDADE WHERE RECODMOTOR = {motor}");

            // Client and refinanced-portability links.
            int outra = c.NovaProposta(parcelas: 0);
            // A second proposal in the same scenario supplies another client to link.
            Proposta daOutra = bo.ConsultarProposta(outra);
            // Moves the proposal to the other client; the CPF shown follows the client code.
            bo.VincularClienteNaProposta(numero, daOutra.CodigoCliente);
            // Records the other proposal as the one this proposal refinances or ports, read back
            // as NumeroPropostaRefinPort.
            bo.VincularRefinPortabilidade(numero, outra);
            p = bo.ConsultarProposta(numero);
            Assert.Equal((daOutra.CodigoCliente, daOutra.CPFCliente, outra), (p.CodigoCliente, p.CPFCliente, p.NumeroPropostaRefinPort));

            // Instalments: remove one, add one; FGTS instalments.
            bo.ExcluirPropostaParcela(numero, 1);
            // Adds instalment 3 with principal 300, interest 50 and IOC 2; the expected value 350
            // is principal plus interest.
            bo.IncluirPropostaParcelas(numero, 3, 300, 50, 2, DateTime.Today, new DateTime(2031, 5, 10), DateTime.Today, new DateTime(2031, 5, 10));
            // Removes instalment 2; with instalment 1 already removed, only instalment 3 remains.
            bo.ExcluirPropostaParcelas(numero, 2);
            // Sets a title number on instalment 3 only; the list carries just the number and the
            // title.
            bo.AtualizarPropostaParcelasNrTit(numero, new PropostaParcelas { new PropostaParcela { NumeroParcela = 3, NumeroTitulo = "TIT3" } });
            PropostaParcela restante = bo.ConsultarParcelas(numero).Single();
            Assert.Equal((3, 350.0, new DateTime(2031, 5, 10)), (restante.NumeroParcela, restante.ValorParcela, restante.DataVencimento));
            // FGTS instalments are stored apart from the ordinary ones and come back in number
            // order.
            bo.IncluirPropostaFGTSParcelas(numero, 1, new DateTime(2031, 6, 1), 812.34);
            bo.IncluirPropostaFGTSParcelas(numero, 2, new DateTime(2032, 6, 1), 701.1);
            Assert.Equal(new[] { (1, 812.34), (2, 701.1) }, bo.ConsultarFGTSParcelas(numero).Select(x => (x.NumeroParcela, x.ValorParcela)));
        }

        /// <summary>
        /// Covers the transfer data of a portability proposal, refinanced contracts with their
        /// instalments, and the payee record.
        /// </summary>
        [Fact]
        public void DadosTransferRefinEBeneficiario_GravaAlteraEConsulta()
        {
            var c = new Cenario();
            // A portability proposal without instalments, matching the type passed to
            // IncluirPropostaDadosTransf.
            int numero = c.NovaProposta(parcelas: 0, tipo: TipoProposta.Portabilidade);
            var bo = new BoProposta();
            DateTime vencimento = new DateTime(2031, 8, 1);

            // Stores the transfer data: source bank, discount code, contract and its id,
            // instalment 321.5, digitable line, boleto due date and amount, term 48, destination
            // account, a JSON payload and an account CNPJ, as the two assertions below map them.
            bo.IncluirPropostaDadosTransf(numero, TipoProposta.Portabilidade, "033", "DESC1", "CT999", "IDC1", 321.5, "LINHA1", null, vencimento,
                1500, "0", 48, "001", "1234", "98765", "0", "{\"saldo\":1500}", "11.222.333/0001-81");
            PropostaTransfer t = bo.ConsultarProposta(numero).DadosTransfer;
            Assert.Equal(("033", "DESC1", "CT999", "IDC1", 321.5, "LINHA1", vencimento, 1500.0, 48), (t.CodigoBanco, t.CodigoDesconto, t.NumeroContrato, t.IDContrato, t.ValorPMT, t.LinhaDigitavel, t.DataVencimentoBoleto, t.ValorBoleto, t.Prazo));
            Assert.Equal(("001", "1234", "98765", "0", "{\"saldo\":1500}", "11.222.333/0001-81", TipoProposta.Portabilidade), (t.TransfBanco, t.TransfAgencia, t.TransfConta, t.TransfDVConta, t.JSONConsulta, t.CNPJConta, t.TipoProposta));

            // The updates are keyed by the release number generated at insertion, together with
            // the proposal number.
            bo.AtualizarPropostaDadosTransf(numero, t.NumeroLiberacao, "104", "CT1000", "IDC2", 400, vencimento.AddDays(5));
            // Replaces the destination bank, branch, account, check digit and CNPJ under the
            // scenario login.
            bo.AtualizarPropostaTransfDadosBancarios(numero, t.NumeroLiberacao, "237", "4321", "11111", "9", "44.555.666/0001-02", c.Login);
            bo.AtualizarPropostaTransfQrCode(numero, t.NumeroLiberacao, "QR-1", c.Login);
            // Replaces the digitable line, so LINHA1 becomes LINHA2.
            bo.AtualizarPropostaTransfBoleto(numero, t.NumeroLiberacao, "LINHA2", c.Login);
            t = bo.ConsultarProposta(numero).DadosTransfer;
            Assert.Equal(("104", "CT1000", "IDC2", 400.0, vencimento.AddDays(5)), (t.CodigoBanco, t.NumeroContrato, t.IDContrato, t.ValorPMT, t.DataVencimentoBoleto));
            Assert.Equal(("237", "4321", "11111", "9", "44.555.666/0001-02", "QR-1", "LINHA2"), (t.TransfBanco, t.TransfAgencia, t.TransfConta, t.TransfDVConta, t.CNPJConta, t.QRCode, t.LinhaDigitavel));

            // Refinanced contracts with their instalments.
            var parcelasRefin = new PropostaRefinParcelas
            {
                new PropostaRefinParcela { NumeroContrato = "REF1", NumeroParcela = 1, ValorParcela = 150, SaldoParcela = 140, DataDeVencimento = vencimento, ValorConfirmado = 150 },
                new PropostaRefinParcela { NumeroContrato = "REF1", NumeroParcela = 2, ValorParcela = 150, SaldoParcela = 138, DataDeVencimento = vencimento.AddMonths(1), ValorConfirmado = 0 }
            };
            // First contract, REF1: balance 3000, instalment 150, 48 instalments of which 30 are
            // open, 2 overdue and 28 still to come, with its two instalments.
            bo.IncluirPropostaDadosRefin(numero, "C1", "12345678909", "MAT1", "REF1", 3000, 150, 48, 30, 2, 28, "IDR1", "341", "ADE-R1", parcelasRefin);
            // Second contract, REF2, passes no instalment list plus an extra true flag, which
            // comes back as GeraQrCode.
            bo.IncluirPropostaDadosRefin(numero, "C1", "12345678909", "MAT1", "REF2", 800, 90, 24, 10, 0, 10, "IDR2", "341", "ADE-R2", null, true);
            // Lowers REF1's balance to 2500 and its instalment to 140; the counts stay as
            // inserted.
            bo.AlterarPropostaDadosRefin(numero, "REF1", 2500, 140);
            bo.AtualizarPropostaRefinIntencionarCompra(numero, "REF1", true);
            // Contracts come back in insertion order, REF1 then REF2.
            PropostasRefin refins = bo.ConsultarProposta(numero).DadosRefin;
            Assert.Equal(new[] { "REF1", "REF2" }, refins.Select(r => r.NumeroContrato));
            Assert.Equal((2500.0, 140.0, 48, 30, 2, 28, "ADE-R1", true, false), (refins[0].Saldo, refins[0].ValorParcela, refins[0].QuantidadeDeParcelas,
                refins[0].QuantidadeParcAbertas, refins[0].QuantidadeParcVencidas, refins[0].QuantidadeParcAVencer, refins[0].ADE, refins[0].IntencionarCompra, refins[0].GeraQrCode));
            // The refinanced instalments keep their own balances, 140 and 138.
            Assert.Equal(new[] { (1, 140.0), (2, 138.0) }, refins[0].ParcelasRefin.Select(x => (x.NumeroParcela, x.SaldoParcela)));
            Assert.True(refins[1].GeraQrCode);
            // A null instalment list comes back as an empty collection.
            Assert.Empty(refins[1].ParcelasRefin);
            // Removing REF1 leaves REF2 as the only contract.
            bo.ExcluirPropostaDadosRefin(numero, "REF1");
            Assert.Equal("REF2", bo.ConsultarProposta(numero).DadosRefin.Single().NumeroContrato);

            // Payee.
            bo.AlterarBeneficiarioProposta(numero, TipoBeneficiarioProposta.Cliente, "FULANO DE TAL", "12345678909", TipoConta.CCIndividual, "341", "1234", "5678", "9", "K1", "K2");
            // Changes only the first external key of the client payee.
            bo.AlterarBeneficiarioPropostaChaveExterna(numero, TipoBeneficiarioProposta.Cliente, "K1B");
            bo.AlterarBeneficiarioPropostaChaveExterna2(numero, TipoBeneficiarioProposta.Cliente, "K2B");
            // A key aimed at the third-party payee does not touch the client payee, whose key
            // stays 'K1B'.
            bo.AlterarBeneficiarioPropostaChaveExterna(numero, TipoBeneficiarioProposta.Terceiro, "NAO");
            // The release date and amount are written onto the payee record.
            bo.AtualizarBeneficiarioLiberacao(numero, new DateTime(2031, 1, 2), 9876.5);
            PropostaBeneficiario b = bo.ConsultarBeneficiarioProposta(numero);
            Assert.Equal((TipoBeneficiarioProposta.Cliente, "FULANO DE TAL", "12345678909", TipoConta.CCIndividual, "341", "1234", "5678", "9"),
                (b.TipoBeneficiario, b.NomeBeneficiario, b.CGCBeneficiario, b.TipoConta, b.NumeroBanco, b.NumeroAgencia, b.NumeroConta, b.NumeroDVConta));
            Assert.Equal(("K1B", "K2B", new DateTime(2031, 1, 2), 9876.5), (b.ChaveExterna, b.ChaveExterna2, b.DataLiberacao, b.Valor));
            // The payee also comes embedded in the full proposal.
            Assert.Equal("FULANO DE TAL", bo.ConsultarProposta(numero).Beneficiario.NomeBeneficiario);
            string idExterno = bo.ConsultarProposta(numero).IDExterno;
            // The overload taking the external id finds the same payee record.
            Assert.Equal((numero, "K1B"), (bo.ConsultarBeneficiarioProposta(idExterno).NumeroProposta, bo.ConsultarBeneficiarioProposta(idExterno).ChaveExterna));
            // A new proposal has no payee, so the query returns null.
            Assert.Null(bo.ConsultarBeneficiarioProposta(c.NovaProposta(parcelas: 0)));
        }

        /// <summary>
        /// Walks one proposal through pipeline steps, approval, notes, document metadata and locks.
        /// </summary>
        [Fact]
        public void Esteira_EtapasAprovacaoObservacoesDocumentosEBloqueios()
        {
            var c = new Cenario();
            int numero = c.NovaProposta(parcelas: 0);
            var bo = new BoProposta();

            // Adds an Andamento step on activity 1 under the scenario user.
            bo.IncluirEsteiraProposta(numero, TipoSituacaoProposta.Andamento, 0, c.CodigoUsuario, 1, TipoAcaoEsteira.Aprovar, ProcessoEsteira.NaoDefinido);
            // Sends the proposal back to activity 1; the new step returns to Simulacao with action
            // RetornarFluxo, giving three steps numbered 1 to 3.
            bo.RetornarFluxoEsteira(numero, 1, c.CodigoUsuario);
            PropostasSituacao etapas = bo.ConsultarSituacaoProposta(numero);
            Assert.Equal(new[] { (1, TipoSituacaoProposta.Simulacao), (2, TipoSituacaoProposta.Andamento), (3, TipoSituacaoProposta.Simulacao) },
                etapas.Select(e => (e.Sequencial, e.SituacaoProposta)));
            // The third step carries the activity's return-flow permission and the login of the
            // user who sent the proposal back.
            Assert.Equal((TipoAcaoEsteira.RetornarFluxo, 1, true, c.Login), (etapas[2].AcaoEsteira, etapas[2].NumeroAtividade, etapas[2].PermiteRetornoFluxo, etapas[2].LoginUsuario));

            // Approval: the activity's rule moves the proposal to activity 2 / 'APR' and keeps the note.
            var aprovador = new Usuario { Login = "aprovador", CodigoUsuario = Codigo(), AlcadaUsuario = new AlcadaUsuario { Fases = new[] { "01" } } };
            // A user other than the one on the current step approves with phase '01' in scope; the
            // note text becomes observation 1.
            bo.AprovarProposta(numero, aprovador, "Aprovada na analise");
            // Situation APR reads back as Aprovado, at activity 2 described as 'Aprovada', under
            // the approver's code.
            PropostaSituacao atual = bo.ConsultarSituacaoProposta(numero, true).Single();
            Assert.Equal((TipoSituacaoProposta.Aprovado, 2, TipoAcaoEsteira.Aprovar, aprovador.CodigoUsuario, "Aprovada"),
                (atual.SituacaoProposta, atual.NumeroAtividade, atual.AcaoEsteira, atual.CodigoUsuario, atual.DescricaoAtividade));

            // The final true marks the note as internal, read back as ObservacaoInterna.
            bo.IncluirObservacaoProposta(numero, "Nota interna", c.CodigoUsuario, true);
            // The scenario user sees both notes in order, including the internal one.
            PropostasObservacao notas = bo.ConsultarObservacaoProposta(numero, c.CodigoUsuario);
            Assert.Equal(new[] { (1, "Aprovada na analise", false, aprovador.CodigoUsuario), (2, "Nota interna", true, c.CodigoUsuario) },
                notas.Select(n => (n.Sequencial, n.Observacao, n.ObservacaoInterna, n.CodigoUsuario)));
            // The login is resolved from the user code, which works for the scenario user because
            // its USUARIO row exists.
            Assert.Equal(c.Login, notas[1].LoginUsuario);

            // Documents (metadata): the extension is kept in upper case; a removed one is no longer listed.
            bo.IncluirDocumento(numero, "rg.pdf", TipoDocumento.RG, "pdf", 1234, false, c.CodigoUsuario);
            // Size and the internal flag are stored per file; the selfie is the internal one.
            bo.IncluirDocumento(numero, "selfie.jpg", TipoDocumento.Selfie, "jpg", 999, true, c.CodigoUsuario);
            PropostaDocumentos docs = bo.ConsultarDocumentosProposta(numero);
            Assert.Equal(new[] { ("rg.pdf", TipoExtensaoArquivo.PDF, TipoDocumento.RG, false), ("selfie.jpg", TipoExtensaoArquivo.JPG, TipoDocumento.Selfie, true) },
                docs.Select(d => (d.NomeArquivo, d.ExtensaoArquivo, d.TipoDocumento, d.DocumentoInterno)));
            // The generated file id is the key for single-document lookup and for deletion.
            int idSelfie = docs[1].IDArquivo;
            Assert.Equal("selfie.jpg", bo.ConsultarDocumentoProposta(idSelfie).NomeArquivo);
            Assert.Equal("rg.pdf", bo.ConsultarDocumentoProposta(numero, TipoDocumento.RG).NomeArquivo);
            Assert.Equal("selfie.jpg", bo.ConsultarDocumentosProposta(numero, TipoDocumento.Selfie).Single().NomeArquivo);
            // Several types can be requested at once; both files match.
            Assert.Equal(2, bo.ConsultarDocumentosProposta(numero, TipoDocumento.RG, TipoDocumento.Selfie).Count);
            bo.ExcluirDocumento(idSelfie, c.CodigoUsuario);
            Assert.Equal(TipoDocumento.RG, bo.ConsultarDocumentosProposta(numero).Single().TipoDocumento);
            // Lookup by type returns null once no file of that type remains.
            Assert.Null(bo.ConsultarDocumentoProposta(numero, TipoDocumento.Selfie));
            // Lookup by id for a deleted file returns an empty document whose id is 0, not null.
            Assert.Equal(0, bo.ConsultarDocumentoProposta(idSelfie).IDArquivo);

            // Locks.
            bo.IncluirBloqueioProposta(numero, TipoBloqueioProposta.Consignado, "12345678909", c.Login, 2);
            // The lock records activity 2 and its description, where the approval left the
            // proposal.
            PropostaBloqueio bloqueio = bo.ConsultarBloqueioProposta(numero).Single();
            Assert.Equal((TipoBloqueioProposta.Consignado, "12345678909", c.Login, 2, "Aprovada"), (bloqueio.TipoBloqueioProposta, bloqueio.CPF, bloqueio.LoginUsuario, bloqueio.NumeroAtividade, bloqueio.DescricaoAtividade));
            // The global lock list includes this proposal.
            Assert.Contains(bo.ConsultarBloqueioLista(), x => x.NumeroProposta == numero);
            // Removal goes by proposal, login and type, so asking for Retencao leaves the
            // Consignado lock in place.
            bo.ExcluirBloqueioProposta(numero, c.Login, TipoBloqueioProposta.Retencao);
            Assert.Single(bo.ConsultarBloqueioProposta(numero));
            bo.ExcluirBloqueioProposta(numero, c.Login, TipoBloqueioProposta.Consignado);
            Assert.Empty(bo.ConsultarBloqueioProposta(numero));
            bo.IncluirBloqueioProposta(numero, TipoBloqueioProposta.Retencao, "12345678909", c.Login, 2);
            // The overload taking only the login removes the lock without naming the proposal or
            // the type.
            bo.ExcluirBloqueioProposta(c.Login);
            Assert.Empty(bo.ConsultarBloqueioProposta(numero));
        }

        /// <summary>
        /// Approval failures: an unknown proposal, and a consecutive approval the pipeline forbids.
        /// </summary>
        [Fact]
        public void AprovarProposta_RecusadaNaoGravaNada()
        {
            var bo = new BoProposta();
            // Proposal -1 does not exist, and the call raises a warning exception, a different
            // type from the refusal below.
            Assert.Throws<MsgWarningException>(() => bo.AprovarProposta(-1, new Usuario { CodigoUsuario = 1 }, "x"));

            // The activity does not allow the user of the current step to approve again: neither the note nor a step is written.
            var c = new Cenario(aprovacaoConsecutiva: false);
            // The proposal's first step belongs to the scenario user, so approving as that user is
            // a consecutive approval, which this pipeline forbids.
            int numero = c.NovaProposta(parcelas: 0);
            Assert.Throws<MsgErroException>(() => bo.AprovarProposta(numero, c.Usuario("01"), "Tentativa"));
            // The note is not kept and the proposal still has only its creation step, so the
            // refusal happens before anything is written.
            Assert.Empty(bo.ConsultarObservacaoProposta(numero, c.CodigoUsuario));
            Assert.Single(bo.ConsultarSituacaoProposta(numero));
        }

        /// <summary>
        /// Checks each alternate-key lookup, the login-restricted queries, and the pipeline list
        /// filters, counts and paging.
        /// </summary>
        [Fact]
        public void ConsultarProposta_PorChavesListasEContagens()
        {
            var c = new Cenario();
            Cliente cliente = c.NovoCliente();
            int numero = c.NovaProposta(cliente, 1);
            // A second proposal, which the link below marks as refinancing or porting the first.
            int vinculada = c.NovaProposta(parcelas: 0);
            var bo = new BoProposta();
            bo.AtualizarPropostaKapMug(numero, "KAP" + numero, c.CodigoUsuario);
            bo.AtualizarPropostaNROper(numero, "OPER" + numero);
            bo.AtualizarPropostaIDCCB(numero, "CCB" + numero);
            // Uses the proposal number as the batch number, so the batch query returns just this
            // proposal.
            bo.AtualizarPropostaNRLOTE(numero, numero, c.CodigoUsuario);
            // Marks vinculada as pointing to numero, so ConsultarPropostaPortabilidade(numero)
            // lists vinculada.
            bo.VincularRefinPortabilidade(vinculada, numero);
            Proposta p = bo.ConsultarProposta(numero);

            Assert.Equal(numero, bo.ConsultarPropostaIDFormalizacao("KAP" + numero).Single().NumeroProposta);
            // Through the IPropostaService interface, the same query returns a single proposal,
            // which is cast back here.
            Assert.Equal(numero, ((Proposta)((IXTEREN.Padrao.Interfaces.IPropostaService)bo).ConsultarPropostaIDFormalizacao("KAP" + numero)).NumeroProposta);
            Assert.Equal(numero, bo.ConsultarPropostaIDExterno(p.IDExterno).NumeroProposta);
            Assert.Equal(numero, bo.ConsultarPropostaIDOriginador(p.IDOriginador, c.Promotora).NumeroProposta);
            // Originator ids are scoped to a promoter, so another promoter code finds nothing.
            Assert.Null(bo.ConsultarPropostaIDOriginador(p.IDOriginador, c.Promotora + 1));
            Assert.Equal(numero, bo.ConsultarPropostaNrOper("OPER" + numero).NumeroProposta);
            Assert.Equal(numero, bo.ConsultarPropostaIDCCB("CCB" + numero).NumeroProposta);
            Assert.Equal(vinculada, bo.ConsultarPropostaPortabilidade(numero).Single().NumeroProposta);
            Assert.Equal(numero, bo.ConsultarPropostasNRLote(numero).Single().NumeroProposta);
            // Batch 0 returns null rather than an empty list.
            Assert.Null(bo.ConsultarPropostasNRLote(0));
            Assert.Contains(bo.ConsultarPropostasNaAtividade(1), x => x.NumeroProposta == numero);
            Assert.Equal(numero, ((Proposta)bo.ConsultarDadosBasicosProposta(numero)).NumeroProposta);
            // The pipeline search by CPF in Simulacao finds this client's single proposal with its
            // table name; in Aprovado it finds none and returns null.
            Assert.Equal(c.NomeTabela(), bo.ConsultarPropostaEsteira(0, cliente.DadosCliente.CPF, "", TipoSituacaoProposta.Simulacao).Single().NomeTabela);
            Assert.Null(bo.ConsultarPropostaEsteira(0, cliente.DadosCliente.CPF, "", TipoSituacaoProposta.Aprovado));
            // An unknown number returns null.
            Assert.Null(bo.ConsultarProposta(-1));

            // Seen by a login only through its promoters.
            Assert.Equal(numero, bo.ConsultarProposta_Usuario(numero, c.Login).NumeroProposta);
            // A login with no promoter link does not see the proposal.
            Assert.Null(bo.ConsultarProposta_Usuario(numero, "outro" + c.Login));
            // The help query returns a DataSet whose PRNRPROP column holds the proposal number.
            Assert.Contains(bo.ConsultarAjudaProposta(c.Login, cliente.DadosCliente.CPF, "", "").Tables[0].Rows.Cast<DataRow>(), r => Convert.ToInt32(r["PRNRPROP"]) == numero);
            Assert.Empty(bo.ConsultarAjudaProposta("outro" + c.Login, cliente.DadosCliente.CPF, "", "").Tables[0].Rows);

            // Pipeline lists and their counts, for the login's promoter.
            DateTime hoje = DateTime.Today, sem = DateTime.MinValue;
            // The filters are positional: login, the date range from today to today, the promoter,
            // and 'SIM' in the same slot the count query below uses. The expected order puts the
            // later proposal, vinculada, first.
            var lista = bo.ConsultarEsteiraConsignadoProposta(c.Login, hoje, hoje, "", 0, "", "", 0, c.Promotora, 0, 0, 0, 0, "SIM", "", "", sem, sem, "", 0, 0, 0, true, 0, 10);
            Assert.Equal(new[] { vinculada, numero }, lista.Select(x => x.NumeroProposta));
            Assert.Equal((cliente.DadosCliente.NomeCliente.ToUpperInvariant(), TipoSituacaoProposta.Simulacao, "Analise", 1, c.Login),
                (lista[1].NomeCliente, lista[1].SituacaoProposta, lista[1].DescricaoAtividade, lista[1].FaseEsteira, lista[1].LoginUsuario));
            // Changing the next-to-last argument from 0 to 1 skips the first row and leaves only
            // numero, so that argument acts as the row offset and 10 as the page size.
            Assert.Equal(numero, bo.ConsultarEsteiraConsignadoProposta(c.Login, hoje, hoje, "", 0, "", "", 0, c.Promotora, 0, 0, 0, 0, "SIM", "", "", sem, sem, "", 0, 0, 0, true, 1, 10).Single().NumeroProposta);
            // Counts the same two proposals and sums their values: financed 2 × 10120.5 = 20241
            // and net 2 × 10000 = 20000.
            Assert.Equal(2, bo.ConsultarEsteiraConsignadoQtdProposta(c.Login, hoje, hoje, "", 0, "", "", 0, c.Promotora, 0, 0, 0, 0, "SIM", "", "", sem, sem, "", 0, true, out double financiado, out double liquido));
            Assert.Equal((20241.0, 20000.0), (financiado, liquido));
            // An unlinked login gets a count of 0.
            Assert.Equal(0, bo.ConsultarEsteiraConsignadoQtdProposta("outro" + c.Login, hoje, hoje, "", 0, "", "", 0, c.Promotora, 0, 0, 0, 0, "", "", "", sem, sem, "", 0, true, out _, out _));
            // The FGTS list holds only proposals of an FGTS product; the consigned list filters by the pipeline type's product.
            PropostasEsteira Fgts() => bo.ConsultarEsteiraFGTSProposta(c.Login, hoje, hoje, "", 0, "", "", 0, c.Promotora, 0, 0, 0, 0, "", "", "", sem, 0, "", 0, 0, 0, 10);
            // Both proposals are on a consigned product, so the FGTS list starts empty.
            Assert.Empty(Fgts());
            // An FGTS product on the same pipeline; the update below moves numero onto it directly
            // in the table.
            int produtoFgts = new BoProduto().IncluirProduto(new Produto { NomeProduto = Unico("Produto FGTS"), TipoProduto = TipoProduto.FGTS, CodigoEsteira = c.Esteira });
            Sql("BPOCONSIG", $"UPDATE PROPOSTA SET PRCODPRD = {produtoFgts} WHERE PRNRPROP = {numero}");
            Assert.Equal(numero, Fgts().Single().NumeroProposta);
            // The FGTS count covers one proposal, so the financed sum is its 10120.5.
            Assert.Equal(1, bo.ConsultarEsteiraFGTSQtdProposta(c.Login, hoje, hoje, "", 0, "", "", 0, c.Promotora, 0, 0, 0, 0, "", "", "", sem, 0, "", out financiado, out _));
            Assert.Equal(10120.5, financiado);
            // Lists the consigned pipeline filtered by pipeline type: 'CSG' keeps the proposal on
            // the consigned product, 'FGTS' keeps the moved one, and an empty type keeps both.
            int[] Consignado(string tipoEsteira) => bo.ConsultarEsteiraConsignadoProposta(c.Login, hoje, hoje, "", 0, "", "", 0, c.Promotora, 0, 0, 0, 0, "", "", "", sem, sem, "", 0, 0, 0, true, 0, 10, tipoEsteira).Select(x => x.NumeroProposta).ToArray();
            Assert.Equal(new[] { vinculada }, Consignado("CSG"));
            Assert.Equal(new[] { numero }, Consignado("FGTS"));
            Assert.Equal(new[] { vinculada, numero }, Consignado(""));
            // No benefits-club proposal exists in this scenario, so both the list and the count
            // are empty.
            Assert.Empty(bo.ConsultarEsteiraClubeBeneficiosProposta(c.Login, hoje, hoje, numero, "", "", 0, 0, 0, 0, 0, 0, "", "", "", 0, 0, 10));
            Assert.Equal(0, bo.ConsultarEsteiraClubeBeneficiosQtdProposta(c.Login, hoje, hoje, numero, "", "", 0, 0, 0, 0, 0, 0, "", "", "", 0));

            // The formalization-authenticated proposal of a CPF: only an integrated one with a standard id.
            Assert.Null(bo.ConsultaProposta_AutenticacaoFormalizacao(cliente.DadosCliente.CPF, TipoAutenticacaoFormalizacao.Padrao));
            // An Integrado step on activity 2 makes the proposal qualify, since it has had the
            // standard authentication since creation.
            bo.IncluirEsteiraProposta(numero, TipoSituacaoProposta.Integrado, 0, c.CodigoUsuario, 2, TipoAcaoEsteira.Aprovar, ProcessoEsteira.NaoDefinido);
            Assert.Equal(numero, bo.ConsultaProposta_AutenticacaoFormalizacao(cliente.DadosCliente.CPF, TipoAutenticacaoFormalizacao.Padrao).NumeroProposta);
        }

        /// <summary>
        /// Integration into the back office creates an operation for the client's CPF, with one
        /// balance row per instalment.
        /// </summary>
        [Fact]
        public void IntegrarPropostaNoBackOffice_CriaOperacaoComParcelas()
        {
            var c = new Cenario();
            Cliente cliente = c.NovoCliente();
            int numero = c.NovaProposta(cliente, 3);
            var bo = new BoProposta();
            // Before integration, the proposal is reported as not integrated.
            Assert.False(bo.ConsultaPropostaIntegrada(numero));

            bo.IntegrarPropostaNoBackOffice(numero, c.CodigoUsuario);
            Assert.True(bo.ConsultaPropostaIntegrada(numero));
            // Single() holds because the client's CPF is new to this test, so only this operation
            // matches.
            var operacao = new IXTEREN.Back.BLL.BoOperacao().ConsultarOperacoesTipoProposta("CPF", cliente.DadosCliente.CPF, (int)TipoProposta.Nova).Single();
            Assert.Equal((DateTime.Today, (int)TipoProposta.Nova), (operacao.DataBase, operacao.TipoProposta));
            // Three instalments were created, so three balance rows are expected.
            Assert.Equal(3, new IXTEREN.Back.BLL.BoSaldo().ConsultarSaldoCPF(cliente.DadosCliente.CPF, DateTime.Today, operacao.NumeroOperacao).Count);
        }

        /// <summary>
        /// Lists proposals whose current step is on a given activity of the scenario's own
        /// pipeline.
        /// </summary>
        [Fact]
        public void PropostaSituacao_ListaAsParadasNaAtividade()
        {
            var c = new Cenario();
            int numero = c.NovaProposta(parcelas: 0);
            // The second proposal moves to activity 2 through an Aprovado step.
            int adiante = c.NovaProposta(parcelas: 0);
            new BoProposta().IncluirEsteiraProposta(adiante, TipoSituacaoProposta.Aprovado, 0, c.CodigoUsuario, 2, TipoAcaoEsteira.Aprovar, ProcessoEsteira.NaoDefinido);

            var bo = new BoPropostaSituacao();
            // Activity 1 lists only numero, because adiante's latest step is on activity 2; the
            // pipeline is new, so no other proposal appears.
            Assert.Equal(new[] { numero }, bo.ConsultarPropostasParadasNaSituacao(c.Esteira, 1).Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["PRNRPROP"])));
            Assert.Equal(new[] { adiante }, bo.ConsultarPropostasParadasNaSituacao(c.Esteira, 2).Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["PRNRPROP"])));
            // No proposal reached activity 3, so the table is empty.
            Assert.Empty(bo.ConsultarPropostasParadasNaSituacao(c.Esteira, 3).Tables[0].Rows);
        }

        /// <summary>
        /// Reads a rejected proposal through the workflow, once as its owner and once as another
        /// login.
        /// </summary>
        [Fact]
        public void Workflow_ConsultaPropostaDoUsuarioComObservacoesVisiveis()
        {
            var c = new Cenario();
            int numero = c.NovaProposta(parcelas: 0);
            var bo = new BoProposta();
            int analista = Codigo();
            // A visible note written before the rejection step.
            bo.IncluirObservacaoProposta(numero, "Documento ilegivel", analista, false);
            bo.IncluirEsteiraProposta(numero, TipoSituacaoProposta.Reprovado, 0, analista, 3, TipoAcaoEsteira.Reprovar, ProcessoEsteira.NaoDefinido);
            // Written after the rejection, so this is the note flagged UltimaReprovacao.
            bo.IncluirObservacaoProposta(numero, "Reprovada por documento", analista, false);
            // An internal note, which the user's view leaves out.
            bo.IncluirObservacaoProposta(numero, "Nota interna", analista, true);
            bo.IncluirDocumento(numero, "cnh.png", TipoDocumento.CNH, "png", 10, false, c.CodigoUsuario);

            var wf = new BoPropostaWorkflow();
            ConsultaPropostaResultado r = wf.ConsultarPropostaUsuario(numero, c.Login, c.CodigoUsuario);
            // UltimaObservacao is the last visible note; the internal note written later does not
            // count.
            Assert.Equal((numero, TipoSituacaoProposta.Reprovado, "Reprovada por documento"), (r.Proposta.NumeroProposta, r.SituacaoAtual.SituacaoProposta, r.UltimaObservacao));
            Assert.Equal(new[] { ("Documento ilegivel", false), ("Reprovada por documento", true) }, r.Observacoes.Select(o => (o.Observacao, o.UltimaReprovacao)));
            Assert.Equal("cnh.png", wf.ConsultarDocumentosProposta(numero, TipoDocumento.CNH).Single().NomeArquivo);
            Assert.Empty(wf.ConsultarDocumentosProposta(numero, TipoDocumento.RG));

            // Another login does not see the proposal: an empty result.
            ConsultaPropostaResultado vazio = wf.ConsultarPropostaUsuario(numero, "outro" + c.Login, c.CodigoUsuario);
            // The unlinked login gets a result object with null parts instead of an exception.
            Assert.Null(vazio.Proposta);
            Assert.Null(vazio.SituacaoAtual);
        }

        /// <summary>
        /// The workflow lists employers, orgaos and tables only within what the operator's promoter
        /// is linked to.
        /// </summary>
        [Fact]
        public void Workflow_EmpregadoresOrgaosETabelasDaPromotora()
        {
            var c = new Cenario();
            // Links the promoter and the employer; ListarEmpregadoresPromotora finds the employer
            // through this link.
            new BoEmpregador().IncluirPromotoraEmpregador(c.Promotora, c.Empregador, false, false);
            // Creates one orgao under the employer; its code comes back as text in the list and is
            // converted for the comparison.
            int orgao = new BoOrgao().IncluirOrgao(c.Empregador, Unico("ORGAO"), Unico("EXT"), Unico("AVB"), Unico("RET"), "11222333000181");
            var wf = new BoPropostaWorkflow();
            var operador = new Usuario { Login = c.Login, CodigoUsuario = c.CodigoUsuario, TipoUsuario = TiposAcesso.TipoUsuario.Operador };

            Assert.Equal(new[] { c.Empregador }, wf.ListarEmpregadoresPromotora(operador, c.Promotora).Select(e => e.CodigoEmpregador));
            Assert.Equal(new[] { orgao }, wf.ListarOrgaosPromotora(operador, c.Promotora, c.Empregador).Select(o => Convert.ToInt32(o.Codigo)));
            // Tables are filtered by promoter, employer, proposal type and term, and the
            // scenario's table has term 24.
            Assert.Equal(new[] { c.CodigoTabela }, wf.ConsultarTabelasFinanciamento(c.Promotora, c.Empregador, TipoProposta.Nova, 24).Select(t => t.CodigoTabela));

            // An operator asking for another promoter, or an employer the promoter does not work with, is refused.
            int outraPromotora = NovaPromotora();
            // The operator belongs to the scenario's promoter, so asking for another promoter's
            // lists raises an error.
            Assert.Throws<MsgErroException>(() => wf.ListarEmpregadoresPromotora(operador, outraPromotora));
            Assert.Throws<MsgErroException>(() => wf.ListarOrgaosPromotora(operador, outraPromotora, c.Empregador));
            // A user of type NaoDefinido gets an empty employer list instead of an error, while
            // the orgao list still raises one.
            var interno = new Usuario { Login = c.Login, CodigoUsuario = c.CodigoUsuario, TipoUsuario = TiposAcesso.TipoUsuario.NaoDefinido };
            Assert.Empty(wf.ListarEmpregadoresPromotora(interno, outraPromotora));
            Assert.Throws<MsgErroException>(() => wf.ListarOrgaosPromotora(interno, outraPromotora, c.Empregador));
        }

        /// <summary>
        /// Disbursement options are stored with a computed released value, then read, filtered and
        /// removed by release date.
        /// </summary>
        [Fact]
        public void Desembolso_IncluiOpcoesCalculaLiquidoConsultaEExclui()
        {
            var c = new Cenario();
            int numero = c.NovaProposta(parcelas: 0);
            DateTime dataBase = DateTime.Today;
            // Two options: the first has a 'tac' fee of 30 and another fee of 99, the second has
            // no fee list at all.
            var opcoes = new List<QiTechResponseConsultaDividaCompletaDataDisbursementOptions>
            {
                new QiTechResponseConsultaDividaCompletaDataDisbursementOptions
                {
                    disbursement_date = "2031-01-10", final_disbursement_amount = 9800, issue_amount = 10000, iof_amount = 120.5,
                    contract_fees = new List<QiTechResponseConsultaDividaCompletaDataFees>
                    {
                        new QiTechResponseConsultaDividaCompletaDataFees { fee_amount = 30, fee_type = new QiTechResponseConsultaDividaCompletaDataFeesType { enumerator = "tac" } },
                        new QiTechResponseConsultaDividaCompletaDataFees { fee_amount = 99, fee_type = new QiTechResponseConsultaDividaCompletaDataFeesType { enumerator = "outra" } }
                    }
                },
                new QiTechResponseConsultaDividaCompletaDataDisbursementOptions { disbursement_date = "2031-01-11", final_disbursement_amount = 9700, issue_amount = 10000, iof_amount = 121 }
            };
            var bo = new BoDesembolso();
            // Nothing is stored yet for this proposal and base date.
            Assert.False(bo.ExisteDesembolso(numero, dataBase));
            // After the base date come the instalment 524.25, the club value 10, the transfer 200,
            // the refin 300, a key, and the first and last due dates.
            bo.IncluirDesembolso(opcoes, numero, dataBase, 524.25, 10, 200, 300, "KEY1", new DateTime(2031, 2, 10), new DateTime(2033, 1, 10));

            Assert.True(bo.ExisteDesembolso(numero, dataBase));
            // Options are read back ordered by release date.
            List<Desembolso> lidos = bo.ConsultarDesembolso(numero);
            Assert.Equal(new[] { new DateTime(2031, 1, 10), new DateTime(2031, 1, 11) }, lidos.Select(d => d.DataLiberacao));
            // 9800 - club 10 - IOF 120.50 - TAC 30 - transfer 200 - refin 300
            Assert.Equal((10000.0, 30.0, 120.5, 9139.5, 524.25, 10.0, new DateTime(2031, 2, 10)),
                (lidos[0].ValorEmprestimo, lidos[0].ValorTAC, lidos[0].ValorIOF, lidos[0].ValorLiberado, lidos[0].ValorParcela, lidos[0].ValorClubeBeneficios, lidos[0].DataPrimeiroVencimento));
            // The second option has no fee of its own: 9700 - 10 - 121 - 200 - 300.
            Assert.Equal((0.0, 9069.0), (lidos[1].ValorTAC, lidos[1].ValorLiberado));
            // Filtering by base date and release date finds only the second option.
            Assert.Single(bo.ConsultarDesembolso(numero, dataBase, new DateTime(2031, 1, 11)));
            // A different base date finds nothing.
            Assert.Empty(bo.ConsultarDesembolso(numero, dataBase.AddDays(-1)));

            // Removes only the option with the given release date.
            bo.ExcluirDesembolso(numero, dataBase, new DateTime(2031, 1, 10));
            Assert.Equal(new DateTime(2031, 1, 11), bo.ConsultarDesembolso(numero).Single().DataLiberacao);
            // The overload without a release date removes the remaining options for the base date.
            bo.ExcluirDesembolso(numero, dataBase);
            Assert.False(bo.ExisteDesembolso(numero, dataBase));
        }

        /// <summary>
        /// Builds a checklist detail list carrying the same checklist id on each item, from tuples
        /// of document type, mandatory flag and pipeline situation code.
        /// </summary>
        private static DocumentoDetalhes Itens(int id, params (TipoDocumento tipo, bool obrigatorio, string situacao)[] itens) =>
            new DocumentoDetalhes(itens.Select(i => new DocumentoDetalhe { ID = id, TipoDocumento = i.tipo, Obrigatorio = i.obrigatorio, SituacaoEsteira = i.situacao }).ToList());

        /// <summary>
        /// Creates a checklist, renames it twice with new details each time, and checks that an
        /// empty detail list is refused.
        /// </summary>
        [Fact]
        public void DocumentosObrigatorios_IncluiRenomeiaETrocaOChecklist()
        {
            var bo = new BoDocumentosObrigatorios();
            string nome = Unico("Checklist");
            int usuario = Codigo();
            // Returns the new checklist id, positive on success.
            int id = bo.IncluirDocumentosObrigatorios(nome, usuario);
            Assert.True(id > 0);
            DocumentoObrigatorio lido = bo.ConsultarDocumentoObrigatorio(id);
            // A new checklist has the creator's code and no details.
            Assert.Equal((nome, usuario, 0), (lido.Nome, lido.CodigoUsuarioCadastro, lido.Detalhes.Count));
            // Searches by the first 12 characters, 'Checklist ' plus two hex digits, which other
            // checklists may share; hence Contains rather than Single.
            Assert.Contains(bo.ConsultarListaDocumentosObrigatorios(nome.Substring(0, 12)), d => d.ID == id);

            // Each rename returns the next sequence, 1 and then 2, and the details are saved under
            // that sequence.
            int seq = bo.AlterarDocumentosObrigatorios(id, nome + " v2", usuario);
            bo.AtualizarDocumentosObrigatoriosDetalhes(Itens(id, (TipoDocumento.RG, true, "SIM"), (TipoDocumento.Selfie, false, "APR")), seq);
            Assert.Equal(1, seq);
            Assert.Equal(nome + " v2", bo.ConsultarDocumentoObrigatorio(id).Nome);
            Assert.Equal(new[] { (TipoDocumento.RG, true, "SIM"), (TipoDocumento.Selfie, false, "APR") },
                bo.ConsultarDocumentoDetalhes(id).Select(d => (d.TipoDocumento, d.Obrigatorio, d.SituacaoEsteira)));

            int seq2 = bo.AlterarDocumentosObrigatorios(id, nome + " v3", usuario);
            bo.AtualizarDocumentosObrigatoriosDetalhes(Itens(id, (TipoDocumento.CNH, true, "AND")), seq2);
            Assert.Equal(2, seq2);
            // Saving details under the new sequence replaces the earlier items, leaving only the
            // CNH.
            Assert.Equal(TipoDocumento.CNH, bo.ConsultarDocumentoObrigatorio(id).Detalhes.Single().TipoDocumento);

            // An empty checklist is refused and the stored one stays.
            Assert.ThrowsAny<Exception>(() => bo.AtualizarDocumentosObrigatoriosDetalhes(new DocumentoDetalhes(), 3));
            // After the failed save, the CNH item is still the only one.
            Assert.Single(bo.ConsultarDocumentoDetalhes(id));
            // An unknown id returns null.
            Assert.Null(bo.ConsultarDocumentoObrigatorio(-1));
        }

        /// <summary>
        /// Validates a proposal's attachments against the checklist items for its current
        /// situation.
        /// </summary>
        [Fact]
        public void DocumentosObrigatorios_ValidaOsAnexosDaSituacaoAtual()
        {
            var bo = new BoDocumentosObrigatorios();
            int id = bo.IncluirDocumentosObrigatorios(Unico("Checklist DO2"), 1);
            // Mandatory RG and selfie in 'SIM', mandatory proof of income in 'APR', and an
            // optional CCB in 'SIM'; AlterarDocumentosObrigatorios supplies the sequence the
            // details are saved under.
            bo.AtualizarDocumentosObrigatoriosDetalhes(Itens(id, (TipoDocumento.RG, true, "SIM"), (TipoDocumento.Selfie, true, "SIM"),
                (TipoDocumento.Comprovante_Renda, true, "APR"), (TipoDocumento.CCB, false, "SIM")), bo.AlterarDocumentosObrigatorios(id, Unico("Checklist DO2"), 1));
            // The product of this scenario points at the checklist.
            var c = new Cenario(idDocumentosObrigatorios: id);
            int numero = c.NovaProposta(parcelas: 0);
            var proposta = new BoProposta();

            // In 'SIM' an identity document and the selfie are required; a CNH stands for the RG.
            Assert.False(bo.ValidarCheckListDocumentosObrigatorios(numero));
            // With no attachment, the new proposal in Simulacao fails the check.
            proposta.IncluirDocumento(numero, "cnh.pdf", TipoDocumento.CNH, "pdf", 10, false, 1);
            // The CNH covers the identity item, but the selfie is still missing.
            Assert.False(bo.ValidarCheckListDocumentosObrigatorios(numero));
            proposta.IncluirDocumento(numero, "selfie.jpg", TipoDocumento.Selfie, "jpg", 10, false, 1);
            // Both mandatory 'SIM' items are now covered; the optional CCB is not needed.
            Assert.True(bo.ValidarCheckListDocumentosObrigatorios(numero));

            // In 'APR' the proof of income is required.
            proposta.IncluirEsteiraProposta(numero, TipoSituacaoProposta.Aprovado, 0, 1, 2, TipoAcaoEsteira.Aprovar, ProcessoEsteira.NaoDefinido);
            // The current situation is now Aprovado, and its proof-of-income item has no
            // attachment.
            Assert.False(bo.ValidarCheckListDocumentosObrigatorios(numero));

            // A product without a checklist lets every proposal through.
            Assert.True(bo.ValidarCheckListDocumentosObrigatorios(new Cenario().NovaProposta(parcelas: 0)));
        }

        /// <summary>
        /// Batch-capture control rows are inserted per file line, updated in full or by status, and
        /// read by file and by line.
        /// </summary>
        [Fact]
        public void ControleCapturaLote_InsereAtualizaEConsultaPorArquivo()
        {
            var bo = new BoControleCapturaLote();
            int arquivo = Codigo();
            ControleCapturaLote Linha(int n) => new ControleCapturaLote
            {
                IdArquivo = arquivo, NumeroLinhaArquivo = n, FaseAtual = 1, StatusFaseAtual = "PENDENTE", NomeFaseAtual = "Leitura",
                NomeCliente = "CLIENTE " + n, CPF = Comum.NovoCpf(), DataNascimento = new DateTime(1970, 1, n), Matricula = "MAT" + n, ValorMargem = 100 * n,
                UsuarioCaptura = "captura", Sexo = "F", Renda = 3000.5
            };
            bo.InserirControle(Linha(1));
            bo.InserirControle(Linha(2));

            // The rows of one file come back ordered by line number.
            List<ControleCapturaLote> linhas = bo.ConsultarControlesPorIdArquivo(arquivo);
            Assert.Equal(new[] { 1, 2 }, linhas.Select(l => l.NumeroLinhaArquivo));
            Assert.Equal(("CLIENTE 2", new DateTime(1970, 1, 2), "MAT2", 200.0, "PENDENTE", "F", 3000.5),
                (linhas[1].NomeCliente, linhas[1].DataNascimento, linhas[1].Matricula, linhas[1].ValorMargem, linhas[1].StatusFaseAtual, linhas[1].Sexo, linhas[1].Renda));

            ControleCapturaLote segunda = linhas[1];
            segunda.NomeCliente = "CLIENTE DOIS";
            segunda.NumeroProposta = 4321;
            // The cleared birth date is stored as no date and reads back as DateTime.MinValue.
            segunda.DataNascimento = null;
            // The full update writes the name, the proposal number and the cleared date.
            bo.AtualizarControle(segunda);
            bo.AtualizarStatusControle(arquivo, 2, 3, "OK", "Proposta");
            ControleCapturaLote lida = bo.ConsultarControlesPorIdArquivo(arquivo, 2).Single();
            Assert.Equal(("CLIENTE DOIS", 4321, 3, "OK", "Proposta", DateTime.MinValue), (lida.NomeCliente, lida.NumeroProposta, lida.FaseAtual, lida.StatusFaseAtual, lida.NomeFaseAtual, lida.DataNascimento));
            Assert.Equal(("CLIENTE 1", 1), (bo.ConsultarControlesPorIdArquivo(arquivo, 1).Single().NomeCliente, bo.ConsultarControlesPorIdArquivo(arquivo, 1).Single().FaseAtual));
            // A file id no insert used returns an empty list.
            Assert.Empty(bo.ConsultarControlesPorIdArquivo(-arquivo));
        }
    }
}
