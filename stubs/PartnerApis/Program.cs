// Stands in for the partners' HTTP APIs (host, worker/company records and the finance maths the partner endpoints share).
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using PartnerApis;

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
builder.Services.AddSingleton<Estado>();
builder.Services.AddHttpClient();
var app = builder.Build();

// Health / state summary (test.sh waits on it).
app.MapGet("/", (Estado e) => Results.Json(new
{
    servico = "PartnerApis",
    trabalhadores = e.Trabalhadores.Count,
    empresas = e.Empresas.Count,
    propostasJ17 = e.PropostasJ17.Count,
    decisoesSolvera = e.Decisoes.Count,
    consultas = e.Consultas.Count
}));

QiTech.Map(app);
CelCoin.Map(app);
J17.Map(app);
Funcao.Map(app);
Outros.Map(app);

app.Run();

namespace PartnerApis
{
    public sealed class Vinculo
    {
        public string matricula { get; set; } = "";
        public string cnpjEmpregador { get; set; } = "";
        public DateTime admissao { get; set; }
        public DateTime? desligamento { get; set; }
        public int? motivoDesligamento { get; set; }
        public double salario { get; set; }
        public double comprometido { get; set; }
        public double? margemDisponivel { get; set; }
        public int cbo { get; set; }
        public string ocupacao { get; set; } = "";
        public int categoria { get; set; }

        public bool Ativo => desligamento == null;

        /// <summary>35% of the salary minus what is already committed (or the stored margin), never below 0; 0 once terminated.</summary>
        public double MargemBase => Math.Round(salario * 0.35, 2);
        public double Margem => Ativo ? Math.Max(0, Math.Round(margemDisponivel ?? MargemBase - comprometido, 2)) : 0;
        public int MesesDeCasa(DateTime hoje) => (hoje.Year - admissao.Year) * 12 + hoje.Month - admissao.Month - (hoje.Day < admissao.Day ? 1 : 0);
    }

    public sealed class Fgts
    {
        public double saldo { get; set; }
        public int operacoesAnteriores { get; set; }
    }

    public sealed class Trabalhador
    {
        public string cpf { get; set; } = "";
        public string nome { get; set; } = "";
        public DateTime nascimento { get; set; }
        public string nomeMae { get; set; } = "";
        public string sexo { get; set; } = "";
        public List<Vinculo> vinculos { get; set; } = new();
        public Fgts? fgts { get; set; }
    }

    public sealed class PropostaJ17
    {
        public string Id { get; set; } = "";
        public string Cpf { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Email { get; set; } = "";
        public string Celular { get; set; } = "";
        public string Status { get; set; } = "CREATED";
        public DateTime CriadaEm { get; set; }
        public DateTime? AssinadaEm { get; set; }
        public JsonObject? UltimaSimulacao { get; set; }
    }

    /// <summary>In-memory state of every partner: records loaded from data/*.json plus what the requests create.</summary>
    public sealed class Estado
    {
        private static readonly JsonSerializerOptions LeituraDados = new() { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip };
        private int _ultimaPropostaJ17 = 41000;

        public Estado(IConfiguration config, IHttpClientFactory http, ILogger<Estado> log)
        {
            Config = config;
            Http = http;
            Log = log;
            string dir = Path.Combine(AppContext.BaseDirectory, "data");
            Trabalhadores = JsonSerializer.Deserialize<List<Trabalhador>>(File.ReadAllText(Path.Combine(dir, "trabalhadores.json")), LeituraDados)!
                .ToDictionary(t => t.cpf);
            Empresas = JsonSerializer.Deserialize<List<JsonObject>>(File.ReadAllText(Path.Combine(dir, "empresas.json")), LeituraDados)!
                .ToDictionary(e => (string)e["cnpj"]!);
        }

        public IConfiguration Config { get; }
        public IHttpClientFactory Http { get; }
        public ILogger Log { get; }
        public Dictionary<string, Trabalhador> Trabalhadores { get; }
        public Dictionary<string, JsonObject> Empresas { get; }
        public ConcurrentDictionary<string, PropostaJ17> PropostasJ17 { get; } = new();
        public ConcurrentDictionary<string, JsonObject> Decisoes { get; } = new();
        public ConcurrentDictionary<string, string> Consultas { get; } = new();
        public ConcurrentDictionary<string, (string Parceiro, DateTime Expira)> Tokens { get; } = new();
        public ConcurrentDictionary<string, JsonObject> Permissoes { get; } = new();
        public ConcurrentDictionary<int, List<string>> Formalizacoes { get; } = new();

