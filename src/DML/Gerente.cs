/*
 * Holds a manager's data: the linked Promotora, code, name, CPF, certification number, contact
 * details, active flag and registration data. Reference-typed members other than strings are
 * created empty on first read, so reading them never returns null. String members stay null until
 * they are set. CodigoEDescricao joins the code and the name for display.
 */
namespace IXTEREN.Consig.DML
{
    using IXTEREN.Consig.Interfaces;

    /// <summary>
    /// Gerente.
    /// </summary>
    [System.Serializable]
    public class Gerente
    {
        // ====================================================================
        #region Variáveis

        private Promotora _promotora;
        /// <summary>
        /// These string fields are plain backing stores, with no trimming or checks in their
        /// properties.
        /// </summary>
        private string _codigo;
        private string _nomeGerente;
        private string _cpf;
        private Endereco _enderecoComercial;
        private Telefone _telefoneComercial;
        private Telefone _telefoneCelular;
        private string _email;
        /// <summary>
        /// Defaults to false, so a new manager reads as not active until set.
        /// </summary>
        private bool _ativo;
        /// <summary>
        /// Like the promotora, address and phone fields, this stays null until its getter first
        /// runs or a value is assigned.
        /// </summary>
        private BaseCadastro _dadosCadastro;

        #endregion

        // ====================================================================
        #region Propriedades

        /// <summary>   
        /// Promotora.
        /// </summary> 
        public Promotora PromotoraGerente
        {
            // The first read creates an empty Promotora and keeps it, so later reads return the
            // same instance and changes made through it stay. Assigning null resets the field, and
            // the next read creates a fresh empty object.
            get
            {
                if (_promotora == null)
                {
                    _promotora = new Promotora();
                }
                return _promotora;
            }
            set
            {
                _promotora = value;
            }
        }

        /// <summary>   
        /// Código do Gerente.
        /// </summary> 
        public string Codigo
        {
            get
            {
                return _codigo;
            }
            set
            {
                _codigo = value;
            }
        }

        /// <summary>   
        /// Nome do Gerente.
        /// </summary> 
        public string NomeGerente
        {
            get
            {
                return _nomeGerente;
            }
            set
            {
                _nomeGerente = value;
            }
        }

        /// <summary>   
        /// Código e Nome do Gerente.
        /// </summary> 
        public string CodigoEDescricao
        {
            get
            {
                // Concatenation treats null as an empty string. For example, code "10" with no
                // name gives "10 - ", and no values at all give " - ".
                return _codigo + " - " + _nomeGerente;
            }
        }

        /// <summary>   
        /// CPF.
        /// </summary> 
        public string CPF
        {
            get
            {
                return _cpf;
            }
            set
            {
                _cpf = value;
            }
        }

        /// <summary>   
        /// Número da certificação.
        /// </summary> 
        public string NumeroCertificacao { get; set; }

        /// <summary>   
        /// Endereço Comercial.
        /// </summary> 
        public Endereco EnderecoComercial
        {
            get
            {
                // Creating the object on read means a caller can set a nested field directly
                // without building the address first.
                if (_enderecoComercial == null)
                {
                    _enderecoComercial = new Endereco();
                }
                return _enderecoComercial;
            }
            set
            {
                _enderecoComercial = value;
            }
        }

        /// <summary>   
        /// Telefone Comercial.
        /// </summary> 
        public Telefone TelefoneComercial
        {
            get
            {
                if (_telefoneComercial == null)
                {
                    _telefoneComercial = new Telefone();
                }
                return _telefoneComercial;
            }
            set
            {
                _telefoneComercial = value;
            }
        }

        /// <summary>   
        /// Telefone Celular.
        /// </summary> 
        public Telefone TelefoneCelular
        {
            get
            {
                // Each phone has its own field, so the commercial and mobile phones are never the
                // same instance unless one is assigned to both.
                if (_telefoneCelular == null)
                {
                    _telefoneCelular = new Telefone();
                }
                return _telefoneCelular;
            }
            set
            {
                _telefoneCelular = value;
            }
        }

        /// <summary>   
        /// E-mail.
        /// </summary> 
        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
            }
        }

        /// <summary>   
        /// Indica se o gerente está ativo.
        /// </summary> 
        public bool Ativo
        {
            get
            {
                return _ativo;
            }
            set
            {
                _ativo = value;
            }
        }

        /// <summary>   
        /// Dados de Cadastro do Gerente.
        /// </summary> 
        public BaseCadastro DadosCadastro
        {
            get
            {
                // Same lazy creation as above. A serializer that reads this property will see an
                // empty object rather than null.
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
        #endregion
    }
}
