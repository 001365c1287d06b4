// Stands in for QiTech's API (payroll-loan simulations, private-payroll margin and employment queries, FGTS balance, simulation and TC eligibility).
using System.Text.Json.Nodes;

namespace PartnerApis
{
    public static class QiTech
    {
        public static void Map(WebApplication app)
        {
            var g = app.MapGroup("/qitech/api").ExigirChave("QiTech");

            // Simulations: one route per collateral, the body's collateral must match it.
            g.MapPost("/QiTech/SimularEmprestimoConsignado", (HttpRequest r, Estado e) => Simular(r, e, "federal_payroll"));
            g.MapPost("/QiTechEB/SimularEmprestimoConsignado", (HttpRequest r, Estado e) => Simular(r, e, "military_payroll"));
            g.MapPost("/QiTechINSS/SimularEmprestimoINSS", (HttpRequest r, Estado e) => Simular(r, e, "social_security"));
            g.MapPost("/QiTechPrivado/SimularEmprestimoPrivado", (HttpRequest r, Estado e) => Simular(r, e, "private_payroll"));

            g.MapPost("/QiTechPrivado/ConsultarTrabalhadorPrivado", ConsultarTrabalhador);
            g.MapPost("/QiTechPrivado/ConsultarVinculosEmpregaticios", ConsultarVinculos);
            g.MapPost("/QiTechFGTS/ConsultarSaldoFGTS", ConsultarSaldoFgts);
            g.MapPost("/QiTechFGTS/SimularFGTSParcial", SimularFgtsParcial);
            g.MapPost("/QiTechFGTS/ConsultarElegibilidadeTC", ConsultarElegibilidadeTC);
        }

        private static async Task<IResult> Simular(HttpRequest req, Estado estado, string garantia)
        {
            var corpo = await Api.Corpo(req);
            var fin = corpo.P("financial");
            if (fin == null)
                return Api.Erro(400, "invalid_body", "Campo financial obrigatorio.");

            string garantiaInformada = (corpo.P("collaterals") as JsonArray)?.FirstOrDefault().P("collateral_type").S() ?? "";
            if (garantiaInformada != garantia)
                return Api.Erro(422, "invalid_collateral", $"Garantia '{garantiaInformada}' nao aceita neste produto (esperado {garantia}).");

            int n = fin.P("number_of_installments").I();
            double taxa = fin.P("monthly_interest_rate").D();
            DateTime? desembolso = fin.P("disbursement_date").Data();
            DateTime? primeiro = fin.P("first_due_date").Data();
            double liberado = fin.P("disbursed_amount").D();
            double parcela = fin.P("installment_face_value").D();

            if (n < 1 || n > 120)
                return Api.Erro(400, "invalid_number_of_installments", "number_of_installments deve estar entre 1 e 120.");
            if (taxa <= 0 || taxa >= 1)
                return Api.Erro(400, "invalid_interest_rate", "monthly_interest_rate deve ser uma fracao entre 0 e 1.");
            if (desembolso == null || primeiro == null || primeiro <= desembolso)
                return Api.Erro(400, "invalid_dates", "first_due_date deve ser posterior a disbursement_date.");
            if (liberado <= 0 && parcela <= 0)
                return Api.Erro(400, "missing_amount", "Informe disbursed_amount ou installment_face_value.");

            var vencimentos = Financeiro.Vencimentos(primeiro.Value, n);
            double principal, iof;
            List<ParcelaCalc> parcelas;
            if (liberado > 0)
            {
                (principal, iof, parcelas) = Financeiro.PriceComIofFinanciado(liberado, taxa, desembolso.Value, vencimentos);
            }
            else
            {
                principal = Financeiro.ValorPresente(parcela, taxa, desembolso.Value, vencimentos);
                parcelas = Financeiro.Price(principal, taxa, desembolso.Value, vencimentos);
                iof = Financeiro.Iof(principal, parcelas);
                liberado = Api.R2(principal - iof);
            }

            double cet = Financeiro.TaxaInterna(liberado, parcelas.Select(p => (p.Dias, p.Valor)));
            return Results.Json(new JsonObject
            {
                ["data"] = new JsonObject
                {
                    ["requester_key"] = Guid.NewGuid().ToString(),
                    ["prefixed_interest_rate"] = new JsonObject { ["monthly_rate"] = taxa, ["annual_rate"] = Math.Round(Financeiro.Anual(taxa), 8) },
                    ["disbursement_options"] = new JsonArray(Opcao(desembolso.Value, principal, liberado, iof, cet, parcelas))
                }
            }, statusCode: 201);
        }

