/*
 * Holds rules that pair a closed value range with a parcel increase percentage, and picks the rule
 * that applies to a contract. Each rule's range applies either to the outstanding balance or to
 * the parcel value, depending on its calculation type. RetornaRegra tries the balance first and
 * falls back to the parcel value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXTEREN.Consig.DML
{
	[Serializable]
	public class RegraSaldoValorParcelaRefinCompra
	{
		public int CodigoEmpregador {get;set;}
		public int? IndexGrid { get; set; }
		public TiposConsig.TipoCalculoRegrasSaldoValorParcela TipoCalculoRegrasSaldoValorParcela { get; set; }
		public double ValorInicial { get; set; }
		public double ValorFinal { get; set; }
		public double PercentualAumentoParcela { get; set; }
	}


	[Serializable]
	public class RegrasSaldoValorParcelaRefinCompra : List<RegraSaldoValorParcelaRefinCompra>
	{
		public RegrasSaldoValorParcelaRefinCompra() { }            
		public RegrasSaldoValorParcelaRefinCompra(List<RegraSaldoValorParcelaRefinCompra> pList) : base(pList) { }

		public RegraSaldoValorParcelaRefinCompra RetornaRegraSaldoDevedor(double pSaldoContrato)
		{
			// The first matching rule in list order wins, so overlapping ranges are resolved by
			// position. Zero or negative amounts never match, even if a range covers them.
			return this.FirstOrDefault(x => x.TipoCalculoRegrasSaldoValorParcela == TiposConsig.TipoCalculoRegrasSaldoValorParcela.SaldoDevedor && pSaldoContrato >= x.ValorInicial && pSaldoContrato <= x.ValorFinal && pSaldoContrato > 0);
		}

		public RegraSaldoValorParcelaRefinCompra RetornaRegraValorParcela(double pValorParcela)
		{
			return this.FirstOrDefault(x => x.TipoCalculoRegrasSaldoValorParcela == TiposConsig.TipoCalculoRegrasSaldoValorParcela.ValorParcela && pValorParcela >= x.ValorInicial && pValorParcela <= x.ValorFinal && pValorParcela > 0);
		}

		public RegraSaldoValorParcelaRefinCompra RetornaRegra(double pSaldoContrato, double pValorParcela)
		{
			RegraSaldoValorParcelaRefinCompra regraASerUsada = RetornaRegraSaldoDevedor(pSaldoContrato);

			if(regraASerUsada != null)
			{
				return regraASerUsada;
			}

			// Returns null when neither lookup finds a rule.
			return RetornaRegraValorParcela(pValorParcela);
		}

	}
}
