namespace IXTEREN.Consig.DML
{
    using IXTEREN.Padrao.DML.Tipos;

    /// <summary>
    /// Dados de Liberação do Cliente
    /// </summary>
    public class LiberacaoCliente
    {
        // ====================================================================
        #region Propriedades

        /// <summary>
        /// Tipo de Pessoa do beneficiario
        /// </summary>
        public TipoPessoa TipoPessoa { get; set; }

        /// <summary>
        /// Nome do Cliente a ser liberado
        /// </summary>
        public string NomeCliente { get; set; }

        /// <summary>
        /// CPF do cliente
        /// </summary>
        public string CPF { get; set; }

        /// <summary>
        /// Tipo de conta do beneficiario
        /// </summary>
        public  TiposConsig.TipoConta TipoConta { get; set; }

        /// <summary>
        /// Banco do beneficiario
        /// </summary>
        public string Banco { get; set; }

        /// <summary>
        /// Agencia do beneficiario
        /// </summary>
        public string Agencia { get; set; }

        /// <summary>
        /// Conta do beneficiario
        /// </summary>
        public string Conta { get; set; }

        /// <summary>
        /// Conta DV do beneficiario
        /// </summary>
        public string ContaDV { get; set; }

        /// <summary>
        /// Somatório dos valores liberados
        /// </summary>
        public double ValorLiberado { get; set; }

        #endregion
    }
}
