using System;
using System.Collections.Generic;
namespace IXTEREN.Consig.DML
{
    // Propriedades do Parametro do BPO
    public class ParametrosBpo
    {
        /// <summary>
        /// Plain settings holder with no validation. Every string starts as null until the caller
        /// fills it, so a missing value is only noticed where it is read.
        /// </summary>
        public String NomeBancoBPO
        {
            get;
            set;
        }

        public String URLDigitalBPO
        {
            get;
            set;
        }

        public String URLBPO
        {
            get;
            set;
        }

        public String UsuarioBPO
        {
            get;
            set;
        }

        public String SenhaBPO
        {
            get;
            set;
        }
    }

    // Propriedades do Parametro do conta corrente
    public class ParametrosContaCorrente
    {
        // Autenticação
        public String UrlAPIBancoMaxima
        {
            get;
            set;
        }

        public String UrlAPIContaCorrente
        {
            get;
            set;
        }

        public String UrlAPICliente
        {
            get;
            set;
        }

        public String UrlAPIPagamento
        {
            get;
            set;
        }

        public String UsuarioToken
        {
            get;
            set;
        }

        public String SenhaToken
        {
            get;
            set;
        }

        // Debitos e Creditos
        /// <summary>
        /// Código que identifica o banco o qual fará os movimentos
        /// </summary>
        public string Coligada
        {
            get;
            set;
        }

        public string AgenciaDebito
        {
            get;
            set;
        }

        public string ContaDebito
        {
            get;
            set;
        }

        public string CodigoHistoricoDebito // a ser enviado em debitosConta
        {
            get;
            set;
        }

        public string CodigoHistoricoCredito // a ser enviado em contaCorrente_Credito
        {
            get;
            set;
        }

        public string CodigoUsuarioTransferencia
        {
            get;
            set;
        }

        public string OrigemTransferencia
        {
            get;
            set;
        }

        public string SistemaOrigemTransferencia
        {
            get;
            set;
        }

        // Cliente
        public string CodigoGerente
        {
            get;
            set;
        }

        // Manter Contrato
        public string CodigoDeposito
        {
            get;
            set;
        }

        public String CodigoModalidade
        {
            get;
            set;
        }

        /// <summary>
        /// Starts as null rather than an empty array. Any lookup of a modality in this list must
        /// handle null before reading Length or searching it.
        /// </summary>
        public string[] ListaExcecoesModalidade
        {
            get;
            set;
        }
    }

    // Propriedades do Parametro do código de liberacao
    public class ParametrosCodigoLiberacao
    {
        public String CodigoLiberacaoCliente
        {
            get;
            set;
        }

        public String CodigoLiberacaoTransf
        {
            get;
            set;
        }

        public String CodigoLiberacaoTransfCartaSaldo
        {
            get;
            set;
        }

        public String CodigoLiberacaoRefin
        {
            get;
            set;
        }

        public String CodigoLiberacaoClienteTransf
        {
            get;
            set;
        }

        public String CodigoLiberacaoPortabilidade
        {
            get;
            set;
        }

        public String CodigoLiberacaoRefinPortabilidade
        {
            get;
            set;
        }

        public string CodigoBaixaRefin
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Classe com as propriedades do Webservice utilizado para fazer a ponte de integração com o autorizador
    /// </summary>
    public class ParametrosWebServiceFuncao
    {
        #region Propriedades

        // Autorizador
        public String URLWsAutorizador
        {
            get;
            set;
        }

        public String UsuarioWsAutorizador
        {
            get;
            set;
        }

        public String TokenWsAutorizador
        {
            get;
            set;
        }

        // Formalização
        public String URLWsFormalizacaoCartao
        {
            get;
            set;
        }

        // Operador Wsautorizador
        public bool OperadorCertificadoWsAutorizador
        {
            // A bool cannot express "not configured". An instance whose settings were never loaded
            // reads as false here.
            get;
            set;
        }

        #endregion Propriedades
    }

    /// <summary>
    /// Settings holder for one external API. UrlApi, ApiKey and LoginUsuario start null, and
    /// nothing here checks that they are filled together.
    /// </summary>
    public class ParametrosNeuroTech
    {
        #region Propriedades

        public String UrlApi
        {
            get;
            set;
        }

        public String ApiKey
        {
            get;
            set;
        }

        public string LoginUsuario
        {
            get;
            set;
        }

        #endregion Propriedades
    }

    /// <summary>
    /// Classe com as propriedades do Webservice utilizado para fazer a ponte de integração
    /// </summary>
    public class ParametrosWsConsigLanlaLor
    {
        // WebService
        public String URLWsLanlaLor
        {
            get;
            set;
        }

        public String UsuarioWsLanlaLor
        {
            get;
            set;
        }

        public String SenhaWsLanlaLor
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Classe que possui as propriedades necessárias para o webservice Asban
    /// </summary>
    public class ParametroApiAsban
    {
        #region Propriedades

        /// <summary>
        /// Nullable, so an absent partner id stays null instead of reading as 0. Reading Value
        /// while HasValue is false throws InvalidOperationException, so test HasValue first.
        /// </summary>
        public Int64? IdParceiro
        {
            get;
            set;
        }