        public string Parametro(string parceiro, string nome) => Config[$"Parceiros:{parceiro}:{nome}"] ?? "";
        public double ParametroNumero(string parceiro, string nome) => double.Parse(Parametro(parceiro, nome), CultureInfo.InvariantCulture);

        public Trabalhador? Trabalhador(string? cpf) => Trabalhadores.TryGetValue(Api.Digitos(cpf), out var t) ? t : null;
        public string NomeEmpresa(string cnpj) => Empresas.TryGetValue(cnpj, out var e) ? (string)e["razao_social"]! : "";

        public string NovaPropostaJ17() => Interlocked.Increment(ref _ultimaPropostaJ17).ToString(CultureInfo.InvariantCulture);

        public string NovoToken(string parceiro, int segundos)
        {
            string token = Convert.ToHexString(Guid.NewGuid().ToByteArray()).ToLowerInvariant();
            Tokens[token] = (parceiro, DateTime.UtcNow.AddSeconds(segundos));
            return token;
        }

        /// <summary>True when the Bearer token was issued by that partner's login and has not expired.</summary>
        public bool TokenValido(HttpRequest req, string parceiro)
        {
            string auth = req.Headers.Authorization.ToString();
            return auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
                && Tokens.TryGetValue(auth.Substring(7).Trim(), out var t) && t.Parceiro == parceiro && t.Expira > DateTime.UtcNow;
        }

        /// <summary>Posts the asynchronous answer (webhook / callback) a little after the request, as the partner does.</summary>
        public void EnviarWebhook(string? url, string chave, JsonObject corpo)
        {
            Consultas[chave] = corpo.ToJsonString();
            if (string.IsNullOrWhiteSpace(url))
            {
                Log.LogInformation("Webhook {Chave} sem URL configurada: nao enviado.", chave);
                return;
            }

            int atraso = int.TryParse(Config["WebhookDelayMs"], out int ms) ? ms : 300;
            _ = Task.Run(async () =>
            {
                await Task.Delay(atraso);
                try
                {
                    using var resp = await Http.CreateClient().PostAsync(url, new StringContent(corpo.ToJsonString(), Encoding.UTF8, "application/json"));
                    Log.LogInformation("Webhook {Chave} -> {Url}: {Status}", chave, url, (int)resp.StatusCode);
                }
                catch (Exception ex)
                {
                    Log.LogWarning("Webhook {Chave} -> {Url} falhou: {Erro}", chave, url, ex.Message);
                }
            });
        }
    }

