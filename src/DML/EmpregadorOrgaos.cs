/*
 * Serializable list of EmpregadorOrgao, either empty or copied from a given list.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class EmpregadorOrgaos : List<EmpregadorOrgao>
    {
        public EmpregadorOrgaos() { }

        public EmpregadorOrgaos(List<EmpregadorOrgao> pList) : base(pList) { }
    }
}
