/*
 * Groups the operations of IConsignadoPrivadoIntegracaoGateway. Two layout checks and the default
 * layout are answered locally from LayoutConsignacao values. Term path lookup, term requests,
 * e-mail sending, Celcoin authorization validation, margin lookup and employer lookup are all
 * delegated to the injected bridge with their arguments unchanged. The gateway holds no state
 * beyond the bridge.
 */
namespace IXTEREN.Consig.Services
{
    using IXTEREN.Consig.DML;
    using IXTEREN.Consig.Helpers;
    using IXTEREN.Consig.Interfaces.Services;
    using IXTEREN.Padrao.Tipos;
    using System;

    public sealed class ConsigPrivadoIntegracaoGateway : IConsignadoPrivadoIntegracaoGateway
    {
        private readonly IConsigIntegrationBridge _bridge;

        public ConsigPrivadoIntegracaoGateway(IConsigIntegrationBridge bridge)
        {
            _bridge = bridge ?? throw new ArgumentNullException(nameof(bridge));
        }

        /// <summary>
        /// Read from LayoutConsignacaoHelper on every access rather than stored, so the gateway
        /// always reports the helper's current value.
        /// </summary>
        public LayoutConsignacao LayoutPadraoPrivado => LayoutConsignacaoHelper.LayoutPadraoPrivado;

        /// <summary>
        /// Exactly four layouts pass this check; CelCoin_J17_ConsignadoPrivado is not among them,
        /// so it returns false here even though IsLayoutCelCoin returns true for it.
        /// </summary>
        public bool IsLayoutConsignadoPrivado(LayoutConsignacao layoutConsignacao)
        {
            return layoutConsignacao == LayoutConsignacao.CourierSecuritizadoraConsignadoPrivado
                || layoutConsignacao == LayoutConsignacao.DrataVikSecuritizadoraConsignadoPrivado
                || layoutConsignacao == LayoutConsignacao.DrataVikSecuritizadoraConsignadoPrivadoQiTech
                || layoutConsignacao == LayoutConsignacao.DrataVikSecuritizadoraConsignadoPrivadoCelcoin;
        }

        /// <summary>
        /// Two layouts pass this check; DrataVikSecuritizadoraConsignadoPrivadoCelcoin is the only
        /// value that passes both this check and IsLayoutConsignadoPrivado.
        /// </summary>
        public bool IsLayoutCelCoin(LayoutConsignacao layoutConsignacao)
        {
            return layoutConsignacao == LayoutConsignacao.DrataVikSecuritizadoraConsignadoPrivadoCelcoin
                || layoutConsignacao == LayoutConsignacao.CelCoin_J17_ConsignadoPrivado;
        }

        public string ObterTermoAutorizacaoPath(LayoutConsignacao layoutConsignacao)
        {
            return _bridge.ObterTermoAutorizacaoPath(layoutConsignacao);
        }

        public string SolicitarTermoAutorizacao(LayoutConsignacao layoutConsignacao, string cpf, string nome, DateTime dataNascimento, string email, string ddd, string telefone)
        {
            return _bridge.SolicitarTermoAutorizacao(layoutConsignacao, cpf, nome, dataNascimento, email, ddd, telefone);
        }

        public void EnviarEmailAutorizacao(string token, string nome, string email, string templatePath, LayoutConsignacao layoutConsignacao)
        {
            _bridge.EnviarEmailAutorizacao(token, nome, email, templatePath, layoutConsignacao);
        }

        public void ValidarAutorizacaoCelcoin(string cpf)
        {
            _bridge.ValidarAutorizacaoCelcoin(cpf);
        }

        /// <summary>
        /// valorMargem is an out parameter, so the bridge must assign it before returning. The
        /// bridge's boolean is passed back unchanged, and dadosAdicionais can be replaced through
        /// ref.
        /// </summary>
        public bool TryConsultarMargem(
            LayoutConsignacao layoutConsignacao,
            string cpf,
            string matricula,
            string cnpjEmpresa,
            ref object dadosAdicionais,
            int codigoPromotora,
            int codigoEmpregador,
            double minutosCache,
            out double valorMargem)
        {
            return _bridge.TryConsultarMargem(
                layoutConsignacao,
                cpf,
                matricula,
                cnpjEmpresa,
                ref dadosAdicionais,
                codigoPromotora,
                codigoEmpregador,
                minutosCache,
                out valorMargem);
        }

        public QiTechPrivadoWebHookAuthorizationTerm ConsultarEmpresasPrivado(
            ClienteAutorizacao autorizacao,
            int codigoPromotora,
            int codigoEmpregador,
            double minutosCache = 0)
        {
            return _bridge.ConsultarEmpresasPrivado(autorizacao, codigoPromotora, codigoEmpregador, minutosCache);
        }
    }
}
