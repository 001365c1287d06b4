using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Banco do cadastro de bancos (Banco Máxima): dados do banco e da conta de repasse.
    /// The S/N flags are kept as the stored text, except BancoDigital.
    /// </summary>
    [Serializable]
    public class MaximaBanco
    {
        public string IDExterno { get; set; }

        public string CodigoBanco { get; set; }

        public string NomeBanco { get; set; }

        public string CNPJ { get; set; }

        public TiposConsig.TipoConta TipoConta { get; set; }

        public string NumeroBanco { get; set; }

        public string Agencia { get; set; }

        public string AgenciaDV { get; set; }

        public string Conta { get; set; }

        public string ContaDV { get; set; }

        public string CodigoOperacao { get; set; }

        public string Ativo { get; set; }

        public string PermiteTransfer { get; set; }

        public string PermitePortabilidade { get; set; }

        public bool BancoDigital { get; set; }

        public string PermitePagamentoOperacao { get; set; }
    }

    /// <summary>
    /// Lista de bancos.
    /// </summary>
    [Serializable]
    public class MaximaBancos : List<MaximaBanco>
    {
        public MaximaBancos() { }
    }
}
