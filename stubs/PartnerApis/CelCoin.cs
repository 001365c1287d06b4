// Stands in for CelCoin's private-payroll API (simulation, worker balance per employment, consent permission).
using System.Text.Json.Nodes;

namespace PartnerApis
{
    public static class CelCoin
    {
        public static void Map(WebApplication app)
        {
            var g = app.MapGroup("/celcoin").ExigirChave("CelCoin");
            g.MapPost("/simulacao", Simular);
            g.MapGet("/balance/{productId}/{taxpayerId}", Saldo);
            g.MapPost("/permission", Permissao);
            g.MapGet("/permission/{productId}/{taxpayerId}", EstadoPermissao);
            // The worker signing the consent on CelCoin's side.
            g.MapPost("/permission/{id}/sign", Assinar);
        }

        /// <summary>Price simulation; tc, expenses and insurance are financed, and so is the IOF.</summary>
        private static async Task<IResult> Simular(HttpRequest req, Estado estado)
        {
            var c = await Api.Corpo(req);
            string tipoCredito = c.P("tipoCredito").S();
            if (tipoCredito != "0" && !string.Equals(tipoCredito, "Privado", StringComparison.OrdinalIgnoreCase))
                return Api.Erro(422, "tipo_credito", $"Tipo de credito '{tipoCredito}' nao suportado.");

            double solicitado = c.P("valorSolicitado").D();
            double parcela = c.P("valorParcela").D();
            int n = c.P("quantidadeParcelas").I();
            double taxaPercentual = c.P("taxaCliente").D();
            DateTime? desembolso = c.P("dataDesembolso").Data();
            DateTime? primeiro = c.P("dataPrimeiroVencimento").Data();
            double tc = c.P("valorTc").D(), despesa = c.P("valorDespesa").D();

            if (n < 1 || n > 96)
                return Api.Erro(422, "quantidade_parcelas", "quantidadeParcelas deve estar entre 1 e 96.");
            if (taxaPercentual <= 0 || taxaPercentual >= 100)
                return Api.Erro(422, "taxa_cliente", "taxaCliente (percentual ao mes) invalida.");
            if (desembolso == null || primeiro == null || primeiro <= desembolso)
                return Api.Erro(422, "datas", "dataPrimeiroVencimento deve ser posterior a dataDesembolso.");
            if (solicitado <= 0 && parcela <= 0)
                return Api.Erro(422, "valor", "Informe valorSolicitado ou valorParcela.");

            double taxa = taxaPercentual / 100;
            string tipoSeguro = c.P("tipoValorSeguro").S();
            double regraSeguro = c.P("valorRegraSeguro").D();
            bool seguroPercentual = tipoSeguro == "2" || string.Equals(tipoSeguro, "Percentual", StringComparison.OrdinalIgnoreCase);
            var vencimentos = Financeiro.Vencimentos(primeiro.Value, n);

            double principal, iof, seguro;
            List<ParcelaCalc> parcelas;
            if (solicitado > 0)
            {
                seguro = regraSeguro <= 0 ? 0 : Api.R2(seguroPercentual ? solicitado * regraSeguro / 100 : regraSeguro);
                (principal, iof, parcelas) = Financeiro.PriceComIofFinanciado(solicitado + tc + despesa + seguro, taxa, desembolso.Value, vencimentos);
            }
            else
            {
                principal = Financeiro.ValorPresente(parcela, taxa, desembolso.Value, vencimentos);
                parcelas = Financeiro.Price(principal, taxa, desembolso.Value, vencimentos);
                iof = Financeiro.Iof(principal, parcelas);
                double semSeguro = principal - iof - tc - despesa;
                seguro = regraSeguro <= 0 ? 0 : Api.R2(seguroPercentual ? semSeguro * regraSeguro / (100 + regraSeguro) : regraSeguro);
                solicitado = Api.R2(semSeguro - seguro);
                if (solicitado <= 0)
                    return Api.Erro(422, "valor", "valorParcela insuficiente para cobrir IOF e despesas.");
            }

            double cet = Financeiro.TaxaInterna(solicitado, parcelas.Select(p => (p.Dias, p.Valor)));
            var lista = new JsonArray();
            DateTime anterior = desembolso.Value;
            foreach (var p in parcelas)
            {
                lista.Add(new JsonObject
                {
                    ["Numero"] = p.Numero,
                    ["DataVencimento"] = p.Vencimento,
                    ["ValorParcela"] = p.Valor,
                    ["PrincipalParcela"] = p.Amortizacao,
                    ["JurosParcela"] = p.Juros,
                    ["IOCParcela"] = Api.R2(p.Amortizacao * 0.000082 * Math.Min(p.Dias, 365)),
                    ["Datajuros1"] = anterior,
                    ["Datajuros2"] = p.Vencimento
                });
                anterior = p.Vencimento;
            }

            var despesas = new JsonArray();
            foreach (var (valor, tipo) in new[] { (tc, 1), (despesa, 1), (seguro, 3) })
                if (valor > 0)
                    despesas.Add(new JsonObject { ["Valor"] = valor, ["Isentar"] = false, ["TipoCalculo"] = tipo, ["Financia"] = true, ["Debita"] = false });

            return Results.Json(new JsonObject
            {
                ["Taxa"] = new JsonObject
                {
                    ["Cet"] = Taxa(cet),
                    ["Ap"] = Taxa(taxa),
                    ["Cl"] = Taxa(taxa),
                    ["Nominal"] = new JsonObject { ["Mes"] = taxaPercentual, ["Ano"] = Math.Round(taxaPercentual * 12, 6) }
                },
                ["Parcelas"] = lista,
                ["Despesas"] = despesas,
                ["ValorPrincipal"] = principal,
                ["ValorFinanciado"] = solicitado,
                ["ValorParcela"] = parcelas[0].Valor,
                ["QuantidadeParcelas"] = n,
                ["ValorBruto"] = Api.R2(parcelas.Sum(p => p.Valor)),
                ["ValorLiquido"] = solicitado,
                ["ValorIOC"] = iof,
                ["DataBase"] = desembolso.Value,
                ["DataEntrada"] = desembolso.Value,
                ["Vencimento1oData"] = primeiro.Value,
                ["VencimentoUltimoData"] = vencimentos[^1],
                ["CodigoAutorizacao"] = "CC-" + Guid.NewGuid().ToString("N")[..12].ToUpperInvariant(),
                ["Prazo"] = n,
                ["TaxaTir"] = Math.Round(Financeiro.Anual(taxa) * 100, 6),
                ["TaxaCliente"] = taxaPercentual
            });
        }

