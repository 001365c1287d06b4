/*
 * Keeps one process-wide dependency container and registers the Grandino, Solvera and HeadInvest
 * API clients into a service collection. The Add methods must run before Initialize, which builds
 * the container from the collection as it stands then; later registrations never reach it.
 * Grandino and Solvera registration depend on Funcionalidades flags, HeadInvest does not. Each Add
 * method registers IntegracoesService through TryAdd, so calling several of them still leaves one
 * registration.
 */
using IXTEREN.Consig.ExternalServices;
using IXTEREN.Integracoes.Clients.ApiGrandino;
using IXTEREN.Integracoes.Clients.ApiSolvera;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Modelos;
using IXTEREN.Util.Tipos;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;
using System;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using IXTEREN.Integracoes.Clients.ApiHeadInvest;
using IXTEREN.Integracoes.Models.ApiHeadInvest;
using GrandinoClientFactory = IXTEREN.Integracoes.Clients.ApiGrandino.ClientFactory;
using SolveraClientFactory = IXTEREN.Integracoes.Clients.ApiSolvera.ClientFactory;

namespace IXTEREN.Consig.Services
{
    public static class ServiceProvider
    {
        /// <summary>
        /// Serializes Initialize so concurrent first calls build a single container.
        /// </summary>
        private static readonly object Locker = new object();
        /// <summary>
        /// Null until Initialize succeeds; GetRequiredService reads it without taking the lock.
        /// </summary>
        private static IServiceProvider? _serviceProvider;

        public static void Initialize(IServiceCollection services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            lock (Locker)
            {
                if (_serviceProvider != null)
                {
                    // A second call returns here even with a different collection, so its
                    // registrations are ignored.
                    return; // Evita inicializações múltiplas
                }

                // NLog is added just before building so the container can supply loggers, which
                // the Solvera client factory asks for.
                services.AddNLog();
                _serviceProvider = services.BuildServiceProvider();
            }
        }

        /// <summary>
        /// Turns a null from GetService into NotFoundException naming the type, and fails with
        /// InvalidOperationException when Initialize has not run.
        /// </summary>
        public static T GetRequiredService<T>() where T : notnull
        {
            if (_serviceProvider == null)
            {
                throw new InvalidOperationException("ServiceProvider não inicializado. Execute ConfigurationService.ConfigureDI no startup da aplicação.");
            }

            var service = _serviceProvider.GetService<T>();

            if (service == null)
            {
                throw new NotFoundException("Serviço não registrado no container: " + typeof(T).FullName);
            }

            return service;
        }

        /// <summary>
        /// Runs inside the registration lambda, so the lazy parameters are loaded and checked when
        /// IClientApiGrandino is first resolved, not at registration. Checks go in order:
        /// parameters, URL, key.
        /// </summary>
        private static IClientApiGrandino CriarClienteGrandino(LazyLoad<BaseParametrosApi?> parametrosApi)
        {
            if (parametrosApi == null || parametrosApi.Value == null)
            {
                throw new NotFoundException("Não foi possível localizar os parâmetros da API Grandino. Favor parametrizar em AppAcesso > Parâmetros Rotina!");
            }

            if (string.IsNullOrWhiteSpace(parametrosApi.Value.UrlApi))
            {
                throw new NotFoundException("URL API Grandino não configurada. Favor parametrizar em AppAcesso > Parâmetros Rotina!");
            }

            if (string.IsNullOrWhiteSpace(parametrosApi.Value.ApiKey))
            {
                throw new NotFoundException("API KEY Grandino não configurada. Favor parametrizar em AppAcesso > Parâmetros Rotina!");
            }

            return GrandinoClientFactory.CreateClient(parametrosApi.Value.UrlApi, parametrosApi.Value.ApiKey);
        }

        public static void AddIntegracaoGrandino(IServiceCollection services, LazyLoad<BaseParametrosApi?> parametrosApiGrandino)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            // With the flag off, the parameters are never read and no Grandino client is
            // registered.
            if (!Funcionalidades.IntegracaoApiGrandino)
            {
                services.TryAddSingleton<IntegracoesService>();
                return;
            }

            // As a singleton, the client is created once per container on first resolution.
            services.AddSingleton<IClientApiGrandino>(provider => CriarClienteGrandino(parametrosApiGrandino));

            services.TryAddSingleton<IntegracoesService>();
        }

