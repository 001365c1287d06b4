using System;

namespace IXTEREN.Padrao.Exceptions
{
    public class MsgWarningException: Exception
    {
        /// <summary>
        /// The message is a string.Format template only when args are given; without args it is kept
        /// as it is, so a partner's answer (JSON braces) can be part of it.
        /// </summary>
        public MsgWarningException(string mensagem, params object[] args) : base(args == null || args.Length == 0 ? mensagem : string.Format(mensagem, args))
        {
        }
    }
}
