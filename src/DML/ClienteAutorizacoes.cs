/*
 * Serializable list of ClienteAutorizacao; the second constructor copies the items of an existing
 * list into the new one.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class ClienteAutorizacoes : List<ClienteAutorizacao>
    {
        public ClienteAutorizacoes() { }

        public ClienteAutorizacoes(List<ClienteAutorizacao> pList) : base(pList) { }
    }
}
