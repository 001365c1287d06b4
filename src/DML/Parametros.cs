using System;
using System.Collections.Generic;
using IXTEREN.Consig.Interfaces;

namespace IXTEREN.Consig.DML
{
    /// <summary>   
    /// Dados de parâmetros.
    /// </summary> 
    [System.Serializable]
    public class Parametros
    {
        /// <summary>
        /// Parâmetros de conta corrente.
        /// </summary>
        public ParametrosContaCorrente ContaCorrente { get; set; }

        /// <summary>
        /// Parâmetro do endereço e chaves de acesso da Safeweb.
        /// </summary>
        public ParametrosSafeweb Safeweb { get; set; }

        /// <summary>
        /// Parâmetro do endereço do MiteTia.
        /// </summary>
        public ParametrosMiteTia MiteTia { get; set; }

        /// <summary>
        /// Parâmetro do endereço, usuário e senha da Peak.
        /// </summary>
        public ParametrosPeak Peak { get; set; }

        /// <summary>
        /// Parâmetro do endereço, usuário e senha do PartnerOne.
        /// </summary>
        public ParametrosParterOne PartnerOne { get; set; }

        /// <summary>
        /// Parâmetro do endereço e apikey do Cabure.
        /// </summary>
        public ParametrosCabure Cabure { get; set; }

        /// <summary>
        /// Parâmetro do endereço, usuario, senha e apikey do J17.
        /// </summary>
        public ParametrosJ17 J17 { get; set; }

        /// <summary>
        /// Parâmetro do endereço e chaves do HivePlace.
        /// </summary>
        public ParametrosHivePlace HivePlace { get; set; }

        /// <summary>   
        /// Parâmetro Unico.
        /// </summary> 
        public ParametrosUnico Unico { get; set; }

        /// <summary>
        /// Parâmetro do Endereço e chaves da QiTech.
        /// </summary>
        public ParametrosQiTech QiTech { get; set; }
        /// <summary>
        /// Parâmetro do Endereço e chaves da RBM.
        /// </summary>
        public ParametrosRbm Rbm { get; set; }
        /// <summary>
        /// Parâmetro do Endereço e chaves da Uy3.
        /// </summary>
        public ParametrosUy3 Uy3 { get; set; }

        /// <summary>
        /// Parâmetro do Endereço e chaves da QiSign.
        /// </summary>
        public ParametrosQiSign QiSign { get; set; }

        /// <summary>
        /// Parâmetro do Endereço e chaves da D4Sign.
        /// </summary>
        public ParametrosD4sign D4Sign { get; set; }

        /// <summary>
        /// Parâmetro do Endereço e chaves da Caixa.
        /// </summary>
        public ParametrosCaixa Caixa { get; set; }

        /// <summary>
        /// Parâmetro do Endereço e chaves da Caixa V1.
        /// </summary>
        public ParametrosCaixaV1 CaixaV1 { get; set; }

        /// <summary>
        /// Parâmetro do Endereço e chaves da Bigdata.
        /// </summary>
        public ParametrosBigData Bigdata { get; set; }

        /// <summary>
        /// Parâmetro do Endereço e chaves da Kdb.
        /// </summary>
        public ParametrosKdb Kdb { get; set; }

        /// <summary>
        /// Parâmetro do Endereço e chaves da Vellevik.
        /// </summary>
        public ParametrosVellevik Vellevik { get; set; }

        /// <summary>
        /// Parâmetro do Endereço e chaves do FGTS
        /// </summary>
        public ParametrosFgts Fgts { get; set; }

        /// <summary>
        /// Parâmetro que indica se a aplicação vai usar o NaoPerturbe
        /// </summary>
        public ParametrosNaoPerturbe NaoPerturbe { get; set; }

        /// <summary>
        /// Parâmetro do endereço e chaves da Credilink
        /// </summary>
        public ParametrosCredilink Credilink { get; set; }

        /// <summary>
        /// Parâmetro do Endereço e chaves da Kap Mug
        /// </summary>
        public ParametrosKapMug KapMug { get; set; }

        /// <summary>   
        /// Parâmetro do Endereço e chaves da Saa Siape.
        /// </summary>
        public ParametrosSaaSiape SaaSiape { get; set; }

        /// <summary>
        /// Parâmetro de indicativo de BPO.
        /// </summary>
        public ParametrosBpo Bpo { get; set; }

        /// <summary>
        /// Parâmetro de Email de envio dos Códigos de Liberação de Saque
        /// </summary>
        public ParametrosCodigoLiberacao CodigoLiberacao { get; set; }

        /// <summary>
        /// Indica se a aplicação vai usar o WebService de funções.
        /// </summary>
        public ParametrosWebServiceFuncao WebServiceFuncao { get; set; }

        /// <summary>
        /// Parâmetros da esteira operacional.
        /// </summary>
        public ParametroEsteira Esteira { get; set; }

        /// <summary>
        /// Parâmetros gerais.
        /// </summary>
        public ParametrosGerais Gerais { get; set; }

