using System.Collections.Generic;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Consig.Interfaces;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Lista de Lojas.
    /// </summary>
    [System.Serializable]
    public class Lojas : List<Loja>
    {
        // ====================================================================
        #region Construtores

        /// <summary>
        /// 
        /// </summary>
        public Lojas() { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pList"></param>
        public Lojas(List<Loja> pList)
            : base(pList)
        {
        }

        #endregion

    }
}
