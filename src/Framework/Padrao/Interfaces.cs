/*
 * Declares the contracts shared by the payroll-loan models and services: read-only consignment
 * data, the log-level rule, the margin-consultation record, and service calls that look up a
 * proposal's instalments, pipeline activity or formalization record. Several interfaces declare no
 * members and only tag a type. BaseGestoraMargem and RegraLogApi implement the data shapes as
 * plain properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Acesso.DML;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Padrao.Interfaces
{
    /// <summary>A class that gives its records as a DataSet for CSV export.</summary>
    public interface IExtrairDadosCSV
    {
        DataSet GetDataSetToCSV(string pLoginUsuario);
    }

    /// <summary>
    /// Every member is a getter, so an implementer decides how and when the values are filled.
    /// </summary>
    public interface IDadosConsignacao
    {
        int IDTipoProduto { get; }
        int CodMargem { get; }
        string CodVerba { get; }
        string CodServico { get; }
        string CodConvenio { get; }
        string CodCliente { get; }
        string UsuarioConvenio { get; }
        string SenhaConvenio { get; }
        string CodExtra { get; }
        string ParamExtra { get; }
        string ValorExtra { get; }
    }

    public interface IRegraLogApi
    {
        string Endpoint { get; set; }
        int Nivel { get; set; }
    }

    /// <summary>
    /// Mutable record of one margin consultation. Gestora, TipoServico and StatusMargem are enums
    /// whose attribute text, not the member name, is the stored form.
    /// </summary>
    public interface IGestoraMargem
    {
        int Id { get; set; }
        string LoginUsuario { get; set; }
        string IP { get; set; }
        string CPF { get; set; }
        string ServMatri { get; set; }
        ProcessadoraMargem Gestora { get; set; }
        TipoServicoGestora TipoServico { get; set; }
        double Margem { get; set; }
        string TipoMargem { get; set; }
        int CodEmpr { get; set; }
        int CodigoPromotora { get; set; }
        int CodigoRetornoAPI { get; set; }
        bool StatusRequest { get; set; }
        DateTime DataConsulta { get; set; }
        TipoStatusMargem StatusMargem { get; set; }
    }

    public interface IGestoraMargemRepository
    {
    }

    public interface IGestoraMargemService
    {
    }

    public interface IBaseProposta
    {
    }

    public interface IPropostaParcela
    {
    }

    public interface ILogWebHookModel
    {
    }

    public interface ITelefoneModel
    {
    }

    public interface IAtividadeEsteira
    {
    }

    public interface IBaseCliente
    {
    }

    public interface IEmpregador
    {
    }

    public interface IOrigem
    {
        TiposAcesso.TipoOrigem Tipo { get; }
    }

    public interface IClienteService
    {
    }

    public interface IEsteiraService
    {
        /// <summary>
        /// Keyed by the integer proposal number. ConsultarPropostaIDFormalizacao in
        /// IPropostaService is keyed by a string formalization id instead.
        /// </summary>
        IAtividadeEsteira ConsultarAtividadeEsteiraProposta(int pNumeroProposta);
    }

    public interface IPropostaService
    {
        /// <summary>
        /// Returns every instalment of the proposal as a sequence rather than a single record.
        /// </summary>
        IEnumerable<IPropostaParcela> ConsultarParcelas(int pNumeroProposta);

        IBaseProposta ConsultarPropostaIDFormalizacao(string pIdFormalizacao);
    }

    public interface IPropostaSituacaoService
    {
    }

    public interface ILogApiService
    {
    }

    /// <summary>Marks a service registered with a transient lifetime.</summary>
    public interface ITransient
    {
    }
}