        /// <summary>
        /// Parâmetros gerais da esteira operacional.
        /// </summary>
        public ParametrosEsteiraGeral EsteiraGeral { get; set; }

        /// <summary>
        /// Parâmetro dos limites máximo de risco por padrão de crédito
        /// </summary>
        public List<ParametroRiscoMaximo> LimitesRiscoMaximo { get; set; }
    }
    /// <summary>
    /// Groups the Safeweb endpoint with its API key; the other service parameter classes below
    /// follow the same pattern of one class per outside service.
    /// </summary>
    public class ParametrosSafeweb
    {
        // ====================================================================
        #region Propriedades

        /// <summary>   
        /// URL Safeweb.
        /// </summary> 
        public string URLSafeweb { get; set; }

        /// <summary>   
        /// Api Key Safeweb.
        /// </summary> 
        public string APIKEYSafeweb { get; set; }
        #endregion
    }
    /// <summary>
    /// Holds only the MiteTia address, with no credentials.
    /// </summary>
    public class ParametrosMiteTia
    {
        // ====================================================================
        #region Propriedades

        /// <summary>   
        /// URL MiteTia.
        /// </summary> 
        public string UrlMiteTia { get; set; }
        #endregion
    }
    /// <summary>
    /// Holds the PartnerOne address, user and password, API key and grant type together.
    /// </summary>
    public class ParametrosParterOne
    {
        // ====================================================================
        #region Propriedades

        /// <summary>   
        /// URL PartnerOne.
        /// </summary> 
        public string URLPartnerOne { get; set; }

        /// <summary>   
        /// PartnerOne Usuário.
        /// </summary> 
        public string PartnerOneUsuario { get; set; }

        /// <summary>   
        /// PartnerOne Senha.
        /// </summary> 
        public string PartnerOneSenha { get; set; }

        /// <summary>   
        /// PartnerOne Api Key.
        /// </summary> 
        public string PartnerOneApiKey { get; set; }

        /// <summary>   
        /// PartnerOne Grant Type.
        /// </summary> 
        public string PartnerOneGrantType { get; set; }
        #endregion
    }
    /// <summary>
    /// Holds service-wide J17 settings; Matriz keeps its own J17 user, password and company id for
    /// each head office.
    /// </summary>
    public class ParametrosJ17
    {
        // ====================================================================
        #region Propriedades

        /// <summary>   
        /// URL J17.
        /// </summary> 
        public string URLJ17 { get; set; }

        /// <summary>   
        /// J17 Usuário.
        /// </summary> 
        public string J17Usuario { get; set; }

        /// <summary>   
        /// J17 Senha.
        /// </summary> 
        public string J17Senha { get; set; }

        /// <summary>   
        /// J17 Api Key.
        /// </summary> 
        public string J17ApiKey { get; set; }

        #endregion
    }
    /// <summary>
    /// Holds the HivePlace address, basic token and template together.
    /// </summary>
    public class ParametrosHivePlace
    {
        // ====================================================================
        #region Propriedades

        /// <summary>   
        /// URL HivePlace.
        /// </summary> 
        public string URLHivePlace { get; set; }

        /// <summary>   
        /// Token do HivePlace.
        /// </summary> 
        public string HivePlaceBasicToken { get; set; }

        /// <summary>   
        /// Template do HivePlace.
        /// </summary> 
        public string HivePlaceTemplate { get; set; }

        #endregion
    }
    /// <summary>
    /// Keeps two parallel sets of Unico settings, plain and Flow, each with its own token address,
    /// API address, JWT address and API key.
    /// </summary>
    public class ParametrosUnico
    {
        // ====================================================================
        #region Propriedades
        /// <summary>   
        /// Url de acesso do Token Unico.
        /// </summary> 
        public string URLUnicoAccessToken { get; set; }

        /// <summary>   
        /// Url de acesso do Token Unico Flow.
        /// </summary> 
        public string URLUnicoAccessTokenFlow { get; set; }

        /// <summary>
        /// Url de acesso do Api Unico.
        /// </summary>
        public string URLUnicoApi { get; set; }

        /// <summary>
        /// Url de acesso do Api Unico Flow.
        /// </summary>
        public string URLUnicoApiFlow { get; set; }

        /// <summary>
        /// Url de acesso do Api Jwt Unico.
        /// </summary>
        public string URLJWTApi { get; set; }

        /// <summary>
        /// Url de acesso do Api Jwt Unico Flow.
        /// </summary>
        public string URLJWTApiFlow { get; set; }

        /// <summary>
        /// ApiKey do Unico.
        /// </summary>
        public string ApiKeyUnico { get; set; }

        /// <summary>
        /// ApiKey do Unico Flow.
        /// </summary>
        public string ApiKeyUnicoFlow { get; set; }

        /// <summary>
        /// Nome Template do Unico.
        /// </summary>
        public string TemplateUnico { get; set; }

        /// <summary>
        /// Identificação da filial da Empresa no Unico.
        /// </summary>
        public string CompanyBranchId { get; set; }

