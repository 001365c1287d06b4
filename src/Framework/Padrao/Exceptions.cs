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

    public static class ExceptionHelper
    {
        public static string GetInnermostExceptionMessage(Exception pEx)
        {
            while (pEx?.InnerException != null)
                pEx = pEx.InnerException;
            return pEx?.Message;
        }
    }
}
