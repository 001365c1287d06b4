/*
 * Carries the customer's occupation, employer, income and benefit data as flat values with no
 * validation, so the formats of CNPJ, benefit number and pay-slip month are whatever the caller
 * stores.
 */
using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Dados profissionais do cliente: empregador, renda, benefício e identificadores de margem.
    /// </summary>
    [Serializable]
    public class DadosEmpresa
    {
        public TiposConsig.NaturezaOcupacao NaturezaOcupacao { get; set; }

        public string NomeEmpresa { get; set; }

        /// <summary>
        /// Not nullable, so an unknown admission date reads DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DataAdmissao { get; set; }

        public int CodigoProfissao { get; set; }

        public string DescricaoProfissao { get; set; }

        public string Cargo { get; set; }

        public string CNPJ { get; set; }

        public double Renda { get; set; }

        public double OutrasRendas { get; set; }

        public string NumeroBeneficio { get; set; }

        public TiposConsig.EspecieBeneficio EspecieBeneficio { get; set; }

        public string MatriculaInstituidor { get; set; }

        /// <summary>
        /// Four independent margin identifier slots; nothing links or orders them, and each stays
        /// null until set on its own.
        /// </summary>
        public string IdentificadorMargem { get; set; }

        public string IdentificadorMargem2 { get; set; }

        public string IdentificadorMargem3 { get; set; }

        public string IdentificadorMargem4 { get; set; }

        public string CodigoAverbacao { get; set; }

        public string MesAno_ContraCheque { get; set; }

        public double CapitalSocial { get; set; }
    }
}
