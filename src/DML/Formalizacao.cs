using IXTEREN.Consig.Interfaces;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Dados da formalização de documentos.
    /// </summary>
    [System.Serializable]
    public class Formalizacao
    {
        // ====================================================================
        #region Propriedades

        /// <summary>   
        /// Código da formalização de documentos.
        /// </summary> 
        public int IDFormalizacao { get; set; }

        /// <summary>   
        /// Nome da formalização de documentos.
        /// </summary> 
        public string NomeFormalizacao { get; set; }

        /// <summary>   
        /// Nome do documento a ser formalizado.
        /// </summary> 
        public string NomeDocumento { get; set; }

        /// <summary>   
        /// Tipo do documento a ser formalizado.
        /// </summary> 
        public string TipoDocumento { get; set; }

        /// <summary>   
        /// Id do template.
        /// </summary> 
        public string IDTemplate { get; set; }

        /// <summary>   
        /// Id da pasta.
        /// </summary> 
        public string IDPasta { get; set; }

        /// <summary>   
        /// Indica que é para capturar uma selfie.
        /// </summary> 
        public bool CapturarSelfie { get; set; }

        /// <summary>   
        /// Indica que é para capturar um documento de identificação.
        /// </summary> 
        public bool CapturarDocumentoIdentificacao { get; set; }

        /// <summary>   
        /// Indica que é para capturar um Liveness.
        /// </summary> 
        public bool CapturarLiveness { get; set; }

        /// <summary>   
        /// Login do usuário.
        /// </summary> 
        public string LoginUsuario { get; set; }

        /// <summary>   
        /// Lista de tags da formalização de documentos.
        /// </summary> 
        public FormalizacaoTAGs TAGs { get; set; }

        #endregion
        // ====================================================================
        #region Construtores

        /// <summary>
        /// 
        /// </summary>
        public Formalizacao()
        {
        }

        #endregion
    }
}