        private static JsonObject Opcao(DateTime desembolso, double principal, double liberado, double iof, double cet, List<ParcelaCalc> parcelas)
        {
            var lista = new JsonArray();
            DateTime anterior = desembolso;
            foreach (var p in parcelas)
            {
                lista.Add(new JsonObject
                {
                    ["installment_number"] = p.Numero,
                    ["due_date"] = Api.Dia(p.Vencimento),
                    ["calendar_days"] = (p.Vencimento - anterior).Days,
                    ["principal_amortization_amount"] = p.Amortizacao,
                    ["pre_fixed_amount"] = p.Juros,
                    ["total_amount"] = p.Valor
                });
                anterior = p.Vencimento;
            }

            return new JsonObject
            {
                ["disbursement_date"] = Api.Dia(desembolso),
                ["first_due_date"] = Api.Dia(parcelas[0].Vencimento),
                ["issue_amount"] = principal,
                ["disbursed_issue_amount"] = liberado,
                ["final_disbursement_amount"] = liberado,
                ["iof_amount"] = iof,
                ["total_pre_fixed_amount"] = Api.R2(parcelas.Sum(p => p.Juros)),
                ["cet"] = cet,
                ["annual_cet"] = Math.Round(Financeiro.Anual(cet), 6),
                ["installments"] = lista,
                ["contract_fees"] = new JsonArray()
            };
        }

        /// <summary>Margin query of a private-sector worker: answers a key now, the worker's data later by webhook.</summary>
        private static async Task<IResult> ConsultarTrabalhador(HttpRequest req, Estado estado)
        {
            var corpo = await Api.Corpo(req);
            var trabalhador = estado.Trabalhador(corpo.P("document_number").S());
            if (trabalhador == null)
                return Api.Erro(404, "worker_not_found", "Trabalhador nao encontrado na base do eSocial.");

            string matricula = corpo.P("registration_number").S();
            string cnpj = Api.Digitos(corpo.P("employer_document_number").S());
            var vinculo = trabalhador.vinculos.FirstOrDefault(v => (matricula == "" || v.matricula == matricula) && (cnpj == "" || v.cnpjEmpregador == cnpj || (cnpj.Length == 8 && v.cnpjEmpregador.StartsWith(cnpj))));
            if (vinculo == null)
                return Api.Erro(404, "employment_not_found", "Vinculo empregaticio nao encontrado para a matricula/empregador informados.");

            string chave = Guid.NewGuid().ToString();
            DateTime hoje = DateTime.Today;
            estado.EnviarWebhook(estado.Parametro("QiTech", "WebhookUrl"), chave, new JsonObject
            {
                ["webhook_type"] = "balance_inquiry",
                ["key"] = chave,
                ["status"] = "completed",
                ["event_datetime"] = DateTime.Now.ToString("s"),
                ["data"] = new JsonObject
                {
                    ["name"] = trabalhador.nome,
                    ["document_number"] = trabalhador.cpf,
                    ["birth_date"] = Api.Dia(trabalhador.nascimento),
                    ["mother_name"] = trabalhador.nomeMae,
                    ["gender"] = trabalhador.sexo,
                    ["registration_number"] = vinculo.matricula,
                    ["employer_document_number"] = vinculo.cnpjEmpregador,
                    ["employer_name"] = estado.NomeEmpresa(vinculo.cnpjEmpregador),
                    ["admission_date"] = Api.Dia(vinculo.admissao),
                    ["termination_date"] = vinculo.desligamento is DateTime d ? Api.Dia(d) : null,
                    ["termination_reason_code"] = vinculo.motivoDesligamento,
                    ["worker_category_code"] = vinculo.categoria,
                    ["occupation"] = new JsonObject { ["code"] = vinculo.cbo, ["description"] = vinculo.ocupacao },
                    ["base_margin_amount"] = vinculo.MargemBase,
                    ["total_due_amount"] = vinculo.comprometido,
                    ["available_margin_amount"] = vinculo.Margem,
                    ["eligible"] = vinculo.Ativo && vinculo.Margem > 0 && vinculo.MesesDeCasa(hoje) >= 3,
                    ["alerts"] = new JsonArray()
                }
            });

            return Results.Json(new { balance_inquiry_key = chave, balance_inquiry_status = "pending" }, statusCode: 201);
        }

