/*
 * Serializable phone record that implements ITelefoneModel. Its properties store values through
 * plain backing fields with no checks, while NaoPerturbe is an auto-property.
 */
using System;
using System.Security.Permissions;

using IXTEREN.Padrao.Tipos;
using IXTEREN.Padrao.Interfaces;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class Telefone : ITelefoneModel
    {
        private TipoTelefone _tipoTelefone;
        public TipoTelefone TipoTelefone
        {
            get
            {
                return _tipoTelefone;
            }
            set
            {
                _tipoTelefone = value;
            }
        }

        private string _ddd;
        /// <summary>
        /// DDD and NumeroTelefone are strings, so leading zeros are kept as given.
        /// </summary>
        public string DDD
        {
            get
            {
                return _ddd;
            }
            set
            {
                _ddd = value;
            }
        }

        private string _numeroTelefone;
        public string NumeroTelefone
        {
            get
            {
                return _numeroTelefone;
            }
            set
            {
                _numeroTelefone = value;
            }
        }

        private TipoOperadora _operadora;
        public TipoOperadora Operadora
        {
            get
            {
                return _operadora;
            }
            set
            {
                _operadora = value;
            }
        }

        public bool NaoPerturbe { get; set; }
    }
}
