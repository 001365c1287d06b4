/*
 * Serializable employer body keyed by a string code, with its owning employer code, name, active
 * flag, registration date, external, averbacao and retention codes and CNPJ. Two read-only
 * properties join code and name for display, in either order.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class EmpregadorOrgao
    {
        private string _codigo;
        private int _codigoEmpregador;
        private string _nomeOrgao;
        private bool _ativo;
        private DateTime _dataCadastro;

        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        public int CodigoEmpregador
        {
            get { return _codigoEmpregador; }
            set { _codigoEmpregador = value; }
        }

        public string NomeOrgao
        {
            get { return _nomeOrgao; }
            set { _nomeOrgao = value; }
        }

        /// <summary>
        /// Plain concatenation, so Codigo 12 with NomeOrgao Saude yields 12 - Saude, and a null
        /// part becomes empty text around the separator.
        /// </summary>
        public string CodigoEDescricao
        {
            get { return _codigo + " - " + _nomeOrgao; }
        }
        
        /// <summary>
        /// Same join in reverse order, giving Saude - 12 for the example above.
        /// </summary>
        public string DescricaoECodigo
        {
            get { return _nomeOrgao + " - " + _codigo; }
        }
        
        public bool Ativo
        {
            get { return _ativo; }
            set { _ativo = value; }
        }

        public DateTime DataCadastro
        {
            get { return _dataCadastro; }
            set { _dataCadastro = value; }
        }

        public string CodigoExterno { get; set; }

        public string CodigoAverbacao { get; set; }

        public string CodigoExternoRetencao { get; set; }

        public string CNPJ { get; set; }
    }
}
