using System;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Dados genéricos de uma simulação de proposta.
    /// </summary>
    public sealed class PropostaSimulacaoDados
    {
        public DateTime DataBase { get; set; }
        public DateTime DataPrimeiroVencimento { get; set; }
        public DateTime DataUltimoVencimento { get; set; }
        public int IDTabela { get; set; }
        public int CodigoMatriz { get; set; }
        public int CodigoPromotora { get; set; }
        public int CodigoGerente { get; set; }
        public int CodigoOperador { get; set; }
        public int CodigoLoja { get; set; }
        public int CodigoEmpregador { get; set; }
        public int CodigoOrgao { get; set; }
        public double ValorSolicitado { get; set; }
        /// <summary>
        /// The simulation carries ValorIOC while the FGTS detail view names the same tax ValorIOF,
        /// so mapping between the two must pair them by meaning, not by name.
        /// </summary>
        public double ValorIOC { get; set; }
        public double ValorFinanciado { get; set; }
        public double ValorLiquidoCliente { get; set; }
        public double ValorParcela { get; set; }
        public double ValorBruto { get; set; }
        public double ValorCompra { get; set; }
        public double ValorRefin { get; set; }
        public double ValorTC { get; set; }
        public double ValorSeguro { get; set; }
        public double TaxaCliente_AM { get; set; }
        public double TaxaCliente_AA { get; set; }
        public double TaxaAP_AM { get; set; }
        public double TaxaAP_AA { get; set; }
        public double TaxaNominal_AM { get; set; }
        public double TaxaNominal_AA { get; set; }
        public double TaxaCET_AM { get; set; }
        public double TaxaCET_AA { get; set; }
        public int Prazo { get; set; }
        /// <summary>
        /// Defaults to an empty string, so a simulation that never sets it still carries a non-null
        /// value; the other string-free fields default to zero or DateTime.MinValue.
        /// </summary>
        public string NumeroCessao { get; set; } = string.Empty;
    }

    /// <summary>
    /// Resultado de consulta de proposta.
    /// </summary>
    public sealed class ConsultaPropostaResultado
    {
        /// <summary>
        /// Holds the entity types from the DML namespace directly, so a change to Proposta or
        /// PropostaSituacao changes this lookup result too.
        /// </summary>
        public Proposta Proposta { get; set; }
        public PropostaSituacao SituacaoAtual { get; set; }
        public string UltimaObservacao { get; set; }
    }

    /// <summary>
    /// Same three members as ConsultaPropostaResultado, kept as a separate type so the FGTS lookup
    /// can diverge without touching the generic one.
    /// </summary>
    public sealed class ConsultaPropostaFgtsResultado
    {
        public Proposta Proposta { get; set; }
        public PropostaSituacao SituacaoAtual { get; set; }
        public string UltimaObservacao { get; set; }
    }

    /// <summary>
    /// The numeric values are part of the contract; reordering or renumbering changes what any
    /// stored or serialized 0 or 1 means.
    /// </summary>
    public enum EsteiraTipoProduto
    {
        BPO = 0,
        SAASiape = 1,
    }

    /// <summary>
    /// Carries the file both as raw bytes and as Base64 text; nothing here keeps the two in step,
    /// nor ties Tamanho to either length, so callers decide which one is read.
    /// </summary>
    public sealed class DocumentoPropostaArquivo
    {
        public int NumeroProposta { get; set; }
        public string NomeArquivo { get; set; }
        public TipoDocumento TipoDocumento { get; set; }
        public TipoExtensaoArquivo ExtensaoArquivo { get; set; }
        /// <summary>
        /// An int, so a single file is capped at int.MaxValue bytes (about 2 GB).
        /// </summary>
        public int Tamanho { get; set; }
        public byte[] Arquivo { get; set; }
        public string ArquivoBase64 { get; set; }
    }

    /// <summary>
    /// Dados de entrada para validação básica de proposta genérica.
    /// </summary>
    public sealed class PropostaValidacaoDados
    {
        public int IDTabela { get; set; }
        public string CodigoTabela { get; set; }
        public int CodigoProduto { get; set; }
        public int CodigoMatriz { get; set; }
        public int CodigoPromotora { get; set; }
        public int CodigoGerente { get; set; }
        public int CodigoOperador { get; set; }
        public int CodigoLoja { get; set; }
        public int CodigoEmpregador { get; set; }
        public int CodigoOrgao { get; set; }
        public double TaxaCliente_AM { get; set; }
        public double TaxaCliente_AA { get; set; }
    }

    /// <summary>
    /// Resultado de simulação de proposta genérica.
    /// </summary>
    public sealed class PropostaSimulacaoResultado
    {
        public int IDTabela { get; set; }
        public string CodigoTabela { get; set; }
        public int CodigoProduto { get; set; }
        public int CodigoMatriz { get; set; }
        public int CodigoPromotora { get; set; }
        public int CodigoGerente { get; set; }
        public int CodigoOperador { get; set; }
        public int CodigoLoja { get; set; }
        public int CodigoEmpregador { get; set; }
        public int CodigoOrgao { get; set; }
        public double ValorSolicitado { get; set; }
        public double ValorIOC { get; set; }
        public double ValorFinanciado { get; set; }
        public double ValorTC { get; set; }
        public double ValorSeguro { get; set; }
        public int Prazo { get; set; }
        public double ValorParcela { get; set; }
        public double ValorBruto { get; set; }
        public DateTime DataBase { get; set; }
        public DateTime DataPrimeiroVencimento { get; set; }
        public DateTime DataUltimoVencimento { get; set; }
        public double ValorLiquidoCliente { get; set; }
        public double TaxaAP_AM { get; set; }
        public double TaxaAP_AA { get; set; }
        public double TaxaNominal_AM { get; set; }
        public double TaxaNominal_AA { get; set; }
        public double TaxaCliente_AM { get; set; }
        public double TaxaCliente_AA { get; set; }
        public double TaxaCET_AM { get; set; }
        public double TaxaCET_AA { get; set; }
        /// <summary>
        /// Liberacoes and Parcelas stay null unless the producer fills them; when Sucesso is false,
        /// read MensagemErro before trusting any value or collection.
        /// </summary>
        public Liberacoes Liberacoes { get; set; }
        public PropostaParcelas Parcelas { get; set; }
        /// <summary>
        /// Success flag for this result; FgtsWsSimulacaoResultado reports the same thing through a
        /// property named Status.
        /// </summary>
        public bool Sucesso { get; set; }
        public string MensagemErro { get; set; }
    }

    /// <summary>
    /// Mixes fields named in Portuguese with fields in English; the English ones sit next to
    /// DadosIntegracaoRaw and look like values read from the integration response, while
    /// ValorMargem and AvailableMarginAmount are separate properties with no shown rule linking
    /// them.
    /// </summary>
    public sealed class PrivadoMatriculaResultado
    {
        public string RegistrationNumber { get; set; }
        public string EmployerDocumentNumber { get; set; }
        public bool Elegivel { get; set; }
        public double ValorMargem { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add to it or loop over it without a null check
        /// unless a deserializer or caller replaces it with null.
        /// </summary>
        public System.Collections.Generic.List<string> Criticas { get; set; } = new System.Collections.Generic.List<string>();
        /// <summary>
        /// The nullable dates and the activity code let "not returned" stay apart from a real value
        /// instead of turning into DateTime.MinValue or 0.
        /// </summary>
        public DateTime? BirthDate { get; set; }
        public int? EconomicActivityCode { get; set; }
        public DateTime? EmployerActivityStartDate { get; set; }
        public DateTime? AdmissionDate { get; set; }
        public double AvailableMarginAmount { get; set; }
        /// <summary>
        /// One entry per allowed term with its maximum margin; it starts empty, and no uniqueness
        /// of Prazo is enforced here.
        /// </summary>
        public System.Collections.Generic.List<PrivadoRegraPrazoMargemResultado> PrazosMargem { get; set; } = new System.Collections.Generic.List<PrivadoRegraPrazoMargemResultado>();
        public string DadosIntegracaoRaw { get; set; }
    }

    /// <summary>
    /// One term-to-margin-limit pair inside PrazosMargem.
    /// </summary>
    public sealed class PrivadoRegraPrazoMargemResultado
    {
        public int Prazo { get; set; }
        public double ValorMaximoMargem { get; set; }
    }

    /// <summary>
    /// Autorizado and Pendente are independent bools, so nothing here stops both from being true or
    /// both false; consumers must define which state wins.
    /// </summary>
    public sealed class PrivadoAutorizacaoResultado
    {
        public int IdAutorizacao { get; set; }
        public string PermissionId { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// Non-nullable, so when no expiry is set it reads as DateTime.MinValue rather than null,
        /// and any expiry check must allow for that.
        /// </summary>
        public DateTime DataExpiracao { get; set; }
        public bool Autorizado { get; set; }
        public bool Pendente { get; set; }
        public string Layout { get; set; }
        /// <summary>
        /// Starts as an empty list, so an authorization with no registrations enumerates as empty
        /// instead of throwing.
        /// </summary>
        public System.Collections.Generic.List<PrivadoMatriculaResultado> Matriculas { get; set; } = new System.Collections.Generic.List<PrivadoMatriculaResultado>();
    }

    /// <summary>
    /// DTO estendido para consulta detalhada de proposta na esteira FGTS.
    /// Inclui campos específicos do processo FGTS que não estão em ConsultaPropostaFgtsResultado.
    /// </summary>
    public sealed class ConsultaPropostaFgtsDetalheResultado
    {
        /// <summary>
        /// Número da proposta na esteira
        /// </summary>
        public int NumeroProposta { get; set; }

        /// <summary>
        /// Número do contrato gerado na formalização
        /// </summary>
        public string NumeroContrato { get; set; }

        /// <summary>
        /// CPF do cliente
        /// </summary>
        public string CPF { get; set; }

        /// <summary>
        /// Nome completo do cliente
        /// </summary>
        public string NomeCliente { get; set; }

        /// <summary>
        /// Número da atividade atual na esteira
        /// </summary>
        public int NumeroAtividade { get; set; }

        /// <summary>
        /// Valor solicitado pelo cliente
        /// </summary>
        public double ValorSolicitado { get; set; }

        /// <summary>
        /// Valor do IOF
        /// </summary>
        public double ValorIOF { get; set; }

        /// <summary>
        /// Valor financiado
        /// </summary>
        public double ValorFinanciado { get; set; }

        /// <summary>
        /// Valor líquido a ser liberado para o cliente
        /// </summary>
        public double ValorLiquido { get; set; }

        /// <summary>
        /// Valor bruto
        /// </summary>
        public double ValorBruto { get; set; }

        /// <summary>
        /// Valor da Taxa de Cadastro
        /// </summary>
        public double ValorTC { get; set; }

        /// <summary>
        /// Valor do Seguro
        /// </summary>
        public double ValorSeguro { get; set; }

        /// <summary>
        /// Data base do financiamento
        /// </summary>
        public DateTime DataBase { get; set; }

        /// <summary>
        /// Descrição da atividade atual na esteira
        /// </summary>
        public string DescricaoAtividade { get; set; }

        /// <summary>
        /// Status atual da proposta na esteira
        /// </summary>
        public string StatusEsteira { get; set; }

        /// <summary>
        /// URL do documento de formalização
        /// </summary>
        public string UrlFormalizacao { get; set; }

        /// <summary>
        /// Data e hora de cadastro na esteira
        /// </summary>
        public DateTime DataEHoraCadastro { get; set; }

        /// <summary>
        /// Data e hora da última atualização de status
        /// </summary>
        public DateTime DataEHoraStatus { get; set; }

        /// <summary>
        /// URL do documento CCB assinado
        /// </summary>
        public string URLCCBAssinada { get; set; }

        /// <summary>
        /// Nome do usuário que digitou a proposta
        /// </summary>
        public string UsuarioDigitador { get; set; }

        /// <summary>
        /// Nome da promotora responsável pela proposta
        /// </summary>
        public string NomePromotora { get; set; }

        /// <summary>
        /// Código da tabela de financiamento utilizada
        /// </summary>
        public string CodigoTabelaFinanciamento { get; set; }

        /// <summary>
        /// Nome da tabela de financiamento utilizada
        /// </summary>
        public string NomeTabelaFinanciamento { get; set; }

        /// <summary>
        /// Última observação registrada na proposta
        /// </summary>
        public string UltimaObservacao { get; set; }
    }

    /// <summary>
    /// Field order differs from PropostaSimulacaoResultado but most names match; any mapping
    /// between the two should be done by name, not by position.
    /// </summary>
    public sealed class FgtsWsSimulacaoResultado
    {
        public double TaxaAP_AA { get; set; }
        public double TaxaAP_AM { get; set; }
        public double ValorIOC { get; set; }
        public DateTime DataBase { get; set; }
        public DateTime DataPrimeiroVencimento { get; set; }
        public DateTime DataUltimoVencimento { get; set; }
        public Liberacoes Liberacoes { get; set; }
        public PropostaParcelas Parcelas { get; set; }
        public int Prazo { get; set; }
        public double TaxaCET_AA { get; set; }
        public double TaxaCET_AM { get; set; }
        public double TaxaCliente_AM { get; set; }
        public double TaxaCliente_AA { get; set; }
        public double TaxaNominal_AM { get; set; }
        public double TaxaNominal_AA { get; set; }
        public double ValorBruto { get; set; }
        public double ValorFinanciado { get; set; }
        public double ValorLiquidoCliente { get; set; }
        public double ValorParcela { get; set; }
        public double ValorSeguro { get; set; }
        public double ValorSolicitado { get; set; }
        /// <summary>
        /// Plays the role that Sucesso plays in PropostaSimulacaoResultado; on false, MensagemErro
        /// carries the reason.
        /// </summary>
        public bool Status { get; set; }
        public string MensagemErro { get; set; }
    }
}