        /// <summary>Worker's consent term: answers a key now, the signed term and the employments later by webhook.</summary>
        private static async Task<IResult> ConsultarVinculos(HttpRequest req, Estado estado)
        {
            var corpo = await Api.Corpo(req);
            var trabalhador = estado.Trabalhador(corpo.P("document_number").S());
            if (trabalhador == null)
                return Api.Erro(404, "worker_not_found", "Trabalhador nao encontrado na base do eSocial.");

            var assinatura = corpo.P("authorization_term").P("signature");
            string assinante = assinatura.P("signer").P("name").S();
            if (string.IsNullOrWhiteSpace(assinante))
                return Api.Erro(422, "missing_signer", "Termo de autorizacao sem assinante (signer.name).");

            DateTime assinadoEm = assinatura.P("authenticity").P("timestamp").Data() ?? DateTime.Now;
            string chave = Guid.NewGuid().ToString();
            var vinculos = new JsonArray();
            foreach (var v in trabalhador.vinculos)
            {
                vinculos.Add(new JsonObject
                {
                    ["eligible"] = v.Ativo && v.Margem > 0,
                    ["document_number"] = trabalhador.cpf,
                    ["registration_number"] = v.matricula,
                    // The employments carry the employer's CNPJ root (8 digits), as the library reads them.
                    ["employer_document_number"] = v.cnpjEmpregador.Substring(0, 8)
                });
            }

            estado.EnviarWebhook(estado.Parametro("QiTech", "WebhookUrl"), chave, new JsonObject
            {
                ["key"] = chave,
                ["status"] = "completed",
                ["webhook_type"] = "authorization_term",
                ["event_datetime"] = DateTime.Now.ToString("s"),
                ["data"] = new JsonObject
                {
                    ["authorization_term"] = new JsonObject
                    {
                        ["status"] = "signed",
                        ["authorization_term_key"] = Guid.NewGuid().ToString(),
                        ["signed_at"] = assinadoEm.ToString("s"),
                        ["expiration_date"] = Api.Dia(assinadoEm.AddDays(25))
                    },
                    ["employment_relationships"] = vinculos
                }
            });

            return Results.Json(new { employment_relationships_inquiry_key = chave, employment_relationships_inquiry_status = "pending" }, statusCode: 201);
        }

