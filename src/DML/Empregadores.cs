/*
 * Serializable list of Empregador, either empty or copied from a list.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class Empregadores : List<Empregador>
    {
        public Empregadores() { }

        public Empregadores(List<Empregador> pList) : base(pList) { }
    }
}