        private static bool DeveUsarSandboxSolvera(BaseParametrosApi? parametros)
        {
            if (parametros == null)
            {
                return false;
            }

            var urlApi = parametros.UrlApi;

            // A null URL makes the lifted comparison false. Example: a URL with "/SANDBOX/v1"
            // gives true, while one ending in "/sandbox" gives false because the trailing slash is
            // required.
            return urlApi?.IndexOf("/sandbox/", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static void AddIntegracaoSolvera(IServiceCollection services, LazyLoad<BaseParametrosApi?> parametrosApiSolvera)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            if (!Funcionalidades.IntegracaoApiSolvera)
            {
                services.TryAddSingleton<IntegracoesService>();
                return;
            }

            // Unlike Grandino, the parameters are loaded and validated eagerly here, so a bad
            // setup fails at registration with MsgWarningException.
            var parametros = parametrosApiSolvera.Value;
            if (parametros is null)
            {
                throw new MsgWarningException("Parâmetros da API Solvera não estão definidos. Verifique as configurações no módulo Acesso");
            }

            if (string.IsNullOrWhiteSpace(parametros.UrlApi))
            {
                throw new MsgWarningException("Parâmetro {0} não está definido. Verifique as configurações da API Solvera no módulo acesso", nameof(parametros.UrlApi));
            }

            if (string.IsNullOrWhiteSpace(parametros.ApiKey))
            {
                throw new MsgWarningException("Parâmetro {0} não está definido. Verifique as configurações da API Solvera no módulo acesso", nameof(parametros.ApiKey));
            }

            // Captured by the typed-client lambda below; server certificate errors are not
            // ignored.
            var solveraOptions = new SolveraClientFactory.Options
            {
                IgnoreServerCertificateErrors = false,
                Sandbox = DeveUsarSandboxSolvera(parametros)
            };

            services.AddHttpClient("ApiSolvera", client =>
            {
                // Runs when the factory creates a client, so a URL that is not absolute fails
                // then, not at registration.
                client.BaseAddress = new Uri(parametros.UrlApi);
                // Every request carries the fixed user agent and the API key header, with a
                // 180-second timeout.
                client.Timeout = TimeSpan.FromSeconds(180);
                client.DefaultRequestHeaders.UserAgent.ParseAdd("LanlaLor/1.0");
                client.DefaultRequestHeaders.Add("X-Api-Key", parametros.ApiKey);
            })
            .ConfigurePrimaryHttpMessageHandler(() =>
            {
                // ORs TLS 1.2 into the process-wide ServicePointManager setting, keeping protocols
                // already enabled; it runs each time a primary handler is built.
                ServicePointManager.SecurityProtocol = ServicePointManager.SecurityProtocol | SecurityProtocolType.Tls12;

                return new HttpClientHandler();
            })
            .AddTypedClient<IClientApiSolvera>((httpClient, provider) =>
                SolveraClientFactory.CreateClient(
                    httpClient,
                    solveraOptions,
                    provider.GetRequiredService<ILoggerFactory>().CreateLogger("ClientFactory")));

            services.TryAddSingleton<IntegracoesService>();
        }

        /// <summary>
        /// Has no feature-flag check, so calling it always validates and registers, throwing
        /// MsgErroException when a parameter is missing.
        /// </summary>
        public static void AddIntegracaoHeadInvest(IServiceCollection services, LazyLoad<ParametrosApiHeadInvest?> parametrosApiHeadInvest)
        {
            var parametros = parametrosApiHeadInvest.Value;

            if (parametros is null)
            {
                throw new MsgErroException("Parâmetros da API HeadInvest não estão definidos. Verifique as configurações no módulo Acesso");
            }

            if (string.IsNullOrWhiteSpace(parametros.UrlApi))
            {
                throw new MsgErroException("Parâmetro {0} não está definido. Verifique as configurações da API HeadInvest no módulo acesso", nameof(parametros.UrlApi));
            }

            if (string.IsNullOrWhiteSpace(parametros.Username))
            {
                throw new MsgErroException("Parâmetro {0} não está definido. Verifique as configurações da API HeadInvest no módulo acesso", nameof(parametros.Username));
            }

            if (string.IsNullOrWhiteSpace(parametros.Password))
            {
                throw new MsgErroException("Parâmetro {0} não está definido. Verifique as configurações da API HeadInvest no módulo acesso", nameof(parametros.Password));
            }
            
            // The options are filled from values captured now, and the typed HttpClient gives
            // ClientApiHeadInvest the same base URL.
            services.Configure<ClientApiHeadInvestConfiguration>(config =>
            {
                config.UrlApi = parametros.UrlApi;
                config.Username = parametros.Username;
                config.Password = parametros.Password;
            })
            .AddHttpClient<IClientApiHeadInvest, ClientApiHeadInvest>(client =>
            {
                client.BaseAddress = new Uri(parametros.UrlApi);
            });

            services.TryAddSingleton<IntegracoesService>();
        }
    }
}
