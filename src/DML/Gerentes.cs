using System.Collections.Generic;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Consig.Interfaces;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Lista de Gerentes.
    /// </summary>
    [System.Serializable]
    public class Gerentes : List<Gerente>
    {
        // ====================================================================
        #region Construtores

        /// <summary>
        /// 
        /// </summary>
        public Gerentes() { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pList"></param>
        public Gerentes(List<Gerente> pList)
            : base(pList)
        {
        }

        #endregion

    }
}
