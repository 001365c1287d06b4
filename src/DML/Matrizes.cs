using System.Collections.Generic;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Consig.Interfaces;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Lista de Matrizes.
    /// </summary>
    [System.Serializable]
    public class Matrizes : List<Matriz>
    {
        // ====================================================================
        #region Construtores

        /// <summary>
        /// 
        /// </summary>
        public Matrizes() { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pList"></param>
        public Matrizes(List<Matriz> pList)
            : base(pList)
        {
        }

        #endregion

    }
}
