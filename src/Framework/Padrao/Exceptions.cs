/*
 * Defines the library's business exceptions on one base class that can also carry the partner API
 * name and that partner's message. ExceptionFactory builds any of them from a message and fills
 * those two properties through chained extension calls. ExceptionHelper walks an exception's inner
 * chain down to its deepest message.
 */
using System;

namespace IXTEREN.Padrao.Exceptions
{
    /// <summary>Base of the library's business exceptions; may carry the partner API's own message.</summary>
    public class BaseIxterenException : Exception
    {
        public BaseIxterenException(string mensagem) : base(mensagem)
        {
        }

        public BaseIxterenException(string mensagem, Exception inner) : base(mensagem, inner)
        {
        }

        /// <summary>The partner API that failed, when the error came from one.</summary>
        public string ApiParceiro { get; set; }

        public string MensagemParceiroApi { get; set; }
    }

    public class NotFoundException : BaseIxterenException
    {
        public NotFoundException(string mensagem) : base(mensagem)
        {
        }
    }

    public class UnauthorizedException : BaseIxterenException
    {
        public UnauthorizedException(string mensagem) : base(mensagem)
        {
        }
    }

    public class InternalServerErrorException : BaseIxterenException
    {
        public InternalServerErrorException(string mensagem) : base(mensagem)
        {
        }
    }

    public class ApiParceiroException : BaseIxterenException
    {
        public ApiParceiroException(string mensagem) : base(mensagem)
        {
        }
    }

    /// <summary>Builds a library exception and names the partner and its message, fluently.</summary>
    public static class ExceptionFactory
    {
        /// <summary>
        /// Activator looks for a public constructor taking one string, so T must declare one, or
        /// creation throws at run time. Every exception type here declares one.
        /// </summary>
        public static T Create<T>(string pMensagem) where T : BaseIxterenException
            => (T)Activator.CreateInstance(typeof(T), pMensagem);

        /// <summary>
        /// Returns the same instance so the calls chain, for example
        /// Create&lt;NotFoundException&gt;(msg).AddApiParceiro(name).AddMensagemParceiro(text).
        /// </summary>
        public static T AddApiParceiro<T>(this T pExcecao, string pApiParceiro) where T : BaseIxterenException
        {
            pExcecao.ApiParceiro = pApiParceiro;
            return pExcecao;
        }

        public static T AddMensagemParceiro<T>(this T pExcecao, string pMensagem) where T : BaseIxterenException
        {
            pExcecao.MensagemParceiroApi = pMensagem;
            return pExcecao;
        }
    }

    public static class ExceptionHelper
    {
        public static string GetInnermostExceptionMessage(Exception pEx)
        {
            // Null input returns null, and an exception without an inner one returns its own
            // message.
            while (pEx?.InnerException != null)
                pEx = pEx.InnerException;
            return pEx?.Message;
        }
    }
}
