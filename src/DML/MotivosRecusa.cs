using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Lista de MotivosRecusa.
    /// </summary>
    [System.Serializable]
    public class MotivosRecusa : List<MotivoRecusa>
    {
        // ====================================================================
        #region Construtores

        /// <summary>
        /// 
        /// </summary>
        public MotivosRecusa() { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pList"></param>
        public MotivosRecusa(List<MotivoRecusa> pList)
            : base(pList)
        {
        }

        #endregion
    }
}
