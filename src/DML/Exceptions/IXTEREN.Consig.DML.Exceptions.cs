/*
 * Declares five exception types, each derived from BaseIxterenException and each built the same
 * way, so catch blocks can tell API, simulation alert, simulation error, contract and FGTS
 * authorization failures apart by type alone.
 */
using IXTEREN.Padrao.Exceptions;

namespace IXTEREN.Consig.DML.Exceptions
{
    public class ApiException : BaseIxterenException
    {
        /// <summary>
        /// The message is a composite format string filled from args by string.Format. Literal
        /// braces in it must be doubled, and a placeholder index past the end of args throws
        /// FormatException.
        /// </summary>
        public ApiException(string mensagem, params object[] args) : base(string.Format(mensagem, args))
        {

        }
    }

    public class AlertaSimulacaoException : BaseIxterenException
    {
        public AlertaSimulacaoException(string mensagem, params object[] args) : base(string.Format(mensagem, args))
        {

        }
    }

    public class ErroSimulacaoException : BaseIxterenException
    {
        public ErroSimulacaoException(string mensagem, params object[] args) : base(string.Format(mensagem, args))
        {

        }
    }

    public class ErroContratoException : BaseIxterenException
    {
        public ErroContratoException(string mensagem, params object[] args) : base(string.Format(mensagem, args))
        {

        }
    }

    public class ErroAutorizacaoFGTSException : BaseIxterenException
    {
        public ErroAutorizacaoFGTSException(string mensagem, params object[] args) : base(string.Format(mensagem, args))
        {

        }
    }
}
