/*
 * Holds the spouse's name, CPF, RG, birth date and income; an unset birth date reads
 * DateTime.MinValue and an unset income reads 0.
 */
using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Dados do cônjuge do cliente.
    /// </summary>
    [Serializable]
    public class DadosConjuge
    {
        public string NomeConjuge { get; set; }

        public string CPFConjuge { get; set; }

        public string RGConjuge { get; set; }

        public DateTime DataNascimentoConjuge { get; set; }

        public double RendaConjuge { get; set; }
    }
}
