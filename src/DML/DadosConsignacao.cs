/*
 * Serializable consignment settings implementing IDadosConsignacao: employer, product type, margin
 * code, verba, service, convenio and client codes, convenio user and password, and three generic
 * extra fields. Every string member starts empty instead of null.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class DadosConsignacao : Padrao.Interfaces.IDadosConsignacao
    {
        public int CodEmpregador { get; set; }

        /// <summary>
        /// Read-only numeric view of TipoProduto computed on each read, so changing TipoProduto is
        /// the only way to change it.
        /// </summary>
        public int IDTipoProduto => (int)TipoProduto;

        public TiposConsig.TipoProduto TipoProduto { get; set; }

        public int CodMargem { get; set; }

        public string CodVerba { get; set; } = string.Empty;

        public string CodServico { get; set; } = string.Empty;

        public string CodConvenio { get; set; } = string.Empty;

        public string CodCliente { get; set; } = string.Empty;

        public string UsuarioConvenio { get; set; } = string.Empty;

        public string SenhaConvenio { get; set; } = string.Empty;

        public string CodExtra { get; set; } = string.Empty;

        public string ParamExtra { get; set; } = string.Empty;

        public string ValorExtra { get; set; } = string.Empty;
    }
}
