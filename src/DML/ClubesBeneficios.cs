/*
 * Serializable list of ClubeBeneficios, either empty or copied from a given list.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class ClubesBeneficios : List<ClubeBeneficios>
    {
        public ClubesBeneficios() { }

        public ClubesBeneficios(List<ClubeBeneficios> pList) : base(pList) { }
    }
}