        /// <summary>FGTS balance: answers a key now, the anniversary withdrawals (or the CEF error) later by webhook.</summary>
        private static async Task<IResult> ConsultarSaldoFgts(HttpRequest req, Estado estado)
        {
            var corpo = await Api.Corpo(req);
            var trabalhador = estado.Trabalhador(corpo.P("document_number").S());
            if (trabalhador == null)
                return Api.Erro(404, "worker_not_found", "CPF nao encontrado na base do FGTS.");

            string chave = Guid.NewGuid().ToString();
            JsonObject data;
            string status;
            if (trabalhador.fgts == null || trabalhador.fgts.saldo <= 0)
            {
                status = "failure";
                data = new JsonObject
                {
                    ["error_enumerator"] = "inexistent_anniversary_membership",
                    ["error_description"] = "Trabalhador nao possui adesao ao saque aniversario vigente."
                };
            }
            else
            {
                status = "success";
                var periodos = new JsonArray();
                foreach (var (venc, valor) in Financeiro.PeriodosFgts(trabalhador.fgts.saldo, trabalhador.nascimento, DateTime.Today, 10))
                    periodos.Add(new JsonObject { ["due_date"] = Api.Dia(venc), ["amount"] = valor });
                data = new JsonObject { ["periods"] = periodos };
            }

            estado.EnviarWebhook(estado.Parametro("QiTech", "WebhookUrl"), chave, new JsonObject
            {
                ["webhook_type"] = "fgts_balance",
                ["key"] = chave,
                ["status"] = status,
                ["data"] = data
            });

            return Results.Json(new { available_balance_key = chave }, statusCode: 201);
        }

        /// <summary>FGTS advance on the wanted instalments: each discounted from its due date at the partner's rate.</summary>
        private static async Task<IResult> SimularFgtsParcial(HttpRequest req, Estado estado)
        {
            var corpo = await Api.Corpo(req);
            var fin = corpo.P("financial");
            DateTime? desembolso = fin.P("disbursement_date").Data();
            var desejadas = (fin.P("desired_installments") as JsonArray ?? new JsonArray())
                .Select(p => (Vencimento: p.P("due_date").Data(), Valor: p.P("total_amount").D()))
                .ToList();

            if (desembolso == null)
                return Api.Erro(400, "invalid_dates", "disbursement_date obrigatoria.");
            if (desejadas.Count == 0)
                return Api.Erro(400, "missing_installments", "desired_installments vazio.");
            if (desejadas.Any(p => p.Vencimento == null || p.Vencimento <= desembolso || p.Valor <= 0))
                return Api.Erro(400, "invalid_installment", "Cada parcela precisa de due_date posterior ao desembolso e total_amount positivo.");

            double anual = fin.P("annual_interest_rate").D();
            double taxa = anual > 0 ? Math.Pow(1 + (anual > 1 ? anual / 100 : anual), 1 / 12.0) - 1 : estado.ParametroNumero("QiTech", "TaxaFgtsMes");
            var (parcelas, principal, iof) = Financeiro.AntecipacaoFgts(desejadas.Select(p => (p.Vencimento!.Value, p.Valor)), taxa, desembolso.Value);
            double liberado = Api.R2(principal - iof);
            if (liberado <= 0)
                return Api.Erro(422, "insufficient_amount", "Valor das parcelas insuficiente para cobrir o IOF.");

            double cet = Financeiro.TaxaInterna(liberado, parcelas.Select(p => (p.Dias, p.Valor)));
            return Results.Json(new JsonObject
            {
                ["data"] = new JsonObject
                {
                    ["requester_key"] = Guid.NewGuid().ToString(),
                    ["prefixed_interest_rate"] = new JsonObject { ["monthly_rate"] = Math.Round(taxa, 8), ["annual_rate"] = Math.Round(Financeiro.Anual(taxa), 8) },
                    ["disbursement_options"] = new JsonArray(Opcao(desembolso.Value, principal, liberado, iof, cet, parcelas))
                }
            }, statusCode: 201);
        }

        /// <summary>The registration fee (TC) may be charged only on the worker's first FGTS operation.</summary>
        private static async Task<IResult> ConsultarElegibilidadeTC(HttpRequest req, Estado estado)
        {
            var corpo = await Api.Corpo(req);
            var trabalhador = estado.Trabalhador(corpo.P("document_number").S());
            if (trabalhador == null)
                return Api.Erro(404, "worker_not_found", "CPF nao encontrado.");

            int anteriores = trabalhador.fgts?.operacoesAnteriores ?? 0;
            return Results.Json(new { document_number = trabalhador.cpf, eligible = anteriores == 0, previous_operations = anteriores });
        }
    }
}
