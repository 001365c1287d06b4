using System.Collections.Generic;
using IXTEREN.Consig.Interfaces;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Lista de tags da formalizações de documentos.
    /// </summary>
    [System.Serializable]
    public class FormalizacaoTAGs : List<FormalizacaoTAG>
    {
        // ====================================================================
        #region Construtores

        /// <summary>
        /// 
        /// </summary>
        public FormalizacaoTAGs() { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pList"></param>
        public FormalizacaoTAGs(List<FormalizacaoTAG> pList)
            : base(pList)
        {
        }

        #endregion

    }
}
