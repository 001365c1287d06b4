/*
 * Holds the Celcoin API connection settings and checks them. Validar throws at once on a null
 * object; otherwise it collects one line per missing setting, resets a non-positive timeout to 60,
 * and throws one warning listing every problem it found.
 */
using System;
using System.Text;

namespace IXTEREN.Consig.DML
{
    public class ParametrosCelCoin
    {
        public string UrlBase { get; set; }

        public string BearerToken { get; set; }

        public string ApiKeyCellCoin { get; set; }

        /// <summary>
        /// Defaults to 60 seconds, and Validar also resets zero or negative values to 60.
        /// </summary>
        public int TimeoutEmSegundos { get; set; } = 60;

        public int Sistema { get; set; }

        public string ProductId { get; set; }

        public string FundingId { get; set; }
    }

    public static class ParametrosCelCoinExtensions
    {
        public static void Validar(this ParametrosCelCoin parametros)
        {
            if (parametros == null)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgWarningException("Parâmetros da API Celcoin não configurados. Favor validar configurações.");
            }

            // Messages are collected rather than thrown one at a time, so three missing settings
            // are reported together.
            var mensagem = new System.Text.StringBuilder();

            if (string.IsNullOrWhiteSpace(parametros.UrlBase))
            {
                mensagem.AppendLine("URL base da API Celcoin não configurada.");
            }

            if (string.IsNullOrWhiteSpace(parametros.ProductId))
            {
                mensagem.AppendLine("ProductId da Celcoin não configurado.");
            }

            if (string.IsNullOrWhiteSpace(parametros.ApiKeyCellCoin))
            {
                mensagem.AppendLine("API Key da Celcoin não configurada.");
            }

            if (parametros.Sistema <= 0)
            {
                mensagem.AppendLine("Código do sistema (header 'Sistema') da Celcoin não configurado.");
            }

            // This step changes the caller's object and adds no message, so a bad timeout alone
            // never makes Validar throw.
            if (parametros.TimeoutEmSegundos <= 0)
            {
                parametros.TimeoutEmSegundos = 60;
            }

            if (mensagem.Length > 0)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgWarningException(mensagem.ToString().Trim());
            }
        }
    }
}
