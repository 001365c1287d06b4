using System;
using System.Collections.Generic;

using IXTEREN.Padrao.Interfaces;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Cliente (cadastro completo): dados pessoais e profissionais, referências pessoais,
    /// conta bancária, conta digital e dados do cônjuge.
    /// The composite members are created lazily, so reading them on a new Cliente never
    /// returns null (the DAL fills them right after <c>new Cliente()</c>).
    /// </summary>
    [Serializable]
    public class Cliente : IBaseCliente
    {
        #region Variáveis

        private DadosCliente _dadosCliente;
        private ReferenciaBancaria _referenciaBancaria;
        private ReferenciaBancaria _contaDigital;
        private DadosConjuge _dadosConjuge;

        #endregion

        #region Propriedades

        public int CodigoCliente { get; set; }

        /// <summary>
        /// Código do proponente, filled only when the Cliente is read as a proponent.
        /// </summary>
        public int CodigoProponente { get; set; }

        public DadosCliente DadosCliente
        {
            get
            {
                if (_dadosCliente == null)
                {
                    _dadosCliente = new DadosCliente();
                }
                return _dadosCliente;
            }
            set
            {
                _dadosCliente = value;
            }
        }

        public string NomeRef1 { get; set; }

        public string DDDRef1 { get; set; }

        public string FoneRef1 { get; set; }

        public string NomeRef2 { get; set; }

        public string DDDRef2 { get; set; }

        public string FoneRef2 { get; set; }

        public string ChaveExterna { get; set; }

        public string IDExterno { get; set; }

        /// <summary>
        /// Conta bancária principal do cliente.
        /// </summary>
        public ReferenciaBancaria ReferenciaBancaria
        {
            get
            {
                if (_referenciaBancaria == null)
                {
                    _referenciaBancaria = new ReferenciaBancaria();
                }
                return _referenciaBancaria;
            }
            set
            {
                _referenciaBancaria = value;
            }
        }

        /// <summary>
        /// Conta digital do cliente; same shape as the main bank reference.
        /// </summary>
        public ReferenciaBancaria ContaDigital
        {
            get
            {
                if (_contaDigital == null)
                {
                    _contaDigital = new ReferenciaBancaria();
                }
                return _contaDigital;
            }
            set
            {
                _contaDigital = value;
            }
        }

        public DadosConjuge DadosConjuge
        {
            get
            {
                if (_dadosConjuge == null)
                {
                    _dadosConjuge = new DadosConjuge();
                }
                return _dadosConjuge;
            }
            set
            {
                _dadosConjuge = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Lista de Clientes.
    /// </summary>
    [Serializable]
    public class Clientes : List<Cliente>
    {
        public Clientes() { }
    }
}
