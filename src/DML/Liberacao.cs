using IXTEREN.Padrao.Interfaces;
using IXTEREN.Consig.Interfaces;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Dados de liberação.
    /// </summary>
    [System.Serializable]
    public class Liberacao
    {
        // ====================================================================
        #region Propriedades

        /// <summary>
        /// Número da liberação
        /// </summary>
        public int NumeroLiberacao { get; set; }

        /// <summary>
        /// Tipo do Beneficiário
        /// </summary>
        public TiposConsig.TipoBeneficiarioProposta TipoBeneficiario { get; set; }

        /// <summary>
        /// CPFCNPJ do beneficiário.
        /// </summary> 
        public string CPFCNPJ { get; set; }

        /// <summary>
        /// Nome do beneficiário.
        /// </summary>
        public string NomeBenecifiario { get; set; }

        /// <summary>
        /// Número do contrato.
        /// </summary>
        public string NumeroContrato { get; set; }

        /// <summary>
        /// Número do banco da conta do beneficiário.
        /// </summary>
        public string Banco { get; set; }

        /// <summary>
        /// Número da agencia da conta do beneficiário.
        /// </summary>
        public string Agencia { get; set; }

        /// <summary>
        /// Número da conta do beneficiário.
        /// </summary>
        public string Conta { get; set; }

        /// <summary>
        /// Valor da liberação.
        /// </summary> 
        public double Valor { get; set; }
        #endregion
    }
}
