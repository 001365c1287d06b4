/*
 * Holds a customer's personal data and groups five composite members (RG, employment data,
 * registration audit data, addresses and phones), each kept in a private field and created on
 * first read. Because every composite getter swaps a null field for a new empty object, callers
 * can write straight into a nested member without a null check. The scalar members have no such
 * rule: strings stay null and DataNascimento stays DateTime.MinValue until set.
 */
using System;

using IXTEREN.Padrao.DML.Tipos;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Dados pessoais do cliente (parte de <see cref="Cliente"/>). Registro, DadosEmpresa,
    /// DadosCadastro, Enderecos and Telefones are created lazily, so they are never null when read.
    /// </summary>
    [Serializable]
    public class DadosCliente
    {
        #region Variáveis

        /// <summary>
        /// Backing fields for the lazily created members; they stay null until a getter or setter
        /// runs, so field-based serialization can see null here although every property read
        /// returns an object.
        /// </summary>
        private RegistroGeral _registro;
        private DadosEmpresa _dadosEmpresa;
        private BaseCadastro _dadosCadastro;
        private Enderecos _enderecos;
        private Telefones _telefones;

        #endregion

        #region Propriedades

        public string NomeCliente { get; set; }

        public TipoPessoa TipoPessoa { get; set; }

        public string CPF { get; set; }

        public DateTime DataNascimento { get; set; }

        /// <summary>
        /// Documento de identidade (RG).
        /// </summary>
        public RegistroGeral Registro
        {
            get
            {
                // The first read allocates an empty object and keeps it, so later reads return the
                // same instance and changes made through it persist.
                if (_registro == null)
                {
                    _registro = new RegistroGeral();
                }
                return _registro;
            }
            // Assigning null is allowed; the next read then yields a fresh empty object, so
            // setting null acts as a reset.
            set
            {
                _registro = value;
            }
        }

        public string CidadeNatal { get; set; }

        public string UFNatal { get; set; }

        public TiposConsig.Sexo Sexo { get; set; }

        public TiposConsig.EstadoCivil EstadoCivil { get; set; }

        public TiposConsig.TipoResidencia TipoResidencia { get; set; }

        public string TempoResidencia { get; set; }

        public string NomePai { get; set; }

        public string NomeMae { get; set; }

        public bool PossuiCNH { get; set; }

        public DadosEmpresa DadosEmpresa
        {
            get
            {
                if (_dadosEmpresa == null)
                {
                    _dadosEmpresa = new DadosEmpresa();
                }
                return _dadosEmpresa;
            }
            set
            {
                _dadosEmpresa = value;
            }
        }

        public string Email { get; set; }

        public string RamoAtividade { get; set; }

        public TiposConsig.TipoInstalacao TipoInstalacao { get; set; }

        public BaseCadastro DadosCadastro
        {
            get
            {
                if (_dadosCadastro == null)
                {
                    _dadosCadastro = new BaseCadastro();
                }
                return _dadosCadastro;
            }
            set
            {
                _dadosCadastro = value;
            }
        }

        public Enderecos Enderecos
        {
            get
            {
                if (_enderecos == null)
                {
                    _enderecos = new Enderecos();
                }
                return _enderecos;
            }
            set
            {
                _enderecos = value;
            }
        }

        public Telefones Telefones
        {
            get
            {
                if (_telefones == null)
                {
                    _telefones = new Telefones();
                }
                return _telefones;
            }
            set
            {
                _telefones = value;
            }
        }

        #endregion
    }
}