        public String Login
        {
            get;
            set;
        }

        public String Senha
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable for the same reason as IdParceiro: null and 0 are separate states.
        /// </summary>
        public Int64? NumConsignataria
        {
            get;
            set;
        }

        #endregion Propriedades
    }

    /// <summary>
    /// Classe que possui as propriedades necessárias para o webservice do BMS
    /// </summary>
    public class ParametrosApiBMS
    {
        #region Propriedades

        /// <summary>
        /// All five values are unchecked strings. Nothing enforces URL format or requires the
        /// client id and secret to be set as a pair.
        /// </summary>
        public String BMSUrl
        {
            get;
            set;
        }

        public String BMSApiKey
        {
            get;
            set;
        }

        public String BMSClientId
        {
            get;
            set;
        }

        public String BMSClientSecret
        {
            get;
            set;
        }

        public String BMSIdentificadorProduto
        {
            get;
            set;
        }

        #endregion Propriedades
    }

    /// <summary>
    /// Classe que possui as propriedades cadastradas na tela Parametros / Geral
    /// </summary>
    public class ParametrosGerais
    {
        #region Propriedades

        /// <summary>
        /// TXPARF
        /// </summary>
        public string TipoIntegracaoFuncaoTransfer
        {
            get; set;
        }

        /// <summary>
        /// Stored as double, so amounts are not held exactly in binary. For example 0.1 carries a
        /// small rounding error, and equality tests against this limit are affected by it.
        /// </summary>
        public double ValorMaximoCPF
        {
            get;
            set;
        }

        /// <summary>
        /// TXFIXOT
        /// </summary>
        public double TaxaTransfer
        {
            get; set;
        }

        /// <summary>
        /// BOONLINMO
        /// </summary>
        public Boolean IntegraBPOOnline
        {
            get; set;
        }

        /// <summary>
        /// DSMATRIZ
        /// </summary>
        public String DescricaoEmpregador
        {
            get; set;
        }

        /// <summary>
        /// DSORGAO
        /// </summary>
        public String DescricaoOrgao
        {
            get; set;
        }

        /// <summary>
        /// DSMATRIZ
        /// </summary>
        public String DescricaoMatriz
        {
            get; set;
        }

        /// <summary>
        /// DSMATRIZ
        /// </summary>
        public String DescricaoPromotora
        {
            get; set;
        }

        /// <summary>
        /// DSGERENTE
        /// </summary>
        public String DescricaoGerente
        {
            get; set;
        }

        /// <summary>
        /// DSOPERADOR
        /// </summary>
        public String DescricaoOperador
        {
            get; set;
        }

        /// <summary>
        /// DSPONTOVENDA
        /// </summary>
        public String DescricaoPontoDeVenda
        {
            get; set;
        }

        /// <summary>
        /// TXPERFGTS
        /// </summary>
        public int QtdPeriodoFGTS
        {
            get; set;
        }

        /// <summary>
        /// TXMINFGTS
        /// </summary>
        public double SaldoMinimoFGTS
        {
            get; set;
        }

        /// <summary>
        /// BOONLINEFGTS
        /// </summary>
        public string SistemaConsultaFGTS
        {
            get; set;
        }

        /// <summary>
        /// QTMAXCELULCPF
        /// </summary>
        public int QtdCelularPorCPF
        {
            // An unset instance reports 0, which cannot be told apart from a count that was
            // configured as 0.
            get; set;
        }

        /// <summary>
        /// SIBLOUVRVNCPF
        /// </summary>
        public bool BloquearVariasCPsSIAPE
        {
            get; set;
        }

        public String ChavePIXConsig
        {
            get;
            set;
        }

        public String AccountKeyPIXConsig
        {
            get;
            set;
        }

        public String ChavePIXPJ
        {
            get;
            set;
        }

        public String AccountKeyPIXPJ
        {
            get;
            set;
        }

        public String NomeBucketAWS
        {
            get;
            set;
        }

        public String DiretorioBCP
        {
            get;
            set;
        }

        public String DiretorioCCBAssinada
        {
            get;
            set;
        }

        /// <summary>
        /// Held as free text rather than a bool, so this type puts no limit on the values it
        /// accepts. The same holds for TokenUsuarioObrigatorio.
        /// </summary>
        public String PermiteOrigemDuplicada
        {
            get;
            set;
        }

        public String TokenUsuarioObrigatorio
        {
            get;
            set;
        }
        #endregion Propriedades
    }

    /// <summary>
    /// Classe que possui as propriedades cadastradas na tela Parametros / Esteira / Risco Máximo
    /// </summary>
    [Serializable()]
    public class ParametroRiscoMaximo
    {
        #region Propriedades

        /// <summary>
        /// IDADEMAX
        /// </summary>
        public int IdadeMaxima
        {
            // Marked Serializable for binary serialization. Both members are value types, so a
            // fresh instance holds 0 and 0.0 until the screen values are copied in.
            get; set;
        }

        /// <summary>
        /// VAMAXOPR
        /// </summary>
        public double ValorMaximoOperacao
        {
            get; set;
        }

