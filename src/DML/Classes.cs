using System;
using System.Collections.Generic;

using IXTEREN.Consig.Interfaces.Models;
using IXTEREN.Consig.Interfaces;

using IXTEREN.Back.DML;
using IXTEREN.Clientes;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.DML;
using IXTEREN.Util;
using OneOf;

using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Classe que possui as propriedades da tela Consignatarias / Plano / Consulta
    /// </summary>
    public class PlanoConsulta
    {
        #region Atributos

        // CDPLANOCSLT
        private int _codigoPlano;

        /// <summary>
        /// Detalhes dos Planos
        /// </summary>
        private PlanosConsultaDetalhes _detalhesPlano = new PlanosConsultaDetalhes();

        /// <summary>
        /// Promotoras
        /// </summary>
        private Promotoras _promotoras = new Promotoras(); // Passar o Promotora


        #endregion Atributos

        #region Propriedades

        public int CodigoPlano
        {
            get { return _codigoPlano; }
            set { _codigoPlano = value; }
        }

        /// <summary>
        /// CDPLACSLT
        /// </summary>
        public int Sequencial
        {
            get; set;
        }

        /// <summary>
        /// DSPLACSLT
        /// </summary>
        public string NomePlano
        {
            get; set;
        }

        /// <summary>
        /// TPPLACSLT
        /// </summary>
        public string TipoPlano
        {
            get; set;
        }

        /// <summary>
        /// DTVALIDADE
        /// </summary>
        public string ValidadePlano
        {
            // Kept as a string, so no date parsing or range check happens here, and ordering by it
            // compares text, not dates.
            get; set;
        }

        /// <summary>
        /// DTHRCADASTRO
        /// </summary>
        public DateTime DataCadastro
        {
            // Defaults to DateTime.MinValue when the plan was never loaded.
            get; set;
        }

        /// <summary>
        /// Detalhes dos Planos
        /// </summary>
        public PlanosConsultaDetalhes DetalhesPlano
        {
            // The field initializer starts this as an empty list, so a new plan never returns null
            // here. The setter accepts null, and readers must check after that.
            get { return _detalhesPlano; } 
            set { _detalhesPlano = value; }
        }
        /// <summary>
        /// Promotoras
        /// </summary>
        public Promotoras Promotoras
        {
            // Same as DetalhesPlano: empty on a new plan, null only if null is assigned.
            get { return _promotoras; } 
            set { _promotoras = value; }
        } // Passar o Promotora


        #endregion Propriedades
    } // class PlanoConsulta

    /// <summary>
    /// Classe que possui as propriedades da Lista da Classe PlanoConsulta
    /// </summary>
    public class PlanosConsulta : List<PlanoConsulta>
    {
        #region Construtor

        public PlanosConsulta()
        {
        }
        /// <summary>
        /// Copies the element references from pList. Later changes to pList's membership are not
        /// seen here, and a null pList throws ArgumentNullException.
        /// </summary>
        public PlanosConsulta(List<PlanoConsulta> pList) : base(pList)
        {
        }

        #endregion Construtor
    } // class PlanoConsultas

    /// <summary>
    /// Classe que possui as propriedades da tela Consignatarias / Plano / Consulta / Detalhes do Plano
    /// </summary>
    public class PlanoConsultaDetalhes
    {
        #region Propriedades

        public int CodigoPlano
        {
            get;
            set;
        }

        /// <summary>
        /// CDPLANCSDET
        /// </summary>
        public int Sequencial
        {
            get; set;
        }

        /// <summary>
        /// TPCSLTPLSL
        /// </summary>
        public TiposBack.TipoConsultaFonte EmpresaConsulta
        {
            get; set;
        }

        /// <summary>
        /// CDCONSULTA
        /// </summary>
        public TiposBack.MetodoConsultaFonte Metodo
        {
            get; set;
        }

        public string DescricaoMetodo
        {
            // Computed from Metodo on every read with no setter, so it changes as soon as Metodo
            // changes and is never stored.
            get { return TiposBack.ConverterDescricaoMetodoConsultaFonte(this.Metodo); }
        }

        /// <summary>
        /// QTDCSLTMES
        /// </summary>
        public int QuantidadeMes
        {
            // Nothing keeps the consumed counts at or below QuantidadeMes and QuantidadeAdic. Any
            // limit is applied by the caller.
            get; set;
        }

        /// <summary>
        /// QTDCSLTADIC
        /// </summary>
        public int QuantidadeAdic
        {
            get; set;
        }

        /// <summary>
        /// VLRCSLT
        /// </summary>
        public double ValorUnitario
        {
            get; set;
        }

        /// <summary>
        /// QTCSLCONMES
        /// </summary>
        public int QuantidadeConsumidaMes
        {
            get; set;
        }

        /// <summary>
        /// QTCSLCONADI
        /// </summary>
        public int QuantidadeConsumidaAdic
        {
            get; set;
        }

        #endregion Propriedades
    } // class PlanoConsultaDetalhes

    /// <summary>
    /// Classe que possui as propriedades da Lista da Classe PlanoConsultaDetalhes
    /// </summary>
    public class PlanosConsultaDetalhes : List<PlanoConsultaDetalhes>
    {
        #region Construtor

        public PlanosConsultaDetalhes()
        {
        }
        /// <summary>
        /// Copies the element references from pList. A null pList throws ArgumentNullException.
        /// </summary>
        public PlanosConsultaDetalhes(List<PlanoConsultaDetalhes> pList) : base(pList)
        {
        }

        #endregion Construtor
    } // class PlanosConsultaDetalhes

    /// <summary>
    /// Classe que possui as propriedades da tela Consignatarias / Produtos
    /// </summary>
    [Serializable()]
    public class Produto
    {
        #region Atributos

        private int _codigoProduto;
        private string _nomeProduto;





        #endregion Atributos

        #region Propriedades

        public string CodigoEDescricao
        {
            // Built on each read. The code is passed through Caracter.StrZ with 6 as its second
            // argument, then " - " and the name are appended. string.Format writes a null
            // NomeProduto as empty, so the text then ends in " - ".
            get { return (string.Format("{0} - {1}", Caracter.StrZ(Convert.ToString(CodigoProduto), 6), NomeProduto)); }
        }

        /// <summary>
        /// CDPRODUTO
        /// </summary>
        public int CodigoProduto
        {
            get { return _codigoProduto; }
            set { _codigoProduto = value; }
        }

        /// <summary>
        /// NMPRODUTO
        /// </summary>
        public string NomeProduto
        {
            get { return _nomeProduto; }
            set { _nomeProduto = value; }
        }

        /// <summary>
        /// TIPRODUTO
        /// </summary>
        public TipoProduto TipoProduto
        {
            get; set;
        }

        /// <summary>
        /// IDADEMIN
        /// </summary>
        public int IdadeMinima
        {
            // Nothing enforces IdadeMinima <= IdadeMaxima or ValorMinimoOperacao <=
            // ValorMaximoOperacao. A fresh instance has every bound at 0.
            get; set;
        }

        /// <summary>
        /// IDADEMAX
        /// </summary>
        public int IdadeMaxima
        {
            get; set;
        }

        /// <summary>
        /// VAMINOPR
        /// </summary>
        public double ValorMinimoOperacao
        {
            get; set;
        }

        /// <summary>
        /// VAMAXOPR
        /// </summary>
        public double ValorMaximoOperacao
        {
            get; set;
        }

        /// <summary>
        /// CDESTEIRA
        /// </summary>
        public int CodigoEsteira
        {
            get; set;
        }

        /// <summary>
        /// CFORMALIZACAO
        /// </summary>
        public int CodigoFormalizacao
        {
            get; set;
        }

        /// <summary>
        /// NomeEsteira
        /// </summary>
        public string NomeEsteira
        {
            get; set;
        }

        /// <summary>
        /// TPCAL
        /// </summary>
        public TipoCalculoSimulacao TipoCalculoSimulacao
        {
            get; set;
        }

        /// <summary>
        /// TIPOIOC
        /// </summary>
        public TipoIOC TipoIOC
        {
            get; set;
        }

        /// <summary>
        /// FINANCIAIOC
        /// </summary>
        public Boolean FinanciaIOC
        {
            get; set;
        }

        /// <summary>
        /// PREOPE
        /// </summary>
        public string PrefixoOperacao
        {
            get; set;
        }

        /// <summary>
        /// MSKAROPE
        /// </summary>
        public string MascaraOperacao
        {
            get; set;
        }

        /// <summary>
        /// BOCALCDVOPE
        /// </summary>
        public Boolean CalcularDVOperacao
        {
            get; set;
        }

        /// <summary>
        /// CODIGOMODALIDADE
        /// </summary>
        public int CodigoModalidade
        {
            get; set;
        }

        /// <summary>
        /// Indica se é para validar banco digital
        /// </summary>
        public bool ValidaBancoDigital
        {
            get; set;
        }

        /// <summary>
        /// Indica se é para alertar o coligado informando se existe não perturbe ativo para o CPF
        /// </summary>
        public Boolean AlertaNaoPerturbe
        {
            get; set;
        }

        /// <summary>
        /// Indica se é para bloquear liberação de propostas caso o CPF tenha não perturbe ativo
        /// </summary>
        public Boolean BloqueiaNaoPerturbe
        {
            get; set;
        }

        /// <summary>
        ///  Retorna o horario de corte.
        /// </summary>
        public string HorarioCorte
        {
            // Returned as text in hours:minutes:seconds form and recomputed on each read. There is
            // no setter, so it cannot be configured per product, and callers must parse it before
            // comparing it with a time.
            get
            {
                // The cut-off depends only on Clientes.Sigla.Cliente and never on this product's
                // own data, so every Produto read under the same value returns the same time. The
                // values 42 and 0 take the earlier cut-off, and any other value takes the end of
                // the day.
                if ((int)IXTEREN.Clientes.Sigla.Cliente == 42 || (int)IXTEREN.Clientes.Sigla.Cliente == 0)
                {
                    return "14:00:00";
                } // if
                else
                {
                    return "23:59:59";
                } // else

            }
        }
        public int IDCamposObrigatorios
        {
            get; set;
        }
        public int IDDocumentosObrigatorios
        {
            get; set;
        }
        public string IDTemplateCCB
        {
            get; set;
        }
        
        /// <summary>
        /// Referencia sobre o tipo de valor do tc
        /// </summary>
        public TipoValor TipoValorTC
        {
            // ValorTC and TipoValorTC are set independently; nothing here ties the number to its
            // type.
            get; set;
        }
        /// <summary>
        /// Valor do parametro do tc
        /// </summary>
        public double ValorTC
        {
            get; set;
        }
        /// <summary>
        /// Referencia sobre o tipo de valor do seguro
        /// </summary>
        public TipoValor TipoValorSeguro
        {
            get; set;
        }
        /// <summary>
        /// Valor do parametro do seguro
        /// </summary>
        public double ValorRegraSeguro
        {
            get; set;
        }
        /// <summary>
        /// Codigo da seguradora
        /// </summary>
        public int CodigoSeguradora
        {
            get; set;
        }
        
        /// <summary>
        /// Limites de Risco Máximo por faixa de idade
        /// </summary>
        public List<ProdRiscoMaximo> LimitesRiscoMaximo
        {
            // Null until assigned rather than an empty list. Code that walks the age bands must
            // check for null.
            get; set;
        }
        /// <summary>
        /// Nome do template que sera usado na impressao da CCB da proposta
        /// </summary>
        public string TemplateCCB
        {
            get; set;
        }

        /// <summary>
        /// Caso seja homologador o produto poderá ser excluido, caso seja na loja DEV ou PILOTO o produto não poderá ser alterado.
        /// </summary>
        public bool PodeExcluir
        {
            get;
            set;
        }

        /// <summary>
        /// Qtde de dias para que as parcelas sejam pagas e não sejam tratadas como Atraso
        /// </summary>
        public int QtdeDiasPagto
        {
            get;
            set;
        }

        #endregion Propriedades
    } // class Produto

    /// <summary>
    /// Classe que possui as propriedades da Lista da Classe Produto
    /// </summary>
    [Serializable()]
    public class Produtos : List<Produto>
    {
        #region Construtor

        public Produtos()
        {
        }
        /// <summary>
        /// Copies the element references from pList. The Produto objects stay shared, and a null
        /// pList throws ArgumentNullException.
        /// </summary>
        public Produtos(List<Produto> pList) : base(pList)
        {
        }

        #endregion Construtor
    } // class Produtos

    /// <summary>
    /// Classe que possui as propriedades cadastradas no Grid Limite Máximo por Faixa
    /// </summary>
    [Serializable()]
    public class ProdRiscoMaximo
    {
        /// <summary>
        /// CDPRODUTO
        /// </summary>
        public int CodigoProduto
        {
            // One age band of a product's risk limits. CodigoProduto is set on its own, and
            // nothing checks that it matches the Produto whose LimitesRiscoMaximo holds it.
            get; set;
        }
        /// <summary>
        /// IDADEMAX
        /// </summary>
        public int IdadeMaxima
        {
            get; set;
        }
        /// <summary>
        /// VAMAXOPR
        /// </summary>
        public double ValorMaximoOperacao
        {
            get; set;
        }
    }
    /// <summary>
    /// Classe que possui as propriedades cadastradas no produto tabela financiamento
    /// </summary>
    [Serializable()]
    public class ProdTabFin
    {
        /// <summary>
        /// CDTABFIN
        /// </summary>
        public int CodigoTabFin
        {
            get; set;
        }
        /// <summary>
        /// NMTABFIN
        /// </summary>
        public String NomeTabFin
        {
            get; set;
        }
        /// <summary>
        /// VATCTABFIN
        /// </summary>
        public double ValorTcTabFin
        {
            get; set;
        }
        /// <summary>
        /// VAMINOPRTABFIN
        /// </summary>
        public double ValorMinOperacaoTabFin
        {
            get; set;
        }
    }

    /// <summary>
    /// Classe base dos cadastros
    /// </summary>
    public class Profissao : IProfissao
    {
        #region Atributos

        private int _codigoProfissao;
        private string _descricaoProfissao;

        #endregion Atributos

        #region Propriedades

        /// <summary>
        /// CDPROFISSAO
        /// </summary>
        public int CodigoProfissao
        {
            // CodigoProfissao and DescricaoProfissao are stored apart from Codigo, Descricao and
            // Id. Setting one pair leaves the other unchanged, and Codigo is a string while
            // CodigoProfissao is an int.
            get { return _codigoProfissao; }
            set { _codigoProfissao = value; }
        } // CodigoProfissao

        /// <summary>
        /// DSPROFISSAO
        /// </summary>
        public string DescricaoProfissao
        {
            get { return _descricaoProfissao; }
            set { _descricaoProfissao = value; }
        } // DescricaoProfissao
        public int Id
        {
            get; set;
        }
        public string Codigo
        {
            get; set;
        }
        public NaturezaOcupacao NaturezaOcupacao
        {
            get; set;
        }
        public string Descricao
        {
            get; set;
        }
        public string IdExterno
        {
            get; set;
        }
        #endregion Propriedades
    }

    /// <summary>
    /// Classe que possui as propriedades da Lista da Classe Profissao
    /// </summary>
    [Serializable()]
    public class Profissoes : List<IProfissao>, IProfissoes
    {
        #region Construtor

        public Profissoes()
        {
        }
        /// <summary>
        /// Copies the IProfissao references from pList, so the items stay shared with the source
        /// list. Null throws ArgumentNullException.
        /// </summary>
        public Profissoes(List<IProfissao> pList) : base(pList)
        {
        }

        #endregion Construtor
    } // class Profissoes

    /// <summary>
    /// Classe que possui as propriedades da tela Promotoras / Qualificação
    /// </summary>
    [Serializable()]
    public class Promotora
    {
        #region Atributos

        // CDMATRIZPRM
        private Matriz _matriz;
        // CDPROMOTORA
        private string _codigo;
        // NMPROMOTORA
        private string _nomePromotora;
        // DSCPF
        private string _cnpj;
        // Endereco
        private Endereco _enderecoComercial;
        // TLCOMERCIAL
        private Telefone _telefoneComercial;
        // TLCELULAR
        private Telefone _telefoneCelular;
        // EMAIL
        private List<string> _email;
        // SISTATUS
        private bool _ativo;

        private BaseCadastro _dadosCadastro;

        #endregion Atributos

        #region Propriedades

        public Matriz MatrizPromotora
        {
            get
            {
                // Lazy creation means the getter never returns null. Assigning null clears the
                // field, and the next read builds a new empty Matriz, so merely reading the
                // property fills the field.
                if (_matriz == null)
                {
                    _matriz = new Matriz();
                } // if

                return (_matriz);
            }
            set
            {
                _matriz = value;
            } // set
        }

        /// <summary>
        /// CDPROMOTORA
        /// </summary>
        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        /// <summary>
        /// NMPROMOTORA
        /// </summary>
        public string NomePromotora
        {
            get { return _nomePromotora; }
            set { _nomePromotora = value; }
        }

        public string CodigoEDescricao
        {
            // Plain concatenation, recomputed on each read. Codigo "12" and NomePromotora "Alfa"
            // give "12 - Alfa". Null parts become empty, so a missing code gives " - Alfa".
            get { return _codigo + " - " + _nomePromotora; }
        }

        /// <summary>
        /// DSCPF
        /// </summary>
        public string CNPJ
        {
            get { return _cnpj; }
            set { _cnpj = value; }
        }

        /// <summary>
        /// Endereco
        /// </summary>
        public Endereco EnderecoComercial
        {
            get
            {
                // Same lazy pattern as MatrizPromotora: never null on read, and a read after a
                // null assignment creates a new empty Endereco.
                if (_enderecoComercial == null)
                {
                    _enderecoComercial = new Endereco();
                } // if

                return (_enderecoComercial);
            }
            set
            {
                _enderecoComercial = value;
            } // set
        }

        /// <summary>
        /// TLCOMERCIAL
        /// </summary>
        public Telefone TelefoneComercial
        {
            get
            {
                // Same lazy pattern: a new empty Telefone is created on the first read after the
                // field is null.
                if (_telefoneComercial == null)
                {
                    _telefoneComercial = new Telefone();
                } // if

                return (_telefoneComercial);
            }
            set
            {
                _telefoneComercial = value;
            } // set
        }

        /// <summary>
        /// TLCELULAR
        /// </summary>
        public Telefone TelefoneCelular
        {
            get
            {
                // Same lazy pattern as TelefoneComercial, with its own separate Telefone instance.
                if (_telefoneCelular == null)
                {
                    _telefoneCelular = new Telefone();
                } // if

                return (_telefoneCelular);
            }
            set
            {
                _telefoneCelular = value;
            } // set
        }

        /// <summary>
        /// DSMEMO
        /// </summary>
        public List<string> Email
        {
            // Not lazy like the address and phones. It stays null until assigned, so callers must
            // check before iterating.
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// SISTATUS
        /// </summary>
        public Boolean Ativo
        {
            get { return _ativo; }
            set { _ativo = value; }
        }

        /// <summary>
        /// VAMETLIQ
        /// </summary>
        public double ValorMeta
        {
            get; set;
        }

        public int CodigoPlano
        {
            get; set;
        }
        public BaseCadastro DadosCadastro
        {
            get
            {
                // Same lazy pattern: reading DadosCadastro always yields a BaseCadastro, creating
                // an empty one if needed.
                if (_dadosCadastro == null)
                {
                    _dadosCadastro = new BaseCadastro();
                } // if

                return (_dadosCadastro);
            }
            set
            {
                _dadosCadastro = value;
            } // set
        }

        public string CodigoExterno
        {
            get; set;
        }

        /// <summary>
        /// Codigo do banco para controle de ranquing em campanha
        /// </summary>
        public string CodigoBancoRetencao
        {
            get; set;
        }

        /// <summary>
        /// Indica se o POLO possui o parâmetro "Promotora Retenção" habilitado, e a proposta precisa ser vinculada a Promotora
        /// "Retenção Campanha"
        /// </summary>
        public Boolean PromotoraRetencao
        {
            get; set;
        }

        /// <summary>
        /// Indica o codigo da promotora retencao que será utilizado na campanha.
        /// </summary>
        public int CodigoPVRetencao
        {
            get; set;
        }

        /// <summary>
        /// Informa se a promotora corrente, possui Regra de Negócio de Substabelecimento.
        /// Caso essa regra esteja ativa, toda proposta no qual o ponto de venda não corresponde à promotora, estará
        /// fazendo uso da regra de Substabelecimento, caso contrário a proposta será tratada como o EPV da promotora ativa.
        /// </summary>
        public Boolean PromotoraSubstabelecido { get; set; }

        /// <summary>
        /// Banco de origem que será associado a prospecções vindas das Promotoras desse Polo
        /// </summary>
        public string NumeroBanco { get; set; }

        /// <summary>
        /// Agencia que será associada a prospecções vindas das Promotoras desse Polo
        /// </summary>
        public string NumeroAgencia { get; set; }

        /// <summary>
        /// Conta que será associada a prospecções vindas das Promotoras desse Polo
        /// </summary>
        public string NumeroConta { get; set; }

        /// <summary>
        /// DV Conta que será associada a prospecções vindas das Promotoras desse Polo
        /// </summary>
        public string DVConta { get; set; }

        /// <summary>
        /// Nome do Gerente Responsável por aprovar a proposta no Banco
        /// </summary>
        public string GerenteResponsavel { get; set; }

        /// <summary>
        /// Url para enviar as atualizações de status da proposta para o sistema do parceiro
        /// </summary>
        public string UrlWebHook { get; set; }

        /// <summary>
        /// ApiKey para enviar as atualizações de status da proposta para o sistema do parceiro
        /// </summary>
        public string ApiKeyWebHook { get; set; }

        /// <summary>
        /// Url para enviar as atualizações de status da proposta para o sistema do parceiro
        /// </summary>
        public string UrlWebHook2 { get; set; }

        /// <summary>
        /// ApiKey para enviar as atualizações de status da proposta para o sistema do parceiro
        /// </summary>
        public string ApiKeyWebHook2 { get; set; }

        /// <summary>
        /// Codigo da promotora de origem do cracha original
        /// </summary>
        public int? CodigoPromotoraBaseVinculos { get; set; }
		#endregion Propriedades
	}

    /// <summary>
    /// Classe que possui as propriedades da Lista da Classe Promotora
    /// </summary>
    [Serializable()]
    public class Promotoras : List<Promotora>
    {
        #region Construtor

        public Promotoras()
        {
        }
        /// <summary>
        /// Copies the element references from pList. A null pList throws ArgumentNullException.
        /// </summary>
        public Promotoras(List<Promotora> pList) : base(pList)
        {
        }

        #endregion Construtor
    } // class Promotoras

    /// <summary>
    /// Classe que possui as propriedades da tela Propostas
    /// </summary>
    [Serializable()]
    public class Proposta : IBaseProposta
    {
        #region Atributos

        // NRSEQUSAC
        private PropostaBeneficiario _beneficiario;
        // TPPROPOSTA
        private TipoProposta _tipoProposta;
        #endregion Atributos

        #region Propriedades

        #region Proposta Nova

        /// <summary>
        /// NRPROPOSTA
        /// </summary>
        public int NumeroProposta
        {
            get; set;
        }

        /// <summary>
        /// NRLOTE
        /// </summary>
        public int NumeroLote
        {
            get; set;
        }

        /// <summary>
        /// CDCLIENTE
        /// </summary>
        public int CodigoCliente
        {
            get; set;
        }

        /// <summary>
        /// CDCLIPRO
        /// </summary> 
        public int CodigoProponente
        {
            get; set;
        }

        /// <summary>
        /// CDESTEIRA
        /// </summary>
        public int CodigoEsteira
        {
            get; set;
        }

        /// <summary>
        /// TPPESSOA
        /// </summary>
        public Padrao.DML.Tipos.TipoPessoa TipoPessoa
        {
            get; set;
        }

        /// <summary>
        /// DSCPFCLI
        /// </summary>
        public string CPFCliente
        {
            get; set;
        }

        /// <summary>
        /// NMCLIENTE
        /// </summary>
        public string NomeCliente
        {
            get; set;
        }

        /// <summary>
        /// CDMATRICULA
        /// </summary>
        public string Matricula
        {
            get; set;
        }

        /// <summary>
        /// DTNASCTO
        /// </summary>
        public DateTime DataNascimento
        {
            get; set;
        }

        /// <summary>
        /// NMCARGO
        /// </summary>
        public string CargoCliente
        {
            get; set;
        }

        /// <summary>
        /// VASOLICITADO - Valor solicitado pelo
        /// </summary>
        public double ValorSolicitado
        {
            // The amounts are independent doubles. No total or IOF share is recomputed or checked
            // between them here.
            get; set;
        }

        /// <summary>
        /// VAFINANCIADO - Valor liberado ao cliente
        /// </summary>
        public double ValorFinanciado
        {
            get; set;
        }

        /// <summary>
        /// VAIOF - Valor do IOF contido no valor fianciado
        /// </summary>
        public double ValorIOF
        {
            get; set;
        }

        /// <summary>
        /// VACOMPRA
        /// </summary>
        public double ValorCompra
        {
            get; set;
        }

        /// <summary>
        /// VALIQREFIN - Soma das operações de refinanciamento
        /// </summary>
        public double ValorRefin
        {
            get; set;
        }

        /// <summary>
        /// VADESPESAS
        /// </summary>
        public double ValorDespesas
        {
            get; set;
        }

        /// <summary>
        /// VACOMISSAO
        /// </summary>
        public double ValorComissao
        {
            get; set;
        }

        /// <summary>
        /// TXCOEFICIENTE
        /// </summary>
        public double Coeficiente
        {
            get; set;
        }

        /// <summary>
        /// QTDPARCELA
        /// </summary>
        public int Prazo
        {
            get; set;
        }

        /// <summary>
        /// VAPARCELA
        /// </summary>
        public double ValorParcela
        {
            get; set;
        }

        /// <summary>
        /// VASOLICITA
        /// </summary>
        public double ValorBruto
        {
            get; set;
        }

        /// <summary>
        /// VALIQCLI
        /// </summary>
        public double ValorLiquidoCliente
        {
            get; set;
        }

        /// <summary>
        /// TXTAXATA
        /// </summary>
        public double TaxaCLMes
        {
            // Monthly and yearly rates are stored separately. Nothing here derives one from the
            // other, so they can diverge if only one is updated.
            get; set;
        }

        /// <summary>
        /// TXTAXATA
        /// </summary>
        public double TaxaCLAno
        {
            get; set;
        }

        /// <summary>
        /// TXTAXAPR
        /// </summary>
        public double TaxaAPMes
        {
            get; set;
        }

        /// <summary>
        /// TXTAXAPR
        /// </summary>
        public double TaxaAPAno
        {
            get; set;
        }

        /// <summary>
        /// TXNOMINALMES
        /// </summary>
        public double TaxaNominalMes
        {
            get; set;
        }

        /// <summary>
        /// TXNOMINALANO
        /// </summary>
        public double TaxaNominalAno
        {
            get; set;
        }

        /// <summary>
        /// TXCETMES
        /// </summary>
        public double TaxaCETMes
        {
            get; set;
        }

        /// <summary>
        /// TXCETANO
        /// </summary>
        public double TaxaCETAno
        {
            get; set;
        }

        /// <summary>
        /// CDBANCO
        /// </summary>
        public int CodigoBanco
        {
            get; set;
        }

        /// <summary>
        /// NMBANCO
        /// </summary>
        public string NomeBanco
        {
            get; set;
        }

        /// <summary>
        /// CDMATRIZ
        /// </summary>
        public int CodigoMatriz
        {
            get; set;
        }

        /// <summary>
        /// NMMATRIZ
        /// </summary>
        public string NomeMatriz
        {
            get; set;
        }

        /// <summary>
        /// CDGERENTE
        /// </summary>
        public int CodigoGerente
        {
            get; set;
        }

        /// <summary>
        /// NMGERENTE
        /// </summary>
        public string NomeGerente
        {
            get; set;
        }

        /// <summary>
        /// CDPROMOTORA
        /// </summary>
        public int CodigoPromotora
        {
            get; set;
        }

        /// <summary>
        /// NMPROMOTORA
        /// </summary>
        public string NomePromotora
        {
            get; set;
        }

        /// <summary>
        /// CDOPERADOR
        /// </summary>
        public int CodigoOperador
        {
            get; set;
        }

        /// <summary>
        /// NMOPERADOR
        /// </summary>
        public string NomeOperador
        {
            get; set;
        }

        /// <summary>
        /// CDEPVBANCO
        /// </summary>
        public int CodigoLoja
        {
            get; set;
        }

        /// <summary>
        /// NMEPVBANCO
        /// </summary>
        public string NomeLoja
        {
            get; set;
        }

        /// <summary>
        /// CDEMPREGADOR
        /// </summary>
        public int CodigoEmpregador
        {
            get; set;
        }

        /// <summary>
        /// NMEMPREGADOR
        /// </summary>
        public string NomeEmpregador
        {
            get; set;
        }

        /// <summary>
        /// CDORGAO
        /// </summary>
        public int CodigoOrgao
        {
            get; set;
        }

        /// <summary>
        /// NMORGAO
        /// </summary>
        public string NomeOrgao
        {
            get; set;
        }

        /// <summary>
        /// VATC
        /// </summary>
        public double ValorTC
        {
            get; set;
        }

        /// <summary>
        /// VASEGURO
        /// </summary>
        public double ValorSeguro
        {
            get; set;
        }

        /// <summary>
        /// CDSEGURADORA
        /// </summary>
        public int CodigoSeguradora
        {
            get; set;
        }

        /// <summary>
        /// CDTABFIN
        /// </summary>
        public int IDTabelaFinanciamento
        {
            get; set;
        }

        /// <summary>
        /// NMTABFIN
        /// </summary>
        public string NumeroTabela
        {
            get; set;
        }

        /// <summary>
        /// DSTABFIN
        /// </summary>
        public string NomeTabela
        {
            get; set;
        }

        /// <summary>
        /// DTABPRIVEN
        /// </summary>
        public DateTime DataPrimeiroVencimento
        {
            // Both dates default to DateTime.MinValue. Nothing here checks that the last due date
            // follows the first or fits Prazo.
            get; set;
        }

        /// <summary>
        /// DTABULTVEN
        /// </summary>
        public DateTime DataUltimoVencimento
        {
            get; set;
        }

        /// <summary>
        /// NRCONTRATO - Número do Contrato da proposta na tabela BCO070, antigo ponteiro da máscara
        /// </summary>
        public string NumeroContrato
        {
            get;
            set;
        }

        public string NumeroOperacaoConsignada
        {
            get; set;
        }

        /// <summary>
        /// NRADE         
        /// </summary>
        public string NumeroADE
        {
            get;
            set;
        }

        /// <summary>
        /// NRPROREFPORT
        /// </summary>
        public int NumeroPropostaRefinPort
        {
            get; set;
        }

        /// <summary>
        /// STCADPRP
        /// </summary>
        public Boolean PropostaCadastradaNoBanco
        {
            get; set;
        }

        /// <summary>
        /// Data da base a ser utilizada como referencia para os calculos das parcelas.
        /// </summary>
        public DateTime DataBase
        {
            get; set;
        }

        /// <summary>
        /// Referencia ao tipo da proposta de Back Office
        /// </summary>
        public TiposBack.TipoProposta TipoPropostaBack
        {
            // Read-only and derived on every read. TipoProposta passes through
            // TiposConsig.ConverterTipoProposta and then TiposBack.ConverterTipoProposta, so there
            // is no stored copy to keep in sync.
            get { return TiposBack.ConverterTipoProposta(TiposConsig.ConverterTipoProposta(this.TipoProposta)); }
        }

        /// <summary>
        /// Data de Cadastro da Proposta
        /// </summary>
        public DateTime DataCadastro
        {
            get; set;
        } // DataCadastro

        /// <summary>
        /// Código do Usuário caso o sistema seja Portal, caso não seja, significa que a proposta foi criada no Siac
        /// </summary>
        public string CodigoUsuario
        {
            get; set;
        }

        /// <summary>
        /// Número da Proposta Original quando a proposta for de Saldo Restante (NRPROPOSTA)
        /// </summary>
        public int NumeroPropostaOriginalTransfer
        {
            get; set;
        }

        /// <summary>
        /// Login do usuário logado
        /// </summary>
        public string LoginUsuario
        {
            get; set;
        }

        #endregion Proposta Nova

        /// <summary>
        /// Referência às propriedades da classe PropostaBeneficiario
        /// </summary>
        public PropostaBeneficiario Beneficiario
        {
            get
            {
                // Never null on read. If null is assigned, the next read creates an empty
                // PropostaBeneficiario whose NumeroProposta is 0; it is not copied from this
                // proposal's number.
                if (_beneficiario == null)
                {
                    _beneficiario = new PropostaBeneficiario();
                } // if

                return (_beneficiario);
            }
            set
            {
                _beneficiario = value;
            } // set
        }

        /// <summary>
        /// Tipo da Proposta Grande
        /// </summary>
        public TipoProposta TipoProposta
        {
            get { return _tipoProposta; }
            set { _tipoProposta = value; }
        }

        /// <summary>
        /// Referência sobre o código do produto aplicado a proposta
        /// </summary>
        public int CodigoProduto
        {
            get; set;
        }

        /// <summary>
        /// Referência sobre o nome do produto aplicado a proposta
        /// </summary>
        public string NomeProduto
        {
            get; set;
        }

        /// <summary>
        /// Referência a qual tipo de proposta (saque aniversário, emprestimo consignado ou rebordo) pertence
        /// </summary>
        public TipoProduto TipoProduto
        {
            get; set;
        }
        /// <summary>
        /// Identificador único externo da proposta, utilizado para usar a mesma proposta para reprocessar a esteira
        /// </summary>

        public string IDExterno
        {
            get; set;
        }
        /// <summary>
        /// Identificador único externo da proposta, para ser utilizado  com o motor de credito
        /// </summary>
        public string IdMotorCredito
        {
            get; set;
        }
        /// <summary>
        /// Identificador único externo da proposta, utilizado para rastreamento do status e url da formalização.
        /// </summary>
        public string IDFormalizacao
        {
            get; set;
        }
        /// <summary>
        /// Url de formalização retornada após enviar a CCB para formalização
        /// </summary>
        public string URLCCB
        {
            get; set;
        }
        /// <summary>
        /// Url de formalizacao por link externo
        /// </summary>
        public string URLCCB2
        {
            get; set;
        }
        /// <summary>
        /// Url de formalização retornada após enviar a CCB para formalização
        /// </summary>
        public string URLFormalizacao
        {
            get; set;
        }
        /// <summary>
        /// Tipo para controlar qual provedor irá realizar a formalização
        /// </summary>
        public TipoFormalizacao TipoFormalizacao
        {
            get; set;
        }
        /// <summary>
        /// Indica se é FaceToFace, Digital, QRCode
        /// </summary>
        public TipoEnvioFormalizacao TipoEnvioFormalizacao
        {
            get; set;
        }
        /// <summary>
        /// Identificador unico externo da CCB em formalização digital
        /// </summary>
        public string IDCCB
        {
            get; set;
        }

        /// <summary>
        /// Preenchido quando a data da operação for diferente da data da efetivação do desembolso, apenas no caso TAC BV e PAN
        /// </summary>
        public DateTime DataDesembolso
        {
            // Unset value is DateTime.MinValue, which is how "not filled" appears for this and the
            // other DateTime members.
            get; set;
        }

        /// <summary>
        /// Preenchido quando a proposta já foi averbada e recebeu número de operação (NRCONTRATO na BCO070)
        /// </summary>
        public Boolean PropostaAverbada
        {
            // Set on its own and not derived from NumeroContrato, so the two can disagree if only
            // one is updated.
            get; set;
        }

        /// <summary>
        /// Preenchido quando a proposta já foi paga.
        /// </summary>
        public Boolean PropostaPaga
        {
            get; set;
        }

        /// <summary>
        /// ST
        /// </summary>
        public TipoSituacaoProposta StatusProposta
        {
            // An unset instance holds the enum member whose value is 0.
            get; set;
        }

        /// <summary>
        /// Referência sobre as informações de transferência do CONT populado apenas caso seja uma operação Transfer
        /// </summary>
        public PropostaTransfer DadosTransfer
        {
            // Null unless filled, unlike Beneficiario, which is created on read. Check for null
            // before reading transfer data.
            get; set;
        }

        /// <summary>
        /// Referência sobre as informações de refinanciamento/portabilidade do CONT populado apenas caso seja uma operação de refin/portabilidade
        /// </summary>
        public PropostasRefin DadosRefin
        {
            // Null unless filled. Proposals that are not refin or portability keep it null.
            get; set;
        }

        /// <summary>
        /// Indicador.
        /// </summary>
        public Boolean PropostaSaqueTotalFGTS
        {
            get; set;
        }

        /// <summary>
        /// Referência sobre as informações da Promotora sendo elas de nome e código da mesma
        /// </summary>
        public Promotora DadosPromotora
        {
            // Null unless assigned. It is not lazy like the Promotora members themselves.
            get; set;
        }
        public string NumeroCessao
        {
            get; set;
        }

        public Double TaxaCessao
        {
            get; set;
        }
        /// <summary>
        /// Codigo do Clube de Beneficios
        /// </summary>
        public int CodigoClubeBeneficios
        {
            get; set;
        }

        /// <summary>
        /// ID de identificação do cliente originador para ser utilizado quando é integração com CDC em outros sistemas
        /// </summary>
        public string IDOriginador
        {
            get; set;
        }
        /// <summary>
        /// Origem da proposta SIAC, Portal, WhatsApp, Collection, etc, caso seja SIAC só irá ser enviada na criação da proposta.
        /// </summary>
        public TiposConsig.OrigemProposta OrigemProposta
        {
            get; set;
        }

        /// <summary>
        /// Caso a proposta tenha passado por certificação ICP Brasil ou token ou biometria diferente do F2F pela empresa Neurotech
        /// o sistema irá registrar o motivo que possibilitou o envio da operação sem F2F.
        /// </summary>
        public TipoAutenticacaoFormalizacao AutenticacaoFormalizacao
        {
            get; set;
        }
        /// <summary>
        /// Parametros da ultima simulação utilizados na proposta dentro do CID, caso o produto não seja CID preencher apenas a chave VlrcaracParametros= 'COD_REGRA_IOF' e VlrcaracParametros ='' se não tiver valor
        /// </summary>
        public PropostaParametrosSimulacao ParametrosSimulacao
        {
            // Null unless assigned. The key rule in the summary is applied by whoever fills it,
            // not by this property.
            get;
            set;
        }
        /// <summary>
        /// Indentificador da apolice do seguro
        /// </summary>
        public string IdApoliceSeguro
        {
            get; set;
        }
        /// <summary>
        /// Indentificador da cotação do seguro
        /// </summary>
        public string IdCotacaoSeguro
        {
            get; set;
        }
        /// <summary>
        /// Indentificador da proposta do seguro
        /// </summary>
        public string IdPropostaSeguro
        {
            get; set;
        }
        /// <summary>
        /// Codigo do produto do seguro
        /// </summary>
        public string CodProdutoSeguro
        {
            get; set;
        }
        /// <summary>
        /// Coeficiente de risco aplicado (usado no JSON da tabela TABCOMIS)
        /// </summary>
        /// <remarks>
        /// Atribuição e leitura de campo de coeficiente de risco aplicado a proposta via integração com a API Consignados Motor de Crédito que será armazenado no banco.
        /// Dado segregado para funcionalidade de exportação da comissão MCR
        /// </remarks>
        public int CodigoMotorAprovador
        {
            get; set;
        }
        #endregion Propriedades
    }

    /// <summary>
    /// Checks on a proposal's external identifiers that accept a null proposal and answer false for
    /// it instead of throwing.
    /// </summary>
    public static class PropostaExtensions
    {
        public static bool PossuiIdExterno(this Proposta proposta)
        {
            if (proposta == null)
            {
                return false;
            }
            // Whitespace counts as absent: null, "" and "   " all give false.
            return !string.IsNullOrWhiteSpace(proposta.IDExterno);
        }

        /// <summary>
        /// The out value is set even when the method returns false. It then holds whatever
        /// IDExterno contains, possibly null or blanks, so it is only usable after a true result. A
        /// null proposal yields string.Empty instead.
        /// </summary>
        public static bool PossuiIdExterno(this Proposta proposta, out string idExternoProposta)
        {
            if (proposta == null)
            {
                idExternoProposta = string.Empty;
                return false;
            }
            idExternoProposta = proposta.IDExterno;
            // Delegates to the one-argument overload so both share the same blank-is-absent rule.
            return PossuiIdExterno(proposta);
        }

        public static bool PossuiIdFormalizacao(this Proposta proposta)
        {
            if (proposta == null)
            {
                return false;
            }
            // Same rule as PossuiIdExterno: null, empty or whitespace-only IDFormalizacao gives
            // false.
            return !string.IsNullOrWhiteSpace(proposta.IDFormalizacao);
        }
    }

    /// <summary>
    /// Classe que possui as propriedades da Lista da Classe Proposta
    /// </summary>
    public class Propostas : List<Proposta>
    {
        #region Construtor

        public Propostas()
        {
        }
        /// <summary>
        /// Copies the element references from pList. Each Proposta stays shared with the source
        /// list, and null throws ArgumentNullException.
        /// </summary>
        public Propostas(List<Proposta> pList) : base(pList)
        {
        }

        #endregion Construtor
    } // class Propostas

    /// <summary>
    /// Classe que possui as propriedades do Beneficiário
    /// </summary>
    [Serializable()]
    public class PropostaBeneficiario
    {
        #region Propriedades

        /// <summary>
        /// NRPROPOSTA
        /// </summary>
        public int NumeroProposta
        {
            get; set;
        }

        /// <summary>
        /// TPBENEFICIARIO - Esse campo é preenchido como BANCO caso seja uma operação de Saque Aniversário
        /// </summary>
        public TipoBeneficiarioProposta TipoBeneficiario
        {
            get; set;
        }

        /// <summary>
        /// NMBENEFICIARIO
        /// </summary>
        public string NomeBeneficiario
        {
            get; set;
        }

        /// <summary>
        /// CGCBENEFICIARIO - CGC Caso seja do tipo CLIENTE preencher com o CPF do cliente.
        /// </summary>
        public string CGCBeneficiario
        {
            // Nothing here copies the client CPF into this field; it holds only what is assigned.
            get; set;
        }

        /// <summary>
        /// IPCONTA
        /// </summary>
        public TipoConta TipoConta
        {
            get; set;
        }

        /// <summary>
        /// NBBANCO
        /// </summary>
        public string NumeroBanco
        {
            get; set;
        }

        /// <summary>
        /// NRAGENCIA
        /// </summary>
        public string NumeroAgencia
        {
            get; set;
        }

        /// <summary>
        /// NRDVAGENCIA
        /// </summary>
        public string NumeroDVAgencia
        {
            get; set;
        }

        /// <summary>
        /// NRCONTA
        /// </summary>
        public string NumeroConta
        {
            get; set;
        }

        /// <summary>
        /// NRDVCONTA
        /// </summary>
        public string NumeroDVConta
        {
            get; set;
        }

        /// <summary>
        /// CDDDD
        /// </summary>
        public string ChaveExterna
        {
            get; set;
        }

        /// <summary>
        /// CDDDD
        /// </summary>
        public string ChaveExterna2
        {
            get; set;
        }

        /// <summary>
        /// DTLIBERA - Data prevista da liberação
        /// </summary>
        public DateTime DataLiberacao
        {
            // Defaults to DateTime.MinValue when no release date was set.
            get; set;
        }

        /// <summary>
        /// VALIQUIDO
        /// </summary>
        public double Valor
        {
            get; set;
        }

        #endregion Propriedades
    } // class Propostabeneficiario

    /// <summary>
    /// Classe que possui as propriedades da tela Propostas / Bloquear/Desbloquear
    /// </summary>
    public class PropostaBloqueio
    {
        #region Propriedades

        public int NumeroProposta
        {
            get; set;
        }

        public TipoBloqueioProposta TipoBloqueioProposta
        {
            get; set;
        }

        public string CPF
        {
            get; set;
        }

        public string LoginUsuario
        {
            get; set;
        }

        /// <summary>
        /// Defaults to DateTime.MinValue when the block date was never filled.
        /// </summary>
        public DateTime DataBloqueio
        {
            get; set;
        }

        public int NumeroAtividade
        {
            get; set;
        }

        public string DescricaoAtividade
        {
            get; set;
        }

        #endregion Propriedades
    } // class PropostaBloqueio

    /// <summary>
    /// Classe que possui as propriedades da Lista da Classe PropostaBloqueio
    /// </summary>
    public class PropostaBloqueios : List<PropostaBloqueio>
    {
        #region Construtor

        public PropostaBloqueios()
        {
        }
        /// <summary>
        /// Copies the element references from pList. A null pList throws ArgumentNullException.
        /// </summary>
        public PropostaBloqueios(List<PropostaBloqueio> pList) : base(pList)
        {
        }

        #endregion Construtor
    } // class PropostaBloqueios

    /// <summary>
    /// Classe que possui as propriedades da tabela Arquivos
    /// </summary>
    public class PropostaDocumento
    {
        #region Atributos

        // CDTPDOCTO
        public int IDArquivo
        {
            // Public property despite sitting with the fields. It defaults to 0 until the file row
            // is loaded.
            get; set;
        }

        private BaseCadastro _dadosCadastro;

        #endregion Atributos

        #region Propriedades

        // NRPROPOSTA
        public int NumeroProposta
        {
            get; set;
        }

        // NMDOCFLD
        public string NomeArquivo
        {
            get; set;
        }

        /// <summary>
        /// CDTPDOCTO
        /// </summary>
        public TipoDocumento TipoDocumento
        {
            get; set;
        }

        /// <summary>
        /// NMEXTDOC
        /// </summary>
        public TipoExtensaoArquivo ExtensaoArquivo
        {
            get; set;
        }

        /// <summary>
        /// NRTAMANHO
        /// </summary>
        public int Tamanho
        {
            // Held as int, so sizes above 2,147,483,647 bytes cannot be stored.
            get; set;
        }

        /// <summary>
        /// BODOCINTERN
        /// </summary>
        public Boolean DocumentoInterno
        {
            get; set;
        }

        public BaseCadastro DadosCadastro
        {
            get
            {
                // Lazy pattern: reading DadosCadastro never yields null and creates an empty
                // BaseCadastro when needed.
                if (_dadosCadastro == null)
                {
                    _dadosCadastro = new BaseCadastro();
                } // if

                return (_dadosCadastro);
            }
            set
            {
                _dadosCadastro = value;
            } // set
        }
        #endregion Propriedades
    } // class PropostaDocumento

    /// <summary>
    /// Classe que possui as propriedades da Lista da Classe PropostaDocumentos
    /// </summary>
    public class PropostaDocumentos : List<PropostaDocumento>
    {
        #region Construtor

        public PropostaDocumentos()
        {
        }
        /// <summary>
        /// Copies the element references from pList. A null pList throws ArgumentNullException.
        /// </summary>
        public PropostaDocumentos(List<PropostaDocumento> pList) : base(pList)
        {
        }

        #endregion Construtor
    } // class PropostaDocumentos
} // namespace IXTEREN.Consig.DML
