/*
 * A flat row with no behaviour that joins a proposal with its client, employer, promoter, pipeline
 * activity and release history, plus a list type for such rows. Internal keys are ints, while
 * numbers coming from outside systems are strings. Situations and types use TiposConsig enums.
 * [Serializable] marks the whole object for runtime serialization; nothing here uses DataContract.
 */
using System;
using System.Collections.Generic;

using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Linha da esteira de propostas (consignado, FGTS ou clube de benefícios): a proposta com
    /// cliente, valores, situação e a atividade da esteira em que se encontra.
    /// </summary>
    [Serializable]
    public class PropostaEsteira
    {
        public int NumeroProposta { get; set; }

        public int NumeroLote { get; set; }

        /// <summary>
        /// The external proposal number, kept as text next to the int NumeroProposta.
        /// </summary>
        public string NumeroPropostaExterno { get; set; }

        public int CodigoCliente { get; set; }

        public int CodigoProponente { get; set; }

        public int CodigoEsteira { get; set; }

        public string NomeCliente { get; set; }

        public string CPFCliente { get; set; }

        public string RazaoSocial { get; set; }

        public string CNPJEmpresa { get; set; }

        public string NumeroBeneficio { get; set; }

        public string IDExterno { get; set; }

        public string NumeroContrato { get; set; }

        public string NumeroOperacaoConsignada { get; set; }

        public string NumeroADE { get; set; }

        public string NumeroTabela { get; set; }

        public double ValorSolicitado { get; set; }

        public double ValorFinanciado { get; set; }

        public double ValorLiquidoCliente { get; set; }

        public int Prazo { get; set; }

        public double ValorParcela { get; set; }

        /// <summary>
        /// Not nullable, so an unset date stays DateTime.MinValue.
        /// </summary>
        public DateTime DataUltimoVencimento { get; set; }

        /// <summary>
        /// Enum form of the situation; nothing in this class keeps it in step with
        /// SituacaoPropostaString below.
        /// </summary>
        public TiposConsig.TipoSituacaoProposta SituacaoProposta { get; set; }

        /// <summary>
        /// Situation code as stored.
        /// </summary>
        public string SituacaoPropostaString { get; set; }

        public DateTime DataCadastro { get; set; }

        public DateTime DataAlteracao { get; set; }

        public string LoginUsuario { get; set; }

        public string NomeUsuario { get; set; }

        public int NumeroAtividade { get; set; }

        public string DescricaoAtividade { get; set; }

        public string DescricaoVisualizacaoExterna { get; set; }

        /// <summary>
        /// A flag only; nothing in this class filters on it.
        /// </summary>
        public bool OcultaUsuarioExterno { get; set; }

        public int FaseEsteira { get; set; }

        public TiposConsig.ProcessoEsteira ProcessoEsteira { get; set; }

        public int CodigoEmpregador { get; set; }

        public string NomeEmpregador { get; set; }

        public int CodigoPromotora { get; set; }

        public string NomePromotora { get; set; }

        public TiposConsig.TipoProposta TipoProposta { get; set; }

        public string TipoPropostaDescricao { get; set; }

        public string NomeClubeBeneficios { get; set; }

        /// <summary>
        /// Not nullable, like the other dates; unlike DataDesembolso, no placeholder value is
        /// documented for it.
        /// </summary>
        public DateTime DataVencimentoBoleto { get; set; }

        /// <summary>
        /// Constantes.DataIndeterminada when the proposal has no disbursement date.
        /// </summary>
        public DateTime DataDesembolso { get; set; }

        /// <summary>
        /// Constantes.DataIndeterminada when the proposal has no formalization deadline.
        /// </summary>
        public DateTime DataLimiteFormalizacao { get; set; }

        public string URLFormalizacao { get; set; }

        public string CodigoHistoricoLiberacao { get; set; }

        public string DescricaoHistoricoLiberacao { get; set; }

        /// <summary>
        /// Comes from IXTEREN.Padrao.Tipos; it is the only member typed from there other than
        /// through TiposConsig.
        /// </summary>
        public LayoutConsignacao LayoutConsignacao { get; set; }
    }

    /// <summary>
    /// Lista de propostas da esteira.
    /// </summary>
    [Serializable]
    public class PropostasEsteira : List<PropostaEsteira>
    {
        /// <summary>
        /// Parameterless constructor, so the list starts empty.
        /// </summary>
        public PropostasEsteira() { }
    }
}