    /// <summary>Request reading and answer helpers shared by the partner endpoints.</summary>
    public static class Api
    {
        public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static async Task<JsonNode?> Corpo(HttpRequest req)
        {
            try
            {
                using var leitor = new StreamReader(req.Body);
                string texto = await leitor.ReadToEndAsync();
                return string.IsNullOrWhiteSpace(texto) ? null : JsonNode.Parse(texto);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>Member of an object, name compared without case (the library sends both C# and snake_case names).</summary>
        public static JsonNode? P(this JsonNode? n, string nome)
        {
            if (n is not JsonObject o)
                return null;
            foreach (var kv in o)
                if (string.Equals(kv.Key, nome, StringComparison.OrdinalIgnoreCase))
                    return kv.Value;
            return null;
        }

        public static string S(this JsonNode? n) => n is JsonValue v ? (v.TryGetValue(out string? s) ? s ?? "" : v.ToJsonString()) : "";

        public static double D(this JsonNode? n)
        {
            if (n is not JsonValue v) return 0;
            if (v.TryGetValue(out double d)) return d;
            return double.TryParse(n.S(), NumberStyles.Float, Inv, out d) ? d : 0;
        }

        public static int I(this JsonNode? n) => (int)Math.Round(n.D());

        public static DateTime? Data(this JsonNode? n)
        {
            string s = n.S();
            if (string.IsNullOrWhiteSpace(s)) return null;
            if (DateTime.TryParseExact(s, new[] { "yyyy-MM-dd", "dd/MM/yyyy" }, Inv, DateTimeStyles.None, out var d)) return d;
            return DateTimeOffset.TryParse(s, Inv, DateTimeStyles.None, out var o) ? o.Date : null;
        }

        public static string Digitos(string? s) => new string((s ?? "").Where(char.IsDigit).ToArray());
        public static string Dia(DateTime d) => d.ToString("yyyy-MM-dd", Inv);
        public static double R2(double v) => Math.Round(v, 2, MidpointRounding.AwayFromZero);

        /// <summary>Error answer: {"code","message"} (the library reads "message").</summary>
        public static IResult Erro(int status, string codigo, string mensagem) =>
            Results.Json(new { code = codigo, message = mensagem }, statusCode: status);

        public static bool ChaveOk(HttpRequest req, string esperada) =>
            !string.IsNullOrEmpty(esperada) && string.Equals(req.Headers["X-Api-Key"].ToString(), esperada, StringComparison.Ordinal);

        /// <summary>Endpoint filter answering 401 unless X-Api-Key is the partner's key.</summary>
        public static RouteGroupBuilder ExigirChave(this RouteGroupBuilder g, string parceiro) =>
            g.AddEndpointFilter(async (ctx, next) =>
            {
                var estado = ctx.HttpContext.RequestServices.GetRequiredService<Estado>();
                return ChaveOk(ctx.HttpContext.Request, estado.Parametro(parceiro, "ApiKey"))
                    ? await next(ctx)
                    : Erro(401, "unauthorized", $"X-Api-Key ausente ou invalida para {parceiro}.");
            });

        public static bool CpfValido(string cpf)
        {
            if (cpf.Length != 11 || cpf.Distinct().Count() == 1) return false;
            for (int k = 9; k <= 10; k++)
            {
                int soma = 0;
                for (int i = 0; i < k; i++) soma += (cpf[i] - '0') * (k + 1 - i);
                int dv = soma * 10 % 11 % 10;
                if (dv != cpf[k] - '0') return false;
            }
            return true;
        }

        public static bool CnpjValido(string cnpj)
        {
            if (cnpj.Length != 14 || cnpj.Distinct().Count() == 1) return false;
            int[] pesos = { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            for (int k = 12; k <= 13; k++)
            {
                int soma = 0;
                for (int i = 0; i < k; i++) soma += (cnpj[i] - '0') * pesos[i + 13 - k];
                int r = soma % 11;
                if ((r < 2 ? 0 : 11 - r) != cnpj[k] - '0') return false;
            }
            return true;
        }
    }

    public sealed record ParcelaCalc(int Numero, DateTime Vencimento, int Dias, double Valor, double Amortizacao, double Juros);

    /// <summary>Loan maths: price schedules by calendar days, IOF, CET and FGTS anniversary withdrawals.</summary>
    public static class Financeiro
    {
        public static double Fator(double taxaMes, int dias) => Math.Pow(1 + taxaMes, -dias / 30.0);
        public static double Anual(double taxaMes) => Math.Pow(1 + taxaMes, 12) - 1;

        public static List<DateTime> Vencimentos(DateTime primeiro, int n) => Enumerable.Range(0, n).Select(k => primeiro.AddMonths(k)).ToList();

        /// <summary>Fixed instalment that amortises the principal over the due dates (interest by days, 30-day month).</summary>
        public static List<ParcelaCalc> Price(double principal, double taxaMes, DateTime dataBase, IList<DateTime> vencimentos)
        {
            double soma = vencimentos.Sum(v => Fator(taxaMes, (v - dataBase).Days));
            double pmt = Api.R2(principal / soma);
            var parcelas = new List<ParcelaCalc>();
            double saldo = principal;
            DateTime anterior = dataBase;
            for (int k = 0; k < vencimentos.Count; k++)
            {
                double juros = Api.R2(saldo * (Math.Pow(1 + taxaMes, (vencimentos[k] - anterior).Days / 30.0) - 1));
                double amort = k == vencimentos.Count - 1 ? Api.R2(saldo) : Api.R2(pmt - juros);
                parcelas.Add(new ParcelaCalc(k + 1, vencimentos[k], (vencimentos[k] - dataBase).Days, Api.R2(amort + juros), amort, juros));
                saldo -= amort;
                anterior = vencimentos[k];
            }
            return parcelas;
        }

        /// <summary>Present value of a fixed instalment over the due dates.</summary>
        public static double ValorPresente(double parcela, double taxaMes, DateTime dataBase, IList<DateTime> vencimentos) =>
            Api.R2(parcela * vencimentos.Sum(v => Fator(taxaMes, (v - dataBase).Days)));

        /// <summary>IOF: 0.38% of the principal plus 0.0082% a day on each amortisation (up to 365 days).</summary>
        public static double Iof(double principal, IEnumerable<ParcelaCalc> parcelas) =>
            Api.R2(principal * 0.0038 + parcelas.Sum(p => p.Amortizacao * 0.000082 * Math.Min(p.Dias, 365)));

        /// <summary>Schedule whose principal also finances its own IOF: principal = liberado + IOF(principal).</summary>
        public static (double Principal, double Iof, List<ParcelaCalc> Parcelas) PriceComIofFinanciado(double liberado, double taxaMes, DateTime dataBase, IList<DateTime> vencimentos)
        {
            double principal = liberado, iof = 0;
            List<ParcelaCalc> parcelas = Price(principal, taxaMes, dataBase, vencimentos);
            for (int i = 0; i < 6; i++)
            {
                iof = Iof(principal, parcelas);
                principal = Api.R2(liberado + iof);
                parcelas = Price(principal, taxaMes, dataBase, vencimentos);
            }
            return (principal, iof, parcelas);
        }

        /// <summary>Monthly rate that discounts the cash flows (days, value) to the net amount (bisection).</summary>
        public static double TaxaInterna(double liquido, IEnumerable<(int Dias, double Valor)> fluxos)
        {
            var lista = fluxos.ToList();
            if (liquido <= 0 || lista.Count == 0) return 0;
            double lo = 0, hi = 1;
            for (int i = 0; i < 100; i++)
            {
                double mid = (lo + hi) / 2;
                double vp = lista.Sum(f => f.Valor * Fator(mid, f.Dias));
                if (vp > liquido) lo = mid; else hi = mid;
            }
            return Math.Round((lo + hi) / 2, 6);
        }

        /// <summary>
        /// Anniversary withdrawals (saque-aniversário): one a year on the first day of the birth month, each the rate of the
        /// band of the balance left plus the band's fixed part.
        /// </summary>
        public static List<(DateTime Vencimento, double Valor)> PeriodosFgts(double saldo, DateTime nascimento, DateTime hoje, int quantidade)
        {
            var periodos = new List<(DateTime, double)>();
            // Each withdrawal here falls on the first calendar day of the birth month. Under the
            // FGTS rule, the anniversary withdrawal opens on the first business day of that month,
            // so these dates can be earlier than the real ones when the month starts on a weekend
            // or holiday.
            var data = new DateTime(hoje.Year, nascimento.Month, 1);
            if (data <= hoje) data = data.AddYears(1);
            for (int i = 0; i < quantidade && saldo > 0; i++)
            {
                double saque = saldo <= 500 ? saldo * 0.5
                    : saldo <= 1000 ? saldo * 0.4 + 50
                    : saldo <= 5000 ? saldo * 0.3 + 150
                    : saldo <= 10000 ? saldo * 0.2 + 650
                    : saldo <= 15000 ? saldo * 0.15 + 1150
                    : saldo <= 20000 ? saldo * 0.1 + 1900
                    : saldo * 0.05 + 2900;
                saque = Api.R2(saque);
                periodos.Add((data, saque));
                saldo -= saque;
                data = data.AddYears(1);
            }
            return periodos;
        }

        /// <summary>FGTS advance: each withdrawal (times the share advanced) discounted to the base date; IOF on each part.</summary>
        public static (List<ParcelaCalc> Parcelas, double Principal, double Iof) AntecipacaoFgts(IEnumerable<(DateTime Vencimento, double Valor)> periodos, double taxaMes, DateTime dataBase, double fracao = 1)
        {
            var parcelas = new List<ParcelaCalc>();
            int n = 0;
            foreach (var (venc, valor) in periodos.OrderBy(p => p.Vencimento))
            {
                int dias = (venc - dataBase).Days;
                double parcela = Api.R2(valor * fracao);
                double pv = Api.R2(parcela * Fator(taxaMes, dias));
                parcelas.Add(new ParcelaCalc(++n, venc, dias, parcela, pv, Api.R2(parcela - pv)));
            }
            double principal = Api.R2(parcelas.Sum(p => p.Amortizacao));
            return (parcelas, principal, Iof(principal, parcelas));
        }
    }
}
