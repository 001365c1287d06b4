/*
 * Serializable list of ClienteRetencao, either empty or built by copying the items of a given
 * list.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class ClientesRetencao : List<ClienteRetencao>
    {
        public ClientesRetencao() { }

        public ClientesRetencao(List<ClienteRetencao> pList) : base(pList) { }
    }
}
