/*
 * Personal data for one person: age, birth date and state, sex, marital status and a
 * politically-exposed flag. Idade is stored as a value, not computed from DataNascimento.
 */
using System;

namespace IXTEREN.Consig.DML
{
    public class CredilinkDadosPessoais
    {
        public int Idade { get; set; }

        public DateTime DataNascimento { get; set; }

        public string EstadoNascimento { get; set; }

        public string Sexo { get; set; }

        public string EstadoCivil { get; set; }

        public bool PoliticamenteExposto { get; set; }
    }
}
