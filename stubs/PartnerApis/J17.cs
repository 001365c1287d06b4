// Stands in for J17's API (CLT private-payroll proposals: create, simulate, terms, sign, next; FGTS login, balance and simulation).
using System.Net;
using System.Text.Json.Nodes;

namespace PartnerApis
{
    public static class J17
    {
        private static readonly string[] Etapas = { "TERMS_SIGNED", "UNDER_ANALYSIS", "APPROVED", "DISBURSED" };
        private static readonly Dictionary<(int Banco, int Modalidade), string> Modalidades = new() { [(1, 1)] = "CLT - Credito do Trabalhador" };

        public static void Map(WebApplication app)
        {
            var clt = app.MapGroup("/j17/proposals").ExigirChave("J17");
            clt.MapPost("", CriarProposta);
            clt.MapPost("/{id}/simulation", Simular);
            clt.MapGet("/{id}/terms", Termos);
            clt.MapPost("/{id}/sign", Assinar);
            clt.MapPost("/{id}/next", Avancar);

            app.MapPost("/j17/auth/login", Login);
            var fgts = app.MapGroup("/j17/fgts").AddEndpointFilter(async (ctx, next) =>
                ctx.HttpContext.RequestServices.GetRequiredService<Estado>().TokenValido(ctx.HttpContext.Request, "J17")
                    ? await next(ctx)
                    : Api.Erro(401, "unauthorized", "Token J17 ausente, invalido ou expirado."));
            fgts.MapGet("/v4/{cpf}/list/{companyId}", ConsultarSaldo);
            fgts.MapPost("/simulation/{companyId}", SimularFgts);
        }

        private static async Task<IResult> CriarProposta(HttpRequest req, Estado estado)
        {
            var c = await Api.Corpo(req);
            string cpf = Api.Digitos(c.P("cpf").S());
            string nome = c.P("name").S().Trim();
            string email = c.P("email").S().Trim();
            string celular = Api.Digitos(c.P("cellphone").S());
            if (!Api.CpfValido(cpf))
                return Api.Erro(422, "invalid_cpf", "CPF invalido.");
            if (nome.Length < 3 || !email.Contains('@') || celular.Length < 10 || celular.Length > 11)
                return Api.Erro(422, "invalid_contact", "Nome, e-mail e celular (com DDD) sao obrigatorios.");

            var trabalhador = estado.Trabalhador(cpf);
            if (trabalhador == null || !trabalhador.vinculos.Any(v => v.Ativo))
                return Api.Erro(422, "no_clt_employment", $"CPF {cpf} sem vinculo CLT ativo no eSocial.");

            var proposta = new PropostaJ17 { Id = estado.NovaPropostaJ17(), Cpf = cpf, Nome = nome, Email = email, Celular = celular, CriadaEm = DateTime.Now };
            estado.PropostasJ17[proposta.Id] = proposta;
            return Results.Json(new
            {
                response = new { proposal_id = proposta.Id, additional_data = new { url = $"{req.Scheme}://{req.Host}/j17/formalizacao/{proposta.Id}" } },
                message = "Proposta criada com sucesso."
            }, statusCode: 201);
        }

