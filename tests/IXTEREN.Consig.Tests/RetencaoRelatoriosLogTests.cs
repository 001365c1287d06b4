/*
 * Integration tests that run the business classes against live databases, reached through
 * FactoryDados under the system names BPOCONSIG and BPOACECONSIG, and read the results back
 * through the same classes or through raw SQL. The private helpers build fixtures in two ways:
 * promoters, employers and retention proposals go through their Bo classes, while user links and
 * original proposals are written with raw SQL. Values come from GUID slices and random nine-digit
 * codes, so each Fact makes its own rows and finds only those rows on a shared database without
 * cleaning up. Nothing is shared between tests except the random generator.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Dados;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Log;
using IXTEREN.Padrao.Modelos;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util.Tipos;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;
using static IXTEREN.Consig.DML.TiposConsig;
using TiposAcesso = IXTEREN.Acesso.DML.TiposAcesso;
using TipoProduto = IXTEREN.Consig.DML.TiposConsig.TipoProduto;
using TipoDocumento = IXTEREN.Consig.DML.TiposConsig.TipoDocumento;

#pragma warning disable CS0618 // BoLogAPI's legacy rule methods are [Obsolete] and still used.

namespace IXTEREN.Consig.Tests
{
    /// <summary>Retention proposals and their pipeline (BoRetencao, BoRetencaoWorkflow), report datasets
    /// (BoRelatorios), API/webhook logs and log-level rules (BoLogAPI, BoParametrosLogLegados), do-not-disturb checks
    /// (BoLogNaoPerturbe), the daily margin-query quota (BoControleConsultaMargem) and the margin-processor history
    /// (BoGestoraMargem).</summary>
    public class RetencaoRelatoriosLogTests
    {
        /// <summary>
        /// A single shared generator, so that codes drawn in quick succession come from one
        /// sequence rather than from several instances seeded close together.
        /// </summary>
        private static readonly Random Aleatorio = new Random();

        /// <summary>
        /// Appends the first 10 hex digits of a new GUID in upper case, so "RET" gives a
        /// 13-character value such as "RET3F2A9C01B7". Rows left over from earlier runs therefore
        /// do not match the filters a test uses; callers lower-case the result when they use it as
        /// a login.
        /// </summary>
        private static string Unico(string prefixo) => prefixo + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();

        /// <summary>
        /// Gives a nine-digit value from 100000000 up to 999999998, because the upper bound is
        /// exclusive, so it always fits an int. It is used for user codes, proposal numbers and
        /// employer or promoter keys that only need to be unlikely to collide, not guaranteed
        /// distinct.
        /// </summary>
        private static int Codigo() => Aleatorio.Next(100000000, 999999999);

        /// <summary>
        /// Runs the statement on the named system's connection and returns the first result table,
        /// or null when the dataset has no tables. INSERT callers ignore the return value, while
        /// the proposal insert appends SELECT LAST_INSERT_ID() so that the first table holds the
        /// new key.
        /// </summary>
        private static DataTable Sql(string sistema, string sql) =>
            FactoryDados.CreateDALDados(sistema).GetDataSet("", sql).Tables.Cast<DataTable>().FirstOrDefault();

        /// <summary>A user record for the login that works for the promoter (no Bo method writes users or origins).</summary>
        private static void Usuario(string login, int codigoUsuario, int promotora)
        {
            // Links the login to the promoter with origin type 'P' in the access database; the
            // login-filtered reads in these tests (pipeline list, reports,
            // ConsultarPromotorasUsuario) find the login's promoter rows only when this link
            // exists. The quota test passes promotora 0 because it only needs the user code.
            Sql("BPOACECONSIG", $"INSERT INTO ORIGEM_USUARIO (OUPRODUTO, OULOGIN, OUTPORIG, OUCODORIG) VALUES (1, '{login}', 'P', '{promotora}')");
            // Maps the numeric user code to the login; the observation and lock checks expect this
            // login back for rows written with codigoUsuario.
            Sql("BPOCONSIG", $"INSERT INTO USUARIO (USCODUSU, USLOGIN, USNOMEUSU) VALUES ({codigoUsuario}, '{login}', 'Usuario {login}')");
        }

        /// <summary>
        /// Creates the promoter through BoPromotora and returns its code. The external code and the
        /// retention code default to fresh unique values. The retention workflow resolves
        /// CodigoCorrespondenteExterno against the codigoRetencao passed here, so only tests that
        /// pass it explicitly can make a proposal's external code match.
        /// </summary>
        private static int NovaPromotora(string codigoExterno = null, string codigoRetencao = null) =>
            new BoPromotora().IncluirPromotora("0", Unico("Promotora "), "11222333000181", "01001000", "Rua A", "10", "", "Centro", "Sao Paulo",
                "SP", "11", "33334444", "11", "999998888", new List<string> { "a@x.com" }, 0, codigoExterno ?? Unico("EXT"),
                codigoRetencao ?? Unico("RET"), true, false, "341", "1234", "56789", "0", "teste", "Gerente", "", "", "", "", null);

        /// <summary>
        /// Leaving codigoExterno null gives an employer that no retention lookup can reach by
        /// external code; calling this twice with the same value sets up the duplicate-code
        /// rejection case.
        /// </summary>
        private static int NovoEmpregador(string codigoExterno = null) =>
            new BoEmpregador().IncluirEmpregador(new Empregador
            {
                LayoutConsignacao = LayoutConsignacao._38, NomeEmpregador = Unico("EMPREGADOR "), CNPJ = "44555666000102", PercentualMargem = 35,
                ValorMinimoParcela = 50, ValorMaximoParcela = 5000, DiaCorte = 15, DiaVencimento = 10, PrazoMaximo = 96, CodigoExterno = codigoExterno
            });

        /// <summary>An original proposal row (the reports and the store lookup read proposals; writing one through
        /// BoProposta needs a whole customer, table and pipeline set-up that these jobs do not use).</summary>
        private static int NovaPropostaOriginal(int promotora, int empregador, int loja, string contrato, string situacao = "APR",
            int codigoUsuario = 0, decimal financiado = 1000, decimal comissao = 50)
        {
            int numero = Convert.ToInt32(Sql("BPOCONSIG",
                "INSERT INTO PROPOSTA (PRTPPROP, PRDTBASE, PRCODPROM, PRCODEMPR, PRCODLOJA, PRNROPER, PRVLRFIN, PRVLRLIQ, PRVLRCMSS, PRUSUCAD, " +
                "PRDTDESEMBOLSO, PRDTCAD, PRDTALT) VALUES (1, NOW(), " +
                $"{promotora}, {empregador}, {loja}, '{contrato}', {financiado}, {financiado - 100}, {comissao}, {codigoUsuario}, NOW(), NOW(), NOW()); " +
                "SELECT LAST_INSERT_ID()").Rows[0][0]);
            // Sequence 1 of the proposal's pipeline with activity 2 carries the situation ("APR",
            // "PEN") that the report filters test; the tests that filter by situation expect the
            // proposal to show that situation through this row.
            Sql("BPOCONSIG", $"INSERT INTO PROPOSTA_ESTEIRA (PENRPROP, PENRSEQ, PESITPROP, PENRATIV, PEDTSIT) VALUES ({numero}, 1, '{situacao}', 2, NOW())");
            return numero;
        }

        /// <summary>
        /// Builds a complete retention proposal. Zero defaults leave promoter, employer and
        /// original proposal unset for tests that only need a saved row or a validation failure.
        /// Every external code, NUCTC and contract number is freshly unique, so workflow lookups
        /// find nothing unless the test overwrites them.
        /// </summary>
        private static PropostaRetencao NovaRetencao(string cpf, int promotora = 0, int empregador = 0, int propostaOriginal = 0) => new PropostaRetencao
        {
            IdentificadorBPO = Unico("BPO"), NUCTC = Unico("CTC"), NumeroContrato = Unico("CTR"), CNPJIFInteressada = "00360305000104",
            CodigoIFInteressada = "104", NomeIFInteressada = "Banco Interessado", CodigoCorrespondente = promotora,
            CodigoCorrespondenteExterno = Unico("EXT"), CNPJCorrespondente = "11222333000181", TaxaJurosNominal = 1.8, TaxaJurosEfetiva = 1.85,
            TaxaJurosCET = 2.1, QuantidadeDeParcelas = 48, ValorParcela = 310.55, ValorOperacao = 9876.54, DataDeSolicitacao = DateTime.Today,
            DataLimite = DateTime.Today.AddDays(5), NumeroPropostaOriginal = propostaOriginal,
            DadosOperacao = new PropostaRetencaoOperacao
            {
                NumeroContrato = Unico("CTR"), SaldoOperacao = 7654.32, DataSaldo = DateTime.Today, DataBase = DateTime.Today.AddMonths(-12),
                Data1VctoAberto = DateTime.Today.AddMonths(1), DataUltimoVencimento = DateTime.Today.AddMonths(36), ValorParcela = 300,
                ValorIOF = 12.5, TaxaEfetivaAM = 2.2, TaxaEfetivaAA = 29.8, TaxaCETAM = 2.4, TaxaCETAA = 33.2, QuantidadeParcelas = 48,
                QuantidadeParcelasAberto = 36, QuantidadeParcelasVencidas = 1, QuantidadeParcelasAVencer = 35, CodigoPromotora = promotora,
                CodigoPromotoraExterno = Unico("EXT"), CodigoEmpregador = empregador, CodigoEmpregadorExterno = Unico("EXT"),
                CodigoOrgaoExterno = Unico("EXT"), Observacao = "operacao original"
            },
            DadosCliente = new ClienteRetencao
            {
                CPF = cpf, NomeCliente = Unico("Cliente "), NumeroMatricula = "M" + Codigo(), Sexo = Sexo.Feminino, EstadoCivil = EstadoCivil.Casado,
                DataDeNascimento = "", FoneCEL = "(11) 98765-4321", Email = "c@x.com",
                EnderecoResidencial = new Endereco { CEP = "01001000", Logradouro = "Rua B", Numero = "5", Bairro = "Centro", Cidade = "Sao Paulo", UF = "SP" }
            }
        };

        /// <summary>
        /// Round trip: the proposal, its operation and its customer are written in one call and
        /// read back by number and by CPF plus registration.
        /// </summary>
        [Fact]
        public void Retencao_IncluiEConsultaPropostaComOperacaoECliente()
        {
            var bo = new BoRetencao();
            string cpf = Comum.NovoCpf();
            int codigoUsuario = Codigo();
            PropostaRetencao retencao = NovaRetencao(cpf, NovaPromotora(), NovoEmpregador());

            // The returned number is the generated key and is used for every later read.
            int numero = bo.IncluirPropostaRetencao(retencao, codigoUsuario);
            Assert.True(numero > 0);

            PropostaRetencao lida = bo.ConsultarPropostaRetencao(numero);
            // A tuple compares several fields in one assertion, and a mismatch reports both
            // tuples; here the installment count 48, the operation value 9876.54 and the limit
            // date of today plus 5 must survive the round trip.
            Assert.Equal((numero, retencao.NUCTC, retencao.NumeroContrato, retencao.CodigoCorrespondente, 48, 9876.54, DateTime.Today.AddDays(5)),
                (lida.NumeroPropostaRetencao, lida.NUCTC, lida.NumeroContrato, lida.CodigoCorrespondente, lida.QuantidadeDeParcelas,
                 lida.ValorOperacao, lida.DataLimite));
            // The operation row is stored under the same proposal number, and the values 7654.32
            // and 36 come from the fixture.
            Assert.Equal((numero, retencao.DadosOperacao.NumeroContrato, 7654.32, 36, "operacao original"),
                (lida.DadosOperacao.NumeroPropostaRetencao, lida.DadosOperacao.NumeroContrato, lida.DadosOperacao.SaldoOperacao,
                 lida.DadosOperacao.QuantidadeParcelasAberto, lida.DadosOperacao.Observacao));
            // The customer is saved formatted: CPF with its mask, the mobile DDD taken out of the number.
            Assert.Equal((IXTEREN.Util.CpfCNPJ.FormataCpfCNPJ(cpf, IXTEREN.Util.CpfCNPJ.TipoCPFCNPJ.CPF), "11", "987654321", "Rua B"),
                (lida.DadosCliente.CPF, lida.DadosCliente.DDDCEL, lida.DadosCliente.FoneCEL, lida.DadosCliente.EnderecoResidencial.Logradouro));

            // The customer lookup takes the raw CPF digits and matches the registration exactly,
            // so another registration gives an empty list; an unknown proposal number returns null
            // rather than throwing.
            Assert.Equal(numero, Assert.Single(bo.ConsultarPropostaRetencaoCliente(cpf, retencao.DadosCliente.NumeroMatricula)).NumeroPropostaRetencao);
            Assert.Empty(bo.ConsultarPropostaRetencaoCliente(cpf, "OUTRA"));
            Assert.Null(bo.ConsultarPropostaRetencao(int.MaxValue));
        }

        /// <summary>
        /// Shows that a failure in the customer step rolls back the rows already written for the
        /// proposal.
        /// </summary>
        [Fact]
        public void Retencao_FalhaNoClienteDesfazPropostaEOperacao()
        {
            string cpf = Comum.NovoCpf();
            PropostaRetencao retencao = NovaRetencao(cpf);
            // Without a residential address the customer step fails after the proposal and
            // operation inserts have started.
            retencao.DadosCliente.EnderecoResidencial = null;

            // Assert.Throws matches the exact type, so this expects a plain Exception, not a
            // subclass, whose message starts with the inclusion error text.
            var erro = Assert.Throws<Exception>(() => new BoRetencao().IncluirPropostaRetencao(retencao, 1));
            Assert.StartsWith("Erro na Inclusão de Proposta de Retenção", erro.Message);
            Assert.Empty(new BoRetencao().ConsultarPropostaRetencaoCliente(cpf, ""));
            // COUNT(*) comes back as a 64-bit value, hence the long comparison; zero rows under
            // the fixture's unique NUCTC shows that the proposal insert did not survive the
            // failure.
            Assert.Equal(0L, Convert.ToInt64(Sql("BPOCONSIG", $"SELECT COUNT(*) FROM PROPOSTA_RETENCAO WHERE RTNUCTC = '{retencao.NUCTC}'").Rows[0][0]));
        }

        /// <summary>
        /// Exercises the pipeline history, the login-scoped list and count, notes, documents and
        /// CPF locks on one proposal.
        /// </summary>
        [Fact]
        public void Retencao_EsteiraObservacoesDocumentosEBloqueios()
        {
            var bo = new BoRetencao();
            string cpf = Comum.NovoCpf(), login = Unico("ret").ToLowerInvariant();
            int codigoUsuario = Codigo(), promotora = NovaPromotora(), empregador = NovoEmpregador();
            // The pipeline list and count filter by the login's promoters, and the notes return
            // the login, so the link must exist before any of these reads.
            Usuario(login, codigoUsuario, promotora);
            // Store 0 and a fresh contract; only the proposal number matters here, as the original
            // proposal for the retention.
            int original = NovaPropostaOriginal(promotora, empregador, 0, Unico("CTR"));
            PropostaRetencao retencao = NovaRetencao(cpf, promotora, empregador, original);
            int numero = bo.IncluirPropostaRetencao(retencao, codigoUsuario);

            // A new proposal has no pipeline row yet, so its situation is null.
            Assert.Null(bo.ConsultarSituacaoProposta(numero));
            // Sequence 1 is Pendente and carries a start date of today and an end date of today
            // plus 5.
            bo.IncluirEsteiraPropostaRetencao(numero, TipoSituacaoPropostaRetencao.Pendente, 0, codigoUsuario, 1, original, DateTime.Today, DateTime.Today.AddDays(5));
            // Sequence 2 moves to InformarSaldo_PV with reason 7 and activity 2; the following
            // read must return this latest sequence, not the first.
            bo.IncluirEsteiraPropostaRetencao(numero, TipoSituacaoPropostaRetencao.InformarSaldo_PV, 7, codigoUsuario, 2, original);
            PropostaRetencaoEsteira situacao = bo.ConsultarSituacaoProposta(numero);
            Assert.Equal((TipoSituacaoPropostaRetencao.InformarSaldo_PV, 2, 7, 2, original),
                (situacao.SituacaoRetencao, situacao.Sequencial, situacao.CodigoMotivo, situacao.NumeroAtividade, situacao.NumeroPropostaOriginal));
            // The lookup by original proposal finds the retention for today and returns null for
            // today plus 6, one day after the end date given with sequence 1.
            Assert.Equal(numero, bo.ConsultarSituacaoPropostaNumeroPropostaOriginal(original, DateTime.Today).NumeroProposta);
            Assert.Null(bo.ConsultarSituacaoPropostaNumeroPropostaOriginal(original, DateTime.Today.AddDays(6)));

            // The pipeline list: the login's promoters, by CPF (either format), situation and paging.
            RetencaoEsteira item = Assert.Single(bo.ConsultarEsteiraRetencaoProposta(login, DateTime.Today, DateTime.Today, 0, cpf, "", 0, 0, 0, "", 0, 0, 10));
            Assert.Equal((numero, retencao.DadosCliente.NomeCliente, 7654.32, TipoSituacaoPropostaRetencao.InformarSaldo_PV, original),
                (item.NumeroProposta, item.NomeCliente, item.SaldoDevedor, item.SituacaoRetencao, item.NumeroPropostaOriginal));
            Assert.False(string.IsNullOrEmpty(item.NomePromotora) || string.IsNullOrEmpty(item.NomeEmpregador));
            // The count with the exact promoter, employer, original proposal and filter "ATD" is
            // expected to be 1 while the proposal is in InformarSaldo_PV.
            Assert.Equal(1, bo.ConsultarEsteiraRetencaoQtdProposta(login, DateTime.Today, DateTime.Today, numero, "", "", promotora, 0, empregador, "ATD", original));
            // "PEN" counts nothing because the current situation comes from sequence 2, not from
            // the Pendente first row.
            Assert.Equal(0, bo.ConsultarEsteiraRetencaoQtdProposta(login, DateTime.Today, DateTime.Today, numero, "", "", 0, 0, 0, "PEN", 0));
            // A login with no promoter link sees nothing, even for a known proposal number.
            Assert.Equal(0, bo.ConsultarEsteiraRetencaoQtdProposta(Unico("outro"), DateTime.Today, DateTime.Today, numero, "", "", 0, 0, 0, "", 0));
            // With one matching row, page 1 is empty, so pages count from 0.
            Assert.Empty(bo.ConsultarEsteiraRetencaoProposta(login, DateTime.Today, DateTime.Today, numero, "", "", 0, 0, 0, "", 0, 1, 10));

            bo.IncluirObservacaoProposta(numero, "primeira", codigoUsuario, true);
            bo.IncluirObservacaoProposta(numero, "segunda", codigoUsuario, false);
            // Notes come back in insertion order with their internal flag, and the login resolves
            // from the user code through the USUARIO row.
            var observacoes = bo.ConsultarObservacaoProposta(numero, codigoUsuario);
            Assert.Equal(new[] { ("primeira", true, login), ("segunda", false, login) },
                observacoes.Select(o => (o.Observacao, o.ObservacaoInterna, o.LoginUsuario)));

            // The extension string "pdf" is read back as TipoExtensaoArquivo.PDF; documents are
            // listed in insertion order with their size.
            bo.IncluirDocumento(numero, "rg.pdf", TipoDocumento.RG, "pdf", 1234, codigoUsuario);
            bo.IncluirDocumento(numero, "cpf.jpg", TipoDocumento.CPF, "jpg", 99, codigoUsuario);
            var documentos = bo.ConsultarDocumentosProposta(numero);
            Assert.Equal(new[] { ("rg.pdf", TipoDocumento.RG, TipoExtensaoArquivo.PDF, 1234), ("cpf.jpg", TipoDocumento.CPF, TipoExtensaoArquivo.JPG, 99) },
                documentos.Select(d => (d.NomeArquivo, d.TipoDocumento, d.ExtensaoArquivo, d.Tamanho)));
            // Deleting by IDArquivo removes only that file, leaving the other one.
            bo.ExcluirDocumento(documentos[0].IDArquivo, codigoUsuario);
            Assert.Equal("cpf.jpg", Assert.Single(bo.ConsultarDocumentosProposta(numero)).NomeArquivo);

            // A retention lock (type 'R', written by BoProposta's lock method) is found by the CPF.
            new BoProposta().IncluirBloqueioProposta(numero, TipoBloqueioProposta.Retencao, cpf, login, 2);
            // The lock is found by the raw CPF and carries the proposal, the login and activity 2
            // that were passed in.
            PropostaBloqueio bloqueio = Assert.Single(bo.ConsultarBloqueioPropostaCPF(cpf));
            Assert.Equal((numero, TipoBloqueioProposta.Retencao, login, 2), (bloqueio.NumeroProposta, bloqueio.TipoBloqueioProposta, bloqueio.LoginUsuario, bloqueio.NumeroAtividade));
        }

        /// <summary>
        /// The workflow fills internal codes from external ones, saves the proposal and cancels
        /// only proposals that are in the pipeline.
        /// </summary>
        [Fact]
        public void RetencaoWorkflow_ValidaIncluiECancela()
        {
            var workflow = new BoRetencaoWorkflow();
            string cpf = Comum.NovoCpf(), login = Unico("wf").ToLowerInvariant(), externoPromotora = Unico("RET"), externoEmpregador = Unico("EMP"),
                   externoOrgao = Unico("ORG"), contrato = Unico("CTR");
            // The promoter's retention code and the employer's external code are the values the
            // workflow must resolve.
            int codigoUsuario = Codigo(), promotora = NovaPromotora(codigoRetencao: externoPromotora), empregador = NovoEmpregador(externoEmpregador);
            // The agency belongs to that employer and has its own external code; validation is
            // expected to resolve it to this key.
            int orgao = new BoOrgao().IncluirOrgao(empregador, Unico("Orgao "), externoOrgao, "AV1", Unico("ORR"), "44555666000102");
            Usuario(login, codigoUsuario, promotora);
            // A random store on the original proposal lets the test see that CodigoLoja is copied
            // from the proposal that has the same contract number.
            int loja = Aleatorio.Next(1000, 999999);
            // The original proposal's contract number is what the retention's NumeroContrato is
            // matched against.
            NovaPropostaOriginal(promotora, empregador, loja, contrato);

            // No internal codes are set, so every internal code checked after validation was
            // filled by the workflow.
            PropostaRetencao retencao = NovaRetencao(cpf);
            retencao.NumeroContrato = contrato;
            retencao.CodigoCorrespondenteExterno = externoPromotora;
            retencao.DadosOperacao.CodigoPromotoraExterno = externoPromotora;
            retencao.DadosOperacao.CodigoEmpregadorExterno = externoEmpregador;
            retencao.DadosOperacao.CodigoOrgaoExterno = externoOrgao;
            // Validation changes the object in place: promoter, employer, agency and store are
            // written back onto the retention.
            workflow.ValidarPropostaRetencao(retencao);
            Assert.Equal((promotora, promotora, empregador, orgao, loja),
                (retencao.CodigoCorrespondente, retencao.DadosOperacao.CodigoPromotora, retencao.DadosOperacao.CodigoEmpregador,
                 retencao.DadosOperacao.CodigoOrgao, retencao.CodigoLoja));

            // The workflow saves the resolved codes, as the reread by number shows.
            int numero = workflow.IncluirPropostaRetencao(retencao, codigoUsuario);
            PropostaRetencao gravada = new BoRetencao().ConsultarPropostaRetencao(numero);
            Assert.Equal((empregador, orgao, loja), (gravada.DadosOperacao.CodigoEmpregador, gravada.DadosOperacao.CodigoOrgao, gravada.CodigoLoja));
            // The promoter code is converted before comparing, and the promoter linked to the
            // login must be among the results.
            Assert.Contains(workflow.ConsultarPromotorasUsuario(login), p => Convert.ToInt32(p.Codigo) == promotora);

            // Cancelling: only a proposal in the pipeline, Pendente or InformarSaldo_PV; the note is kept.
            Assert.Equal("Proposta de Retenção não localizada!", Assert.Throws<MsgErroException>(() => workflow.CancelarPropostaRetencao(numero, 3, "x", codigoUsuario)).Message);
            new BoRetencao().IncluirEsteiraPropostaRetencao(numero, TipoSituacaoPropostaRetencao.Pendente, 0, codigoUsuario, 1, 0);
            // Cancelling from Pendente sets Expirado with the given reason 3 and stores the text
            // as the proposal's only note.
            workflow.CancelarPropostaRetencao(numero, 3, "desistiu", codigoUsuario);
            PropostaRetencaoEsteira situacao = new BoRetencao().ConsultarSituacaoProposta(numero);
            Assert.Equal((TipoSituacaoPropostaRetencao.Expirado, 3), (situacao.SituacaoRetencao, situacao.CodigoMotivo));
            Assert.Equal("desistiu", Assert.Single(new BoRetencao().ConsultarObservacaoProposta(numero, codigoUsuario)).Observacao);
            // A second cancel is refused because the proposal is already finished.
            Assert.Equal("Proposta de Retenção já finalizada!", Assert.Throws<MsgErroException>(() => workflow.CancelarPropostaRetencao(numero, 3, "", codigoUsuario)).Message);

            // A contract without an original proposal leaves the store at 0.
            retencao.NumeroContrato = Unico("CTR");
            // Revalidating with a contract that no original proposal has resets CodigoLoja to 0
            // instead of keeping the earlier store.
            workflow.ValidarPropostaRetencao(retencao);
            Assert.Equal(0, retencao.CodigoLoja);
        }

        /// <summary>
        /// Checks the rejection messages for missing input, unknown external codes and external
        /// codes that are registered twice.
        /// </summary>
        [Fact]
        public void RetencaoWorkflow_RejeitaCamposECodigosExternos()
        {
            var workflow = new BoRetencaoWorkflow();
            // A null proposal is rejected with the same message by both validation and inclusion.
            Assert.Equal("PropostaRetencao é obrigatório!", Assert.Throws<MsgErroException>(() => workflow.ValidarPropostaRetencao(null)).Message);
            Assert.Equal("PropostaRetencao é obrigatório!", Assert.Throws<MsgErroException>(() => workflow.IncluirPropostaRetencao(null, 1)).Message);
            PropostaRetencao semCtc = NovaRetencao(Comum.NovoCpf());
            // A NUCTC of one space counts as missing, so blank values are treated as absent.
            semCtc.NUCTC = " ";
            Assert.Equal("NUCTC é obrigatório!", Assert.Throws<MsgErroException>(() => workflow.ValidarPropostaRetencao(semCtc)).Message);

            // The fixture's unique external promoter code matches no promoter, and the message
            // names that code.
            PropostaRetencao desconhecida = NovaRetencao(Comum.NovoCpf());
            Assert.Contains("Código Externo da Promotora " + desconhecida.CodigoCorrespondenteExterno + " não localizado",
                Assert.Throws<MsgErroException>(() => workflow.ValidarPropostaRetencao(desconhecida)).Message);

            // An external employer code registered twice is rejected.
            string externoPromotora = Unico("RET"), externoEmpregador = Unico("EMP");
            NovaPromotora(codigoRetencao: externoPromotora);
            NovoEmpregador(externoEmpregador);
            // Registering the employer's external code a second time makes the employer lookup
            // ambiguous.
            NovoEmpregador(externoEmpregador);
            PropostaRetencao duplicada = NovaRetencao(Comum.NovoCpf());
            // The chained assignment sets both promoter external fields, so the promoter resolves
            // and the check reaches the duplicated employer code.
            duplicada.CodigoCorrespondenteExterno = duplicada.DadosOperacao.CodigoPromotoraExterno = externoPromotora;
            duplicada.DadosOperacao.CodigoEmpregadorExterno = externoEmpregador;
            Assert.Contains("duplicado no cadastro", Assert.Throws<MsgErroException>(() => workflow.ValidarPropostaRetencao(duplicada)).Message);
        }

        /// <summary>
        /// Each report dataset is checked against two proposals of the login's promoter, written
        /// today with known values.
        /// </summary>
        [Fact]
        public void Relatorios_DevolvemOsDadosDoLogin()
        {
            var bo = new BoRelatorios();
            string login = Unico("rel").ToLowerInvariant();
            int codigoUsuario = Codigo(), promotora = NovaPromotora(), empregador = NovoEmpregador(), loja = Aleatorio.Next(1000, 999999);
            Usuario(login, codigoUsuario, promotora);
            // The approved proposal finances 1000 with commission 40, and the pending one 3000
            // with commission 60; the sums checked below come from these numbers.
            int aprovada = NovaPropostaOriginal(promotora, empregador, loja, Unico("CTR"), "APR", codigoUsuario, 1000, 40);
            int pendente = NovaPropostaOriginal(promotora, empregador, loja, Unico("CTR"), "PEN", codigoUsuario, 3000, 60);
            DateTime hoje = DateTime.Today;
            // Reads one column of the first table as ints, by default the proposal number.
            IEnumerable<int> Numeros(DataSet ds, string coluna = "PRNRPROP") => ds.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[coluna]));

            // The statement is returned only to a login linked to the proposal's promoter.
            Assert.Equal(aprovada, Assert.Single(Numeros(bo.ObterDemonstrativoProposta(aprovada, login))));
            Assert.Empty(Numeros(bo.ObterDemonstrativoProposta(aprovada, Unico("outro"))));
            // Both proposals come back in creation order for today's range; a range that ends
            // yesterday returns none.
            Assert.Equal(new[] { aprovada, pendente }, Numeros(bo.ObterPropostasCadastradas(login, hoje, hoje)));
            Assert.Empty(Numeros(bo.ObterPropostasCadastradas(login, hoje.AddDays(-3), hoje.AddDays(-1))));
            DataRow origem = bo.ObterOrigensCadastradas(login, TiposAcesso.TipoOrigem.Promotora, 0).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(promotora, Convert.ToInt32(origem["CODORIGEM"]));

            // By employer origin the production report groups the day into one row: 2 proposals
            // and 1000 + 3000 = 4000 financed.
            DataRow producao = bo.ObterRelatorioDeProducao(login, TiposAcesso.TipoOrigem.empregador, empregador, 0, hoje, hoje, 1,
                TipoProduto.NaoDefinido, IXTEREN.Clientes.Sigla.Cliente).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal((empregador, 2L, 4000m), (Convert.ToInt32(producao["CODORIGEM"]), Convert.ToInt64(producao["QTDPROPOSTAS"]), Convert.ToDecimal(producao["VLRFINANCIADO"])));
            // The same call with the fourth argument changed from 0 to 1 returns no rows.
            Assert.Empty(bo.ObterRelatorioDeProducao(login, TiposAcesso.TipoOrigem.empregador, empregador, 1, hoje, hoje, 1,
                TipoProduto.NaoDefinido, IXTEREN.Clientes.Sigla.Cliente).Tables[0].Rows);
            // The analytic report by store with situations "PEN,CAN" lists only the pending
            // proposal.
            Assert.Equal(new[] { pendente }, Numeros(bo.ObterRelatorioDeProducaoAnalitico(login, TiposAcesso.TipoOrigem.Loja, loja, 3, hoje, hoje, 2,
                IXTEREN.Clientes.Sigla.Cliente, "PEN,CAN", "")));

            // The "RL" form sums per row: 2 proposals and a commission of 40 + 60 = 100.
            DataRow comissao = bo.ObterRelatorioDeComissoes(login, hoje, hoje, 1, 0, promotora, codigoUsuario, IXTEREN.Clientes.Sigla.Cliente, "RL", 0, empregador)
                .Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal((2L, 100m), (Convert.ToInt64(comissao["QTDPROPOSTAS"]), Convert.ToDecimal(comissao["VLRCOMISSAO"])));
            // The "RD" form with user 0 lists both proposals one per row.
            Assert.Equal(new[] { aprovada, pendente }, Numeros(bo.ObterRelatorioDeComissoes(login, hoje, hoje, 1, 0, promotora, 0,
                IXTEREN.Clientes.Sigla.Cliente, "RD", 1, 0)));
            // The release report filtered by "APR" returns only the approved proposal.
            Assert.Equal(new[] { aprovada }, Numeros(bo.ObterRelatorioDeLiberacoes(login, hoje, hoje, empregador, 0, "2", "APR", IXTEREN.Clientes.Sigla.Cliente)));

            // Retention: a proposal of the login's promoter in the pipeline.
            int retencao = new BoRetencao().IncluirPropostaRetencao(NovaRetencao(Comum.NovoCpf(), promotora, empregador, aprovada), codigoUsuario);
            new BoRetencao().IncluirEsteiraPropostaRetencao(retencao, TipoSituacaoPropostaRetencao.Pendente, 0, codigoUsuario, 1, aprovada);
            // This report keys on RTNRPROPRT; the Pendente pipeline row matches "PEN", and "APR"
            // matches nothing.
            Assert.Equal(new[] { retencao }, Numeros(bo.ObterRelatorioDeRetencaoAnalitico(login, hoje, hoje, promotora, 0, "PEN"), "RTNRPROPRT"));
            Assert.Empty(Numeros(bo.ObterRelatorioDeRetencaoAnalitico(login, hoje, hoje, 0, 0, "APR"), "RTNRPROPRT"));

            // Margin / balance queries of the login's promoter, by origin.
            var qitech = new BoQiTech();
            // Two margin queries for the promoter differ only in their type string; each report
            // must return only its own query, read from the QIID column.
            int fgts = qitech.IncluirConsultaMargem("sistema", Comum.NovoCpf(), "FGTS", Unico("K"), promotora, 0);
            int clt = qitech.IncluirConsultaMargem("sistema", Comum.NovoCpf(), "PRIVADO_QITECH", Unico("K"), promotora, 0);
            Assert.Equal(new[] { fgts }, Numeros(bo.ObterRelatorioConsultaFGTS(login, hoje, hoje), "QIID"));
            Assert.Equal(new[] { clt }, Numeros(bo.ObterRelatorioConsultaCLT(login, hoje, hoje), "QIID"));

            var tabelas = new BoTabelaFinanciamento();
            string codigoTabela = Unico("T");
            // The table is registered for the promoter given as a string and for the employer,
            // with term 24.
            tabelas.IncluirTabelaFinanciamento(1, promotora.ToString(), empregador, "teste", new TabelaFinanciamento
            {
                CodigoTabela = codigoTabela, NomeTabela = "Tabela " + codigoTabela, Prazo = 24, Coeficiente = 0.0518, Taxa = 1.8, ExibirTabelaSimulacao = true
            });
            // The table report finds the table for today and nothing for yesterday.
            DataRow tabela = bo.ObterRelatorioTabelaFinanciamento(hoje, promotora, empregador).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal((codigoTabela, 24), (Convert.ToString(tabela["TFCODTAB"]), Convert.ToInt32(tabela["TFPRAZO"])));
            Assert.Empty(bo.ObterRelatorioTabelaFinanciamento(hoje.AddDays(-1), promotora, empregador).Tables[0].Rows);
        }

        /// <summary>
        /// Logs are written and read back through BoLogAPI: request and response pairs, the LOGAPI
        /// table, and webhooks linked to a proposal later.
        /// </summary>
        [Fact]
        public void LogAPI_GravaELeRequisicoesRespostasEWebhooks()
        {
            var bo = new BoLogAPI();
            string endpoint = "/api/" + Unico("rota"), login = Unico("log");
            int proposta = Codigo();

            // Logging the request returns its id; the response is attached to that id with status
            // 201.
            int requisicao = bo.IncluirLogRequest(proposta, endpoint, "POST", login, "{\"pedido\":1}");
            bo.IncluirLogResponse(requisicao, 201, "{\"ok\":true}");
            // Proposal 0 means no proposal filter here, while an empty endpoint with the proposal
            // number finds the same row.
            DataRow linha = bo.ConsultarLogApiExterna(DateTime.Today, DateTime.Today, endpoint, 0).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal((requisicao, proposta, "POST", login, 201), (Convert.ToInt32(linha["LAIDREQ"]), Convert.ToInt32(linha["LANRPROP"]),
                Convert.ToString(linha["LAMETODO"]), Convert.ToString(linha["LAUSUMSGENVIADA"]), Convert.ToInt32(linha["LASTATUS"])));
            Assert.Single(bo.ConsultarLogApiExterna(DateTime.Today, DateTime.Today, "", proposta).Tables[0].Rows);
            Assert.Empty(bo.ConsultarLogApiExterna(DateTime.Today.AddDays(-2), DateTime.Today.AddDays(-1), endpoint, 0).Tables[0].Rows);
            Assert.Equal("{\"pedido\":1}", bo.ConsultarLogApiExternaRequest(requisicao));
            Assert.Equal("{\"ok\":true}", bo.ConsultarLogApiExternaResponse(requisicao));
            // An unknown id gives an empty string, not null.
            Assert.Equal(string.Empty, bo.ConsultarLogApiExternaResponse(int.MaxValue));

            bo.IncluirLogAPI(proposta, MetodosAPI.Outros, login, "teste", "<xml/>");
            // IncluirLogAPI writes to the LOGAPI table; the stored XML is read straight from the
            // table by proposal number.
            Assert.Equal("<xml/>", Convert.ToString(Sql("BPOCONSIG", $"SELECT LAXML FROM LOGAPI WHERE LANRPROP = {proposta}").Rows[0][0]));

            // A webhook arrives before its proposal is known, then is tied to it.
            int webhook = bo.IncluirLogWebHook(0, "/webhook/qitech/" + endpoint, "{\"key\":\"abc123\"}");
            bo.LogWebHookAlterarNroProposta(webhook, proposta);
            // Assert.IsType also checks that the result is exactly LogWebHook, and the renumbering
            // shows in NumeroProposta.
            var lido = Assert.IsType<LogWebHook>(bo.ConsultarLogWebHookIDRequisicao(webhook));
            Assert.Equal((webhook, proposta, "{\"key\":\"abc123\"}"), (lido.IDRequisicao, lido.NumeroProposta, lido.Body));
            Assert.Single(bo.ConsultarLogWebHookProposta(proposta).Tables[0].Rows);
            // Filtering by provider and a value from the body finds the webhook, and another
            // provider finds nothing.
            Assert.Single(bo.ConsultarLogWebHookProposta(proposta, "qitech", "abc123").Tables[0].Rows);
            Assert.Empty(bo.ConsultarLogWebHookProposta(proposta, "celcoin", "").Tables[0].Rows);
            // An unknown webhook id gives null.
            Assert.Null(bo.ConsultarLogWebHookIDRequisicao(int.MaxValue));
        }

        [Fact]
        public void LogAPI_AlvoNLogGravaARequisicaoReservada()
        {
            var bo = new BoLogAPI();
            // Each call reserves a new id that is larger than the previous one.
            int id = bo.GerarIDRequest();
            Assert.True(id > 0);
            Assert.True(bo.GerarIDRequest() > id);

            // The returned target calls the stored procedure named here; the test adds its
            // parameters itself, with names that match the event properties set on the log call
            // below.
            DatabaseTarget alvo = bo.RetornaConfiguracoesDatabase("logApiExterna");
            Assert.Equal(("logApiExterna", CommandType.StoredProcedure, "IXTEREN_SP_LOGAPIEXT_REQUEST_ATUALIZAR_V2"), (alvo.Name, alvo.CommandType, alvo.CommandText));
            foreach (string nome in new[] { "IDREQ", "NRPROP", "ENDPOINT", "METODO", "USUMSGENVIADA" })
                alvo.Parameters.Add(new DatabaseParameterInfo(nome, "${event-properties:" + nome + "}"));
            // In NLog layouts a colon inside a renderer's options must be escaped, or the format
            // would be cut at the first colon.
            alvo.Parameters.Add(new DatabaseParameterInfo("DTREQUEST", "${date:format=yyyy-MM-dd HH\\:mm\\:ss}"));
            alvo.Parameters.Add(new DatabaseParameterInfo("BODY", "${message}"));

            var configuracao = new LoggingConfiguration();
            // One rule for every level, so the Info call reaches the database target.
            configuracao.AddRuleForAllLevels(alvo);
            // ThrowExceptions makes a failed database write fail the test instead of being
            // swallowed by NLog; disposing the factory releases the target.
            using (var fabrica = new LogFactory { ThrowExceptions = true })
            {
                fabrica.Configuration = configuracao;
                string endpoint = "/nlog/" + Unico("rota");
                fabrica.GetLogger("api").WithProperty("IDREQ", id).WithProperty("NRPROP", 4321).WithProperty("ENDPOINT", endpoint)
                    .WithProperty("METODO", "PUT").WithProperty("USUMSGENVIADA", "nlog").Info("{\"via\":\"nlog\"}");
                // Flush completes the write before the rows are read back.
                fabrica.Flush();

                // The NLog message body is stored as the request body under the reserved id, which
                // links the target's write to GerarIDRequest.
                Assert.Equal("{\"via\":\"nlog\"}", bo.ConsultarLogApiExternaRequest(id));
                DataRow linha = bo.ConsultarLogApiExterna(DateTime.Today, DateTime.Today, endpoint, 4321).Tables[0].Rows.Cast<DataRow>().Single();
                Assert.Equal((id, "PUT", "nlog"), (Convert.ToInt32(linha["LAIDREQ"]), Convert.ToString(linha["LAMETODO"]), Convert.ToString(linha["LAUSUMSGENVIADA"])));
            }
        }

        /// <summary>
        /// Rules are created in the access database; a rule that already exists, or a level held in
        /// the consig database, is not overwritten by the requested level.
        /// </summary>
        [Fact]
        public void LogAPI_RegrasLegadasProvisionadasNoAcesso()
        {
            var bo = new BoLogAPI();
            string api = Unico("Api"), nova = api + ".Nova", antiga = api + ".Antiga", existente = api + ".Existente";
            // Old levels in this database; a rule already in the Acesso keeps its level.
            Sql("BPOCONSIG", $"INSERT INTO PARAMETROS_LOG (API, NIVEL) VALUES ('{antiga}', 5)");
            Sql("BPOACECONSIG", $"INSERT INTO PARAMETROS_LOG (API, NIVEL) VALUES ('{existente}', 1)");

            // The batch asks for levels 2, 3 and 4; the test expects 5 for "Antiga", taken from
            // the consig database, 1 for "Existente", kept, and 2 for "Nova".
            bo.AtualizarRegras(new IRegraLogApi[]
            {
                new RegraLogApi { Endpoint = nova, Nivel = 2 }, new RegraLogApi { Endpoint = antiga, Nivel = 3 }, new RegraLogApi { Endpoint = existente, Nivel = 4 }
            });
            Assert.Equal(new[] { (antiga, 5), (existente, 1), (nova, 2) },
                bo.ConsultarRegras().Where(r => r.Endpoint.StartsWith(api)).OrderBy(r => r.Endpoint).Select(r => (r.Endpoint, r.Nivel)));
            // Endpoint lookup ignores case, and an endpoint with no rule gives null.
            Assert.Equal(5, bo.ConsultarRegra(antiga.ToLowerInvariant()).Nivel);
            Assert.Null(bo.ConsultarRegra(api + ".Nenhuma"));

            bo.AtualizarParametrosLog(new List<Tuple<string, int>> { Tuple.Create(api + ".Tupla", 6) });
            // Level 0 is accepted here and level 6 in the tuple form, while level 7 is rejected
            // below.
            bo.AtualizarRegrasPorAPIGroup(new[] { new RegraLogApi { Endpoint = api + ".Grupo", Nivel = 0 } });
            Assert.Contains(Tuple.Create(api + ".Tupla", 6), bo.ConsultarParametrosLog());
            Assert.Equal(0, bo.ConsultarRegra(api + ".Grupo").Nivel);

            // One invalid or conflicting rule cancels the run before any insert.
            Assert.Throws<InvalidOperationException>(() => bo.AtualizarRegras(new IRegraLogApi[]
                { new RegraLogApi { Endpoint = api + ".Valida", Nivel = 1 }, new RegraLogApi { Endpoint = api + ".Invalida", Nivel = 7 } }));
            // Endpoints that differ only in case conflict, which also stops the whole batch.
            Assert.Throws<InvalidOperationException>(() => bo.AtualizarRegras(new IRegraLogApi[]
                { new RegraLogApi { Endpoint = api + ".Dupla", Nivel = 1 }, new RegraLogApi { Endpoint = (api + ".Dupla").ToUpperInvariant(), Nivel = 2 } }));
            Assert.Null(bo.ConsultarRegra(api + ".Valida"));
            Assert.Null(bo.ConsultarRegra(api + ".Dupla"));
        }

        [Fact]
        public void ParametrosLogLegados_ListaEAlteraSoAsDeclaradasCadastradas()
        {
            string api = Unico("Leg"), cadastrada = api + ".Cadastrada", naoCadastrada = api + ".NaoCadastrada";
            Sql("BPOACECONSIG", $"INSERT INTO PARAMETROS_LOG (API, NIVEL) VALUES ('{cadastrada}', 2), ('{api}.NaoDeclarada', 3)");
            // Only declared endpoints are managed; "Cadastrada" is declared in upper case and
            // still matches, "NaoCadastrada" has no row, and the row "NaoDeclarada" is not
            // declared.
            var bo = new BoParametrosLogLegados(new IRegraLogApi[]
                { new RegraLogApi { Endpoint = cadastrada.ToUpperInvariant() }, new RegraLogApi { Endpoint = naoCadastrada } });

            // Listing returns only endpoints that are both declared and registered, which here is
            // "Cadastrada" with its stored level 2.
            Assert.Equal((cadastrada, 2), bo.Consultar().Select(r => (r.Endpoint, r.Nivel)).Single());
            // The change is written to the same rules BoLogAPI reads.
            bo.Alterar(new[] { new RegraLogApi { Endpoint = cadastrada, Nivel = 6 } });
            Assert.Equal(6, new BoLogAPI().ConsultarRegra(cadastrada).Nivel);

            // A declared endpoint with no row and an out-of-range level are both refused, and the
            // stored level 6 stays unchanged.
            Assert.Throws<InvalidOperationException>(() => bo.Alterar(new[] { new RegraLogApi { Endpoint = naoCadastrada, Nivel = 1 } }));
            Assert.Throws<InvalidOperationException>(() => bo.Alterar(new[] { new RegraLogApi { Endpoint = cadastrada, Nivel = 7 } }));
            Assert.Equal(6, new BoLogAPI().ConsultarRegra(cadastrada).Nivel);
        }

        [Fact]
        public void NaoPerturbe_RegistraERelataConsultas()
        {
            var bo = new BoLogNaoPerturbe();
            // A random code that no promoter has keeps this test's report rows separate from other
            // data.
            int promotora = Codigo();
            bo.IncluirLogConsultaNaoPerturbe("987654321", "PROPOSTA", "11", "12345678909", "CELULAR", "operador", promotora);
            bo.IncluirLogConsultaNaoPerturbe("33334444", "SIMULACAO", "21", "12345678909", "FIXO", "operador", promotora);

            DataTable relatorio = bo.ConsultarRelatorioDeConsultas(promotora, DateTime.Today, DateTime.Today, "").Tables[0];
            // The report lists both queries in insertion order; filtering by type "FIXO" leaves
            // only the query from "SIMULACAO".
            Assert.Equal(new[] { ("987654321", "CELULAR"), ("33334444", "FIXO") },
                relatorio.Rows.Cast<DataRow>().Select(r => (Convert.ToString(r["NPTELEFONE"]), Convert.ToString(r["NPTIPO"]))));
            Assert.Equal("SIMULACAO", Convert.ToString(bo.ConsultarRelatorioDeConsultas(promotora, DateTime.Today, DateTime.Today, "FIXO").Tables[0].Rows.Cast<DataRow>().Single()["NPORIGEM"]));
            // A range that starts tomorrow returns no rows.
            Assert.Empty(bo.ConsultarRelatorioDeConsultas(promotora, DateTime.Today.AddDays(1), DateTime.Today.AddDays(2), "").Tables[0].Rows);
        }

        [Fact]
        public void ControleConsultaMargem_RegrasEConsumoDaFranquia()
        {
            var bo = new BoControleConsultaMargem();
            string login = Unico("cota").ToLowerInvariant(), layout = Unico("L");
            int codigoUsuario = Codigo();
            // Promoter 0: only the code-to-login mapping is needed, because quotas are kept per
            // user.
            Usuario(login, codigoUsuario, 0);

            bo.GravarRegra(codigoUsuario, new RegraConsultaMargem { Layout = layout, Ativa = true, PercentualMinimo = 12.5m, FranquiaDiaria = 5 }, "gestor");
            // Saving the same layout again replaces the rule, leaving one rule with the second
            // values: 20.25% and a quota of 2.
            bo.GravarRegra(codigoUsuario, new RegraConsultaMargem { Layout = layout, Ativa = true, PercentualMinimo = 20.25m, FranquiaDiaria = 2 }, "gestor");
            RegraConsultaMargem regra = Assert.Single(bo.ConsultarRegras(codigoUsuario));
            Assert.Equal((layout, true, 20.25m, 2), (regra.Layout, regra.Ativa, regra.PercentualMinimo, regra.FranquiaDiaria));

            bo.Consumir(login, layout);
            bo.Consumir(login, layout);
            // The quota is 2, so the third use that day throws, and the message reports 2 used of
            // 2 allowed.
            var limite = Assert.Throws<LimiteConsultaMargemException>(() => bo.Consumir(login, layout));
            Assert.Contains("2 consultas consumidas de 2 permitidas", limite.Message);

            // An inactive rule, or a layout without a rule, does not limit.
            bo.GravarRegra(codigoUsuario, new RegraConsultaMargem { Layout = layout, Ativa = false, PercentualMinimo = 20.25m, FranquiaDiaria = 2 }, "gestor");
            // After the rule is deactivated, a fourth use is allowed; a layout with no rule is
            // never limited.
            bo.Consumir(login, layout);
            bo.Consumir(login, Unico("SEMREGRA"));
        }

        [Fact]
        public void ControleConsultaMargem_RejeitaRegraEUsuarioInvalidos()
        {
            var bo = new BoControleConsultaMargem();
            // A 31-character layout is rejected.
            Assert.Equal("Layout de consignação inválido.", Assert.Throws<MsgWarningException>(() =>
                BoControleConsultaMargem.ValidarRegra(new RegraConsultaMargem { Layout = new string('L', 31), PercentualMinimo = 10 })).Message);
            // 12.345 has three decimals and is rejected, while 20.25 and 12.5 were accepted above.
            Assert.StartsWith("Informe um percentual", Assert.Throws<MsgWarningException>(() =>
                BoControleConsultaMargem.ValidarRegra(new RegraConsultaMargem { Layout = "38", PercentualMinimo = 12.345m })).Message);
            Assert.Equal("A franquia diária não pode ser negativa.", Assert.Throws<MsgWarningException>(() =>
                BoControleConsultaMargem.ValidarRegra(new RegraConsultaMargem { Layout = "38", PercentualMinimo = 10, FranquiaDiaria = -1 })).Message);
            // The boundary values, 100% and a quota of 0, pass validation.
            BoControleConsultaMargem.ValidarRegra(new RegraConsultaMargem { Layout = "38", PercentualMinimo = 100, FranquiaDiaria = 0 });

            var regraValida = new RegraConsultaMargem { Layout = "38", PercentualMinimo = 10, FranquiaDiaria = 1 };
            // User code 0 is rejected before anything is saved, and an empty login cannot use the
            // quota.
            Assert.Equal("Usuário inválido para configurar o controle de consultas.", Assert.Throws<MsgWarningException>(() => bo.GravarRegra(0, regraValida, "gestor")).Message);
            Assert.Throws<MsgWarningException>(() => bo.Consumir("", "38"));
        }

        [Fact]
        public void GestoraMargem_GravaHistoricoEReaproveitaResultadoRecente()
        {
            var bo = new BoGestoraMargem();
            string cpf = Comum.NovoCpf(), matricula = "M" + Codigo();
            // A random employer code keeps this history separate; no employer row is needed for
            // these reads.
            int empregador = Codigo();

            string cpfMascarado = IXTEREN.Util.CpfCNPJ.FormataCpfCNPJ(cpf, IXTEREN.Util.CpfCNPJ.TipoCPFCNPJ.CPF);
            // Saved with the mask, found by its digits.
            bo.IncluirHistoricoGestoraMargem(new BaseGestoraMargem
            {
                LoginUsuario = "operador", IP = "10.0.0.1", CPF = cpfMascarado, ServMatri = matricula, Gestora = ProcessadoraMargem.Sistema28,
                TipoServico = TipoServicoGestora.Consultar, Margem = 432.1, TipoMargem = "EMPRESTIMO", CodigoPromotora = 7, CodEmpr = empregador,
                StatusRequest = true, StatusMargem = TipoStatusMargem.Sucesso
            });
            // A fresh successful result for the same processor, employer and margin type is reused
            // even with a blank registration.
            ValidaConsultaMargemBase reuso = bo.ValidaEBuscaValorMargemBase(cpfMascarado, " ",
                ProcessadoraMargem.Sistema28, empregador, "EMPRESTIMO");
            Assert.Equal((true, 432.1, "EMPRESTIMO"), (reuso.IsValid, reuso.Margem, reuso.TipoMargem));
            // A result from one processor is not reused for another processor.
            Assert.False(bo.ValidaEBuscaValorMargemBase(cpf, matricula, ProcessadoraMargem.Sistema34, empregador, "EMPRESTIMO").IsValid);
            IGestoraMargem historico = bo.ConsultaGestoraMargem(cpf, matricula, ProcessadoraMargem.Sistema28, TipoServicoGestora.Consultar, empregador, "").Single();
            Assert.Equal(("operador", ProcessadoraMargem.Sistema28, TipoServicoGestora.Consultar, TipoStatusMargem.Sucesso, 7),
                (historico.LoginUsuario, historico.Gestora, historico.TipoServico, historico.StatusMargem, historico.CodigoPromotora));

            // Older than 10 minutes: query again.
            Sql("BPOCONSIG", $"UPDATE GESTORA_MARGEM SET GMDTREQ = NOW() - INTERVAL 11 MINUTE WHERE GMID = {historico.Id}");
            Assert.False(bo.ValidaEBuscaValorMargemBase(cpf, matricula, ProcessadoraMargem.Sistema28, empregador, "EMPRESTIMO").IsValid);

            // Ade: a pending query stops the flow until its webhook brings the margin; a success counts for 30 minutes.
            int ade = bo.IncluirGestoraMargem("operador", "10.0.0.1", cpfMascarado, matricula, ProcessadoraMargem.Ade, TipoServicoGestora.Consultar, 0,
                "CARTAO", 7, empregador, 0, true, TipoStatusMargem.Pendente.ToDefaultValue());
            Assert.Equal("Consulta de margem pendente, volte em alguns minutos!",
                Assert.Throws<MsgWarningException>(() => bo.ValidaEBuscaValorMargemBase(cpf, matricula, ProcessadoraMargem.Ade, empregador, "CARTAO")).Message);
            // The webhook lookup by CPF and registration finds the pending row for the callback to
            // update.
            IGestoraMargem webhook = bo.ConsultaGestoraMargemWebhook(cpf, matricula).Single();
            Assert.Equal((ade, TipoStatusMargem.Pendente), (webhook.Id, webhook.StatusMargem));
            // 250.5 is exact as a float, so it compares equal to the double 250.5 read back.
            bo.AlterarValorMargemStatus(ade, 250.5f, TipoStatusMargem.Sucesso.ToDefaultValue());
            // A 20-minute-old Ade success is still reused, and a 31-minute-old one is not.
            Sql("BPOCONSIG", $"UPDATE GESTORA_MARGEM SET GMDTREQ = NOW() - INTERVAL 20 MINUTE WHERE GMID = {ade}");
            reuso = bo.ValidaEBuscaValorMargemBase(cpf, matricula, ProcessadoraMargem.Ade, empregador, "CARTAO");
            Assert.Equal((true, 250.5, "CARTAO"), (reuso.IsValid, reuso.Margem, reuso.TipoMargem));
            Sql("BPOCONSIG", $"UPDATE GESTORA_MARGEM SET GMDTREQ = NOW() - INTERVAL 31 MINUTE WHERE GMID = {ade}");
            Assert.False(bo.ValidaEBuscaValorMargemBase(cpf, matricula, ProcessadoraMargem.Ade, empregador, "CARTAO").IsValid);

            // Saving history is best effort: a failure is logged and swallowed.
            bo.IncluirHistoricoGestoraMargem(null);
        }
    }
}
