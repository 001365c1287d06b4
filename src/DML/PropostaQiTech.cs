/*
 * Plain data holders with no behaviour, for proposal simulation inputs and results, proposal and
 * FGTS lookups, document attachments, private margin and authorization lookups, a margin-lookup
 * rule and a renegotiation record. Nothing is computed from anything else, so related figures stay
 * consistent only if whoever fills an object sets them together. The only defaults are an empty
 * string or an empty list on a few members, and everything else starts at its type default: null,
 * zero, false or DateTime.MinValue. Every class is sealed except RegraConsultaMargem and
 * RenegQiTech, and none of them is marked Serializable.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Flat set of simulation figures: dates, organisation codes, amounts, monthly and yearly
    /// rates, and the term in Prazo. For example, setting ValorParcela does not change ValorBruto
    /// or Prazo.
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
        public double ValorMargemDisponivel { get; set; }
        public double ValorSolicitado { get; set; }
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
        /// IDExterno and NumeroCessao start as empty strings, so a new instance never returns null
        /// for them. The other strings in this file start as null unless noted.
        /// </summary>
        public string IDExterno { get; set; } = string.Empty;
        public string NumeroCessao { get; set; } = string.Empty;
    }

    /// <summary>
    /// Groups the proposal, its current situation and its observations. All three start as null
    /// until they are assigned.
    /// </summary>
    public sealed class ConsultaPropostaResultado
    {
        public Proposta Proposta { get; set; }
        public PropostaSituacao SituacaoAtual { get; set; }
        public PropostasObservacao Observacoes { get; set; }
        /// <summary>
        /// Kept apart from Observacoes, and nothing here derives one from the other.
        /// </summary>
        public string UltimaObservacao { get; set; }
    }

    /// <summary>
    /// FGTS version of the lookup result, with the same fields except Observacoes.
    /// </summary>
    public sealed class ConsultaPropostaFgtsResultado
    {
        public Proposta Proposta { get; set; }
        public PropostaSituacao SituacaoAtual { get; set; }
        public string UltimaObservacao { get; set; }
    }

    /// <summary>
    /// Arquivo and ArquivoBase64 are independent properties, and nothing keeps them or Tamanho in
    /// step. A reader must know which one the producer filled.
    /// </summary>
    public sealed class DocumentoPropostaArquivo
    {
        public int NumeroProposta { get; set; }
        public string NomeArquivo { get; set; }
        public TiposConsig.TipoDocumento TipoDocumento { get; set; }
        public TiposConsig.TipoExtensaoArquivo ExtensaoArquivo { get; set; }
        public int Tamanho { get; set; }
        public byte[] Arquivo { get; set; }        
        public string ArquivoBase64 { get; set; }
    }

    /// <summary>
    /// Table, product and organisation keys plus the client rates and available margin used for
    /// validation.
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
        public double ValorMargemDisponivel { get; set; }
    }

    /// <summary>
    /// Holds the same keys as PropostaValidacaoDados together with the simulated figures and
    /// schedules. The outcome is reported through Sucesso and MensagemErro.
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
        public double ValorMargem { get; set; }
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
        public Liberacoes Liberacoes { get; set; }
        /// <summary>
        /// Starts as null, unlike the pre-built lists in the Privado result classes, so it must be
        /// assigned before Add is called.
        /// </summary>
        public List<Desembolso> CalendarioDesembolsos { get; set; }
        public PropostaParcelas Parcelas { get; set; }
        public string CodigoAutorizacao { get; set; }
        public string IDExterno { get; set; }
        /// <summary>
        /// Defaults to false, so a result that is never marked reads as a failure.
        /// </summary>
        public bool Sucesso { get; set; }
        public string MensagemErro { get; set; }
    }

    /// <summary>
    /// Resultado normalizado da consulta de margem privado.
    /// </summary>
    public sealed class PrivadoMatriculaResultado
    {
        public string RegistrationNumber { get; set; }
        public string EmployerDocumentNumber { get; set; }
        public bool Elegivel { get; set; }
        /// <summary>
        /// ValorMargem and AvailableMarginAmount are separate doubles, and nothing here links them.
        /// </summary>
        public double ValorMargem { get; set; }

        /// <summary>
        /// The nullable types let a missing value show as null instead of DateTime.MinValue or 0.
        /// </summary>
        public DateTime? BirthDate { get; set; }
        public int? EconomicActivityCode { get; set; }
        public DateTime? EmployerActivityStartDate { get; set; }
        public DateTime? AdmissionDate { get; set; }
        public double AvailableMarginAmount { get; set; }

        /// <summary>
        /// Starts as an empty list so entries can be added at once. The public setter can still
        /// replace it with null.
        /// </summary>
        public List<PrivadoRegraPrazoMargemResultado> PrazosMargem { get; set; } = new List<PrivadoRegraPrazoMargemResultado>();

        /// <summary>
        /// Also starts as an empty list, so an instance with no Criticas has a count of 0 rather
        /// than null.
        /// </summary>
        public List<string> Criticas { get; set; } = new List<string>();
        public string DadosIntegracaoRaw { get; set; }
    }

    public sealed class PrivadoRegraPrazoMargemResultado
    {
        /// <summary>
        /// Each entry pairs a term in Prazo with the ValorMaximoMargem allowed for it.
        /// </summary>
        public int Prazo { get; set; }
        public double ValorMaximoMargem { get; set; }
    }

    /// <summary>
    /// Resultado normalizado da consulta de autorização privada.
    /// </summary>
    public sealed class PrivadoAutorizacaoResultado
    {
        /// <summary>
        /// Autorizado, Pendente and Indisponivel are independent flags that all default to false.
        /// Nothing prevents more than one of them from being true.
        /// </summary>
        public int IdAutorizacao { get; set; }
        public string PermissionId { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// This date is not nullable, so if it is never set it reads as DateTime.MinValue.
        /// </summary>
        public DateTime DataExpiracao { get; set; }
        public bool Autorizado { get; set; }
        public bool Pendente { get; set; }
        public bool Indisponivel { get; set; }
        public string Layout { get; set; }
        /// <summary>
        /// Starts as an empty list, matching the lists in PrivadoMatriculaResultado.
        /// </summary>
        public List<PrivadoMatriculaResultado> Matriculas { get; set; } = new List<PrivadoMatriculaResultado>();
    }


    /// <summary>
    /// Resultado normalizado da consulta de detalhe da simulação FGTS.
    /// </summary>
    public sealed class ConsultaPropostaFgtsDetalheResultado
    {
        /// <summary>
        /// Flat detail record for one FGTS proposal, combining amounts, current workflow data,
        /// links and the last observation.
        /// </summary>
        public int NumeroProposta { get; set; }
        public string NumeroContrato { get; set; }
        public string CPF { get; set; }
        public string NomeCliente { get; set; }
        public int NumeroAtividade { get; set; }
        public double ValorSolicitado { get; set; }
        public double ValorIOF { get; set; }
        public double ValorFinanciado { get; set; }
        public double ValorLiquido { get; set; }
        public double ValorBruto { get; set; }
        public double ValorTC { get; set; }
        public double ValorSeguro { get; set; }
        public DateTime DataBase { get; set; }
        public string DescricaoAtividade { get; set; }
        public string StatusEsteira { get; set; }
        public string UrlFormalizacao { get; set; }
        /// <summary>
        /// Both timestamps are non-nullable and read as DateTime.MinValue when they are never
        /// filled.
        /// </summary>
        public DateTime DataEHoraCadastro { get; set; }
        public DateTime DataEHoraStatus { get; set; }
        public string URLCCBAssinada { get; set; }
        public string UsuarioDigitador { get; set; }
        public string NomePromotora { get; set; }
        public string CodigoTabelaFinanciamento { get; set; }
        public string NomeTabelaFinanciamento { get; set; }
        public string UltimaObservacao { get; set; }
    }

    /// <summary>
    /// Resultado normalizado da simulação FGTS.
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
        /// Status defaults to false and MensagemErro to an empty string, so a fresh instance reads
        /// as failed with an empty message.
        /// </summary>
        public bool Status { get; set; }
        public string MensagemErro { get; set; } = string.Empty;
    }

    public class RegraConsultaMargem
    {
        public string Layout { get; set; }
        public bool Ativa { get; set; }
        /// <summary>
        /// Uses decimal, while the amounts in the other classes here use double.
        /// </summary>
        public decimal PercentualMinimo { get; set; }
        public int FranquiaDiaria { get; set; }
    }

    /// <summary>
    /// Not sealed, unlike the result classes above. JsonRetorno is kept as a plain string next to
    /// the parsed fields.
    /// </summary>
    public class RenegQiTech
    {
        public string ChaveConsulta { get; set; }
        public string CPF { get; set; }
        public string NumeroOperacao { get; set; }
        public DateTime DataReferencia { get; set; }
        public DateTime DataVencimento { get; set; }
        public double ValorReneg { get; set; }
        public string LinhaDigitavel { get; set; }
        public string QrCode { get; set; }
        public bool PagamentoPendente { get; set; }
        public string JsonRetorno { get; set; }
        public string LoginCadastro { get; set; }
    }

}
