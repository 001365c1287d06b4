using System;
using System.IO;
using IXTEREN.Acesso.BLL;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.Integrations;
using IXTEREN.Consig.Interfaces.Services;
using IXTEREN.Padrao.Modelos;
using IXTEREN.Util.Tipos;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using static IXTEREN.Acesso.DML.TiposAcesso;

namespace IXTEREN.Consig.Services
{
    /// <summary>
    /// The host's start-up call: registers what the library's DI classes need (integration
    /// settings, the partner bridge, the gateways, the three workflows, the Grandino / Solvera /
    /// HeadInvest clients, logging) and builds the process-wide container
    /// (ServiceProvider.Initialize).
    /// </summary>
    public static class ConfigurationService
    {
        /// <summary>Folder where ConsigArquivoPropostaGateway keeps the proposals' files.</summary>
        public const string DiretorioArquivosPath = "ConsigApi:DiretorioArquivos";

        public static void ConfigureDI(IServiceCollection services, IConfiguration configuration)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            services.AddLogging();

            // Bound from configuration; the bridge fills what is left blank from the JSON
            // parameter rows when it is built (ConsigParametrosJsonSettingsLoader).
            services.Configure<ConsigIntegrationSettings>(configuration.GetSection(ConsigIntegrationSettings.SectionPath));
            services.AddSingleton<IConsigIntegrationBridge, ConsigIntegrationBridge>();

            string diretorioArquivos = configuration[DiretorioArquivosPath];
            if (string.IsNullOrWhiteSpace(diretorioArquivos))
            {
                diretorioArquivos = Path.Combine(Path.GetTempPath(), "IXTEREN.Consig", "ArquivosProposta");
            }

            services.AddSingleton<IArquivoPropostaGateway>(_ => new ConsigArquivoPropostaGateway(diretorioArquivos));
            services.AddSingleton<IEsteiraGateway, ConsigEsteiraGateway>();
            services.AddSingleton<IFgtsRebateGateway, ConsigFgtsRebateGateway>();
            services.AddSingleton<IFgtsWsGateway, ConsigFgtsWsGateway>();
            services.AddHttpClient<IFormalizacaoGateway, ConsigFormalizacaoGateway>();
            services.AddSingleton<IFuncaoFgtsGateway, ConsigFuncaoFgtsGateway>();
            services.AddSingleton<IJ17CltGateway, ConsigJ17CltGateway>();
            services.AddSingleton<IJ17FgtsGateway, ConsigJ17FgtsGateway>();
            services.AddSingleton<ILanlaLorSimulacaoGateway, ConsigLanlaLorSimulacaoGateway>();
            services.AddSingleton<IMargemConsignadoGateway, ConsigMargemConsignadoGateway>();
            services.AddSingleton<IConsignadoPrivadoIntegracaoGateway, ConsigPrivadoIntegracaoGateway>();
            services.AddSingleton<IPrivadoSimulacaoGateway, ConsigPrivadoSimulacaoGateway>();
            services.AddSingleton<IQiTechFgtsGateway, ConsigQiTechFgtsGateway>();

            services.AddTransient<BoPropostasWorkflow>();
            services.AddTransient<BoPropostaFgtsWorkflow>();
            services.AddTransient<BoPrivadoWorkflow>();
            services.AddTransient<BoEsteiraWorkflow>();
            services.AddTransient<BoFormalizacaoWorkflow>();

            // Partner parameters come from the Acesso parameter rows ("Parâmetros Rotina"); a
            // missing row reads as null, which the Add* methods report in their own words.
            ServiceProvider.AddIntegracaoGrandino(services, ParametroRotina<BaseParametrosApi>(ParametrosJson.PRCONSIGAPIGRANDINO));
            ServiceProvider.AddIntegracaoSolvera(services, ParametroRotina<BaseParametrosApi>(ParametrosJson.PRCONSIGAPISOLVERA));
            ServiceProvider.AddIntegracaoHeadInvest(services, ParametroRotina<ParametrosApiHeadInvest>(ParametrosJson.PRCONSIGAPIHEADINVEST));

            ServiceProvider.Initialize(services);
        }

        private static LazyLoad<T> ParametroRotina<T>(ParametrosJson parametro) where T : class
        {
            return new LazyLoad<T>(() => new BoParametrosJson(TipoProduto.Consignado).ConsultarParametroJson<T>(parametro.ToString()));
        }
    }
}
