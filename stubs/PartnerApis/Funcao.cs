// Stands in for Função Sistemas' FGTS API (OAuth token, simulation with balance query).
using System.Text.Json.Nodes;

namespace PartnerApis
{
    public static class Funcao
    {
        public static void Map(WebApplication app)
        {
            app.MapPost("/funcao/oauth/token", Token);
            app.MapPost("/funcao/PropostaFGTS/SimulacaoComConsultaSaldo", Simular);
        }

        private static async Task<IResult> Token(HttpRequest req, Estado estado)
        {
            if (!req.HasFormContentType)
                return Results.Json(new { error = "invalid_request", error_description = "Esperado application/x-www-form-urlencoded." }, statusCode: 400);
            var form = await req.ReadFormAsync();
            if (form["grant_type"] != "filicenca")
                return Results.Json(new { error = "unsupported_grant_type", error_description = $"grant_type '{form["grant_type"]}' nao suportado." }, statusCode: 400);
            if (form["client_id"] != estado.Parametro("Funcao", "ClientId") || form["client_secret"] != estado.Parametro("Funcao", "ClientSecret"))
                return Results.Json(new { error = "invalid_client", error_description = "Cliente nao autorizado." }, statusCode: 401);
            if (form["username"] != estado.Parametro("Funcao", "Username") || form["password"] != estado.Parametro("Funcao", "Password"))
                return Results.Json(new { error = "invalid_grant", error_description = "Usuario ou senha invalidos." }, statusCode: 401);

            return Results.Json(new { access_token = estado.NovoToken("Funcao", 1200), token_type = "bearer", expires_in = 1200 });
        }