        /// <summary>One scenario per requested term whose instalment fits the worker's largest margin.</summary>
        private static async Task<IResult> Simular(string id, int bank_id, int modality_id, HttpRequest req, Estado estado)
        {
            if (!estado.PropostasJ17.TryGetValue(id, out var proposta))
                return NaoEncontrada(id);
            if (!Modalidades.TryGetValue((bank_id, modality_id), out string? modalidade))
                return Api.Erro(404, "modality_not_found", $"Banco {bank_id} / modalidade {modality_id} nao disponivel.");

            var c = await Api.Corpo(req);
            double valor = c.P("requested_amount").D();
            double taxa = c.P("nominal_rate_month").D();
            DateTime? primeiro = c.P("first_payment_date").Data();
            var prazos = (c.P("requested_installments") as JsonArray ?? new JsonArray()).Select(p => p.I()).ToList();
            DateTime hoje = DateTime.Today;
            if (valor <= 0 || taxa <= 0 || taxa >= 1)
                return Api.Erro(422, "invalid_values", "requested_amount e nominal_rate_month (fracao) devem ser positivos.");
            if (prazos.Count == 0 || prazos.Any(p => p < 1 || p > 96))
                return Api.Erro(422, "invalid_installments", "requested_installments deve ter prazos entre 1 e 96.");
            if (primeiro == null || primeiro <= hoje)
                return Api.Erro(422, "invalid_first_payment_date", "first_payment_date (dd/MM/yyyy) deve ser futura.");

            double margem = estado.Trabalhador(proposta.Cpf)!.vinculos.Max(v => v.Margem);
            var cenarios = new JsonArray();
            foreach (int n in prazos)
            {
                var vencimentos = Financeiro.Vencimentos(primeiro.Value, n);
                var (principal, iof, parcelas) = Financeiro.PriceComIofFinanciado(valor, taxa, hoje, vencimentos);
                if (parcelas[0].Valor > margem)
                    continue;
                cenarios.Add(new JsonObject
                {
                    ["simulation_id"] = $"{id}-{n}-{Guid.NewGuid().ToString("N")[..8]}",
                    ["number_installments"] = n,
                    ["installment_value"] = parcelas[0].Valor,
                    ["loan_value"] = valor,
                    ["gross_value"] = Api.R2(parcelas.Sum(p => p.Valor)),
                    ["main_value"] = principal,
                    ["total_iof"] = iof,
                    ["nominal_rate_month"] = taxa,
                    ["deposit_date"] = Api.Dia(hoje),
                    ["first_payment_date"] = Api.Dia(vencimentos[0]),
                    ["last_payment_date"] = Api.Dia(vencimentos[^1])
                });
            }

            if (cenarios.Count == 0)
                return Api.Erro(422, "margin_exceeded", $"Nenhum prazo com parcela dentro da margem disponivel de {margem:0.00}.");

            proposta.UltimaSimulacao = (JsonObject)cenarios[0]!.DeepClone();
            proposta.Status = "SIMULATED";
            return Results.Json(new JsonObject
            {
                ["response"] = new JsonArray(new JsonObject
                {
                    ["bank_id"] = bank_id,
                    ["modality_id"] = modality_id,
                    ["modality_name"] = modalidade,
                    ["simulations"] = cenarios
                }),
                ["message"] = "Simulacao realizada."
            });
        }

        private static IResult Termos(string id, Estado estado)
        {
            if (!estado.PropostasJ17.TryGetValue(id, out var p))
                return NaoEncontrada(id);

            string cpf = Convert.ToUInt64(p.Cpf).ToString(@"000\.000\.000\-00");
            string condicoes = p.UltimaSimulacao is JsonObject s
                ? $"<p>Valor liberado: R$ {s["loan_value"]}; {s["number_installments"]} parcelas de R$ {s["installment_value"]}, primeira em {s["first_payment_date"]}.</p>"
                : "<p>Condicoes a definir na simulacao.</p>";
            string html = "<html><head><meta charset=\"utf-8\"><title>Termo de autorizacao</title></head><body>"
                + $"<h1>Termo de autorizacao - proposta {WebUtility.HtmlEncode(p.Id)}</h1>"
                + $"<p>Eu, {WebUtility.HtmlEncode(p.Nome)}, CPF {cpf}, autorizo a consulta dos meus dados do eSocial e o desconto das parcelas em folha.</p>"
                + condicoes
                + $"<p>Contato: {WebUtility.HtmlEncode(p.Email)} / {p.Celular}. Emitido em {DateTime.Now:dd/MM/yyyy HH:mm}.</p></body></html>";
            return Results.Content(html, "text/html; charset=utf-8");
        }

