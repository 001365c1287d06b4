/*
 * Serializable employee record under an employer and body: CPF, registration, name, birth date,
 * address, mobile phone, bank account with a separate check digit, income and available margin.
 * Unlike ClienteRetencao, the address is kept as flat fields instead of an Endereco, and the birth
 * date is a DateTime.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class EmpregadorFuncionario
    {
        public int CodigoEmpregador { get; set; }

        public int CodigoOrgao { get; set; }

        public string CPF { get; set; }

        public string Matricula { get; set; }

        public string Nome { get; set; }

        public DateTime DataNascimento { get; set; }

        public string CEP { get; set; }

        public string Logradouro { get; set; }

        public string LogradouroNR { get; set; }

        public string Complemento { get; set; }

        public string Bairro { get; set; }

        public string Cidade { get; set; }

        public string UF { get; set; }

        public string DDDCEL { get; set; }

        public string FoneCEL { get; set; }

        public string Banco { get; set; }

        public string Agencia { get; set; }

        public string Conta { get; set; }

        public string ContaDV { get; set; }

        public double Renda { get; set; }

        public double MargemDisponivel { get; set; }
    }
}
