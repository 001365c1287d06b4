using System.Collections.Generic;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Consig.Interfaces;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Lista de Operadores.
    /// </summary>
    [System.Serializable]
    public class Operadores : List<Operador>
    {
        // ====================================================================
        #region Construtores

        /// <summary>
        /// 
        /// </summary>
        public Operadores() { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pList"></param>
        public Operadores(List<Operador> pList)
            : base(pList)
        {
        }

        #endregion

    }
}
