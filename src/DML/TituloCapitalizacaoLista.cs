/*
 * Serializable list of TituloCapitalizacao that can be built empty or by copying an existing list.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class TituloCapitalizacaoLista : List<TituloCapitalizacao>
    {
        public TituloCapitalizacaoLista() { }

        public TituloCapitalizacaoLista(List<TituloCapitalizacao> pList) : base(pList)
        {
        }
    }
}