        private static JsonObject Taxa(double mes) => new() { ["Mes"] = Math.Round(mes * 100, 6), ["Ano"] = Math.Round(Financeiro.Anual(mes) * 100, 6) };

        /// <summary>Available balance (margin) of each active employment of the worker for the product.</summary>
        private static IResult Saldo(string productId, string taxpayerId, Estado estado)
        {
            if (productId != estado.Parametro("CelCoin", "ProductId"))
                return Api.Erro(404, "product_not_found", $"Produto '{productId}' nao encontrado.");

            var trabalhador = estado.Trabalhador(taxpayerId);
            if (trabalhador == null)
                return Api.Erro(404, "taxpayer_not_found", "Trabalhador nao encontrado.");

            var vinculos = trabalhador.vinculos.Where(v => v.Ativo).ToList();
            if (vinculos.Count == 0)
                return Api.Erro(422, "no_active_employment", "Trabalhador sem vinculo empregaticio ativo.");

            var links = new JsonArray();
            foreach (var v in vinculos.OrderByDescending(v => v.Margem))
            {
                links.Add(new JsonObject
                {
                    ["employer_document"] = v.cnpjEmpregador,
                    ["registration"] = v.matricula,
                    ["products"] = new JsonArray(new JsonObject { ["product_id"] = productId, ["available_balance"] = v.Margem })
                });
            }

            return Results.Json(new JsonObject { ["id"] = Guid.NewGuid().ToString(), ["taxpayer_id"] = trabalhador.cpf, ["links"] = links });
        }

        /// <summary>Consent request sent to the worker; kept so the same worker and product reuse the pending one.</summary>
        private static async Task<IResult> Permissao(HttpRequest req, Estado estado)
        {
            var c = await Api.Corpo(req);
            string cpf = Api.Digitos(c.P("taxpayer_id").S());
            string produto = c.P("product_id").S();
            if (!Api.CpfValido(cpf))
                return Api.Erro(422, "taxpayer_id", "taxpayer_id deve ser um CPF valido.");
            if (produto != estado.Parametro("CelCoin", "ProductId"))
                return Api.Erro(404, "product_not_found", $"Produto '{produto}' nao encontrado.");
            if (string.IsNullOrWhiteSpace(c.P("name").S()) || !c.P("email").S().Contains('@'))
                return Api.Erro(422, "contact", "Nome e e-mail validos sao obrigatorios.");
            if (Api.Digitos(c.P("phone").P("area_code").S()).Length != 2 || Api.Digitos(c.P("phone").P("number").S()).Length < 8)
                return Api.Erro(422, "phone", "Telefone (DDD e numero) invalido.");

            var permissao = estado.Permissoes.GetOrAdd(Chave(cpf, produto), _ => new JsonObject
            {
                ["id"] = Guid.NewGuid().ToString(),
                ["status"] = "WAITING_SIGNATURE",
                ["mode"] = c.P("mode").S()
            });
            return Results.Json(Resposta(permissao), statusCode: 201);
        }

        /// <summary>A consent is kept per worker and product.</summary>
        private static string Chave(string cpf, string produto) => cpf + "|" + produto;

        private static object Resposta(JsonObject permissao) => new { id = permissao["id"]!.GetValue<string>(), status = permissao["status"]!.GetValue<string>() };

        private static IResult EstadoPermissao(string productId, string taxpayerId, Estado estado) =>
            estado.Permissoes.TryGetValue(Chave(Api.Digitos(taxpayerId), productId), out var permissao)
                ? Results.Json(Resposta(permissao))
                : Api.Erro(404, "permission_not_found", "Nenhuma autorizacao solicitada para o CPF e produto.");

        private static IResult Assinar(string id, Estado estado)
        {
            var permissao = estado.Permissoes.Values.FirstOrDefault(p => p["id"]!.GetValue<string>() == id);
            if (permissao == null)
                return Api.Erro(404, "permission_not_found", $"Autorizacao '{id}' nao encontrada.");
            permissao["status"] = "AUTHORIZED";
            return Results.Json(Resposta(permissao));
        }
    }
}
