/*
 * Serializable list of Endereco that can start empty, from addresses passed one by one as
 * arguments, or as a copy of an existing list.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class Enderecos : List<Endereco>
    {
        public Enderecos() { }

        public Enderecos(params Endereco[] enderecos) : base(enderecos) { }

        public Enderecos(List<Endereco> pList) : base(pList) { }
    }
}
