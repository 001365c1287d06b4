using System.Collections.Generic;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Consig.Interfaces;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// 
    /// </summary>
    [System.Serializable]
    public class Filtros : List<Filtro>
    {
        // ====================================================================
        #region Construtores

        /// <summary>
        /// 
        /// </summary>
        public Filtros() { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pList"></param>
        public Filtros(List<Filtro> pList)
            : base(pList)
        {
        }

        #endregion

    }
}
