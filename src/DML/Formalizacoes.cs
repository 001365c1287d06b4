using System.Collections.Generic;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Consig.Interfaces;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Lista de formalizações de documentos.
    /// </summary>
    [System.Serializable]
    public class Formalizacoes : List<Formalizacao>
    {
        // ====================================================================
        #region Construtores

        /// <summary>
        /// 
        /// </summary>
        public Formalizacoes() { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pList"></param>
        public Formalizacoes(List<Formalizacao> pList)
            : base(pList)
        {
        }

        #endregion

    }
}
