/*
 * Checks that ConfigurationService.ConfigureDI, fed only a small in-memory configuration, fills a
 * ServiceCollection from which the integration settings, the bridge, the workflows, the gateways
 * and the partner clients can all be resolved. The test builds the configuration, registers
 * services into a fresh collection, builds a provider and then resolves each service in turn. A
 * missing registration or an unbuildable constructor dependency makes GetRequiredService throw,
 * which fails the test.
 */
using System.Collections.Generic;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.Integrations;
using IXTEREN.Consig.Interfaces.Services;
using IXTEREN.Consig.Services;
using IXTEREN.Integracoes.Clients.ApiGrandino;
using IXTEREN.Integracoes.Clients.ApiHeadInvest;
using IXTEREN.Integracoes.Clients.ApiSolvera;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace IXTEREN.Consig.Tests
{
    /// <summary>The start: ConfigurationService.ConfigureDI registers what the library's DI classes need.</summary>
    public class StartTests
    {
        [Fact]
        public void ConfigureDI_ResolveWorkflowsGatewaysEIntegracoes()
        {
            // Only these two keys are supplied, so any other setting ConfigureDI reads is absent
            // here; each colon in a key is one section level of the bound object.
            IConfiguration configuracao = new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string>
                {
                    ["ConsigApi:Integracoes:Mode"] = "real",
                    ["ConsigApi:Integracoes:Real:QiTech:BaseUrl"] = "http://127.0.0.1:5080/qitech"
                })
                .Build();
            var servicos = new ServiceCollection();

            ConfigurationService.ConfigureDI(servicos, configuracao);

            // The using declaration disposes the provider, and the disposable services it created,
            // when the method ends.
            using var provedor = servicos.BuildServiceProvider();
            // Reading Value binds the options, so this confirms that the settings section was
            // registered and that the "real" mode reaches the Mode property.
            var settings = provedor.GetRequiredService<IOptions<ConsigIntegrationSettings>>().Value;
            Assert.Equal("real", settings.Mode);
            // The key path Real:QiTech:BaseUrl maps onto the nested Real.QiTech.BaseUrl
            // properties.
            Assert.Equal("http://127.0.0.1:5080/qitech", settings.Real.QiTech.BaseUrl);
            // Assert.IsType requires the exact class, so a subclass or decorator registered for
            // the interface would fail here.
            Assert.IsType<ConsigIntegrationBridge>(provedor.GetRequiredService<IConsigIntegrationBridge>());

            // GetRequiredService constructs the workflow together with its whole dependency chain,
            // so resolving it is the real check; NotNull only records the expectation.
            Assert.NotNull(provedor.GetRequiredService<BoPropostasWorkflow>());
            Assert.NotNull(provedor.GetRequiredService<BoPropostaFgtsWorkflow>());
            Assert.NotNull(provedor.GetRequiredService<BoPrivadoWorkflow>());
            Assert.NotNull(provedor.GetRequiredService<BoEsteiraWorkflow>());
            Assert.NotNull(provedor.GetRequiredService<BoFormalizacaoWorkflow>());

            // Each gateway interface must map to its Consig implementation exactly, under the same
            // exact-type rule as the bridge.
            Assert.IsType<ConsigArquivoPropostaGateway>(provedor.GetRequiredService<IArquivoPropostaGateway>());
            Assert.IsType<ConsigEsteiraGateway>(provedor.GetRequiredService<IEsteiraGateway>());
            Assert.IsType<ConsigFgtsRebateGateway>(provedor.GetRequiredService<IFgtsRebateGateway>());
            Assert.IsType<ConsigFgtsWsGateway>(provedor.GetRequiredService<IFgtsWsGateway>());
            Assert.IsType<ConsigFormalizacaoGateway>(provedor.GetRequiredService<IFormalizacaoGateway>());
            Assert.IsType<ConsigFuncaoFgtsGateway>(provedor.GetRequiredService<IFuncaoFgtsGateway>());
            Assert.IsType<ConsigJ17CltGateway>(provedor.GetRequiredService<IJ17CltGateway>());
            Assert.IsType<ConsigJ17FgtsGateway>(provedor.GetRequiredService<IJ17FgtsGateway>());
            Assert.IsType<ConsigLanlaLorSimulacaoGateway>(provedor.GetRequiredService<ILanlaLorSimulacaoGateway>());
            Assert.IsType<ConsigMargemConsignadoGateway>(provedor.GetRequiredService<IMargemConsignadoGateway>());
            Assert.IsType<ConsigPrivadoIntegracaoGateway>(provedor.GetRequiredService<IConsignadoPrivadoIntegracaoGateway>());
            Assert.IsType<ConsigPrivadoSimulacaoGateway>(provedor.GetRequiredService<IPrivadoSimulacaoGateway>());
            Assert.IsType<ConsigQiTechFgtsGateway>(provedor.GetRequiredService<IQiTechFgtsGateway>());

            // Partner clients built from the Acesso parameter rows (db/procedures/zz_seed.sql); Grandino and
            // Solvera are on for the Default customer, HeadInvest always.
            Assert.NotNull(provedor.GetRequiredService<IClientApiGrandino>());
            Assert.NotNull(provedor.GetRequiredService<IClientApiSolvera>());
            Assert.NotNull(provedor.GetRequiredService<IClientApiHeadInvest>());
            // The service comes from the ExternalServices namespace, and resolving it builds all
            // of its dependencies too.
            Assert.NotNull(provedor.GetRequiredService<IXTEREN.Consig.ExternalServices.IntegracoesService>());
        }
    }
}
