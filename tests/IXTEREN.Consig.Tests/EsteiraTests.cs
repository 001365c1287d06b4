/*
 * Integration tests that drive the Consig pipeline (esteira) business objects against the real
 * databases. They cover pipeline storage, activity validation, JSON export and import,
 * formalization records, SAA history, system parameters and stall rules, and the workflow classes
 * that move proposals between activities. Most tests share the activity template from Atividades
 * and a Cenario fixture: an employer, a promoter whose login rows are inserted by raw SQL, and a
 * product and financing table bound to a fresh pipeline. Names and ids carry random GUID fragments
 * so runs don't collide with rows left in the shared database. Tests that change global state
 * restore it in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using IXTEREN.Acesso.DML;
using IXTEREN.Clientes;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.Services;
using IXTEREN.Dados;
using IXTEREN.Padrao.Exceptions;
using Xunit;
using static IXTEREN.Consig.DML.TiposConsig;
using Produto = IXTEREN.Consig.DML.Produto;
using TipoAcaoProcessoEsteira = IXTEREN.Padrao.Tipos.TipoAcaoProcessoEsteira;
using TipoDocumento = IXTEREN.Consig.DML.TiposConsig.TipoDocumento;
using TipoProposta = IXTEREN.Consig.DML.TiposConsig.TipoProposta;

namespace IXTEREN.Consig.Tests
{
    /// <summary>Pipelines (esteira), their stall rules, formalization, SAA/BPO steps and the system parameters.</summary>
    public class EsteiraTests
    {
        /// <summary>
        /// Shared source for user codes, proposal numbers, contract suffixes and formalization ids.
        /// The ranges used, such as 100000000..999999999, always give nine-digit values.
        /// </summary>
        private static readonly Random Aleatorio = new Random();

        /// <summary>
        /// The "N" GUID format has no hyphens, so this appends eight hex characters, as in
        /// Unico("Regra") giving "Regra 3f9a0c1b". Unique names keep NomeEsteiraEmUso checks and
        /// Single lookups by name from matching rows left by earlier runs.
        /// </summary>
        private static string Unico(string prefixo) => prefixo + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>1 awaits external approval (phase 1): approve to 2, reject to 3, pend to 4; 2 and 3 end the flow, 4 approves
        /// back to 1.</summary>
        private static AtividadesEsteira Atividades(bool validaFase = false, string horaMaxima = "23:59", bool aprovacaoConsecutiva = true)
        {
            // Activity 1 sets AtividadeAPRF as well as AtividadeAPR; the export test expects it to
            // be written as the string "2". AtividadePEN takes a string, while AtividadeAPR and
            // AtividadeREP take ints.
            return new AtividadesEsteira
            {
                new AtividadeEsteira
                {
                    // Only activity 1 carries a ProcessoEsteira, so it is the activity that import
                    // keeps or clears depending on ProcessosDisponiveis. Its reject and pend
                    // branches point to 3 and 4 with their own situation codes.
                    NumeroAtividade = 1, DescricaoAtividade = "Aguarda aprovacao", NumeroFase = 1,
                    ProcessoEsteira = ProcessoEsteira.LanlaLorAguardaAprovacaoExterna,
                    AcaoProcessoEsteira = TipoAcaoProcessoEsteira.Aprovar, AtividadeAPR = 2, AtividadeAPRF = 2, SituacaoAPR = "APR",
                    AcaoRepProcessoEsteira = TipoAcaoProcessoEsteira.Aprovar, AtividadeREP = 3, SituacaoREP = "REP",
                    AcaoPenProcessoEsteira = TipoAcaoProcessoEsteira.Aprovar, AtividadePEN = "4", SituacaoPEN = "PEN",
                    ValidaFase = validaFase, HoraMaximaAprovacao = horaMaxima, PermiteAprovacaoConsecutiva = aprovacaoConsecutiva,
                    PermiteRetornoFluxo = true, DescricaoVisualizacaoExterna = "Em analise"
                },
                new AtividadeEsteira { NumeroAtividade = 2, DescricaoAtividade = "Aprovada", NumeroFase = 2 },
                new AtividadeEsteira { NumeroAtividade = 3, DescricaoAtividade = "Reprovada", NumeroFase = 2 },
                new AtividadeEsteira
                {
                    NumeroAtividade = 4, DescricaoAtividade = "Pendente", NumeroFase = 1, OcultaUsuarioExterno = true,
                    AcaoProcessoEsteira = TipoAcaoProcessoEsteira.Aprovar, AtividadeAPR = 1, SituacaoAPR = "AND", PermiteAprovacaoConsecutiva = true
                }
            };
        }

        /// <summary>
        /// Creates a pipeline under a unique name and stores the given activities, or the default
        /// template when null is passed. It returns the new pipeline code.
        /// </summary>
        private static int NovaEsteira(AtividadesEsteira atividades = null)
        {
            var bo = new BoEsteira();
            int codigo = bo.IncluirEsteira(new Esteira { NomeEsteira = Unico("Esteira teste") });
            bo.AtualizarAtividadesEsteira(codigo, "teste", atividades ?? Atividades());
            return codigo;
        }

        /// <summary>
        /// Runs raw SQL on the connection of the named system. GetDataSet is used here for INSERT
        /// and UPDATE statements as well, and its result is discarded.
        /// </summary>
        private static void Sql(string sistema, string sql) => FactoryDados.CreateDALDados(sistema).GetDataSet("", sql);

        /// <summary>
        /// A promoter with a login (origin 'P' of product Consignado, and a user record), and a financing table of a
        /// product running on a new pipeline: the proposals registered on that table run on it.
        /// </summary>
        private sealed class Cenario
        {
            /// <summary>
            /// Codes returned by the inserts in the constructor. Esteira is the pipeline the
            /// scenario's product runs on, and IdTabela is the table id NovaProposta registers
            /// proposals against.
            /// </summary>
            public readonly int Promotora, Empregador, Esteira, IdTabela;
            /// <summary>
            /// A random nine-digit code written straight into USUARIO, so it doesn't come from any
            /// generated key.
            /// </summary>
            public readonly int CodigoUsuario = Aleatorio.Next(100000000, 999999999);
            /// <summary>
            /// "est" plus ten hex characters gives a 13-character login. The same login goes into
            /// both inserted rows and into every Usuario this scenario builds.
            /// </summary>
            public readonly string Login = "est" + Guid.NewGuid().ToString("N").Substring(0, 10);

            /// <summary>
            /// Each step uses codes from the ones before it. The login rows need the promoter code,
            /// the product needs the pipeline code, and the table needs the product code.
            /// </summary>
            public Cenario()
            {
                // NovaProposta's 24-month term falls within PrazoMaximo 96, and its installment of
                // 52.4 falls within the 50..5000 range set here.
                Empregador = new BoEmpregador().IncluirEmpregador(new Empregador
                {
                    LayoutConsignacao = IXTEREN.Padrao.Tipos.LayoutConsignacao._38, NomeEmpregador = Unico("EMPREGADOR"), CNPJ = "44555666000102",
                    PercentualMargem = 35, ValorMinimoParcela = 50, ValorMaximoParcela = 5000, DiaCorte = 15, DiaVencimento = 10, PrazoMaximo = 96
                });
                // Many positional arguments. Two of them are unique codes built with Unico, so
                // every run gets its own promoter identifiers.
                Promotora = new BoPromotora().IncluirPromotora("0", Unico("Promotora"), "11222333000181", "01001000", "Rua A", "10", "", "Centro",
                    "Sao Paulo", "SP", "11", "33334444", "11", "999998888", new List<string> { "a@x.com" }, 0, Unico("EXT"), Unico("RET"), true, false,
                    "341", "1234", "56789", "0", "teste", "Gerente", "", "", "", "", null);
                // Links the login to the promoter as origin type 'P' of product 1 in the access
                // database. The formalization test expects a login without such a row to be
                // refused with "não localizado".
                Sql("BPOACECONSIG", $"INSERT INTO ORIGEM_USUARIO (OUPRODUTO, OULOGIN, OUTPORIG, OUCODORIG) VALUES (1, '{Login}', 'P', '{Promotora}')");
                // User row in the Consig database with the same login and code. New proposals
                // record this code, and the consecutive-approval check compares the acting user's
                // code against it.
                Sql("BPOCONSIG", $"INSERT INTO USUARIO (USCODUSU, USLOGIN, USNOMEUSU) VALUES ({CodigoUsuario}, '{Login}', 'Usuario {Login}')");
                // A fresh pipeline with the default activities. Only this scenario's product
                // points to it, so TrocarAtividades affects this scenario's proposals only.
                Esteira = NovaEsteira();
                // The product of type EmprestimoConsignado is bound to the new pipeline. Its
                // operation range of 100..100000 covers the 1000 that NovaProposta requests.
                int produto = new BoProduto().IncluirProduto(new Produto
                {
                    NomeProduto = Unico("Produto esteira"), TipoProduto = TipoProduto.EmprestimoConsignado, CodigoEsteira = Esteira,
                    IdadeMinima = 18, IdadeMaxima = 80, ValorMinimoOperacao = 100, ValorMaximoOperacao = 100000
                });
                // "T" plus eight hex characters keeps the table code unique for each scenario.
                string codigoTabela = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
                var boTabela = new BoTabelaFinanciamento();
                // Registers the table for product group 1, this promoter and this employer, with a
                // 24-month term, coefficient 0.0518 and a rate of 1.8.
                boTabela.IncluirTabelaFinanciamento(1, Promotora.ToString(), Empregador, "teste", new TabelaFinanciamento
                {
                    CodigoProduto = produto, CodigoTabela = codigoTabela, NomeTabela = "Tabela " + codigoTabela, Prazo = 24,
                    Coeficiente = 0.0518, Taxa = 1.8, ExibirTabelaSimulacao = true
                });
                // Single throws unless exactly one table exists for this promoter and employer
                // pair. The promoter is new in every scenario, so one table is expected.
                IdTabela = boTabela.ConsultarTabelasFinanciamento(1, Promotora.ToString(), Empregador).Single().ID;
            }

            /// <summary>
            /// The given phases become the user's alcada phases, and with no arguments the array is
            /// empty. When ValidaFase is set on the current activity, Usuario("01") may act on
            /// phase-1 steps while Usuario("02") is refused.
            /// </summary>
            public Usuario Usuario(params string[] fases) =>
                new Usuario { Login = Login, CodigoUsuario = CodigoUsuario, AlcadaUsuario = new AlcadaUsuario { Fases = fases } };

            /// <summary>A proposal at activity 1 ('CAD'), registered by this scenario's user.</summary>
            public int NovaProposta(string idExterno = "") =>
                new BoProposta().IncluirPropostaConsignado(OrigemProposta.TelaConsignado, DateTime.Today, 0, 0, TipoProposta.Nova, IdTabela, "0",
                    Promotora.ToString(), "0", "0", "0", Empregador, 0, "CT" + Aleatorio.Next(100000, 999999), 1000, 0, 1000, 1000, 0, 0, 0, 0,
                    1.8, 23.87, 1.8, 23.87, 1.8, 23.87, 1.9, 25.34, 24, 52.4, 1257.6, DateTime.Today.AddMonths(1), DateTime.Today.AddMonths(24),
                    TipoSituacaoProposta.Cadastro, false, idExterno, 0, CodigoUsuario, 0, "", 0, TipoAutenticacaoFormalizacao.Padrao, "");

            /// <summary>
            /// Rewrites the activities of the scenario pipeline in place. Proposals already sitting
            /// at activity 1 then follow the new rules, which is how tests change the permissions
            /// of a live proposal.
            /// </summary>
            public void TrocarAtividades(AtividadesEsteira atividades) => new BoEsteira().AtualizarAtividadesEsteira(Esteira, "teste", atividades);
        }

        /// <summary>
        /// Reads the activity number where the proposal currently sits. Tests use it after each
        /// workflow call to check where the proposal moved.
        /// </summary>
        private static int AtividadeAtual(int numeroProposta) => new BoEsteira().ConsultarAtividadeEsteiraProposta(numeroProposta).NumeroAtividade;

        /// <summary>
        /// Round-trips one pipeline through storage. It checks that every activity field survives,
        /// then renames, lists, paginates, exports to CSV and builds the diagram.
        /// </summary>
        [Fact]
        public void Esteira_IncluiAtividadesAlteraEConsulta()
        {
            var bo = new BoEsteira();
            string nome = Unico("Esteira ES1");
            int codigo = bo.IncluirEsteira(new Esteira { NomeEsteira = nome });
            Assert.True(codigo > 0);
            bo.AtualizarAtividadesEsteira(codigo, "teste", Atividades(validaFase: true));

            var atividades = bo.ConsultarAtividadesEsteira(codigo);
            // Activities come back in the order 1, 2, 3, 4.
            Assert.Equal(new[] { 1, 2, 3, 4 }, atividades.Select(a => a.NumeroAtividade));
            var primeira = bo.ConsultarAtividadeEsteira(codigo, 1);
            Assert.Equal(ProcessoEsteira.LanlaLorAguardaAprovacaoExterna, primeira.ProcessoEsteira);
            Assert.Equal(TipoAcaoProcessoEsteira.Aprovar, primeira.AcaoProcessoEsteira);
            Assert.Equal((2, 3, "4", "PEN"), (primeira.AtividadeAPR, primeira.AtividadeREP, primeira.AtividadePEN, primeira.SituacaoPEN));
            Assert.True(primeira.ValidaFase && primeira.PermiteRetornoFluxo && primeira.PermiteAprovacaoConsecutiva);
            Assert.Equal(("Em analise", "23:59"), (primeira.DescricaoVisualizacaoExterna, primeira.HoraMaximaAprovacao));
            Assert.True(bo.ConsultarAtividadeEsteira(codigo, 4).OcultaUsuarioExterno);
            // The well-formed template passes validation. The message is passed to Assert.True so
            // that any failure shows the reason.
            Assert.True(BoEsteira.ValidarAtivadadesEsteira(atividades, out string mensagem), mensagem);

            string novoNome = Unico("Esteira ES1 alterada");
            bo.AlterarEsteira(new Esteira { CodigoEsteira = codigo, NomeEsteira = novoNome });
            Assert.Equal(novoNome, bo.ConsultarEsteira(codigo).NomeEsteira);
            Assert.Contains(bo.ConsultarListaEsteiras(), e => e.CodigoEsteira == codigo);
            // The in-use check ignores case and trailing spaces: the new name in upper case with a
            // trailing space still counts as taken.
            Assert.True(bo.NomeEsteiraEmUso(novoNome.ToUpperInvariant() + " "));
            // After the rename, the old name is no longer reported as in use.
            Assert.False(bo.NomeEsteiraEmUso(nome));
            // A count filtered by the new name finds exactly this one pipeline.
            Assert.Equal(1, bo.ConsultarEsteira_QtdListaPaginada(0, novoNome));
            Assert.Equal(codigo, bo.ConsultarEsteira_ListaPaginada(codigo, "", 0, 10).Single().CodigoEsteira);
            // The CSV dataset's first table has an EMCODEST column that holds the pipeline code.
            Assert.Contains(bo.GetDataSetToCSV("teste").Tables[0].Rows.Cast<System.Data.DataRow>(), r => Convert.ToInt32(r["EMCODEST"]) == codigo);

            // The diagram text has a title line with the code and name, and one line of the form
            // ":number - description;" for each activity.
            string diagrama = BoEsteira.GerarDiagramaEsteira(atividades);
            Assert.Contains("title " + codigo + " - " + novoNome, diagrama);
            Assert.Contains(":1 - Aguarda aprovacao;", diagrama);
            Assert.Contains(":2 - Aprovada;", diagrama);
        }

        [Fact]
        public void Esteira_AtividadesRejeitadasOuComFalhaNaoMudamAsGravadas()
        {
            // Removing activity 1 leaves the set with no start, and the message names number 1.
            var semInicio = Atividades();
            semInicio.RemoveAll(a => a.NumeroAtividade == 1);
            Assert.False(BoEsteira.ValidarAtivadadesEsteira(semInicio, out string mensagem));
            Assert.Contains("atividade com o número 1", mensagem);

            // Two faults at once: activity 1 rejects to a missing activity 9, and activity 2 now
            // approves back to 1 while 1 approves to 2, which forms a loop.
            var comLoop = Atividades();
            comLoop[0].AtividadeREP = 9;
            comLoop[1].AcaoProcessoEsteira = TipoAcaoProcessoEsteira.Aprovar;
            comLoop[1].AtividadeAPR = 1;
            comLoop[1].SituacaoAPR = "APR";
            Assert.False(BoEsteira.ValidarAtivadadesEsteira(comLoop, out mensagem));
            Assert.Contains("não existe a atividade 9", mensagem);
            Assert.Contains("Loop nas atividades", mensagem);
            // The message starts with a header counting both faults, so validation gathers every
            // inconsistency into one HTML message instead of stopping at the first.
            Assert.StartsWith("<h4>2 inconsistência(s)", mensagem);

            // A duplicated activity number fails on insert; the transaction keeps the stored activities.
            var bo = new BoEsteira();
            // The duplicate is activity number 2, already present in the template.
            int codigo = NovaEsteira();
            var duplicadas = Atividades();
            duplicadas.Add(new AtividadeEsteira { NumeroAtividade = 2, DescricaoAtividade = "Duplicada", NumeroFase = 1 });
            Assert.ThrowsAny<Exception>(() => bo.AtualizarAtividadesEsteira(codigo, "teste", duplicadas));
            // After the failed save the pipeline still has its original four activities.
            Assert.Equal(4, bo.ConsultarAtividadesEsteira(codigo).Count);
            // An unknown code returns null instead of throwing.
            Assert.Null(bo.ConsultarEsteira(-1));
        }

        // With EsteiraArquivoConversor and RegistroAuditoriaImportacao.
        [Fact]
        public void Esteira_ExportaEImportaComoNovaESobrescrevendo()
        {
            var bo = new BoEsteira();
            int origem = NovaEsteira(Atividades(validaFase: true, horaMaxima: "18:00"));
            // Exports the pipeline as a JSON model. Besides the code, it takes a timestamp and two
            // labels, "CONSIG" and "HML".
            string json = bo.ExportarModeloEsteira(origem, new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc), "CONSIG", "HML");
            // Relies on the exact text layout, with the key, a colon and a space, and the value
            // quoted as a string.
            Assert.Contains("\"AtividadeAprf\": \"2\"", json);

            // Converts the enum to the string form that import compares against
            // ProcessosDisponiveis.
            string processo = ConverterProcessoEsteira(ProcessoEsteira.LanlaLorAguardaAprovacaoExterna);
            var opcoes = new OpcoesImportacaoEsteira
            {
                Json = json, Nome = Unico("Importada"), NomeArquivo = "esteira.json", TamanhoArquivo = json.Length,
                Modo = ModoImportacaoEsteira.Novo, LoginUsuario = "teste", ProcessosDisponiveis = new List<string> { processo }
            };
            // Novo mode creates a separate pipeline, so the returned code differs from the source.
            var resultado = bo.ImportarModeloEsteira(opcoes);
            Assert.NotEqual(origem, resultado.CodigoEsteira);
            Assert.Equal((4, 0), (resultado.QuantidadeAtividades, resultado.ProcessosOmitidos.Count));
            // The audit text lists its fields in a fixed order separated by semicolons. Here it is
            // mode NOVO, four activities and zero omitted processes.
            Assert.Equal($"acao=ImportacaoEsteira; resultado=OK; arquivo=esteira.json; tamanho={json.Length}; origem={origem}; destino={resultado.CodigoEsteira}; modo=NOVO; nome={opcoes.Nome}; atividades=4; omitidos=0",
                resultado.ObservacaoAuditoria);
            Assert.Equal(opcoes.Nome, bo.ConsultarEsteira(resultado.CodigoEsteira).NomeEsteira);
            var importada = bo.ConsultarAtividadeEsteira(resultado.CodigoEsteira, 1);
            // The copy keeps activity 1's process, hour limit "18:00", pending target "4" and
            // phase check.
            Assert.Equal((ProcessoEsteira.LanlaLorAguardaAprovacaoExterna, "18:00", "4", true),
                (importada.ProcessoEsteira, importada.HoraMaximaAprovacao, importada.AtividadePEN, importada.ValidaFase));

            // Overwriting the copy with a process this base does not know: the activity loses it, the result is AVISO.
            opcoes.Modo = ModoImportacaoEsteira.Sobrescrever;
            opcoes.CodigoDestino = resultado.CodigoEsteira;
            opcoes.ProcessosDisponiveis = new List<string>();
            // Sobrescrever mode writes onto CodigoDestino and returns that same code.
            var sobrescrita = bo.ImportarModeloEsteira(opcoes);
            Assert.Equal(resultado.CodigoEsteira, sobrescrita.CodigoEsteira);
            Assert.Equal(new[] { processo }, sobrescrita.ProcessosOmitidos);
            Assert.Contains("resultado=AVISO", sobrescrita.ObservacaoAuditoria);
            Assert.Contains("modo=SOBRESCRITA", sobrescrita.ObservacaoAuditoria);
            // The dropped process leaves activity 1 with NaoDefinido, while the count of four
            // activities stays the same.
            Assert.Equal(ProcessoEsteira.NaoDefinido, bo.ConsultarAtividadeEsteira(resultado.CodigoEsteira, 1).ProcessoEsteira);
            Assert.Equal(4, bo.ConsultarAtividadesEsteira(resultado.CodigoEsteira).Count);
        }

        [Fact]
        public void Esteira_ImportacaoRecusadaNaoGrava()
        {
            var bo = new BoEsteira();
            int origem = NovaEsteira();
            // Exporting an unknown pipeline code raises a warning exception.
            Assert.Throws<MsgWarningException>(() => bo.ExportarModeloEsteira(-1, DateTime.UtcNow, "CONSIG", "HML"));
            string json = bo.ExportarModeloEsteira(origem, DateTime.UtcNow, "CONSIG", "HML");
            string nomeOrigem = bo.ConsultarEsteira(origem).NomeEsteira;

            // Names are compared trimmed and without regard to case, so the source name in lower
            // case with a leading space counts as a duplicate.
            var duplicado = Assert.Throws<FalhaImportacaoEsteiraException>(() => bo.ImportarModeloEsteira(
                new OpcoesImportacaoEsteira { Json = json, Nome = " " + nomeOrigem.ToLowerInvariant(), Modo = ModoImportacaoEsteira.Novo }));
            Assert.Equal(MotivoFalhaImportacaoEsteira.NomeDuplicado, duplicado.Motivo);

            // Overwrite mode with destination -1 is refused as an invalid destination.
            var destino = Assert.Throws<FalhaImportacaoEsteiraException>(() => bo.ImportarModeloEsteira(
                new OpcoesImportacaoEsteira { Json = json, Nome = Unico("Destino"), Modo = ModoImportacaoEsteira.Sobrescrever, CodigoDestino = -1 }));
            Assert.Equal(MotivoFalhaImportacaoEsteira.DestinoInvalido, destino.Motivo);

            // Renumbering activity 1 to 7 leaves the model without a start activity. The Replace
            // depends on the exported text matching exactly.
            string semInicio = json.Replace("\"NumeroAtividade\": 1,", "\"NumeroAtividade\": 7,");
            string nome = Unico("Sem inicio");
            var invalidas = Assert.Throws<FalhaImportacaoEsteiraException>(() => bo.ImportarModeloEsteira(
                new OpcoesImportacaoEsteira { Json = semInicio, Nome = nome, Modo = ModoImportacaoEsteira.Novo }));
            Assert.Equal(MotivoFalhaImportacaoEsteira.AtividadesInvalidas, invalidas.Motivo);

            // String.Replace changes every "Fase": 2 entry to 10. This failure surfaces as
            // MsgErroException rather than FalhaImportacaoEsteiraException.
            string faseInvalida = json.Replace("\"Fase\": 2,", "\"Fase\": 10,");
            Assert.Throws<MsgErroException>(() => bo.ImportarModeloEsteira(
                new OpcoesImportacaoEsteira { Json = faseInvalida, Nome = nome, Modo = ModoImportacaoEsteira.Novo }));
            // The name stays free, so neither refused import stored a pipeline.
            Assert.False(bo.NomeEsteiraEmUso(nome));
        }

        [Fact]
        public void Formalizacao_IncluiAlteraETrocaAsTags()
        {
            var bo = new BoFormalizacao();
            string nome = Unico("Formalizacao");
            // Id 0 inserts a new record and returns its id. Passing an existing id updates that
            // record and returns the same id, as asserted below.
            int id = bo.IncluirFormalizacao(0, nome, "CCB", "PDF", "tpl-1", "pasta-1", true, false, true,
                new FormalizacaoTAGs { new FormalizacaoTAG { Chave = "NOME" }, new FormalizacaoTAG { Chave = "CPF" } }, "teste");
            Assert.True(id > 0);
            var lida = bo.ConsultarFormalizacao(id);
            Assert.Equal((nome, "CCB", "PDF", "tpl-1", "pasta-1", "teste"),
                (lida.NomeFormalizacao, lida.NomeDocumento, lida.TipoDocumento, lida.IDTemplate, lida.IDPasta, lida.LoginUsuario));
            Assert.Equal((true, false, true), (lida.CapturarSelfie, lida.CapturarDocumentoIdentificacao, lida.CapturarLiveness));
            // TAGs come back ordered by key, so CPF comes before NOME even though they were given
            // as NOME, CPF.
            Assert.Equal(new[] { "CPF", "NOME" }, lida.TAGs.Select(t => t.Chave));

            // An update keeps the folder and leaves exactly the TAGs given.
            Assert.Equal(id, bo.IncluirFormalizacao(id, nome, "Termo", "PDF", "tpl-2", "pasta-2", false, true, false,
                new FormalizacaoTAGs { new FormalizacaoTAG { Chave = "VALOR" } }, "outro"));
            lida = bo.ConsultarFormalizacao(id);
            // IDPasta stays "pasta-1" even though "pasta-2" was passed. The document name,
            // template and capture flags are updated.
            Assert.Equal(("Termo", "tpl-2", "pasta-1"), (lida.NomeDocumento, lida.IDTemplate, lida.IDPasta));
            Assert.Equal((false, true, false), (lida.CapturarSelfie, lida.CapturarDocumentoIdentificacao, lida.CapturarLiveness));
            // The stored TAG list is replaced by the given one, not merged with it.
            Assert.Equal(new[] { "VALOR" }, lida.TAGs.Select(t => t.Chave));
            Assert.Contains(bo.ConsultarListaFormalizacao(), f => f.IDFormalizacao == id && f.NomeDocumento == "Termo");

            // With a null folder and an empty TAG collection, every TAG is removed.
            bo.IncluirFormalizacao(id, nome, "Termo", "PDF", "tpl-2", null, false, true, false, new FormalizacaoTAGs(), "outro");
            Assert.Empty(bo.ConsultarFormalizacao(id).TAGs);
            // An unknown id returns null.
            Assert.Null(bo.ConsultarFormalizacao(-1));
        }

        [Fact]
        public void SAA_RegistraEConsultaHistorico()
        {
            var bo = new BoSAA();
            // A random proposal number; no proposal row is created for it, and the SAA calls are
            // expected to work without one.
            int numeroProposta = Aleatorio.Next(100000000, 999999999);
            string idSaa = Guid.NewGuid().ToString("N").Substring(0, 20);
            string ade = "ADE" + numeroProposta;
            // The first entry has no ADE. The second, Averbado, carries the value 1500.5 and the
            // ADE.
            bo.IncluirSituacaoPropostaSAA(numeroProposta, "teste", SAASituacaoAverbacao.Aguardando_Processamento, 0, "Enviado", idSaa, null);
            bo.IncluirSituacaoPropostaSAA(numeroProposta, "teste", SAASituacaoAverbacao.Averbado, 1500.5, "Averbado", idSaa, ade);

            // The current situation is the latest entry recorded.
            var atual = bo.ConsultarSituacaoPropostaSAA(numeroProposta);
            Assert.Equal((numeroProposta, SAASituacaoAverbacao.Averbado, 1500.5, "Averbado", idSaa, ade),
                (atual.NumeroProposta, atual.SituacaoAverbacao, atual.ValorAverbado, atual.Mensagem, atual.IDSAA, atual.NumeroADE));
            var historico = bo.ConsultarHistoricoPropostaSAA(numeroProposta);
            Assert.Equal(new[] { SAASituacaoAverbacao.Aguardando_Processamento, SAASituacaoAverbacao.Averbado }, historico.Select(h => h.SituacaoAverbacao));
            // Sequencial increases in the order the entries were inserted.
            Assert.True(historico[0].Sequencial < historico[1].Sequencial);
            Assert.Equal(numeroProposta, bo.ConsultarIDPropostaSAA(idSaa).NumeroProposta);
            // Returns true once the ADE has been recorded for some proposal.
            Assert.True(bo.ConsultarCodigoDesconto(ade));

            // Unknown lookups don't return null: they return objects with NumeroProposta 0, a
            // false ADE check, or an empty history.
            Assert.False(bo.ConsultarCodigoDesconto("nao-" + ade));
            Assert.Equal(0, bo.ConsultarIDPropostaSAA("nao-" + idSaa).NumeroProposta);
            Assert.Equal(0, bo.ConsultarSituacaoPropostaSAA(-numeroProposta).NumeroProposta);
            Assert.Empty(bo.ConsultarHistoricoPropostaSAA(-numeroProposta));
        }

        [Fact]
        public void Parametros_GravaTIELimitesDeRisco()
        {
            var bo = new BoParametros();
            // Parameters are global rows shared by every run, so the current values are kept here
            // and restored in the finally block.
            var anteriores = bo.ConsultarParametrosGerais().LimitesRiscoMaximo;
            var kapMugAnterior = bo.ConsultarParametros().KapMug;
            try
            {
                string url = "http://127.0.0.1/kapmug/" + Guid.NewGuid().ToString("N");
                // A null password is read back as an empty string.
                bo.AtualizarParametrosTI(new Parametros { KapMug = new ParametrosKapMug { URLKapMug = url, UsuarioKapMug = "usuario", SenhaKapMug = null } });
                var lidos = bo.ConsultarParametros();
                Assert.Equal((url, "usuario", ""), (lidos.KapMug.URLKapMug, lidos.KapMug.UsuarioKapMug, lidos.KapMug.SenhaKapMug));

                // A null group is not written: KapMug stays as it was.
                bo.AtualizarParametrosTI(new Parametros());
                Assert.Equal(url, bo.ConsultarParametros().KapMug.URLKapMug);

                // Two limits, given as age 80 first and then age 70.
                bo.AtualizarParametrosGerais(new List<ParametroRiscoMaximo>
                {
                    new ParametroRiscoMaximo { IdadeMaxima = 80, ValorMaximoOperacao = 5000 },
                    new ParametroRiscoMaximo { IdadeMaxima = 70, ValorMaximoOperacao = 20000.5 }
                });
                var limites = bo.ConsultarParametrosGerais().LimitesRiscoMaximo;
                // Limits come back ordered by maximum age, 70 before 80, with 20000.5 kept as a
                // double.
                Assert.Equal(new[] { (70, 20000.5), (80, 5000.0) }, limites.Select(l => (l.IdadeMaxima, l.ValorMaximoOperacao)));
            }
            finally
            {
                // Restores the limits and the KapMug group, even if an assert failed.
                bo.AtualizarParametrosGerais(anteriores);
                bo.AtualizarParametrosTI(new Parametros { KapMug = kapMugAnterior });
            }
        }

        [Fact]
        public void Esteira_AtividadeDaPropostaEAcionamentoPermitido()
        {
            var c = new Cenario();
            int numero = c.NovaProposta();
            var bo = new BoEsteira();
            var atividade = bo.ConsultarAtividadeEsteiraProposta(numero);
            // A new proposal sits at activity 1 of the scenario pipeline, with the process of that
            // activity and the code of the registering user.
            Assert.Equal((c.Esteira, 1, ProcessoEsteira.LanlaLorAguardaAprovacaoExterna, c.CodigoUsuario),
                (atividade.CodigoEsteira, atividade.NumeroAtividade, atividade.ProcessoEsteira, atividade.CodigoUsuario));
            // When the action is allowed, the check returns the current activity. A user with no
            // phases passes because the default template doesn't check phases.
            Assert.Equal(1, bo.CriticarAcionamentoProposta(numero, TipoAcaoEsteira.Aprovar, c.Usuario()).NumeroAtividade);
            // The promoter sees exactly one pipeline, the one bound to the product of its table.
            Assert.Equal(c.Esteira, bo.ConsultarListaEsteiras(c.Promotora).Single().CodigoEsteira);
            // An unknown proposal returns null here. CriticarAcionamentoProposta raises a warning
            // instead.
            Assert.Null(bo.ConsultarAtividadeEsteiraProposta(-numero));
        }

        [Fact]
        public void Esteira_AcionamentoRecusadoPelasRegrasDaAtividade()
        {
            var c = new Cenario();
            int numero = c.NovaProposta();
            var bo = new BoEsteira();
            // A user whose code differs from the registering user by one, with no phases at first.
            var outro = new Usuario { Login = "outro", CodigoUsuario = c.CodigoUsuario + 1 };

            Assert.Equal("Proposta não localizada", Assert.Throws<MsgWarningException>(() => bo.CriticarAcionamentoProposta(-numero, TipoAcaoEsteira.Aprovar, outro)).Message);

            // Activity 1 now checks phases and forbids consecutive approval.
            c.TrocarAtividades(Atividades(validaFase: true, aprovacaoConsecutiva: false));
            // Phase 02 doesn't match the step's phase 1, so the action is refused.
            Assert.Throws<MsgWarningException>(() => bo.CriticarAcionamentoProposta(numero, TipoAcaoEsteira.Reprovar, c.Usuario("02")));
            // A rejection by the registering user with phase 01 passes. The approval just below,
            // by the same user, fails the consecutive rule.
            Assert.Equal(1, bo.CriticarAcionamentoProposta(numero, TipoAcaoEsteira.Reprovar, c.Usuario("01")).NumeroAtividade);
            // The user of the current step may not approve it again; another user of phase 01 may.
            Assert.Contains("Consecutiva", Assert.Throws<MsgErroException>(() => bo.CriticarAcionamentoProposta(numero, TipoAcaoEsteira.Aprovar, c.Usuario("01"))).Message);
            outro.AlcadaUsuario = new AlcadaUsuario { Fases = new[] { "01" } };
            // A different user code with phase 01 may approve.
            Assert.Equal(1, bo.CriticarAcionamentoProposta(numero, TipoAcaoEsteira.Aprovar, outro).NumeroAtividade);

            // This template has an hour limit of 00:00, no action on pend, and no approval target.
            // Only the reject branch to 3 remains.
            var semCaminhos = Atividades(horaMaxima: "00:00");
            semCaminhos[0].AcaoPenProcessoEsteira = TipoAcaoProcessoEsteira.Nenhum;
            semCaminhos[0].AtividadeAPR = 0;
            c.TrocarAtividades(semCaminhos);
            // Pendenciar has no path, and the warning says "Finalizada".
            Assert.Contains("Finalizada", Assert.Throws<MsgWarningException>(() => bo.CriticarAcionamentoProposta(numero, TipoAcaoEsteira.Pendenciar, outro)).Message);
            // Aprovar has no target, and the error says "não permite".
            Assert.Contains("não permite", Assert.Throws<MsgErroException>(() => bo.CriticarAcionamentoProposta(numero, TipoAcaoEsteira.Aprovar, outro)).Message);
            // Reprovar still has a target but falls past the 00:00 limit, and the error says
            // "Horário".
            Assert.Contains("Horário", Assert.Throws<MsgErroException>(() => bo.CriticarAcionamentoProposta(numero, TipoAcaoEsteira.Reprovar, outro)).Message);
            // A step with no approval hour configured has no time limit.
            c.TrocarAtividades(Atividades(horaMaxima: ""));
            Assert.Equal(1, bo.CriticarAcionamentoProposta(numero, TipoAcaoEsteira.Reprovar, outro).NumeroAtividade);
        }

        [Fact]
        public void Workflow_AprovaPendenciaEReprovaAProposta()
        {
            var c = new Cenario();
            // The workflow works through ConsigEsteiraGateway, and later calls read the results
            // back with BoProposta and BoEsteira.
            var wf = new BoEsteiraWorkflow(new ConsigEsteiraGateway());
            var bo = new BoProposta();

            int aprovada = c.NovaProposta();
            // Approval follows AtividadeAPR from 1 to 2, records situation Aprovado with the
            // action and user, and saves the observation text.
            wf.AcionarEsteira(aprovada, "Aprovada pelo parceiro", TipoAcaoEsteira.Aprovar, c.Usuario());
            Assert.Equal(2, AtividadeAtual(aprovada));
            var etapa = bo.ConsultarSituacaoProposta(aprovada, true).Single();
            Assert.Equal((TipoSituacaoProposta.Aprovado, TipoAcaoEsteira.Aprovar, c.CodigoUsuario), (etapa.SituacaoProposta, etapa.AcaoEsteira, etapa.CodigoUsuario));
            Assert.Contains(bo.ConsultarObservacaoProposta(aprovada, c.CodigoUsuario), o => o.Observacao == "Aprovada pelo parceiro");

            string idExterno = "EXT" + Guid.NewGuid().ToString("N").Substring(0, 12);
            int pendente = c.NovaProposta(idExterno);
            // The proposal is found by its external id. Pending follows AtividadePEN to 4, and the
            // situation becomes Pendente.
            wf.AcionarEsteiraExterno(idExterno, "Falta documento", TipoAcaoEsteira.Pendenciar, c.Usuario());
            Assert.Equal(4, AtividadeAtual(pendente));
            Assert.Equal(TipoSituacaoProposta.Pendente, bo.ConsultarSituacaoProposta(pendente, true).Single().SituacaoProposta);

            int reprovada = c.NovaProposta();
            // Rejection follows AtividadeREP to 3, and for this call the test expects the
            // observation not to be saved.
            wf.AcionarEsteira(reprovada, "nao gravada", TipoAcaoEsteira.Reprovar, c.Usuario());
            Assert.Equal(3, AtividadeAtual(reprovada));
            Assert.Empty(bo.ConsultarObservacaoProposta(reprovada, c.CodigoUsuario));
        }

        [Fact]
        public void Workflow_RecusasEAcionamentosSemValidacaoDeEtapa()
        {
            var c = new Cenario();
            var wf = new BoEsteiraWorkflow(new ConsigEsteiraGateway());
            int numero = c.NovaProposta();

            // A proposal that doesn't exist surfaces as ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => wf.AcionarEsteira(-numero, "", TipoAcaoEsteira.Aprovar, c.Usuario()));
            // An unknown external id surfaces as MsgErroException.
            Assert.Throws<MsgErroException>(() => wf.AcionarEsteiraExterno("nao-existe-" + Guid.NewGuid(), "", TipoAcaoEsteira.Aprovar, c.Usuario()));
            // AcionarEsteira rejects RetornarFluxo as out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => wf.AcionarEsteira(numero, "", TipoAcaoEsteira.RetornarFluxo, c.Usuario()));

            c.TrocarAtividades(Atividades(validaFase: true));
            // With the phase check on, a phase-02 user gets "sem permissão".
            Assert.Contains("sem permissão", Assert.Throws<MsgErroException>(() => wf.AcionarEsteira(numero, "", TipoAcaoEsteira.Aprovar, c.Usuario("02"))).Message);
            // AcionarEsteiraFalso returns without an error for the same refused user, and the
            // proposal stays at 1.
            wf.AcionarEsteiraFalso(numero, "", TipoAcaoEsteira.Aprovar, c.Usuario("02"));
            Assert.Equal(1, AtividadeAtual(numero));

            // Pended to 4 (no process): AcionarEsteira refuses the step, V2 acts on it (4 approves back to 1).
            wf.AcionarEsteira(numero, "", TipoAcaoEsteira.Pendenciar, c.Usuario("01"));
            // Activity 4 has no ProcessoEsteira, so AcionarEsteira throws
            // InvalidOperationException there.
            Assert.Throws<InvalidOperationException>(() => wf.AcionarEsteira(numero, "", TipoAcaoEsteira.Aprovar, c.Usuario("01")));
            // V2 follows activity 4's approval back to activity 1.
            wf.AcionarEsteiraV2(numero, "", TipoAcaoEsteira.Aprovar, c.Usuario("01"));
            Assert.Equal(1, AtividadeAtual(numero));

            // With a permitted user, AcionarEsteiraFalso does move the proposal, from 1 to 2.
            wf.AcionarEsteiraFalso(numero, "", TipoAcaoEsteira.Aprovar, c.Usuario("01"));
            Assert.Equal(2, AtividadeAtual(numero));
        }

        [Fact]
        public void Workflow_AcionaPeloCodigoDoEmprestimoBpoESaa()
        {
            var c = new Cenario();
            var wf = new BoEsteiraWorkflow(new ConsigEsteiraGateway());

            int bpo = c.NovaProposta();
            string codigoBpo = "BPO" + bpo;
            // Records a BPO situation under the code "BPO" plus the proposal number.
            // AcionarEsteiraBpo finds the proposal through that code.
            new BoBPO().IncluirSituacaoPropostaBPO(bpo, c.Login, BPOSituacaoAverbacao.Averbado, 1000, "Averbado", codigoBpo, "ADE" + bpo);
            Assert.Equal((bpo, BPOSituacaoAverbacao.Averbado, "ADE" + bpo), new BoBPO().ConsultarPropostaBPO(codigoBpo).Select(p => (p.NumeroProposta, p.SituacaoAverbacao, p.ADE)).Single());
            // Finds the proposal by its BPO code and approves it from 1 to 2.
            wf.AcionarEsteiraBpo(EsteiraTipoProduto.BPO, codigoBpo, "Averbada no BPO", TipoAcaoEsteira.Aprovar, c.Usuario());
            Assert.Equal(2, AtividadeAtual(bpo));

            int saa = c.NovaProposta();
            string idSaa = "SAA" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // The SAA id is the key AcionarEsteiraBpo uses when the product type is SAASiape.
            new BoSAA().IncluirSituacaoPropostaSAA(saa, c.Login, SAASituacaoAverbacao.Nao_Averbado, 0, "Recusada", idSaa, "");
            wf.AcionarEsteiraBpo(EsteiraTipoProduto.SAASiape, idSaa, "Recusada no SAA", TipoAcaoEsteira.Reprovar, c.Usuario());
            Assert.Equal(3, AtividadeAtual(saa));
            // A rejection through this path saves its observation. The AcionarEsteira rejection
            // earlier did not.
            Assert.Contains(new BoProposta().ConsultarObservacaoProposta(saa, c.CodigoUsuario), o => o.Observacao == "Recusada no SAA");

            // Unknown BPO and SAA codes raise MsgErroException.
            Assert.Throws<MsgErroException>(() => wf.AcionarEsteiraBpo(EsteiraTipoProduto.BPO, "nao-" + codigoBpo, "", TipoAcaoEsteira.Aprovar, c.Usuario()));
            Assert.Throws<MsgErroException>(() => wf.AcionarEsteiraBpo(EsteiraTipoProduto.SAASiape, "nao-" + idSaa, "", TipoAcaoEsteira.Aprovar, c.Usuario()));
            // A user without the phase gets a silent return: nothing moves.
            c.TrocarAtividades(Atividades(validaFase: true));
            int semAcesso = c.NovaProposta();
            new BoBPO().IncluirSituacaoPropostaBPO(semAcesso, c.Login, BPOSituacaoAverbacao.Averbado, 1000, "Averbado", "BPO" + semAcesso, "");
            // A phase-02 user on a phase-checked step: the call raises nothing, and the proposal
            // stays at 1.
            wf.AcionarEsteiraBpo(EsteiraTipoProduto.BPO, "BPO" + semAcesso, "", TipoAcaoEsteira.Aprovar, c.Usuario("02"));
            Assert.Equal(1, AtividadeAtual(semAcesso));
        }

        /// <summary>
        /// Each call builds a new HttpClient for the formalization gateway, and a file gateway
        /// rooted at the given directory.
        /// </summary>
        private static BoFormalizacaoWorkflow Formalizacao(string diretorio) =>
            new BoFormalizacaoWorkflow(new ConsigFormalizacaoGateway(new HttpClient()), new ConsigArquivoPropostaGateway(diretorio), new ConsigEsteiraGateway());

        /// <summary>
        /// One RG document whose Tamanho is the byte length and whose content is Base64. An empty
        /// array gives Tamanho 0 and an empty string.
        /// </summary>
        private static List<DocumentoPropostaArquivo> Documentos(string nome, TipoExtensaoArquivo extensao, byte[] conteudo) => new List<DocumentoPropostaArquivo>
        {
            new DocumentoPropostaArquivo
            {
                NomeArquivo = nome, TipoDocumento = TipoDocumento.RG, ExtensaoArquivo = extensao, Tamanho = conteudo.Length,
                ArquivoBase64 = Convert.ToBase64String(conteudo)
            }
        };

        [Fact]
        public void Formalizacao_IniciaFormalizacaoDigitalDaProposta()
        {
            var c = new Cenario();
            // The temporary folder is only the file root; this test attaches no files.
            var wf = Formalizacao(Path.GetTempPath());
            int numero = c.NovaProposta();
            int idFormalizacao = Aleatorio.Next(100000000, 999999999);
            // Registering the same id twice for the same proposal is accepted.
            wf.IniciarFormalizacaoDigital(numero, idFormalizacao, c.Usuario());
            wf.IniciarFormalizacaoDigital(numero, idFormalizacao, c.Usuario());
            Assert.Equal(numero, new BoProposta().ConsultarPropostaIDFormalizacao(idFormalizacao.ToString()).Single().NumeroProposta);

            int outra = c.NovaProposta();
            // The same id on another proposal is refused with "já registrado".
            Assert.Contains("já registrado", Assert.Throws<MsgErroException>(() => wf.IniciarFormalizacaoDigital(outra, idFormalizacao, c.Usuario())).Message);
            var deOutraPromotora = new Usuario { Login = "nao-" + c.Login, CodigoUsuario = c.CodigoUsuario };
            // A login without an origin row gets "não localizado".
            Assert.Contains("não localizado", Assert.Throws<MsgErroException>(() => wf.IniciarFormalizacaoDigital(outra, idFormalizacao + 1, deOutraPromotora)).Message);
            // After rejection the proposal sits at 3, so formalization there is refused with
            // "disponível".
            new BoEsteiraWorkflow(new ConsigEsteiraGateway()).AcionarEsteira(outra, "", TipoAcaoEsteira.Reprovar, c.Usuario());
            Assert.Contains("disponível", Assert.Throws<MsgErroException>(() => wf.IniciarFormalizacaoDigital(outra, idFormalizacao + 1, c.Usuario())).Message);
            // The id never got registered, and the lookup returns null rather than an empty list.
            Assert.Null(new BoProposta().ConsultarPropostaIDFormalizacao((idFormalizacao + 1).ToString()));
        }

        [Fact]
        public void Formalizacao_AnexaDocumentosEAprovaAProposta()
        {
            var c = new Cenario();
            // A unique folder per run, deleted at the end.
            string diretorio = Path.Combine(Path.GetTempPath(), "esteira-tests-" + Guid.NewGuid().ToString("N"));
            var wf = Formalizacao(diretorio);
            int numero = c.NovaProposta();
            int idFormalizacao = Aleatorio.Next(100000000, 999999999);
            wf.IniciarFormalizacaoDigital(numero, idFormalizacao, c.Usuario());
            byte[] pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 contrato assinado");

            // An Aprovada result on a proposal at activity 1 stores the document record, writes
            // the file, saves the observation and moves the proposal on.
            wf.AnexarDocumentos("ws", "senha", idFormalizacao, StatusFormalizacao.Aprovada, "Formalizacao concluida",
                Documentos("contrato.pdf", TipoExtensaoArquivo.PDF, pdf), c.Usuario(), c.CodigoUsuario, null);

            Assert.Equal(2, AtividadeAtual(numero));
            var documento = new BoProposta().ConsultarDocumentosProposta(numero).Single();
            Assert.Equal(("contrato.pdf", TipoDocumento.RG, pdf.Length), (documento.NomeArquivo, documento.TipoDocumento, documento.Tamanho));
            // The file gateway returns the same bytes, looked up by proposal number and file name.
            Assert.Equal(pdf, new ConsigArquivoPropostaGateway(diretorio).BaixarDocumentoProposta(numero, "contrato.pdf"));
            Assert.Contains(new BoProposta().ConsultarObservacaoProposta(numero, c.CodigoUsuario), o => o.Observacao == "Formalizacao concluida");
            Directory.Delete(diretorio, true);
        }

        [Fact]
        public void Formalizacao_DocumentosRecusadosEPropostaForaDaEtapa()
        {
            var c = new Cenario();
            string diretorio = Path.Combine(Path.GetTempPath(), "esteira-tests-" + Guid.NewGuid().ToString("N"));
            var wf = Formalizacao(diretorio);
            int numero = c.NovaProposta();
            int idFormalizacao = Aleatorio.Next(100000000, 999999999);
            wf.IniciarFormalizacaoDigital(numero, idFormalizacao, c.Usuario());
            byte[] jpg = { 0xFF, 0xD8, 0xFF, 0xE0 };

            // Extension Outros is refused with a message about allowed "extensões".
            Assert.Contains("extensões", Assert.Throws<MsgErroException>(() => wf.AnexarDocumentos("ws", "senha", idFormalizacao, StatusFormalizacao.Aprovada, "",
                Documentos("x.exe", TipoExtensaoArquivo.Outros, jpg), c.Usuario(), c.CodigoUsuario, null)).Message);
            // Empty content is refused as "em branco".
            Assert.Contains("em branco", Assert.Throws<MsgErroException>(() => wf.AnexarDocumentos("ws", "senha", idFormalizacao, StatusFormalizacao.Aprovada, "",
                Documentos("vazio.jpg", TipoExtensaoArquivo.JPG, new byte[0]), c.Usuario(), c.CodigoUsuario, null)).Message);
            // Pended while awaiting: attached and moved to 4; there only an entry (Entrada) still attaches files.
            wf.AnexarDocumentos("ws", "senha", idFormalizacao, StatusFormalizacao.ComPendencia, "", Documentos("rg.jpg", TipoExtensaoArquivo.JPG, jpg), c.Usuario(), c.CodigoUsuario, null);
            Assert.Equal(4, AtividadeAtual(numero));
            // At activity 4, an Aprovada result is refused with "disponível".
            Assert.Contains("disponível", Assert.Throws<MsgErroException>(() => wf.AnexarDocumentos("ws", "senha", idFormalizacao, StatusFormalizacao.Aprovada, "",
                Documentos("rg2.jpg", TipoExtensaoArquivo.JPG, jpg), c.Usuario(), c.CodigoUsuario, null)).Message);
            wf.AnexarDocumentos("ws", "senha", idFormalizacao, StatusFormalizacao.Entrada, "", Documentos("rg3.jpg", TipoExtensaoArquivo.JPG, jpg), c.Usuario(), c.CodigoUsuario, null);
            // Both files accepted at activity 4 are stored. They are sorted here because the order
            // they come back in isn't asserted.
            Assert.Equal(new[] { "rg.jpg", "rg3.jpg" }, new BoProposta().ConsultarDocumentosProposta(numero).Select(d => d.NomeArquivo).OrderBy(n => n));
            Assert.Equal(4, AtividadeAtual(numero));
            Directory.Delete(diretorio, true);
        }

        /// <summary>No local proposal has the formalization id: only a customer with the card product, given the card
        /// service's URL, passes the result on (to stubs/PartnerApis, /formalizacao/cartao).</summary>
        [Fact]
        public void Formalizacao_SemPropostaLocalVaiParaOCartao()
        {
            // No proposal is created here, so the random id has no local match.
            var wf = Formalizacao(Path.GetTempPath());
            int idCartao = Aleatorio.Next(100000000, 999999999);
            var usuario = new Usuario { Login = "cartao", CodigoUsuario = 1 };
            // The card route on the stub server; the path is appended to StubFixture.StubUrl.
            string url = StubFixture.StubUrl + "/formalizacao/cartao";
            byte[] pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 cartao");
            // Sigla.Produtos is global static state, so it is saved and restored in the finally
            // block.
            var produtos = Sigla.Produtos;
            try
            {
                // Without the card product, the unmatched id ends as "não localizado".
                Sigla.Produtos = new List<ProdutoIXTEREN>();
                Assert.Contains("não localizado", Assert.Throws<MsgErroException>(() => wf.AnexarDocumentos(StubFixture.FormalizacaoLogin, StubFixture.FormalizacaoSenha,
                    idCartao, StatusFormalizacao.Aprovada, "", Documentos("c.pdf", TipoExtensaoArquivo.PDF, pdf), usuario, 1, url)).Message);

                Sigla.Produtos = new List<ProdutoIXTEREN> { ProdutoIXTEREN.ProductLanlaLorCartao };
                // With the card product but a null URL, the call still fails.
                Assert.Throws<MsgErroException>(() => wf.AnexarDocumentos(StubFixture.FormalizacaoLogin, StubFixture.FormalizacaoSenha,
                    idCartao, StatusFormalizacao.Aprovada, "", Documentos("c.pdf", TipoExtensaoArquivo.PDF, pdf), usuario, 1, null));
                // A wrong password is refused, and the message mentions "senha".
                Assert.Contains("senha", Assert.Throws<MsgErroException>(() => wf.AnexarDocumentos(StubFixture.FormalizacaoLogin, "errada",
                    idCartao, StatusFormalizacao.Aprovada, "", Documentos("c.pdf", TipoExtensaoArquivo.PDF, pdf), usuario, 1, url)).Message);
                // Correct credentials and URL: the result is passed on without an error.
                wf.AnexarDocumentos(StubFixture.FormalizacaoLogin, StubFixture.FormalizacaoSenha, idCartao, StatusFormalizacao.Aprovada, "",
                    Documentos("c.pdf", TipoExtensaoArquivo.PDF, pdf), usuario, 1, url);
                // The card service keeps the final status: a second result for the same proposal is refused.
                Assert.Contains("formalizada", Assert.Throws<MsgErroException>(() => wf.AnexarDocumentos(StubFixture.FormalizacaoLogin, StubFixture.FormalizacaoSenha,
                    idCartao, StatusFormalizacao.Entrada, "", Documentos("c.pdf", TipoExtensaoArquivo.PDF, pdf), usuario, 1, url)).Message);
            }
            finally
            {
                // Restores the product list even if an assert failed.
                Sigla.Produtos = produtos;
            }
        }

        [Fact]
        public void ParametrosEsteira_RegraDePropostasParadas()
        {
            var c = new Cenario();
            int parada = c.NovaProposta();
            // Backdates the status date of one proposal by five days, so it exceeds the rule's
            // three days in the activity while the newer proposal, at zero days, doesn't.
            Sql("BPOCONSIG", $"UPDATE PROPOSTA_ESTEIRA SET PEDTSIT = NOW() - INTERVAL 5 DAY WHERE PENRPROP = {parada}");
            int recente = c.NovaProposta();
            var bo = new BoParametrosEsteira();
            string regra = Unico("Regra parada");
            // Activities are given as 4, 1. They come back sorted as 1, 4 below.
            bo.IncluirParametrosEsteira(0, c.Esteira, regra, 3, "robo", TipoAcaoEsteira.Reprovar, new List<int> { 4, 1 }, "teste");

            var lida = bo.ConsultarListaParametrosEsteira().Single(p => p.NomeRegra == regra);
            var consultada = bo.ConsultarParametroEsteira(lida.IDParametroEsteira);
            Assert.Equal((c.Esteira, 3, "robo", TipoAcaoEsteira.Reprovar, "teste"),
                (consultada.CodigoEsteira, consultada.DiasNaAtividade, consultada.LoginAcaoEsteira, consultada.AcaoEsteira, consultada.LoginCadastro));
            Assert.Equal(new BoEsteira().ConsultarEsteira(c.Esteira).NomeEsteira, consultada.NomeEsteira);
            Assert.Equal(new List<int> { 1, 4 }, consultada.AtividadesEsteira);
            // Only the backdated proposal shows up under this rule's id, read from the
            // CDPARESTEIRA and PENRPROP columns.
            var paradas = bo.ConsultarPropostasParadasEsteiras().Tables[0].Rows.Cast<DataRow>()
                .Where(r => Convert.ToInt32(r["CDPARESTEIRA"]) == lida.IDParametroEsteira).Select(r => Convert.ToInt32(r["PENRPROP"]));
            Assert.Equal(new[] { parada }, paradas);

            // Editing replaces the rule under a new id; excluding removes it with its activities.
            bo.IncluirParametrosEsteira(lida.IDParametroEsteira, c.Esteira, regra, 10, "robo", TipoAcaoEsteira.Pendenciar, new List<int> { 4 }, "teste");
            // The old id no longer resolves and has no activities.
            Assert.Null(bo.ConsultarParametroEsteira(lida.IDParametroEsteira));
            Assert.Empty(bo.ConsultarAtividadesParametroEsteira(lida.IDParametroEsteira));
            var editada = bo.ConsultarListaParametrosEsteira().Single(p => p.NomeRegra == regra);
            Assert.Equal((10, TipoAcaoEsteira.Pendenciar), (editada.DiasNaAtividade, editada.AcaoEsteira));
            Assert.Equal(new List<int> { 4 }, bo.ConsultarAtividadesParametroEsteira(editada.IDParametroEsteira));
            bo.ExcluirParametrosEsteira(editada.IDParametroEsteira, "teste");
            Assert.Null(bo.ConsultarParametroEsteira(editada.IDParametroEsteira));
            // The null-coalescing guard covers a list call that may return null when no rules are
            // left.
            Assert.DoesNotContain(bo.ConsultarListaParametrosEsteira() ?? new ParametrosEsteira(), p => p.NomeRegra == regra);
        }

        [Fact]
        public void ParametrosEsteira_EdicaoSemAtividadesDesfazTudo()
        {
            var bo = new BoParametrosEsteira();
            int esteira = NovaEsteira();
            string regra = Unico("Regra");
            bo.IncluirParametrosEsteira(0, esteira, regra, 2, "robo", TipoAcaoEsteira.Aprovar, new List<int> { 1 }, "teste");
            int id = bo.ConsultarListaParametrosEsteira().Single(p => p.NomeRegra == regra).IDParametroEsteira;

            // An edit with null activities throws a plain Exception with this prefix.
            var erro = Assert.Throws<Exception>(() => bo.IncluirParametrosEsteira(id, esteira, regra, 9, "robo", TipoAcaoEsteira.Aprovar, null, "teste"));
            Assert.StartsWith("Erro no cadastro dos Parâmetros da Esteira: ", erro.Message);
            // The rule keeps its two days and stays the only one with that name, so nothing of the
            // failed edit remains.
            Assert.Equal(2, bo.ConsultarParametroEsteira(id).DiasNaAtividade);
            Assert.Single(bo.ConsultarListaParametrosEsteira(), p => p.NomeRegra == regra);
            // Removes the rule so it doesn't linger in the shared database.
            bo.ExcluirParametrosEsteira(id, "teste");
        }
    }
}
