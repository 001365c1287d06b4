/*
 * Exception with a message formatted by string.Format from a template and arguments.
 */
using System;

namespace IXTEREN.Consig.DML.Exceptions
{
    public class JsonDifferentThanExpected: Exception
    {
        public JsonDifferentThanExpected(string mensagem, params object[] args) : base(string.Format(mensagem, args))
        {
        }
    }
}
