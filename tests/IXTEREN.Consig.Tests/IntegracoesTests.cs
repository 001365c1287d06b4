/*
 * Drives the partner integrations over HTTP against servers started by StubFixture, which xUnit
 * builds once and shares across this class. Work goes through three entry points.
 * IntegracoesService.CreateClient throws ApiParceiroException on partner refusals, and
 * StubFixture.Bridge takes an optional action that edits the settings before use and throws
 * MsgWarningException for partner errors. ConsigFormalizacaoGateway reports failures in a result's
 * Status and MensagemErro instead of throwing. The library's own input and configuration checks
 * raise MsgErroException or a warning before any request. Worker constants must match the stub's
 * data file, since expected margins and withdrawal amounts are fixed numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.ExternalServices;
using IXTEREN.Consig.Services;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Tipos;
using Xunit;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.Tests
{
    /// <summary>
    /// The partner integrations against the running stubs/PartnerApis: Grandino and Solvera through
    /// IntegracoesService, QiTech / CelCoin / J17 / Função FGTS through ConsigIntegrationBridge in real mode, the card
    /// formalization through ConsigFormalizacaoGateway; then the partners' refusals and the library's own
    /// configuration errors.
    /// </summary>
    public class IntegracoesTests : IClassFixture<StubFixture>
    {
        // Workers of stubs/PartnerApis/data/trabalhadores.json (margin = 35% of the salary minus what is committed).
        private const string CpfMaria = "52601815906";       // margin 1260.00; FGTS 9350.00, no earlier FGTS operation
        /// <summary>
        /// This worker has two employments. The registration number passed to a margin query picks
        /// which margin comes back.
        /// </summary>
        private const string CpfJoao = "08301661305";        // employments 7781 (margin 2120.00) and A-0032 (1085.00); FGTS 23800.00
        /// <summary>
        /// With a margin of 35.00 and no anniversary withdrawal, this worker drives the tiny-margin
        /// conditions case and the FGTS refusals.
        /// </summary>
        private const string CpfAna = "18609139034";         // margin 35.00; no anniversary withdrawal
        /// <summary>
        /// Passes the CPF format check, so the request reaches the partner and the failure comes
        /// from the partner, not from local validation.
        /// </summary>
        private const string CpfDesconhecido = "62819482112"; // valid CPF no partner knows
        /// <summary>
        /// Sent alongside the CPF in FGTS and permission calls. One FGTS test shifts it by one day
        /// to get a birth-date refusal.
        /// </summary>
        private static readonly DateTime NascimentoMaria = new DateTime(1986, 4, 17);

        /// <summary>
        /// Random proposal numbers keep reruns from hitting state the stub keeps from earlier runs,
        /// such as a proposal already formalized.
        /// </summary>
        private static readonly Random Aleatorio = new Random();

        /// <summary>
        /// Builds a completed, eligible worker-lookup payload by hand with a fresh key. The
        /// credit-engine calls can then take a worker without a prior lookup request.
        /// </summary>
        private static QiTechWebhookPrivadoConsultaTrabalhador Trabalhador(string cpf, string matricula, string admissao, double margem) =>
            new QiTechWebhookPrivadoConsultaTrabalhador
            {
                key = Guid.NewGuid().ToString(),
                status = "completed",
                data = new QiTechWebhookPrivadoConsultaTrabalhadorData
                {
                    document_number = cpf,
                    registration_number = matricula,
                    admission_date = admissao,
                    available_margin_amount = margem,
                    eligible = true
                }
            };

        /// <summary>
        /// Only the layout and the cut-off and due days are set. The bridge's first-due-date checks
        /// compare against what these two days yield for the disbursement date.
        /// </summary>
        private static Empregador Empregador(LayoutConsignacao layout) => new Empregador { LayoutConsignacao = layout, DiaCorte = 15, DiaVencimento = 10 };

        [Fact]
        public async Task Grandino_ConsultaCnpjCompleto()
        {
            var servico = IntegracoesService.CreateClient();

            // The CNPJ is sent with punctuation, while the response's Cnpj carries digits only.
            var empresa = await servico.ConsultarCnpjCompletoAsync("93.786.579/0001-40");

            Assert.Equal("93786579000140", empresa.Cnpj);
            Assert.Equal("Metalúrgica Vale do Aço Ltda", empresa.RazaoSocial);
            Assert.Equal(new DateTime(1998, 2, 14), empresa.DataAbertura);

            // A valid CNPJ the registry does not hold: the partner's 404 becomes ApiParceiroException.
            var erro = await Assert.ThrowsAsync<ApiParceiroException>(() => servico.ConsultarCnpjCompletoAsync("11222333000181"));
            Assert.Equal("Grandino", erro.ApiParceiro);
            Assert.Contains("HTTP 404", erro.MensagemParceiroApi);
        }

        [Fact]
        public async Task Solvera_DecisaoEValidacaoDoPagamento()
        {
            var servico = IntegracoesService.CreateClient();
            var trabalhador = Trabalhador(CpfJoao, "7781", "2012-08-20", 2120.00);
            var proposta = new Proposta { NumeroProposta = Aleatorio.Next(100000, 999999), ValorSolicitado = 30000, ValorFinanciado = 30000, Prazo = 36 };

            // Data unwraps the decision from the service's response envelope.
            var decisao = (await servico.ExecutarMotorCreditoCltSolveraAsync(proposta, trabalhador)).Data;

            Assert.True(decisao.Approved);
            // The term range and the instalment cap come from the worker's employment margin of
            // 2120.00, not from the 30000 requested.
            Assert.Equal(6, decisao.PrazoMin);
            Assert.Equal(48, decisao.PrazoMax);
            Assert.Equal(2120.00, decisao.ValorParcelaMax);
            Assert.False(string.IsNullOrEmpty(decisao.DecisionId));

            // Payment validation finds its decision through IdMotorCredito, so the decision id
            // must be copied onto the proposal before validating.
            proposta.IdMotorCredito = decisao.DecisionId;
            // The payload is base64 of ASCII text that starts with a PDF header. Plain text sent
            // the same way is refused inside Data, not by an exception.
            var pdf = Convert.ToBase64String(Encoding.ASCII.GetBytes("%PDF-1.4 CCB " + proposta.NumeroProposta));
            var pagamento = await servico.ExecutarValidacaoPagamentoSolveraAsync(proposta, pdf);
            Assert.True(pagamento.Data.Validado);

            var naoPdf = await servico.ExecutarValidacaoPagamentoSolveraAsync(proposta, Convert.ToBase64String(Encoding.ASCII.GetBytes("texto")));
            Assert.False(naoPdf.Data.Validado);
            Assert.Contains("PDF", naoPdf.Data.Mensagem);

            // Beyond what the margin pays in 36 instalments: refused, and its payment is not validated.
            var grande = new Proposta { NumeroProposta = proposta.NumeroProposta + 1, ValorSolicitado = 90000, ValorFinanciado = 90000, Prazo = 36 };
            var recusa = (await servico.ExecutarMotorCreditoCltSolveraAsync(grande, trabalhador)).Data;
            Assert.False(recusa.Approved);
            // A refused decision still has an id the partner knows, so validation answers Validado
            // false rather than a 404.
            grande.IdMotorCredito = recusa.DecisionId;
            Assert.False((await servico.ExecutarValidacaoPagamentoSolveraAsync(grande, pdf)).Data.Validado);
        }

        [Fact]
        public async Task Solvera_CondicoesEErros()
        {
            var servico = IntegracoesService.CreateClient();

            // Conditions only (no amount): no verdict, the ranges of the worker's margin.
            var condicoes = (await servico.ConsultarCondicoesCltSolveraAsync(Trabalhador(CpfAna, "55012", "2025-06-02", 35.00), 12)).Data;
            Assert.Null(condicoes.Approved);
            Assert.Equal(35.00, condicoes.ValorParcelaMax);
            Assert.True(condicoes.ValorLiberadoMax > condicoes.ValorLiberadoMin);

            // A decision the engine never gave: its 404 becomes ApiParceiroException.
            var proposta = new Proposta { NumeroProposta = Aleatorio.Next(100000, 999999), IdMotorCredito = Guid.NewGuid().ToString() };
            var erro = await Assert.ThrowsAsync<ApiParceiroException>(() => servico.ExecutarValidacaoPagamentoSolveraAsync(proposta, "JVBERi0="));
            Assert.Equal("Solvera", erro.ApiParceiro);
            Assert.Contains("HTTP 404", erro.MensagemParceiroApi);

            // The library's own checks, before any call.
            Assert.Throws<MsgErroException>(() => servico.MontarPayloadValidacaoPagamentoSolvera(new Proposta(), "JVBERi0="));
            // A proposal with no term and a null worker fails the library's check. The exception
            // surfaces through the returned task, hence ThrowsAsync.
            var invalida = await Assert.ThrowsAsync<MsgErroException>(() => servico.ExecutarMotorCreditoCltSolveraAsync(new Proposta { ValorFinanciado = 1000 }, null));
            Assert.Contains("Número de parcelas", invalida.Message);
        }

        [Fact]
        public void QiTech_SimulacaoConsignadoPrivado()
        {
            // Bridge() with no action points every partner at the running stubs in real mode.
            var bridge = StubFixture.Bridge();
            var empregador = Empregador(LayoutConsignacao.QiTech_Privado);
            DateTime desembolso = DateTime.Today;

            // Amount 5000 with instalment 0 asks for an amount-driven simulation over 12
            // instalments at 2.5 a month.
            var simulacao = bridge.SimularQiTech(empregador, 0, 5000, 0, 12, 2.5, desembolso);

            Assert.Equal(12, simulacao.QuantidadeParcelas);
            Assert.Equal(5000, simulacao.ValorFinanciado);
            // The partner's first due date must equal the one the employer computes from its
            // cut-off and due days.
            Assert.Equal(empregador.DataPrimeiroVencimentoCalculada(desembolso), simulacao.Vencimento1oData);
            Assert.Equal(2.5, simulacao.Taxa.Cl.Mes, 6);
            // The IOF is financed: principal = amount + IOF, amortised by the instalments.
            Assert.Equal(5000 + simulacao.ValorIOC, simulacao.ValorPrincipal, 2);
            // The instalments' principal parts add up to the whole principal, IOF included.
            Assert.Equal(simulacao.ValorPrincipal, simulacao.Parcelas.Sum(p => p.PrincipalParcela), 2);

            // Driven by the instalment instead: the same instalment gives back the same principal.
            var porParcela = bridge.SimularQiTech(empregador, 0, 0, simulacao.ValorParcela, 12, 2.5, desembolso);
            Assert.InRange(porParcela.ValorPrincipal, simulacao.ValorPrincipal - 0.5, simulacao.ValorPrincipal + 0.5);

            // A rate of zero reaches the partner, and its HTTP 400 comes back as a warning
            // carrying the status.
            var taxaZero = Assert.Throws<MsgWarningException>(() => bridge.SimularQiTech(empregador, 0, 5000, 0, 12, 0, desembolso));
            Assert.Contains("HTTP 400", taxaZero.Message);
            // The bridge itself refuses a layout this simulation does not serve.
            var layout = Assert.Throws<MsgWarningException>(() => bridge.SimularQiTech(Empregador(LayoutConsignacao.IXTEREN), 0, 5000, 0, 12, 2.5, desembolso));
            Assert.Contains("nao suportado", layout.Message);
        }

        [Fact]
        public void QiTech_MargemEVinculosDoPrivado()
        {
            var bridge = StubFixture.Bridge();

            object dados = null;
            // The registration number selects the second employment, so the margin is 1085.00
            // rather than 2120.00. The partner's typed payload is written into dados through ref,
            // and the margin through out.
            bool consultou = bridge.TryConsultarMargem(LayoutConsignacao.QiTech_Privado, CpfJoao, "A-0032", "75432319000195", ref dados, 0, 0, 0, out double margem);

            Assert.True(consultou);
            Assert.Equal(1085.00, margem);
            var trabalhador = Assert.IsType<QiTechWebhookPrivadoConsultaTrabalhador>(dados);
            Assert.Equal("Transportes Rodoviários Serra Azul S.A.", trabalhador.data.employer_name);
            Assert.Equal(CpfJoao, trabalhador.data.document_number);

            var autorizacao = new ClienteAutorizacao { CPF = CpfJoao, NomeCliente = "João Carlos Pereira", Email = "joao@exemplo.com", DDD = "11", Celular = "98888-7777" };
            // Both employment registrations come back in the stub's data order, so the sequence
            // comparison depends on that order.
            var vinculos = bridge.ConsultarEmpresasPrivado(autorizacao, 0, 0, 0);
            Assert.Equal("signed", vinculos.data.authorization_term.status);
            Assert.Equal(new[] { "7781", "A-0032" }, vinculos.data.employment_relationships.Select(v => v.registration_number));

            // An unknown worker makes TryConsultarMargem throw instead of returning false.
            var desconhecido = Assert.Throws<MsgWarningException>(() => bridge.TryConsultarMargem(LayoutConsignacao.QiTech_Privado, CpfDesconhecido, "1", "", ref dados, 0, 0, 0, out _));
            Assert.Contains("HTTP 404", desconhecido.Message);
        }

        [Fact]
        public void CelCoin_Simulacao()
        {
            var bridge = StubFixture.Bridge();
            var empregador = Empregador(LayoutConsignacao.CelCoin);
            // The table supplies the product code and a fixed TC of 50 with no other expense. That
            // TC turns up among the financed Despesas.
            var tabela = new TabelaFinanciamento { CodigoProduto = 9001, ValorTC = 50, ValorDespesa = 0 };

            var simulacao = bridge.SimularCelCoin(empregador, 0, 3000, 0, 24, 3.2, DateTimeOffset.Now.Date, tabela);

            Assert.Equal(24, simulacao.QuantidadeParcelas);
            Assert.Equal(24, simulacao.Parcelas.Count);
            // The net amount stays what was asked for, and the costs and IOF are added to the
            // principal instead.
            Assert.Equal(3000, simulacao.ValorLiquido);
            Assert.Equal(empregador.DataPrimeiroVencimento, simulacao.Vencimento1oData);
            // TC, insurance and IOF are financed on top of the amount.
            Assert.Equal(3000 + simulacao.Despesas.Sum(d => d.Valor) + simulacao.ValorIOC, simulacao.ValorPrincipal, 2);
            // Gross equals 24 instalments within 1, the slack for instalments rounded to cents.
            Assert.InRange(simulacao.ValorBruto - simulacao.ValorParcela * 24, -1, 1);

            // 120 instalments is refused by the partner, and its message names the offending
            // field.
            var prazoInvalido = Assert.Throws<MsgWarningException>(() => bridge.SimularCelCoin(empregador, 0, 3000, 0, 120, 3.2, DateTimeOffset.Now.Date, tabela));
            Assert.Contains("quantidadeParcelas", prazoInvalido.Message);
        }

        [Fact]
        public void CelCoin_PermissaoEMargem()
        {
            var bridge = StubFixture.Bridge();

            // A second request for the same worker and product returns the pending permission id
            // instead of creating another.
            string permissao = bridge.SolicitarTermoAutorizacao(LayoutConsignacao.CelCoin, CpfMaria, "Maria Aparecida Souza", NascimentoMaria, "maria@exemplo.com", "11", "98888-7777");
            Assert.False(string.IsNullOrEmpty(permissao));
            // The worker's pending permission for the product is the same one.
            Assert.Equal(permissao, bridge.SolicitarTermoAutorizacao(LayoutConsignacao.CelCoin, CpfMaria, "Maria Aparecida Souza", NascimentoMaria, "maria@exemplo.com", "11", "98888-7777"));

            object dados = null;
            // This layout ignores registration and CNPJ, both null, and returns the worker's
            // 2120.00 margin.
            Assert.True(bridge.TryConsultarMargem(LayoutConsignacao.CelCoin, CpfJoao, null, null, ref dados, 0, 0, 0, out double margem));
            Assert.Equal(2120.00, margem);
            var saldo = Assert.IsType<CelcoinBalanceResponse>(dados);
            // The balance id doubles as the key of the margin-query record the bridge stores
            // through BoQiTech. Reading it back proves the query was saved with its origin and
            // success status.
            var registro = new BoQiTech().QiTechConsultarMargem(saldo.Id);
            Assert.Equal(CpfJoao, registro.CPF);
            Assert.Equal("PRIVADO_CELCOIN", registro.Origem);
            Assert.Equal(StatusConsultaMargemQiTech.Sucesso, registro.StatusConsulta);

            var desconhecido = Assert.Throws<MsgWarningException>(() => bridge.TryConsultarMargem(LayoutConsignacao.CelCoin, CpfDesconhecido, null, null, ref dados, 0, 0, 0, out _));
            // The partner's error code for an unknown taxpayer is carried in the warning's
            // message.
            Assert.Contains("taxpayer_not_found", desconhecido.Message);
        }

        [Fact]
        public void J17_PropostaClt_TermosAssinaturaEAvanco()
        {
            var bridge = StubFixture.Bridge();

            // The id returned is a string of digits. AvancarStatusProposta takes it as an int,
            // while the term calls take the string.
            string id = bridge.CriarPropostaExterna(0, CpfMaria, "Maria Aparecida Souza", "maria@exemplo.com", "(11) 98888-7777");
            Assert.Matches("^[0-9]+$", id);

            string termo = bridge.ObterTermoHtml(id);
            Assert.Contains("Maria Aparecida Souza", termo);
            // The worker's CPF appears in the term in its punctuated form.
            Assert.Contains("526.018.159-06", termo);

            // Advancing before the terms are signed is refused by the partner.
            var semAssinatura = Assert.Throws<MsgWarningException>(() => bridge.AvancarStatusProposta(int.Parse(id)));
            Assert.Contains("terms_not_signed", semAssinatura.Message);

            bridge.AssinarTermos(id);
            // Signed: analysis, approval, disbursement; then there is no next step.
            for (int i = 0; i < 3; i++)
                bridge.AvancarStatusProposta(int.Parse(id));
            Assert.Contains("proposal_finished", Assert.Throws<MsgWarningException>(() => bridge.AvancarStatusProposta(int.Parse(id))).Message);

            // Id "1" names no proposal at the partner.
            Assert.Contains("proposal_not_found", Assert.Throws<MsgWarningException>(() => bridge.ObterTermoHtml("1")).Message);
            Assert.Contains("no_clt_employment", Assert.Throws<MsgWarningException>(() =>
                bridge.CriarPropostaExterna(0, CpfDesconhecido, "Fulano de Tal", "fulano@exemplo.com", "11977776666")).Message);
        }

        [Fact]
        public void J17_SimulacaoClt()
        {
            // Employer 900001 of db/procedures/zz_seed.sql (cut-off day 15, instalments due on day 10).
            const int empregador = 900001;
            var bridge = StubFixture.Bridge();
            DateTimeOffset desembolso = DateTimeOffset.Now.Date;

            // Amount 4000, instalment 0, 24 instalments at 2.9, with the worker's contact data
            // sent for the partner's proposal.
            var simulacao = bridge.SimularJ17(null, empregador, 4000, 0, 24, 2.9, desembolso, null, CpfMaria, "Maria Aparecida Souza", "maria@exemplo.com", "11988887777");

            Assert.Equal(24, simulacao.QuantidadeParcelas);
            Assert.Equal(4000, simulacao.ValorFinanciado);
            Assert.Equal(2.9, simulacao.TaxaCliente, 6);
            // The partner's first due date must match what the local engine computes for the same
            // employer and date, so both sides agree on the schedule.
            Assert.Equal(LanlaLorSimulacao.RetornaData1Vcto(empregador, desembolso.DateTime), simulacao.Vencimento1oData);
            // 24 monthly instalments end 23 months after the first.
            Assert.Equal(simulacao.Vencimento1oData.AddMonths(23), simulacao.VencimentoUltimoData);
            // The instalment must fit under the worker's 1260.00 margin.
            Assert.InRange(simulacao.ValorParcela, 0.01, 1260.00);
            Assert.Equal(4000 + simulacao.ValorIOC, simulacao.ValorPrincipal, 2);

            // An instalment above Maria's margin of 1260.00 in every requested term.
            var margem = Assert.Throws<MsgWarningException>(() =>
                bridge.SimularJ17(null, empregador, 60000, 0, 24, 2.9, desembolso, null, CpfMaria, "Maria Aparecida Souza", "maria@exemplo.com", "11988887777"));
            Assert.Contains("margin_exceeded", margem.Message);
        }

        [Fact]
        public void Fgts_QiTech_SaldoElegibilidadeTCESimulacao()
        {
            var bridge = StubFixture.Bridge();

            int idConsulta = 0;
            // The query's stored id is written back through idConsulta and must be positive
            // afterwards.
            var periodos = bridge.ConsultarSaldoFgts(true, TipoCalculoSimulacao.QiTech, CpfMaria, NascimentoMaria, false, 0, 0, 0, ref idConsulta);

            // Seven yearly withdrawals on 1 April; the first is 20% of 9350.00 plus 650.00.
            Assert.Equal(7, periodos.Count);
            Assert.Equal(2520.00, periodos[0].Valor);
            // DataRepasse is a yyyy-MM-dd string, so every period ends in the same month and day.
            Assert.All(periodos, p => Assert.EndsWith("-04-01", p.DataRepasse));
            Assert.True(idConsulta > 0);

            // One worker is eligible for TC and the other is not, by the stub's data.
            Assert.True(bridge.ConsultarElegibilidadeTC(CpfMaria));
            Assert.False(bridge.ConsultarElegibilidadeTC(CpfJoao));

            // The periods are copied into proposal instalments so the bridge can build its
            // request. The argument 5 below keeps the first five.
            var parcelas = new PropostaParcelas();
            foreach (var p in periodos)
                parcelas.Add(new PropostaParcela { NumeroParcela = int.Parse(p.NumeroParcela), DataVencimento = DateTime.Parse(p.DataRepasse), ValorParcela = p.Valor });
            var simulacao = bridge.SimularPropostaFGTSTotal(bridge.BaseToQiTechFGTSSimulacao(parcelas, 5));

            Assert.Equal(5, simulacao.QuantidadeParcelas);
            // The instalments of the simulation add up to the first five withdrawals.
            Assert.Equal(periodos.Take(5).Sum(p => p.Valor), simulacao.Parcelas.Sum(p => p.ValorParcela), 2);
            // The financed amount is the principal minus its IOC.
            Assert.Equal(simulacao.ValorPrincipal - simulacao.ValorIOC, simulacao.ValorFinanciado, 2);

            // A worker without the anniversary-withdrawal election is refused, with "adesao" in
            // the message.
            var semAdesao = Assert.Throws<MsgWarningException>(() => bridge.ConsultarSaldoFgts(true, TipoCalculoSimulacao.QiTech, CpfAna, new DateTime(1995, 7, 23), false, 0, 0, 0, ref idConsulta));
            Assert.Contains("adesao", semAdesao.Message);
        }

        [Fact]
        public void Fgts_J17_SaldoESimulacao()
        {
            var bridge = StubFixture.Bridge();

            int idConsulta = 0;
            var periodos = bridge.ConsultarSaldoFgts(true, TipoCalculoSimulacao.J17, CpfJoao, new DateTime(1979, 11, 2), false, 0, 0, 0, ref idConsulta);

            // 5% of 23800.00 plus 2900.00.
            Assert.Equal(7, periodos.Count);
            Assert.Equal(4090.00, periodos[0].Valor);

            // Only the first three periods are sent, each advanced in full, with a monetary TC of
            // 2500.
            var pedido = new J17RequestSimulationFgts
            {
                Cpf = CpfJoao,
                Date = DateTime.Today.ToString("yyyy-MM-dd"),
                Type = "VALOR_PARCELA",
                Installment = periodos.Take(3).Select(p => new J17RequestSimulationFgtsInstallment { expirationDate = p.DataRepasse, value = p.Valor, anticipateValue = p.Valor }).ToList(),
                Tc = new J17RequestOperationFgtsTC { Type = "monetary", Value = 2500 }
            };
            var resposta = bridge.CriarSimulacaoFgts(0, pedido);

            Assert.Equal(3, resposta.data.fluxoPagamentos.Count);
            Assert.Equal(periodos.Take(3).Sum(p => p.Valor), resposta.data.fluxoPagamentos.Sum(f => f.valorTotalParcela), 2);
            // The test expects the TAC component at 25.00, and that same 25.00 comes off the issue
            // value below.
            Assert.Equal(25.00, resposta.data.componentes.Single(c => c.codigo == "TAC").valor);
            // The most the client can borrow is the issue value less IOF and that 25.00.
            Assert.Equal(resposta.data.valorEmissao - resposta.data.valorIof - 25.00, resposta.data.valorMaximoEmprestimo, 2);

            // The action edits the settings before the bridge is built. A wrong password gets HTTP
            // 401 from the partner.
            var senhaErrada = StubFixture.Bridge(s => s.Real.J17.Password = "outra");
            Assert.Contains("HTTP 401", Assert.Throws<MsgWarningException>(() => senhaErrada.CriarSimulacaoFgts(0, pedido)).Message);
        }

        [Fact]
        public void Fgts_Funcao_Simulacao()
        {
            // Origins of the promoter and employer of db/procedures/zz_seed.sql.
            var bridge = StubFixture.Bridge(s =>
            {
                // Both default codes point at the seeded promoter and employer, so the simulation
                // can resolve them.
                s.Real.Fgts.WsDefaultCodigoPromotora = 900001;
                s.Real.Fgts.WsDefaultCodigoEmpregador = 900001;
            });

            // Five withdrawals in the full-withdrawal mode. The first matches the 2520.00 of the
            // other FGTS test.
            var saqueTotal = bridge.SimularPropostaWsFgts(CpfMaria, NascimentoMaria, "FGTS-STUB", 0, 5);

            Assert.True(saqueTotal.Status);
            Assert.Equal(5, saqueTotal.Parcelas.Count);
            Assert.Equal(2520.00, saqueTotal.Parcelas[0].ValorParcela);
            Assert.Equal(saqueTotal.Parcelas.Sum(p => p.ValorParcela), saqueTotal.ValorBruto, 2);
            // The whole net amount is paid in a single release. It is below the financed amount
            // because costs come off it.
            Assert.Equal(saqueTotal.ValorLiquidoCliente, saqueTotal.Liberacoes.Single().Valor);
            Assert.True(saqueTotal.ValorLiquidoCliente < saqueTotal.ValorFinanciado);

            // A requested amount: the withdrawals advanced only as far as that amount needs.
            var solicitado = bridge.SimularPropostaFgts(true, CpfMaria, NascimentoMaria, 900001, 0, 900001, 0, 0, "FGTS-STUB", 1000, false, 5, new List<FuncaoFGTSRequestListaPeriodoSaque>());
            Assert.Equal("0", solicitado.STATUS.CODIGO);
            // The client's amount lands within 0.05 of 1000, the slack of rounding.
            Assert.InRange(solicitado.CondicoesCredito.ListaCondicaoCredito[0].ValorCliente, 999.95, 1000.05);

            // A birth date one day off is refused by the partner, so the date is really checked.
            Assert.Contains("nascimento", Assert.Throws<MsgWarningException>(() => bridge.SimularPropostaWsFgts(CpfMaria, NascimentoMaria.AddDays(1), "FGTS-STUB", 0, 5)).Message);
            Assert.Contains("adesao", Assert.Throws<MsgWarningException>(() => bridge.SimularPropostaWsFgts(CpfAna, new DateTime(1995, 7, 23), "FGTS-STUB", 0, 5)).Message);
            Assert.Contains("HTTP 404", Assert.Throws<MsgWarningException>(() => bridge.SimularPropostaWsFgts(CpfDesconhecido, NascimentoMaria, "FGTS-STUB", 0, 5)).Message);

            // A wrong secret fails while getting the token, and the message says so before the
            // call for the simulation is made.
            var segredoErrado = StubFixture.Bridge(s => s.Real.Fgts.ClientSecret = "outro");
            var token = Assert.Throws<MsgWarningException>(() => segredoErrado.SimularPropostaWsFgts(CpfMaria, NascimentoMaria, "FGTS-STUB", 0, 5));
            Assert.Contains("token FGTS. HTTP 401", token.Message);
        }

        [Fact]
        public void FormalizacaoCartao_AnexaDocumentos()
        {
            // The gateway takes an HttpClient and is given the full address and credentials on
            // each call.
            var gateway = new ConsigFormalizacaoGateway(new HttpClient());
            string url = StubFixture.StubUrl + "/formalizacao/cartao";
            int proposta = Aleatorio.Next(1000000, 9999999);
            byte[] contrato = Encoding.ASCII.GetBytes("%PDF-1.4 contrato do cartao " + proposta);
            // Tamanho must equal the bytes' length; changing it below triggers the size check.
            var documentos = new List<DocumentoPropostaArquivo>
            {
                new DocumentoPropostaArquivo { NomeArquivo = "contrato.pdf", TipoDocumento = TipoDocumento.CPF, ExtensaoArquivo = TipoExtensaoArquivo.PDF, Tamanho = contrato.Length, Arquivo = contrato }
            };

            // The first call registers the proposal in the Entrada status.
            Assert.True(gateway.AnexarDocumentosCartao(url, StubFixture.FormalizacaoLogin, StubFixture.FormalizacaoSenha, proposta, StatusFormalizacao.Entrada, "", documentos).Status);

            // A pending status with no observation is refused in the result, not by an exception.
            var semObservacao = gateway.AnexarDocumentosCartao(url, StubFixture.FormalizacaoLogin, StubFixture.FormalizacaoSenha, proposta, StatusFormalizacao.ComPendencia, "", documentos);
            Assert.False(semObservacao.Status);
            Assert.Contains("Observacao", semObservacao.MensagemErro);

            // After approval, the stub refuses any further status for the same proposal as already
            // formalized.
            Assert.True(gateway.AnexarDocumentosCartao(url, StubFixture.FormalizacaoLogin, StubFixture.FormalizacaoSenha, proposta, StatusFormalizacao.Aprovada, "ok", documentos).Status);
            Assert.Contains("ja formalizada", gateway.AnexarDocumentosCartao(url, StubFixture.FormalizacaoLogin, StubFixture.FormalizacaoSenha, proposta, StatusFormalizacao.ComPendencia, "rever", documentos).MensagemErro);

            // Using proposta + 1 keeps the earlier approval from masking the size and password
            // errors.
            documentos[0].Tamanho += 1;
            Assert.Contains("tamanho divergente", gateway.AnexarDocumentosCartao(url, StubFixture.FormalizacaoLogin, StubFixture.FormalizacaoSenha, proposta + 1, StatusFormalizacao.Entrada, "", documentos).MensagemErro);
            Assert.Contains("senha", gateway.AnexarDocumentosCartao(url, StubFixture.FormalizacaoLogin, "errada", proposta + 1, StatusFormalizacao.Entrada, "", documentos).MensagemErro);

            // With no service at that address the connection fails. The gateway still returns
            // Status false, with its own message prefix.
            var semServico = gateway.AnexarDocumentosCartao("http://127.0.0.1:9/formalizacao/cartao", StubFixture.FormalizacaoLogin, StubFixture.FormalizacaoSenha, proposta, StatusFormalizacao.Entrada, "", documentos);
            Assert.False(semServico.Status);
            Assert.StartsWith("Falha na formalização do cartão", semServico.MensagemErro);
        }

        [Fact]
        public void Configuracao_AusenteOuRecusada()
        {
            // Blank settings (no parameter row fills them): the bridge's own error before any call.
            var semUrl = StubFixture.Bridge(s => s.Real.QiTech.BaseUrl = "");
            Assert.Contains("ConsigApi:Integracoes:Real:QiTech:BaseUrl", Assert.Throws<MsgWarningException>(() => semUrl.ConsultarElegibilidadeTC(CpfMaria)).Message);
            var semProduto = StubFixture.Bridge(s => s.Real.CelCoin.ProductId = "");
            Assert.Contains("ConsigApi:Integracoes:Real:CelCoin:ProductId", Assert.Throws<MsgWarningException>(() =>
                semProduto.SolicitarTermoAutorizacao(LayoutConsignacao.CelCoin, CpfMaria, "Maria", NascimentoMaria, "m@x.com", "11", "988887777")).Message);
            var semEmpresa = StubFixture.Bridge(s => s.Real.J17.CompanyId = "");
            Assert.Contains("ConsigApi:Integracoes:Real:J17:CompanyId", Assert.Throws<MsgWarningException>(() => semEmpresa.ObterTermoHtml("1")).Message);

            // A key the partner does not accept.
            var chaveErrada = StubFixture.Bridge(s => s.Real.QiTech.ApiKey = "outra");
            Assert.Contains("HTTP 401", Assert.Throws<MsgWarningException>(() => chaveErrada.ConsultarElegibilidadeTC(CpfMaria)).Message);

            // A layout no partner serves: "integração não configurada".
            object dados = null;
            // For a layout no partner serves, the bridge raises MsgErroException, not a warning.
            var semIntegracao = Assert.Throws<MsgErroException>(() => StubFixture.Bridge().ConsultarMargemConsignado(TipoProposta.Nova, LayoutConsignacao.QiTech_INSS, 0, 0,
                CpfMaria, "1", "", NascimentoMaria, "", "", "", "", "", ref dados, 0, 0));
            Assert.Contains("nao configurada", semIntegracao.Message);
        }
    }
}