        private static IResult Assinar(string id, Estado estado)
        {
            if (!estado.PropostasJ17.TryGetValue(id, out var p))
                return NaoEncontrada(id);
            if (p.AssinadaEm == null)
            {
                p.AssinadaEm = DateTime.Now;
                p.Status = Etapas[0];
            }
            return Results.Json(new { response = new { proposal_id = p.Id, status = p.Status, signed_at = p.AssinadaEm.Value.ToString("s") }, message = "Termos assinados." });
        }

        /// <summary>Moves a signed proposal one step: TERMS_SIGNED, UNDER_ANALYSIS, APPROVED, DISBURSED.</summary>
        private static IResult Avancar(string id, Estado estado)
        {
            if (!estado.PropostasJ17.TryGetValue(id, out var p))
                return NaoEncontrada(id);
            if (p.AssinadaEm == null)
                return Api.Erro(422, "terms_not_signed", $"Proposta {id} sem termos assinados.");
            int etapa = Array.IndexOf(Etapas, p.Status);
            if (etapa == Etapas.Length - 1)
                return Api.Erro(422, "proposal_finished", $"Proposta {id} ja desembolsada.");
            p.Status = Etapas[etapa + 1];
            return Results.Json(new { response = new { proposal_id = p.Id, status = p.Status }, message = "Status atualizado." });
        }

        private static IResult NaoEncontrada(string id) => Api.Erro(404, "proposal_not_found", $"Proposta {id} nao encontrada.");

        private static async Task<IResult> Login(HttpRequest req, Estado estado)
        {
            var c = await Api.Corpo(req);
            if (c.P("email").S() != estado.Parametro("J17", "Email") || c.P("password").S() != estado.Parametro("J17", "Senha"))
                return Api.Erro(401, "invalid_credentials", "Usuario ou senha J17 invalidos.");
            return Results.Json(new { data = new { token = estado.NovoToken("J17", 1800), expires_in = 1800 } });
        }

        /// <summary>FGTS balance at J17: answers a query id now and posts the withdrawals to callback_url later.</summary>
        private static IResult ConsultarSaldo(string cpf, string companyId, string? callback_url, Estado estado)
        {
            if (companyId != estado.Parametro("J17", "CompanyId"))
                return Api.Erro(404, "company_not_found", $"Empresa {companyId} nao encontrada.");
            if (string.IsNullOrWhiteSpace(callback_url) || !Uri.IsWellFormedUriString(callback_url, UriKind.Absolute))
                return Api.Erro(400, "invalid_callback_url", "callback_url obrigatoria.");
            var trabalhador = estado.Trabalhador(cpf);
            if (trabalhador == null)
                return Api.Erro(404, "cpf_not_found", "CPF nao encontrado na base do FGTS.");

            string id = Guid.NewGuid().ToString();
            var data = new JsonObject { ["id"] = id };
            string mensagem;
            if (trabalhador.fgts == null || trabalhador.fgts.saldo <= 0)
            {
                mensagem = "Falha na consulta de saldo.";
                data["error"] = "Trabalhador nao possui adesao ao saque aniversario.";
            }
            else
            {
                mensagem = "Saques localizados com sucesso!";
                var periodos = new JsonArray();
                foreach (var (venc, valor) in Financeiro.PeriodosFgts(trabalhador.fgts.saldo, trabalhador.nascimento, DateTime.Today, 10))
                    periodos.Add(new JsonObject { ["dataVencimento"] = Api.Dia(venc), ["valorAntecipar"] = valor });
                data["periodos"] = periodos;
            }

            estado.EnviarWebhook(callback_url, id, new JsonObject { ["message"] = mensagem, ["data"] = data });
            return Results.Json(new { message = "Consulta de saldo em processamento.", data = new { id } });
        }

