/*
 * Serializable list of Telefone that can be built empty, from separate items, or from an existing
 * list.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class Telefones : List<Telefone>
    {
        public Telefones() { }

        public Telefones(params Telefone[] telefones) : base(telefones) { }

        public Telefones(List<Telefone> pList) : base(pList) { }
    }
}
