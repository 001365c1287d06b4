/*
 * Tracks one line of an imported file through a phased capture: the file and line it came from,
 * the current phase with its name and status, the person's data gathered so far, the keys and id
 * of the benefit-list and margin lookups, and the resulting proposal number.
 */
using System;

namespace IXTEREN.Consig.DML
{
    public class ControleCapturaLote
    {
        public int IdControle { get; set; }

        public int IdArquivo { get; set; }

        public int NumeroLinhaArquivo { get; set; }

        /// <summary>
        /// The phase is a number kept next to a separate name and status text, and this class does
        /// not tie the number to the name.
        /// </summary>
        public int FaseAtual { get; set; }

        /// <summary>
        /// NomeFaseAtual, NumeroDDDCelular, UsuarioCaptura and Sexo have no initializer and start
        /// as null, while the other strings start empty.
        /// </summary>
        public string NomeFaseAtual { get; set; }

        public string StatusFaseAtual { get; set; } = string.Empty;

        public string NomeCliente { get; set; } = string.Empty;

        /// <summary>
        /// Dates are nullable, so an unknown value stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? DataNascimento { get; set; }

        public string NomeMae { get; set; } = string.Empty;

        public string CPF { get; set; } = string.Empty;

        public string CidadeNatal { get; set; } = string.Empty;

        public string UfNatal { get; set; } = string.Empty;

        public string EnderecoCEP { get; set; } = string.Empty;

        public string EnderecoLogradouro { get; set; } = string.Empty;

        public string EnderecoNumero { get; set; } = string.Empty;

        public string EnderecoComplemento { get; set; } = string.Empty;

        public string EnderecoBairro { get; set; } = string.Empty;

        public string EnderecoCidade { get; set; } = string.Empty;

        public string EnderecoUF { get; set; } = string.Empty;

        public string NumeroRG { get; set; } = string.Empty;

        public string OrgaoExpedidorRG { get; set; } = string.Empty;

        public string UfRG { get; set; } = string.Empty;

        public DateTime? DataEmissaoRG { get; set; }

        public string Matricula { get; set; } = string.Empty;

        public DateTime? DataConcessaoBeneficio { get; set; }

        public string TipoConta { get; set; } = string.Empty;

        public string NumeroBanco { get; set; } = string.Empty;

        public string NumeroAgencia { get; set; } = string.Empty;

        public string NumeroConta { get; set; } = string.Empty;

        public string DvConta { get; set; } = string.Empty;

        public string NumeroDDDCelular { get; set; }

        public string NumeroCelular { get; set; } = string.Empty;

        public string Email { get; set; } = string.Empty;

        public string ChaveConsultaListaDeBeneficio { get; set; } = string.Empty;

        /// <summary>
        /// The numeric fields start at 0 until a lookup or proposal fills them.
        /// </summary>
        public double ValorMargem { get; set; }

        public string ChaveConsultaMargem { get; set; } = string.Empty;

        public int IdConsultaMargem { get; set; }

        public int NumeroProposta { get; set; }

        public string UsuarioCaptura { get; set; }

        public string Sexo { get; set; }

        public double Renda { get; set; }
    }
}
