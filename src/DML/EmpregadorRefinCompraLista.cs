/*
 * Serializable list of EmpregadorRefinCompra, either empty or copied from a given list.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class EmpregadorRefinCompraLista : List<EmpregadorRefinCompra>
    {
        public EmpregadorRefinCompraLista() { }

        public EmpregadorRefinCompraLista(List<EmpregadorRefinCompra> pList) : base(pList) { }
    }
}
