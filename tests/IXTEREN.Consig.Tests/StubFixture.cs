using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.Integrations;
using IXTEREN.Consig.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Newtonsoft.Json.Linq;

namespace IXTEREN.Consig.Tests
{
    /// <summary>
    /// Shared by the test classes that reach the partners: the running stubs/PartnerApis (started by test.sh at
    /// IXTEREN_STUB_URL), the library's start (ConfigurationService.ConfigureDI, once per process; Grandino / Solvera
    /// parameters are the rows of db/procedures/zz_seed.sql) and a webhook receiver at IXTEREN_WEBHOOK_URL that stores
    /// the partners' asynchronous answers (QiTech webhooks, J17 callbacks) as IXTEREN's API does, through
    /// BoQiTech.AtualizarConsultaMargem, so the bridge's polling finds them. Keys and credentials are those of
    /// stubs/PartnerApis/appsettings.json.
    /// </summary>
    public sealed class StubFixture
    {
        public static readonly string StubUrl = (Environment.GetEnvironmentVariable("IXTEREN_STUB_URL") ?? "http://127.0.0.1:5080").TrimEnd('/');
        public static readonly string WebhookUrl = (Environment.GetEnvironmentVariable("IXTEREN_WEBHOOK_URL") ?? "http://127.0.0.1:5081/").TrimEnd('/') + "/";

        public const string CelCoinProduto = "consignado-privado-clt";
        public const string FormalizacaoLogin = "kapmug.ws";
        public const string FormalizacaoSenha = "stub-formalizacao-senha";

        private static readonly object Trava = new object();
        private static HttpListener receptor;

        public StubFixture()
        {
            lock (Trava)
            {
                if (receptor != null)
                    return;

                IConfiguration configuracao = new ConfigurationBuilder().AddInMemoryCollection(Configuracao()).Build();
                ConfigurationService.ConfigureDI(new ServiceCollection(), configuracao);

                receptor = new HttpListener();
                receptor.Prefixes.Add(WebhookUrl);
                receptor.Start();
                var thread = new Thread(ReceberWebhooks) { IsBackground = true, Name = "webhooks" };
                thread.Start();
            }
        }

        /// <summary>The integration section (ConsigApi:Integracoes) in real mode against the stub; short polling.</summary>
        public static Dictionary<string, string> Configuracao() => new Dictionary<string, string>
        {
            ["ConsigApi:Integracoes:Mode"] = "real",
            ["ConsigApi:Integracoes:Real:QiTech:BaseUrl"] = StubUrl + "/qitech",
            ["ConsigApi:Integracoes:Real:QiTech:ApiKey"] = "stub-qitech-key",
            ["ConsigApi:Integracoes:Real:QiTech:PollAttempts"] = "40",
            ["ConsigApi:Integracoes:Real:QiTech:PollIntervalMilliseconds"] = "150",
            ["ConsigApi:Integracoes:Real:CelCoin:BaseUrl"] = StubUrl + "/celcoin",
            ["ConsigApi:Integracoes:Real:CelCoin:ApiKey"] = "stub-celcoin-key",
            ["ConsigApi:Integracoes:Real:CelCoin:ProductId"] = CelCoinProduto,
            ["ConsigApi:Integracoes:Real:J17:BaseUrl"] = StubUrl + "/j17",
            ["ConsigApi:Integracoes:Real:J17:CallbackBaseUrl"] = WebhookUrl,
            ["ConsigApi:Integracoes:Real:J17:ApiKey"] = "stub-j17-key",
            ["ConsigApi:Integracoes:Real:J17:Username"] = "integracao@ixteren.test",
            ["ConsigApi:Integracoes:Real:J17:Password"] = "stub-j17-senha",
            ["ConsigApi:Integracoes:Real:J17:CompanyId"] = "77",
            ["ConsigApi:Integracoes:Real:J17:PollAttempts"] = "40",
            ["ConsigApi:Integracoes:Real:J17:PollIntervalMilliseconds"] = "150",
            ["ConsigApi:Integracoes:Real:Fgts:BaseUrl"] = StubUrl + "/funcao",
            ["ConsigApi:Integracoes:Real:Fgts:ClientId"] = "ixteren",
            ["ConsigApi:Integracoes:Real:Fgts:ClientSecret"] = "stub-funcao-secret",
            ["ConsigApi:Integracoes:Real:Fgts:Username"] = "ixteren.api",
            ["ConsigApi:Integracoes:Real:Fgts:Password"] = "stub-funcao-senha"
        };

        /// <summary>Settings bound from <see cref="Configuracao"/> the way the library binds them, then changed by the test.</summary>
        public static ConsigIntegrationSettings Settings(Action<ConsigIntegrationSettings> ajuste = null)
        {
            var settings = new ConfigurationBuilder().AddInMemoryCollection(Configuracao()).Build()
                .GetSection(ConsigIntegrationSettings.SectionPath).Get<ConsigIntegrationSettings>();
            ajuste?.Invoke(settings);
            return settings;
        }

        public static ConsigIntegrationBridge Bridge(Action<ConsigIntegrationSettings> ajuste = null) =>
            new ConsigIntegrationBridge(Options.Create(Settings(ajuste)), NullLogger<ConsigIntegrationBridge>.Instance);

        /// <summary>
        /// IXTEREN's webhook endpoints: a QiTech webhook carries its query key in "key", a J17 FGTS callback in
        /// "data.id"; the answer is stored on the query recorded under that key (waiting briefly for the record).
        /// </summary>
        private static void ReceberWebhooks()
        {
            while (receptor.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = receptor.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }

                try
                {
                    string corpo;
                    using (var leitor = new StreamReader(contexto.Request.InputStream))
                        corpo = leitor.ReadToEnd();

                    var json = JObject.Parse(corpo);
                    bool j17 = contexto.Request.Url.AbsolutePath.EndsWith("/api/j17/fgts/atualiza-consulta-margem", StringComparison.OrdinalIgnoreCase);
                    string chave = j17 ? (string)json["data"]?["id"] : (string)json["key"];
                    string status = (string)json["status"];
                    bool sucesso = j17 ? string.IsNullOrEmpty((string)json["data"]?["error"]) : status == "completed" || status == "success";

                    var boQiTech = new BoQiTech();
                    for (int i = 0; i < 50 && boQiTech.QiTechConsultarMargem(chave) == null; i++)
                        Thread.Sleep(100);
                    boQiTech.AtualizarConsultaMargem(chave, corpo, sucesso ? TiposConsig.StatusConsultaMargemQiTech.Sucesso : TiposConsig.StatusConsultaMargemQiTech.Erro);
                    contexto.Response.StatusCode = 200;
                }
                catch (Exception)
                {
                    contexto.Response.StatusCode = 500;
                }

                contexto.Response.Close();
            }
        }
    }
}
