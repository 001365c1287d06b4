/*
 * Holds one detail line of a rebate rule as serializable fields. These are the fee type and amount
 * type with an amount, the recipient kind, minimum and maximum proposal values, and the
 * recipient's name, CNPJ and bank account.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class QiTechRebateDetalhes
    {
        public int NumeroSequencial { get; set; }

        public IXTEREN.Consig.DML.TiposConsig.QiTechRebateFeeType FeeType { get; set; }

        public IXTEREN.Consig.DML.TiposConsig.QiTechRebateAmountType AmountType { get; set; }

        /// <summary>
        /// Amount is a bare double; this class does not interpret it, and its meaning is given by
        /// AmountType.
        /// </summary>
        public double Amount { get; set; }

        public IXTEREN.Consig.DML.TiposConsig.QiTechRebateDestination Destinatario { get; set; }

        public double ValorMinimoProposta { get; set; }

        public double ValorMaximoProposta { get; set; }

        public string DestinatarioNome { get; set; }

        public string DestinatarioCNPJ { get; set; }

        public string DestinatarioBanco { get; set; }

        public string DestinatarioAgencia { get; set; }

        public string DestinatarioConta { get; set; }

        public string DestinatarioContaDV { get; set; }
    }
}
