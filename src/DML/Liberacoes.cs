using System.Collections.Generic;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Consig.Interfaces;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Lista de liberações.
    /// </summary>
    [System.Serializable]
    public class Liberacoes : List<Liberacao>
    {
        // ====================================================================
        #region Construtores

        /// <summary>
        /// 
        /// </summary>
        public Liberacoes() { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pList"></param>
        public Liberacoes(List<Liberacao> pList)
            : base(pList)
        {
        }

        #endregion

    }
}
