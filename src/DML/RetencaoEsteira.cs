/*
 * Serializable data record describing a proposal: client identity, parcel count and amounts,
 * registration, request, deadline and status dates, its status, and the promoter, store, employer
 * and interested bank it relates to, plus a list type that groups such records.
 */
using IXTEREN.Util.DML;
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
	[Serializable]
	public class RetencaoEsteira
	{
		public int NumeroProposta { get; set; }
		public string CPFCliente { get; set; }
		public string NomeCliente { get; set; }
		public string MatriculaCliente { get; set; }
		public int QuantidadeDeParcelas { get; set; }
		public double ValorParcela { get; set; }
		public double ValorOperacao { get; set; }
		public double SaldoDevedor { get; set; }
		public DateTime DataDeCadastro { get; set; }
		public DateTime DataDeSolicitacao { get; set; }
		public DateTime DataLimite { get; set; }
		public DateTime DataSituacao { get; set; }
		/// <summary>
		/// Status is held both as a TiposConsig.TipoSituacaoPropostaRetencao value and as free text
		/// in SituacaoPropostaString; nothing here keeps the two in step.
		/// </summary>
		public TiposConsig.TipoSituacaoPropostaRetencao SituacaoRetencao { get; set; }
		public string SituacaoPropostaString { get; set; }
		public string DescricaoAtividade { get; set; }
		//Promotora
		public int CodigoPromotora { get; set; }
		public string NomePromotora { get; set; }
		//Loja
		public int CodigoLoja { get; set; }
		public string NomeLoja { get; set; }
		//Empregador
		public int CodigoEmpregador { get; set; }
		public string NomeEmpregador { get; set; }
		//Banco Interessado
		public string CodigoBancoInteressado { get; set; }
		public string NomeBancoInteressado { get; set; }
		public int NumeroPropostaOriginal { get; set; }
	}

	/// <summary>
	/// The list constructor copies the given elements into a new list, so later changes to pList
	/// are not reflected, and passing null throws ArgumentNullException.
	/// </summary>
	[Serializable]
	public class PropostasRetencaoEsteira : List<RetencaoEsteira>
	{
		public PropostasRetencaoEsteira() { }
		public PropostasRetencaoEsteira(List<RetencaoEsteira> pList) : base(pList) { }
	}
}
