/*
 * Holds an operator's data: the linked Gerente, code, name, CPF, certificate data, contact
 * details, active flag, registration data and bank code. The manager, address, phones and
 * registration data are created empty on first read, so they never read as null. Email is a list
 * of strings that is not created lazily and stays null until assigned. Because Gerente also
 * creates its Promotora lazily, reading GerenteOperador.PromotoraGerente on a new operator builds
 * a chain of empty objects.
 */
namespace IXTEREN.Consig.DML
{
    using IXTEREN.Consig.Interfaces;
    using System.Collections.Generic;

    /// <summary>
    /// Operador
    /// </summary>
    [System.Serializable]
    public class Operador
    {
        // ====================================================================
        #region Variáveis

        private Gerente _gerente;
        private string _codigo;
        private string _nomeOperador;
        private string _cpf;
        private Endereco _enderecoComercial;
        private Telefone _telefoneComercial;
        private Telefone _telefoneCelular;
        /// <summary>
        /// Unlike the other reference fields here, this list is never created by its getter, so
        /// callers must check it for null before iterating or adding to it.
        /// </summary>
        private List<string> _email;
        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        private bool _ativo;
        private BaseCadastro _dadosCadastro;

        #endregion

        // ====================================================================
        #region Propriedades

        /// <summary>   
        /// Gerente
        /// </summary> 
        public Gerente GerenteOperador
        {
            get
            {
                // The first read creates and keeps an empty Gerente, so reads always return one
                // shared instance until a new value is assigned. Assigning null makes the next
                // read create a fresh one.
                if (_gerente == null)
                {
                    _gerente = new Gerente();
                }
                return _gerente;
            }
            set
            {
                _gerente = value;
            }
        }

        /// <summary>   
        /// Código do Operador.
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
        /// Nome do Operador.
        /// </summary> 
        public string NomeOperador
        {
            get
            {
                return _nomeOperador;
            }
            set
            {
                _nomeOperador = value;
            }
        }

        /// <summary>   
        /// Código e Nome do Operador.
        /// </summary> 
        public string CodigoEDescricao
        {
            get
            {
                // Null parts become empty text. For example, code "7" with no name gives "7 - ".
                return _codigo + " - " + _nomeOperador;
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
        /// Data de vencimento do Certificado.
        /// </summary> 
        public  System.DateTime DataVencimentoCertificado { get; set; }

        /// <summary>   
        /// Endereço Comercial.
        /// </summary> 
        public Endereco EnderecoComercial
        {
            get
            {
                if (_enderecoComercial == null)
                {
                    // The address is created on read, so nested fields can be assigned without
                    // first building the object.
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
                if (_telefoneCelular == null)
                {
                    // The commercial and mobile phones use separate fields, so each gets its own
                    // instance.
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
        public List<string> Email
        {
            get
            {
                // Returns the stored list itself, so items that callers add or remove show up in
                // this operator.
                return _email;
            }
            set
            {
                _email = value;
            }
        }

        /// <summary>   
        /// Indica se o operador está ativo.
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
        /// Dados de Cadastro do Operador.
        /// </summary> 
        public BaseCadastro DadosCadastro
        {
            get
            {
                if (_dadosCadastro == null)
                {
                    // Same lazy creation as the other sub-objects. A serializer reading this
                    // property gets an empty object, not null.
                    _dadosCadastro = new BaseCadastro();
                }

                return _dadosCadastro;
            }
            set
            {
                _dadosCadastro = value;
            }
        }

        /// <summary>   
        /// Código Banco
        /// </summary>
        public string CodigoBanco { get; set; }

        #endregion
    }
}
