/*
 * Serializable list of EmpregadorPromotora, either empty or copied from a given list.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class EmpregadorPromotoras : List<EmpregadorPromotora>
    {
        public EmpregadorPromotoras() { }

        public EmpregadorPromotoras(List<EmpregadorPromotora> pList) : base(pList) { }
    }
}