        /// <summary>FGTS advance: the given withdrawals discounted at J17's rate, IOF and TC (in hundredths) deducted.</summary>
        private static async Task<IResult> SimularFgts(string companyId, HttpRequest req, Estado estado)
        {
            if (companyId != estado.Parametro("J17", "CompanyId"))
                return Api.Erro(404, "company_not_found", $"Empresa {companyId} nao encontrada.");

            var c = await Api.Corpo(req);
            var trabalhador = estado.Trabalhador(c.P("Cpf").S());
            if (trabalhador == null)
                return Api.Erro(404, "cpf_not_found", "CPF nao encontrado na base do FGTS.");
            if (trabalhador.fgts == null || trabalhador.fgts.saldo <= 0)
                return Api.Erro(422, "no_anniversary_membership", "Trabalhador nao possui adesao ao saque aniversario.");

            DateTime dataBase = c.P("Date").Data() ?? DateTime.Today;
            var parcelas = (c.P("Installment") as JsonArray ?? new JsonArray())
                .Select(p => (Vencimento: p.P("expirationDate").Data(), Valor: p.P("value").D(), Antecipar: p.P("anticipateValue").D()))
                .ToList();
            if (parcelas.Count == 0)
                return Api.Erro(422, "no_installments", "Nenhuma parcela informada.");
            if (parcelas.Any(p => p.Vencimento == null || p.Vencimento <= dataBase || p.Valor <= 0 || p.Antecipar > p.Valor))
                return Api.Erro(422, "invalid_installment", "Parcelas precisam de expirationDate futura, value positivo e anticipateValue ate value.");

            double taxa = estado.ParametroNumero("J17", "TaxaFgtsMes");
            var (fluxo, principal, iof) = Financeiro.AntecipacaoFgts(parcelas.Select(p => (p.Vencimento!.Value, p.Antecipar > 0 ? p.Antecipar : p.Valor)), taxa, dataBase);
            var tc = c.P("Tc");
            double tac = tc.P("Type").S() == "percent" ? Api.R2(principal * tc.P("Value").D() / 10000) : Api.R2(tc.P("Value").D() / 100);
            double liberado = Api.R2(principal - iof - tac);
            if (liberado <= 0)
                return Api.Erro(422, "insufficient_balance", "Saldo antecipado insuficiente para cobrir IOF e TC.");

            double cet = Financeiro.TaxaInterna(liberado, fluxo.Select(p => (p.Dias, p.Valor)));
            var fluxoPagamentos = new JsonArray();
            foreach (var p in fluxo)
            {
                fluxoPagamentos.Add(new JsonObject
                {
                    ["dataParcela"] = Api.Dia(p.Vencimento),
                    ["valorTotalParcela"] = p.Valor,
                    ["valorPrincipalMaximo"] = p.Amortizacao,
                    ["valorAmortizacao"] = p.Amortizacao,
                    ["valorJuros"] = p.Juros
                });
            }

            double iofAdicional = Api.R2(principal * 0.0038);
            return Results.Json(new JsonObject
            {
                ["requestId"] = Guid.NewGuid().ToString(),
                ["data"] = new JsonObject
                {
                    ["dataDesembolso"] = Api.Dia(dataBase),
                    ["valorMaximoEmprestimo"] = liberado,
                    ["valorIof"] = iof,
                    ["valorEmissao"] = principal,
                    ["cet"] = Math.Round(cet * 100, 4),
                    ["cetAnual"] = Math.Round(Financeiro.Anual(cet) * 100, 4),
                    ["componentes"] = new JsonArray(
                        new JsonObject { ["codigo"] = "IOFAMORTIZACAO", ["valor"] = Api.R2(iof - iofAdicional) },
                        new JsonObject { ["codigo"] = "IOFADICIONAL", ["valor"] = iofAdicional },
                        new JsonObject { ["codigo"] = "TAC", ["valor"] = tac }),
                    ["fluxoPagamentos"] = fluxoPagamentos
                }
            });
        }
    }
}
