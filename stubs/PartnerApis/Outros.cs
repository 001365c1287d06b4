// Stands in for the Solvera credit engine, the Grandino company registry and the card back office's formalization web service.
using System.Text;
using System.Text.Json.Nodes;

namespace PartnerApis
{
    public static class Outros
    {
        public static void Map(WebApplication app)
        {
            var solvera = app.MapGroup("/solvera").ExigirChave("Solvera");
            solvera.MapPost("/autocontratacao/decidir", Decidir);
            solvera.MapPost("/pagamento/validar", ValidarPagamento);

            app.MapGroup("/grandino").ExigirChave("Grandino").MapGet("/cnpj/{cnpj}", Cnpj);

            app.MapPost("/formalizacao/cartao", Formalizar);
        }

        /// <summary>
        /// Credit decision from the worker's data: terms allowed by tenure (under 3 months refused, 24/36/48 months
        /// after 0/12/24 months of tenure), instalment up to the available margin, amounts by the engine's rate;
        /// approved is null when no amount is asked (conditions only).
        /// </summary>
        private static async Task<IResult> Decidir(HttpRequest req, Estado estado)
        {
            var dados = (await Api.Corpo(req)).P("data");
            var trabalhador = dados.P("worker_data");
            string chave = dados.P("key").S();
            if (string.IsNullOrWhiteSpace(chave) || string.IsNullOrWhiteSpace(trabalhador.P("document_number").S()))
                return Api.Erro(422, "invalid_payload", "data.key e worker_data.document_number sao obrigatorios.");

            DateTime hoje = DateTime.Today;
            DateTime? admissao = trabalhador.P("admission_date").Data();
            int meses = admissao == null ? 0 : (hoje.Year - admissao.Value.Year) * 12 + hoje.Month - admissao.Value.Month;
            double margem = Api.R2(trabalhador.P("available_margin_amount").D());
            double taxa = estado.ParametroNumero("Solvera", "TaxaMes");
            int prazoMin = 6, prazoMax = meses < 3 ? 0 : meses < 12 ? 24 : meses < 24 ? 36 : 48;
            double parcelaMin = Math.Min(50, margem);

            var agio = new JsonObject();
            for (int p = prazoMin; p <= prazoMax; p += 6)
                agio[p.ToString()] = Math.Round(0.005 * p / 6, 4);

            double valor = dados.P("proposal_data").P("disbursed_issue_amount").D();
            int prazo = dados.P("proposal_data").P("number_of_installments").I();
            bool? aprovado = null;
            if (valor > 0)
                aprovado = prazoMax > 0 && margem > 0 && prazo >= prazoMin && prazo <= prazoMax && valor <= Pv(margem, taxa, prazo);

            string decisao = Guid.NewGuid().ToString();
            var resposta = new JsonObject
            {
                ["decision_id"] = decisao,
                ["approved"] = aprovado,
                ["prazo_min"] = prazoMax > 0 ? prazoMin : 0,
                ["prazo_max"] = prazoMax,
                ["valor_parcela_min"] = prazoMax > 0 ? parcelaMin : 0,
                ["valor_parcela_max"] = prazoMax > 0 ? margem : 0,
                ["valor_liberado_min"] = prazoMax > 0 ? Pv(parcelaMin, taxa, prazoMin) : 0,
                ["valor_liberado_max"] = prazoMax > 0 ? Pv(margem, taxa, prazoMax) : 0,
                ["agio_por_prazo"] = agio
            };
            estado.Decisoes[decisao] = new JsonObject { ["key"] = chave, ["approved"] = aprovado, ["valor"] = valor, ["prazo"] = prazo };
            return Results.Json(new JsonObject { ["data"] = resposta });
        }

        private static double Pv(double parcela, double taxa, int n) => Api.R2(parcela * (1 - Math.Pow(1 + taxa, -n)) / taxa);

