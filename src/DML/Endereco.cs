/*
 * Serializable address with a type, CEP, street, number, complement, district, city, UF and
 * coordinates kept as strings. Each property maps straight to a private field. UF is the one
 * exception: its field starts empty instead of null, and its getter trims the value.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class Endereco
    {
        private TiposConsig.TipoEndereco _tipoEndereco;
        private string _cep;
        private string _logradouro;
        private string _numero;
        private string _complemento;
        private string _bairro;
        /// <summary>
        /// Starts empty so the trimming getter has a string to work on before any assignment.
        /// </summary>
        private string _uf = string.Empty;
        private string _cidade;
        private string _latitude;
        private string _longitude;

        public TiposConsig.TipoEndereco TipoEndereco
        {
            get { return _tipoEndereco; }
            set { _tipoEndereco = value; }
        }

        public string CEP
        {
            get { return _cep; }
            set { _cep = value; }
        }

        public string Logradouro
        {
            get { return _logradouro; }
            set { _logradouro = value; }
        }

        public string Numero
        {
            get { return _numero; }
            set { _numero = value; }
        }

        public string Complemento
        {
            get { return _complemento; }
            set { _complemento = value; }
        }

        public string Bairro
        {
            get { return _bairro; }
            set { _bairro = value; }
        }

        public string Cidade
        {
            get { return _cidade; }
            set { _cidade = value; }
        }

        public string UF
        {
            // Trimming happens on read, not on write, so the field keeps the raw value; a stored
            // UF followed by spaces reads back without them.
            get { return _uf.Trim(); }
            set { _uf = value; }
        }

        public string Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        public string Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }
    }
}
