using IXTEREN.Consig.Interfaces;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Dados da tags da formalização de documentos.
    /// </summary>
    [System.Serializable]
    public class FormalizacaoTAG
    {
        // ====================================================================
        #region Propriedades

        /// <summary>   
        /// Código da formalização de documentos.
        /// </summary> 
        public int IDFormalizacao { get; set; }

        /// <summary>   
        /// Chave do tag.
        /// </summary> 
        public string Chave { get; set; }

        /// <summary>   
        /// Descrição do tag.
        /// </summary> 
        public string Descricao { get; set; }

        #endregion
        // ====================================================================
        #region Construtores

        /// <summary>
        /// 
        /// </summary>
        public FormalizacaoTAG()
        {
        }

        #endregion
    }
}