        /// <summary>
        /// Queries the worker's balance itself (the periods sent, or its own when none are sent) and advances them:
        /// the whole withdrawals (ValorTotalSaque) or the share that releases the requested amount (ValorSolicitado).
        /// Business refusals come back as STATUS.CODIGO other than "0" with the reason in ERROS.
        /// </summary>
        private static async Task<IResult> Simular(HttpRequest req, Estado estado)
        {
            if (!estado.TokenValido(req, "Funcao"))
                return Results.Json(new { Message = "Authorization has been denied for this request." }, statusCode: 401);

            var c = await Api.Corpo(req);
            var cliente = c.P("Cliente");
            var trabalhador = estado.Trabalhador(cliente.P("CPF").S());
            if (trabalhador == null)
                return Results.Json(new { Message = "CPF nao localizado na base do FGTS.", STATUS = Status("404", "CPF nao localizado na base do FGTS.") }, statusCode: 404);

            var condicao = c.P("CondicaoCredito");
            if (string.IsNullOrWhiteSpace(condicao.P("CodigoConvenio").S()))
                return Results.Json(new { Message = "CodigoConvenio obrigatorio." }, statusCode: 400);
            if (cliente.P("DataNascimento").Data() != trabalhador.nascimento)
                return Recusa("10", "Data de nascimento nao confere com o cadastro do FGTS.");
            if (trabalhador.fgts == null || trabalhador.fgts.saldo <= 0)
                return Recusa("20", "Trabalhador nao possui adesao ao saque aniversario.");

            // 0 periods asked: every period sent, or as many of its own as Função advances (PeriodosMaximos).
            int pedida = condicao.P("QuantidadePeriodos").I();
            int quantidade = pedida > 0 ? pedida : int.MaxValue;
            var enviados = (condicao.P("ParcelasFGTS").P("ListaPeriodoSaque") as JsonArray ?? new JsonArray())
                .Select(p => (Vencimento: p.P("DataRepasse").Data(), Valor: p.P("Valor").D()))
                .Where(p => p.Vencimento != null && p.Valor > 0)
                .Select(p => (p.Vencimento!.Value, p.Valor))
                .ToList();
            var periodos = (enviados.Count > 0 ? enviados : Financeiro.PeriodosFgts(trabalhador.fgts.saldo, trabalhador.nascimento, DateTime.Today,
                    pedida > 0 ? pedida : (int)estado.ParametroNumero("Funcao", "PeriodosMaximos")))
                .Take(quantidade).ToList();

            double taxa = estado.ParametroNumero("Funcao", "TaxaMes");
            DateTime hoje = DateTime.Today;
            var total = Financeiro.AntecipacaoFgts(periodos, taxa, hoje);
            double maximo = Api.R2(total.Principal - total.Iof);
            double solicitado = maximo;
            var resultado = total;
            if (condicao.P("TipoSimulacao").S() == "ValorSolicitado")
            {
                solicitado = condicao.P("ValorAdiantamentoSolicitado").D();
                if (solicitado <= 0)
                    return Recusa("30", "ValorAdiantamentoSolicitado deve ser positivo.");
                if (solicitado > maximo)
                    return Recusa("31", $"Valor solicitado ({solicitado:0.00}) maior que o disponivel para antecipacao ({maximo:0.00}).");
                resultado = Financeiro.AntecipacaoFgts(periodos, taxa, hoje, solicitado / maximo);
            }

            double liquido = Api.R2(resultado.Principal - resultado.Iof);
            double cet = Financeiro.TaxaInterna(liquido, resultado.Parcelas.Select(p => (p.Dias, p.Valor)));
            var parcelas = new JsonArray();
            foreach (var p in resultado.Parcelas)
            {
                parcelas.Add(new JsonObject
                {
                    ["NumeroParcela"] = p.Numero.ToString(),
                    ["DataVencimento"] = Api.Dia(p.Vencimento),
                    ["ValorParcela"] = p.Valor,
                    ["ValorPrincipal"] = p.Amortizacao,
                    ["ValorJuros"] = p.Juros
                });
            }

            var condicaoCredito = new JsonObject
            {
                ["Convenio"] = new JsonObject { ["Codigo"] = condicao.P("CodigoConvenio").S(), ["Observacao"] = "" },
                ["Parcelas"] = new JsonObject { ["ListaParcela"] = parcelas },
                ["Despesas"] = new JsonObject { ["ListaDespesa"] = new JsonArray() },
                ["QuantidadeParcelas"] = resultado.Parcelas.Count,
                ["TaxaAPAM"] = Math.Round(taxa * 100, 4),
                ["TaxaAPAA"] = Math.Round(Financeiro.Anual(taxa) * 100, 4),
                ["TaxaCLAM"] = Math.Round(taxa * 100, 4),
                ["TaxaCLAA"] = Math.Round(Financeiro.Anual(taxa) * 100, 4),
                ["TaxaCETAM"] = Math.Round(cet * 100, 4),
                ["TaxaCETAA"] = Math.Round(Financeiro.Anual(cet) * 100, 4),
                ["ValorBruto"] = Api.R2(resultado.Parcelas.Sum(p => p.Valor)),
                ["ValorSolicitado"] = Api.R2(solicitado),
                ["ValorIOF"] = resultado.Iof,
                ["ValorPrincipal"] = resultado.Principal,
                ["ValorCliente"] = liquido
            };

            return Resposta(new JsonArray(condicaoCredito), Status("0"));
        }

        private static JsonObject Status(string codigo, params string[] mensagens) => new()
        {
            ["CODIGO"] = codigo,
            ["ERROS"] = new JsonObject { ["ERRO"] = new JsonArray(mensagens.Select(m => (JsonNode)new JsonObject { ["MENSAGEM"] = m }).ToArray()) }
        };

        /// <summary>Success and refusal share one shape: the credit conditions (none when refused) beside the STATUS.</summary>
        private static IResult Resposta(JsonArray condicoes, JsonObject status) =>
            Results.Json(new JsonObject { ["CondicoesCredito"] = new JsonObject { ["ListaCondicaoCredito"] = condicoes }, ["STATUS"] = status });

        private static IResult Recusa(string codigo, string mensagem) => Resposta(new JsonArray(), Status(codigo, mensagem));
    }
}