        #endregion Propriedades
    }

    /// <summary>
    /// Classe que possui as propriedades cadastradas na tela Parametros / Esteira
    /// </summary>
    public class ParametrosEsteiraGeral
    {
        #region Propriedades

        public string UrlEsteira
        {
            get;
            set;
        }

        public string UsuarioEsteira
        {
            get;
            set;
        }

        public string SenhaEsteira
        {
            get;
            set;
        }

        /// <summary>
        /// Activity numbers of the pipeline. They default to 0 when nothing was loaded, and nothing
        /// here checks them against ParametroEsteira entries.
        /// </summary>
        public int NrAtivFormalizacao
        {
            get; set;
        }

        public int NrAtivAutAuxBr
        {
            get; set;
        }

        #endregion Propriedades
    }

    /// <summary>
    /// Classe que possui as propriedades cadastradas na tela Parametros / Esteira
    /// </summary>
    [Serializable()]
    public class ParametroEsteira
    {
        #region Propriedades

        /// <summary>
        /// CDPARESTEIRA
        /// </summary>
        public int IDParametroEsteira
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
        /// DSESTEIRA
        /// </summary>
        public string NomeEsteira
        {
            get; set;
        }

        /// <summary>
        /// NMREGRA
        /// </summary>
        public string NomeRegra
        {
            get; set;
        }

        /// <summary>
        /// QTDIAATIV
        /// </summary>
        public int DiasNaAtividade
        {
            get; set;
        }

        /// <summary>
        /// DSACAO
        /// </summary>
        public string LoginAcaoEsteira
        {
            get; set;
        }

        /// <summary>
        /// DSACAO
        /// </summary>
        public TiposConsig.TipoAcaoEsteira AcaoEsteira
        {
            get; set;
        }

        /// <summary>
        /// NMOPERCAD
        /// </summary>
        public string LoginCadastro
        {
            get; set;
        }

        /// <summary>
        /// DTHRCADASTRO
        /// </summary>
        public DateTime DataDeCadastro
        {
            get; set;
        }

        /// <summary>
        /// Lista com as atividades que irão retornar ao parametrizado caso a acao seja de DESPARAR AS PROPOSTAS
        /// </summary>
        public List<int> AtividadesEsteira
        {
            // Null until assigned, not an empty list. Code that walks these activities must check
            // for null, including for actions other than the one named in the summary.
            get; set;
        }
        #endregion Propriedades
    }

    /// <summary>
    /// Classe que possui as propriedades cadastradas na tela Parametros / Esteira
    /// </summary>
    [Serializable()]
    public class ParametrosEsteira : List<ParametroEsteira>
    {
        #region Construtor

        /// <summary>
        /// Both constructors build a plain list. The overload copies the element references out of
        /// pList, so later adds or removes on pList do not reach this collection, but edits to a
        /// shared ParametroEsteira are seen through both. A null pList throws
        /// ArgumentNullException.
        /// </summary>
        public ParametrosEsteira()
        {
        }
        /// <summary>
        /// Construtor com a lista de Parametros de Esteira
        /// </summary>
        /// <param name="pList"></param>
        public ParametrosEsteira(List<ParametroEsteira> pList) : base(pList)
        {
        }

        #endregion Construtor
    }

    /// <summary>
    /// Classe que possui as propriedades necessárias para acessar API J17
    /// </summary>
    public class ParametrosApiJ17
    {
        #region Propriedades

        public string UrlJ17
        {
            get;
            set;
        }

        public string ApiKeyJ17
        {
            get;
            set;
        }

        public string PartnerCodeJ17
        {
            get;
            set;
        }

        public string EmailJ17
        {
            get;
            set;
        }

        public string SenhaJ17
        {
            get;
            set;
        }

        public string ChaveAcessoApiJ17
        {
            get;
            set;
        }

        /// <summary>
        /// Plain int, so it defaults to 0 when not configured, unlike the nullable ids below.
        /// </summary>
        public int Sistema
        {
            get;
            set;
        }

        /// <summary>
        /// Null is a separate state from 0 for these ids. An instance that was never filled reports
        /// null here but 0 for Sistema.
        /// </summary>
        public int? BankIdJ17
        {
            get;
            set;
        }

        public int? ModalityIdJ17
        {
            get;
            set;
        }

        public int? ProdutoConsig
        {
            get;
            set;
        }

        #endregion Propriedades
    }

    /// <summary>
    /// Settings holder for one external API. Both strings are null until set, with no format check.
    /// </summary>
    public class ParametrosApiGrandino
    {
        #region Propriedades

        public string UrlApi
        {
            get;
            set;
        }

        public string ApiKey
        {
            get;
            set;
        }

        #endregion Propriedades
    }

    /// <summary>
    /// Settings holder for one external API. The URL and credentials are null until set and are not
    /// validated here.
    /// </summary>
    public class ParametrosApiHeadInvest
    {
        #region Propriedades

        public string UrlApi
        {
            get;
            set;
        }

        public string Username
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        #endregion Propriedades
    }

} // namespace IXTEREN.Consig.DML
