using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Tipos;
using System;

namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// Private-payroll layout checks, authorization terms and employer queries (implemented by
    /// ConsigPrivadoIntegracaoGateway).
    /// </summary>
    public interface IConsignadoPrivadoIntegracaoGateway
    {
        LayoutConsignacao LayoutPadraoPrivado { get; }

        bool IsLayoutConsignadoPrivado(LayoutConsignacao layoutConsignacao);

        bool IsLayoutCelCoin(LayoutConsignacao layoutConsignacao);

        string ObterTermoAutorizacaoPath(LayoutConsignacao layoutConsignacao);

        string SolicitarTermoAutorizacao(LayoutConsignacao layoutConsignacao, string cpf, string nome, DateTime dataNascimento, string email, string ddd, string telefone);

        void EnviarEmailAutorizacao(string token, string nome, string email, string templatePath, LayoutConsignacao layoutConsignacao);

        /// <summary>Confirms with CelCoin that the CPF's consent is still granted; raises MsgWarningException when it is not.</summary>
        void ValidarAutorizacaoCelcoin(string cpf);

        /// <summary>
        /// minutosCache defaults to 0 because the private-payroll callers do not pass it.
        /// </summary>
        QiTechPrivadoWebHookAuthorizationTerm ConsultarEmpresasPrivado(
            ClienteAutorizacao autorizacao,
            int codigoPromotora,
            int codigoEmpregador,
            double minutosCache = 0);
    }
}
