namespace IXTEREN.Consig.DML
{
    using IXTEREN.Consig.Interfaces;
    using IXTEREN.Padrao.DML.Tipos;

    /// <summary>
    /// Loja
    /// </summary>
    [System.Serializable]
    public class Loja
    {
        #region Variáveis

        private Operador _operador;
        private string _codigo;
        private string _nomeLoja;
        private TipoPessoa _tipoPessoa;
        private string _cnpj;
        private Endereco _enderecoComercial;
        private Telefone _telefoneComercial;
        private Telefone _telefoneCelular;
        private string _email;
        private bool _ativo;
        private string _nomeBeneficiario;
        private string _cgcBeneficiario;
        private string _numeroBanco;
        private string _numeroAgencia;
        private string _dvAgencia;
        private string _numeroConta;
        private string _dvConta;
        private BaseCadastro _dadosCadastro;
        private bool _possuiAcessoScore;

        #endregion
        // ====================================================================
        #region Propriedades

        /// <summary>   
        /// Operador
        /// </summary> 
        public Operador OperadorLoja
        {
            get
            {
                // The operator is created lazily; since an Operador itself creates a Gerente
                // lazily, reading down the chain Loja to Operador to Gerente never returns null.
                if (_operador == null)
                {
                    _operador = new Operador();
                }
                return _operador;
            }
            set
            {
                _operador = value;
            }
        }

        /// <summary>   
        /// Código da Loja.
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
        /// Nome da Loja.
        /// </summary> 
        public string NomeLoja
        {
            get
            {
                return _nomeLoja;
            }
            set
            {
                _nomeLoja = value;
            }
        }

        /// <summary>   
        /// Código e Nome da loja.
        /// </summary> 
        public string CodigoEDescricao
        {
            get
            {
                // A null code or name concatenates as empty text, so an unnamed store reads as its
                // code followed by " - ".
                return _codigo + " - " + _nomeLoja;
            }
        }

        /// <summary>   
        /// Tipo de Pessoa (Física, Jurídica ou Estrangeira).
        /// </summary> 
        public TipoPessoa TipoPessoa
        {
            get
            {
                // The default value is the first member of the TipoPessoa enum unless the caller
                // sets it.
                return _tipoPessoa;
            }
            set
            {
                _tipoPessoa = value;
            }
        }

        /// <summary>   
        /// CNPJ.
        /// </summary> 
        public string CNPJ
        {
            get
            {
                // Held as text with no formatting or check digit validation in this class.
                return _cnpj;
            }
            set
            {
                _cnpj = value;
            }
        }

        /// <summary>   
        /// Porte da Loja.
        /// </summary> 
        public string Porte { get; set; }

        /// <summary>   
        /// Situação Cadastral.
        /// </summary> 
        public string SituacaoCadastral { get; set; }

        /// <summary>   
        /// Observação.
        /// </summary> 
        public string Observacao { get; set; }

        /// <summary>   
        /// Endereço Comercial.
        /// </summary> 
        public Endereco EnderecoComercial
        {
            get
            {
                // The address is created on first read, so the getter never returns null even
                // after being set to null.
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
                // Business and mobile phones are held in separate fields and created independently
                // on first read.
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
        /// Indica se a loja está ativa.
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
        /// Nome do Beneficiário.
        /// </summary> 
        public string NomeBeneficiario
        {
            get
            {
                // The payee fields are kept apart from the store's own name and CNPJ, so a store
                // can be paid into an account held by another party.
                return _nomeBeneficiario;
            }
            set
            {
                _nomeBeneficiario = value;
            }
        }

        /// <summary>   
        /// CGC do Beneficiario.
        /// </summary> 
        public string CGCBeneficiario
        {
            get
            {
                return _cgcBeneficiario;
            }
            set
            {
                _cgcBeneficiario = value;
            }
        }

        /// <summary>   
        /// Número da Banco.
        /// </summary> 
        public string NumeroBanco
        {
            get
            {
                return _numeroBanco;
            }
            set
            {
                _numeroBanco = value;
            }
        }

        /// <summary>   
        /// Número da Agencia.
        /// </summary> 
        public string NumeroAgencia
        {
            get
            {
                return _numeroAgencia;
            }
            set
            {
                _numeroAgencia = value;
            }
        }

        /// <summary>   
        /// Número do Dígito Verificador do da Agencia.
        /// </summary> 
        public string NumeroDVAgencia
        {
            get
            {
                // Branch and account check digits are stored apart from their numbers as text,
                // keeping any leading zeros.
                return _dvAgencia;
            }
            set
            {
                _dvAgencia = value;
            }
        }

        /// <summary>   
        /// Número da Conta.
        /// </summary> 
        public string NumeroConta
        {
            get
            {
                return _numeroConta;
            }
            set
            {
                _numeroConta = value;
            }
        }

        /// <summary>   
        /// Número do Dígito Verificador da Conta.
        /// </summary> 
        public string NumeroDVConta
        {
            get
            {
                return _dvConta;
            }
            set
            {
                _dvConta = value;
            }
        }

        /// <summary>   
        /// Dados de Cadastro da Loja.
        /// </summary> 
        public BaseCadastro DadosCadastro
        {
            get
            {
                // Registration data is created lazily, so it is never null when read through the
                // property.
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
        /// Indica se a loja possui acesso ao score
        /// </summary>
        public bool PossuiAcessoScore
        {
            get
            {
                // Defaults to false, so a store gets score access only when it is set explicitly.
                return _possuiAcessoScore;
            }
            set
            {
                _possuiAcessoScore = value;
            }
        }

        /// <summary>
        /// Código do plano
        /// </summary>
        public int CodigoPlano { get; set; }

        /// <summary>
        /// Indica se a loja é balcão
        /// </summary>
        public bool LojaBalcao { get; set; }

        /// <summary>
        /// Indica se a loja bloqueia o não pertube
        /// </summary>
        public bool BloqueiaNaoPerturbe { get; set; }

         /// <summary>
        /// Tipo de retenção disponibilizado à loja
        /// </summary>
        public TiposConsig.TipoRetencaoLoja TipoRetencao { get; set; }

        /// <summary>
        /// Código da loja que concede a retenção
        /// </summary>
        public int CodigoLojaRetencao { get; set; }

        /// <summary>
        /// Número do CRECI
        /// </summary> 
        public int CRECI { get; set; }

        #endregion
    }
}
