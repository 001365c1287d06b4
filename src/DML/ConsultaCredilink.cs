/*
 * Stores one lookup of a person by CPF: when and by whom it was run, and the returned identity,
 * parents, birthplace, ID card, address, contact, income, sex and PEP and death flags. It has no
 * serialization attributes.
 */
using System;

namespace IXTEREN.Consig.DML
{
    public class ConsultaCredilink
    {
        public int IdConsulta { get; set; }

        public DateTime DataConsulta { get; set; }

        public string CPF { get; set; }

        public string NomeCompleto { get; set; }

        /// <summary>
        /// DataNascimento is a non-nullable DateTime, so an unknown birth date reads as
        /// DateTime.MinValue, unlike the nullable dates in ControleCapturaLote.
        /// </summary>
        public DateTime DataNascimento { get; set; }

        public string NomeMae { get; set; }

        public string NomePai { get; set; }

        public string CidadeNatal { get; set; }

        public string UFNatal { get; set; }

        public string EstadoCivil { get; set; }

        public string RGNumero { get; set; }

        public string EnderecoCEP { get; set; }

        public string EnderecoLogradouro { get; set; }

        public string EnderecoNumero { get; set; }

        public string EnderecoComplemento { get; set; }

        public string EnderecoBairro { get; set; }

        public string EnderecoCidade { get; set; }

        public string EnderecoUF { get; set; }

        public bool IndicaPEP { get; set; }

        public bool IndicaObito { get; set; }

        public string StatusReceita { get; set; }

        public string UsuarioConsulta { get; set; }

        public string Email { get; set; }

        public string Sexo { get; set; }

        public double Renda { get; set; }
    }
}
