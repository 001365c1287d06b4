using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Beneficiário de um clube de benefícios vinculado a uma proposta.
    /// </summary>
    [Serializable]
    public class BeneficiarioClube
    {
        public int Codigo { get; set; }

        public int CodigoClubeBeneficios { get; set; }

        public int CodigoCliente { get; set; }

        public int NumeroProposta { get; set; }

        public string Nome { get; set; }

        public string Cpf { get; set; }

        public DateTime DataNascimento { get; set; }

        public string DDD { get; set; }

        public string Telefone { get; set; }

        public int CodigoUsuario { get; set; }

        public DateTime DataCadastro { get; set; }
    }

    /// <summary>
    /// Lista de beneficiários de clube de benefícios.
    /// </summary>
    [Serializable]
    public class BeneficiariosClube : List<BeneficiarioClube>
    {
        public BeneficiariosClube() { }
    }
}