        /// <summary>
        /// Url de acesso do Unico Sign.
        /// </summary>
        public string UrlUnicoSign { get; set; }
        #endregion
    }
    /// <summary>
    /// Holds the QiTech address and API key.
    /// </summary>
    public class ParametrosQiTech
    {
        /// <summary>
        /// Endereço da QiTech.
        /// </summary>
        public string URLQiTech { get; set; }

        /// <summary>
        /// ApiKey QiTech.
        /// </summary>
        public string ApiKeyQiTech { get; set; }
    }

    /// <summary>
    /// Holds the Rbm address and API key.
    /// </summary>
    public class ParametrosRbm
    {
        /// <summary>
        /// Endereço Rbm.
        /// </summary>
        public string UrlRbm { get; set; }

        /// <summary>
        /// Chave Api Rbm.
        /// </summary>
        public string ApiKeyRbm { get; set; }
    }

    /// <summary>
    /// Besides the address and key, holds a transfer rate stored as a double and the id of a bank
    /// account.
    /// </summary>
    public class ParametrosUy3
    {
        /// <summary>
        /// Endereço Uy3.
        /// </summary>
        public string UrlUy3 { get; set; }

        /// <summary>
        /// Chave Api Uy3.
        /// </summary>
        public string ApiKeyUy3 { get; set; }

        /// <summary>
        /// Taxa de transferência da Uy3.
        /// </summary>
        public double TaxaTransfer { get; set; }

        /// <summary>
        /// Id da conta bancária da Uy3.
        /// </summary>
        public string BankAccountId { get; set; }
    }

    /// <summary>
    /// Holds the QiSign address and two separate API keys.
    /// </summary>
    public class ParametrosQiSign
    {
        public string URLQiSign { get; set; }
        public string ApiKeyQiSign { get; set; }
        public string ApiKeyQiSign2 { get; set; }
    }

    /// <summary>
    /// Holds the D4Sign address, API key, encryption key and vault id.
    /// </summary>
    public class ParametrosD4sign
    {
        /// <summary>
        /// API D4Sign.
        /// </summary>
        public string URLD4Sign { get; set; }
        /// <summary>
        /// Chave Api D4Sign.
        /// </summary>
        public string APIKEYD4Sign { get; set; }
        /// <summary>
        /// Chave de Encriptação D4Sign.
        /// </summary>
        public string CryptKeyD4Sign { get; set; }
        /// <summary>
        /// ID do Cofre do D4Sign.
        /// </summary>
        public string IDCofreD4Sign { get; set; }
    }

    /// <summary>
    /// Holds the Caixa API address and key; ParametrosCaixaV1 keeps a separate set of settings.
    /// </summary>
    public class ParametrosCaixa
    {
        /// <summary>
        /// Endereço API Caixa.
        /// </summary>
        public string URLApiCaixa { get; set; }

        /// <summary>
        /// Chave Api Caixa.
        /// </summary>
        public string ApiKeyCaixa { get; set; }
    }

    /// <summary>
    /// Uses a separate token address with client id and secret, in addition to an API key.
    /// </summary>
    public class ParametrosCaixaV1
    {
        /// <summary>
        /// Endereço Serviço Caixa.
        /// </summary>
        public string URLServicoCaixa { get; set; }

        /// <summary>
        /// Endereço Autenticação Caixa.
        /// </summary>
        public string URLTokenCaixa { get; set; }

        /// <summary>
        /// Client Id Caixa.
        /// </summary>
        public string ClientIDCaixa { get; set; }

        /// <summary>
        /// Client Secret Caixa.
        /// </summary>
        public string ClientSecretCaixa { get; set; }

        /// <summary>
        /// Chave Api Caixa.
        /// </summary>
        public string APIKEYCaixa { get; set; }
    }

    /// <summary>
    /// Holds user and password as well as a token for Bigdata.
    /// </summary>
    public class ParametrosBigData
    {
        /// <summary>
        /// URL Bigdata.
        /// </summary>
        public string URLBigData { get; set; }

        /// <summary>
        /// Usuario Bigdata.
        /// </summary>
        public string UsuarioBigData { get; set; }

        /// <summary>
        /// Senha Bigdata.
        /// </summary>
        public string SenhaBigData { get; set; }

        /// <summary>
        /// Token Bigdata.
        /// </summary>
        public string TokenBigData { get; set; }
    }

    /// <summary>
    /// Holds two separate address groups: the KMargem and KDB addresses with client id, user and
    /// password, and the PWA address with its own API key.
    /// </summary>
    public class ParametrosKdb
    {
        public string URLKMargem { get; set; }
        public string URLKDB { get; set; }
        public string ClientIDKDB { get; set; }
        public string UsuarioKDB { get; set; }
        public string SenhaKDB { get; set; }
        public string URLPWAKDB { get; set; }
        public string ApiKeyPWAKDB { get; set; }
    }

    /// <summary>
    /// Holds the Vellevik API address and token.
    /// </summary>
    public class ParametrosVellevik
    {
        public string URLApiVellevik { get; set; }
        public string TokenVellevik { get; set; }
    }
}