        /// <summary>Payment validation: the decision must exist for that key and be approved, and the CCB must be a PDF.</summary>
        private static async Task<IResult> ValidarPagamento(HttpRequest req, Estado estado)
        {
            var dados = (await Api.Corpo(req)).P("data");
            string chave = dados.P("key").S();
            string decisaoId = dados.P("decision_id").S();
            if (!estado.Decisoes.TryGetValue(decisaoId, out var decisao))
                return Api.Erro(404, "decision_not_found", $"Decisao '{decisaoId}' nao encontrada.");
            if ((string?)decisao["key"] != chave)
                return Api.Erro(422, "key_mismatch", $"A decisao '{decisaoId}' pertence a outra proposta.");

            string mensagem;
            bool validado = false;
            if (decisao["approved"]?.GetValue<bool>() != true)
                mensagem = "Proposta nao aprovada pelo motor de credito.";
            else if (!EhPdf(dados.P("ccb_base64").S()))
                mensagem = "CCB invalida: o arquivo nao e um PDF.";
            else
            {
                validado = true;
                mensagem = $"Pagamento da proposta {chave} validado.";
            }
            return Results.Json(new { data = new { validado, mensagem } });
        }

        private static bool EhPdf(string base64)
        {
            try
            {
                return Encoding.ASCII.GetString(Convert.FromBase64String(base64)).StartsWith("%PDF-", StringComparison.Ordinal);
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private static IResult Cnpj(string cnpj, Estado estado)
        {
            string digitos = Api.Digitos(cnpj);
            if (!Api.CnpjValido(digitos))
                return Api.Erro(400, "invalid_cnpj", $"CNPJ '{cnpj}' invalido.");
            return estado.Empresas.TryGetValue(digitos, out var empresa)
                ? Results.Json(empresa)
                : Api.Erro(404, "cnpj_not_found", $"CNPJ {digitos} nao encontrado.");
        }

        /// <summary>
        /// Card formalization: checks the web-service credentials and the documents (Base64 whose size matches Tamanho),
        /// refuses a pending/refused status without a note, and a change after a final status (Aprovada/Reprovada).
        /// </summary>
        private static async Task<IResult> Formalizar(HttpRequest req, Estado estado)
        {
            var c = await Api.Corpo(req);
            if (c.P("LoginUsuario").S() != estado.Parametro("Formalizacao", "Login") || c.P("Senha").S() != estado.Parametro("Formalizacao", "Senha"))
                return Resultado(false, "Usuario ou senha do web service invalidos.", 401);

            int proposta = c.P("NumeroPropostaKapMug").I();
            string status = c.P("StatusFormalizacao").S();
            string[] validos = { "Aprovada", "ComPendencia", "Reprovada", "Entrada" };
            if (proposta <= 0)
                return Resultado(false, "NumeroPropostaKapMug invalido.", 422);
            if (!validos.Contains(status))
                return Resultado(false, $"StatusFormalizacao '{status}' invalido.", 422);
            if ((status == "ComPendencia" || status == "Reprovada") && string.IsNullOrWhiteSpace(c.P("Observacao").S()))
                return Resultado(false, $"Observacao obrigatoria para o status {status}.", 422);

            foreach (var doc in c.P("Documentos") as JsonArray ?? new JsonArray())
            {
                string nome = doc.P("NomeArquivo").S();
                byte[] conteudo;
                try { conteudo = Convert.FromBase64String(doc.P("ArquivoBase64").S()); }
                catch (FormatException) { return Resultado(false, $"Documento '{nome}' com Base64 invalido.", 422); }
                if (conteudo.Length == 0 || conteudo.Length != doc.P("Tamanho").I())
                    return Resultado(false, $"Documento '{nome}' com tamanho divergente ({conteudo.Length} bytes, informado {doc.P("Tamanho").I()}).", 422);
            }

            var historico = estado.Formalizacoes.GetOrAdd(proposta, _ => new List<string>());
            lock (historico)
            {
                if (historico.Count > 0 && (historico[^1] == "Aprovada" || historico[^1] == "Reprovada"))
                    return Resultado(false, $"Proposta {proposta} ja formalizada com status {historico[^1]}.", 422);
                historico.Add(status);
            }
            return Resultado(true, null, 200);
        }

        private static IResult Resultado(bool ok, string? mensagem, int http) =>
            Results.Json(new { Status = ok, MensagemErro = mensagem }, statusCode: http);
    }
}
