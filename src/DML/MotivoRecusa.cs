/*
 * Holds a refusal reason: a code, a description, a type and an active flag. The code and
 * description use explicit backing fields, and the type and active flag are auto-properties.
 * Nothing is validated or created lazily.
 */
namespace IXTEREN.Consig.DML
{
    using IXTEREN.Padrao.DML;

    /// <summary>
    /// Dados do motivo de recusa
    /// </summary>
    public class MotivoRecusa
    {
        // ====================================================================
        #region Variáveis

        private int _codigoMotivo;
        private string _descricaoMotivo;

        #endregion

        // ====================================================================
        #region Propriedades

        /// <summary>
        /// Código do motivo de recusa
        /// </summary>
        public int CodigoMotivo 
        {
            get
            {
                return _codigoMotivo;
            }
            set
            {
                _codigoMotivo = value;
            }
        }
        /// <summary>
        /// Descrição do motivo de recusa
        /// </summary>
        public string DescricaoMotivo 
        {
            get
            {
                return _descricaoMotivo;
            }
            set
            {
                _descricaoMotivo = value;
            }
        }

        /// <summary>
        /// Has no explicit backing field, and holds the type's default value until set.
        /// </summary>
        public TiposConsig.TipoMotivo TipoMotivo { get; set; }

        /// <summary>
        /// Reads false until set, so a newly created reason is not active.
        /// </summary>
        public bool Ativo { get; set; }

        #endregion
    }
}
