namespace IXTEREN.Consig.DML
{
    /// <summary>   
    /// Dados da Matriz.
    /// </summary> 
    [System.Serializable]
    public class Matriz
    {
        // ====================================================================
        #region Variáveis

        private string _codigo;
        /// <summary>
        /// Unlike Loja and Gerente, the head office has no parent link; it is the top of the chain.
        /// </summary>
        private string _nomeMatriz;
        private string _cnpj;
        private Endereco _enderecoComercial;
        private Telefone _telefoneComercial;
        private Telefone _telefoneCelular;
        private string _email;
        private bool _ativo;
        /// <summary>
        /// Both flags default to false when a head office is created.
        /// </summary>
        private bool _separaProdutosPorLoja;
        private bool _possuiCampanhas;
        private BaseCadastro _dadosCadastro;

        #endregion
        // ====================================================================
        #region Propriedades

        /// <summary>   
        /// Código da Matriz.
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
        /// Nome da Matriz.
        /// </summary> 
        public string NomeMatriz
        {
            get
            {
                return _nomeMatriz;
            }
            set
            {
                _nomeMatriz = value;
            }
        }

        /// <summary>   
        /// Código e Nome da Matriz.
        /// </summary> 
        public string CodigoEDescricao
        {
            get
            {
                // A null code or name concatenates as empty text, giving " - " for an empty head
                // office.
                return _codigo + " - " + _nomeMatriz;
            }
        }

        /// <summary>   
        /// CNPJ.
        /// </summary> 
        public string CNPJ
        {
            get
            {
                return _cnpj;
            }
            set
            {
                _cnpj = value;
            }
        }

        /// <summary>   
        /// Endereço Comercial.
        /// </summary> 
        public Endereco EnderecoComercial
        {
            get
            {
                // Created lazily on first read, so the getter never returns null even after being
                // set to null.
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
                // Business and mobile phones are separate lazily created instances.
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
        /// Indica se a matriz está ativa.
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
        /// Indica se a matriz separa produtos por loja.
        /// </summary> 
        public bool SeparaProdutosPorLoja
        {
            get
            {
                // Defaults to false, so products are not split per store unless set.
                return _separaProdutosPorLoja;
            }
            set
            {
                _separaProdutosPorLoja = value;
            }
        }

        /// <summary>   
        /// Indica se a matriz possui campanhas.
        /// </summary> 
        public bool PossuiCampanhas
        {
            get
            {
                return _possuiCampanhas;
            }
            set
            {
                _possuiCampanhas = value;
            }
        }

        /// <summary>   
        /// Dados de Cadastro da Matriz.
        /// </summary> 
        public BaseCadastro DadosCadastro
        {
            get
            {
                // Registration data is never null when read through the property.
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

        /// <summary>   
        /// Número do Banco.
        /// </summary>
        public string NumeroBanco { get; set; }

        /// <summary>   
        /// Número da Agência.
        /// </summary>
        public string NumeroAgencia { get; set; }

        /// <summary>   
        /// Número da Conta.
        /// </summary>
        public string NumeroConta { get; set; }

        /// <summary>   
        /// Número do DV da Conta.
        /// </summary>
        public string DVConta { get; set; }

        /// <summary>   
        /// Login usuário J17.
        /// </summary>
        public string J17Usuario { get; set; }

        /// <summary>   
        /// Senha usuário J17.
        /// </summary>
        public string J17Senha { get; set; }

        /// <summary>   
        /// ID Company J17.
        /// </summary>
        public string J17IDCompany { get; set; }

        #endregion
    }
}
