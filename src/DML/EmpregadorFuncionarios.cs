/*
 * Serializable list of EmpregadorFuncionario, either empty or copied from a given list.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class EmpregadorFuncionarios : List<EmpregadorFuncionario>
    {
        public EmpregadorFuncionarios() { }

        public EmpregadorFuncionarios(List<EmpregadorFuncionario> pList) : base(pList) { }
    }
}
