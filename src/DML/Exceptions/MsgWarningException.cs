using System;

namespace IXTEREN.Padrao.Exceptions
{
    public class MsgWarningException: Exception
    {
        /// <summary>
        /// A null template makes string.Format throw ArgumentNullException before this warning is
        /// created.
        /// </summary>
        public MsgWarningException(string mensagem, params object[] args) : base(string.Format(mensagem, args))
        {
        }
    }
}
