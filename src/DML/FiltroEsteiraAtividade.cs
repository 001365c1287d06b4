namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Filtro de esteira e atividade operacional.
    /// </summary>
    [System.Serializable]
    public class FiltroEsteiraAtividade
    {
        // ====================================================================
        #region Propriedades

        /// <summary>
        /// Codigo da esteira operacional.
        /// </summary>
        public int CodigoEsteira { get; set; }

        /// <summary>
        /// Numero da atividade da esteira operacional.
        /// </summary>
        public int NumeroAtividade { get; set; }

        /// <summary>
        /// Descricao da esteira operacional.
        /// </summary>
        public string DescricaoEsteira { get; set; }

        /// <summary>
        /// Descricao da atividade operacional.
        /// </summary>
        public string DescricaoAtividade { get; set; }

        /// <summary>
        /// Indica se o filtro possui esteira e atividade positivas.
        /// </summary>
        public bool Valido
        {
            get
            {
                // Both parts must be strictly positive; a zero or negative code or activity makes
                // the filter invalid, and Serializar then drops it from the text.
                return CodigoEsteira > 0 && NumeroAtividade > 0;
            }
        }

        #endregion
    }
}
