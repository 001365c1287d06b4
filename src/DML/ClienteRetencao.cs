/*
 * Serializable client record with proposal and sequence numbers, identity and family data, two
 * references with phones, and three more phones each split into a DDD string and a number string,
 * plus registration date, registering user and a residential Endereco.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class ClienteRetencao
    {
        public int NumeroPropostaRetencao { get; set; }

        public int Sequencial { get; set; }

        public string CPF { get; set; }

        public string NomeCliente { get; set; }

        /// <summary>
        /// Birth date is held as a string, unlike DataDeCadastro, so no date parsing or checking
        /// happens in this class.
        /// </summary>
        public string DataDeNascimento { get; set; }

        public string NumeroMatricula { get; set; }

        public TiposConsig.Sexo Sexo { get; set; }

        public TiposConsig.EstadoCivil EstadoCivil { get; set; }

        public string NomePai { get; set; }

        public string NomeMae { get; set; }

        public string NomeRef1 { get; set; }

        public string DDDRef1 { get; set; }

        public string FoneRef1 { get; set; }

        public string NomeRef2 { get; set; }

        public string DDDRef2 { get; set; }

        public string FoneRef2 { get; set; }

        public string NomeConjuge { get; set; }

        public string CPFConjuge { get; set; }

        public string Email { get; set; }

        public string DDDFIS { get; set; }

        public string FoneFIS { get; set; }

        public string DDDCOM { get; set; }

        public string FoneCOM { get; set; }

        public string DDDCEL { get; set; }

        public string FoneCEL { get; set; }

        public DateTime DataDeCadastro { get; set; }

        public int CodigoUsuarioCadastro { get; set; }

        /// <summary>
        /// Not initialized, so it stays null until a caller assigns an Endereco.
        /// </summary>
        public Endereco EnderecoResidencial { get; set; }
    }
}
