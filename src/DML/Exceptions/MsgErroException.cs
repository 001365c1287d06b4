/*
 * Exception whose message is the template formatted with args; unescaped braces throw
 * FormatException.
 */
using System;

namespace IXTEREN.Padrao.Exceptions
{
    public class MsgErroException: Exception
    {
        public MsgErroException(string mensagem, params object[] args) : base(string.Format(mensagem, args))
        {
        }
    }
}
