/*
 * Manages an employer's refin/compra settings through DispatcherRefinCompra: value-range rules,
 * employers linked for refin consultation, cession rules and saldo/parcela rules, with each method
 * creating its own dispatcher. ValidaRegraRefinCompraSimProp reads the stored range rules and
 * either accepts a proposal or throws with the reason. Only
 * AlterarRegraSaldoValorParcelaRefinCompra runs its delete and inserts in a transaction; the other
 * replace operations call the dispatcher step by step.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
namespace IXTEREN.Consig.BLL
{
	public class BoEmpregadorRefinCompra
	{
		/// <summary>
		/// Stamps every item with pCodigoEmpregador, overwriting any code it held, and inserts it;
		/// existing rules are not deleted first.
		/// </summary>
		public void IncluirEmprRefinCompra(List<EmpregadorRefinCompra> pEmpregadorRefinCompraLista, int pCodigoEmpregador)
		{
			var dspRefinCompra = new DispatcherRefinCompra();
			foreach (EmpregadorRefinCompra empregadorRefinCompra in pEmpregadorRefinCompraLista)
			{
				empregadorRefinCompra.CodigoEmpregador = pCodigoEmpregador;
				dspRefinCompra.IncluirEmprRefinCompra(empregadorRefinCompra);
			}
		}

		public void IncluirEmprRefinCompra(EmpregadorRefinCompra pEmpregadorRefinCompra)
		{
			var dspRefinCompra = new DispatcherRefinCompra();
			dspRefinCompra.IncluirEmprRefinCompra(pEmpregadorRefinCompra);
		}

		public void ExcluirEmprRefinCompra(int pCodigoEmpregador)
		{
			var dspRefinCompra = new DispatcherRefinCompra();
			dspRefinCompra.ExcluirEmprRefinCompra(pCodigoEmpregador);
		}

		public EmpregadorRefinCompraLista ConsultarEmprRefinCompra(int pCodigoEmpregador)
		{
			var dspRefinCompra = new DispatcherRefinCompra();
			return dspRefinCompra.ConsultarEmprRefinCompra(pCodigoEmpregador);
		}

		/// <summary>
		/// Returns true or throws; false is never returned. E.g. financed 10000 with troco 1500
		/// gives 15.00%, accepted by a rule whose range holds 10000 with a ValorTrocoMinimo of at
		/// most 1500 and a PercentualTrocoMinimo of at most 15.
		/// </summary>
		public bool ValidaRegraRefinCompraSimProp(int pCodigoEmpregador, double pVlrFinanciado, double pVlrTroco)
		{
			bool existeRegra = false;
			var empRefinCompraL = ConsultarEmprRefinCompra(pCodigoEmpregador);

			if (empRefinCompraL != null && empRefinCompraL.Count > 0)
			{
				// First filter: rules whose financed-value range includes the proposal, both
				// bounds inclusive.
				var empRefinCompraF = empRefinCompraL.Where(a => a.ValorFinanciadoInicial <= pVlrFinanciado && a.ValorFinanciadoFinal >= pVlrFinanciado);
				// Troco as a percentage of the financed value, rounded to two places for
				// comparison with PercentualTrocoMinimo.
				double percTrocoProposta = Math.Round((pVlrTroco / pVlrFinanciado) * 100, 2);
				if (empRefinCompraF != null && empRefinCompraF.Count() > 0)
				{
					// Second filter: among those rules, one must accept both the absolute troco
					// and its percentage.
					var empRefinCompraT = empRefinCompraF.Where(a => a.ValorTrocoMinimo <= pVlrTroco && a.PercentualTrocoMinimo <= percTrocoProposta);

					if (empRefinCompraT != null && empRefinCompraT.Count() > 0)
					{
						existeRegra = true;
					}
					else
						throw new Exception("Não existe regra de Refin/Compra cadastrada no Empregador para o valor de troco da proposta! Troco minímo: " + Convert.ToString(pVlrTroco) + " Perc. minímo: " + Convert.ToString(percTrocoProposta) + "%");
				}
				else
					throw new Exception("Não existe regra de Refin/Compra cadastrada no Empregador para o valor financiado da proposta! Troco minímo: " + Convert.ToString(pVlrTroco) + " Perc. minímo: " + Convert.ToString(percTrocoProposta) + "%");
			}
			else
				throw new Exception("Favor cadastrar regras de Refin/Compra no Empregador!");

			return existeRegra;
		}

		public void IncluirEmpregadoresRefinConsulta(int pCodigoEmpregador, Empregadores pLista)
		{
			var dspRefinCompra = new DispatcherRefinCompra();

			// Replaces the list: all links of this employer are removed, then one link per entry
			// is added.
			dspRefinCompra.ExcluirEmpregadoresRefinConsulta(pCodigoEmpregador);
			foreach (Empregador empregador in pLista)
			{
				// Convert.ToInt32 turns a null Codigo into 0 and throws FormatException on
				// non-numeric text.
				dspRefinCompra.IncluirEmpregadoresRefinConsulta(pCodigoEmpregador, Convert.ToInt32(empregador.Codigo));
			}
		}

		public Empregadores ConsultarEmpregadoresRefinConsulta(int pCodigoEmpregador)
		{
			var dspRefinCompra = new DispatcherRefinCompra();
			return dspRefinCompra.ConsultarEmpregadoresRefinConsulta(pCodigoEmpregador);
		}

		public void IncluirRegraCessaoRefinCompra(List<RegraCessaoRefinCompra> pRegraCessaoRefinCompra, int pCodigoEmpregador)
		{
			var dspRefinCompra = new DispatcherRefinCompra();

			foreach (var regraCessaoRefinCompra in pRegraCessaoRefinCompra)
			{
				// A rule with a Codigo is deleted before the insert, so saving an existing rule
				// replaces it; rules without one are only inserted.
				if (regraCessaoRefinCompra.Codigo.HasValue)
				{
					ExcluirRegraCessaoRefinCompra(regraCessaoRefinCompra.Codigo.Value);
				}

				regraCessaoRefinCompra.CodigoEmpregador = pCodigoEmpregador;
				dspRefinCompra.IncluirRegraCessaoRefinCompra(regraCessaoRefinCompra);
			}
		}

		public void IncluirRegraCessaoRefinCompra(RegraCessaoRefinCompra pRegraCessaoRefinCompra)
		{
			var dspRefinCompra = new DispatcherRefinCompra();
			dspRefinCompra.IncluirRegraCessaoRefinCompra(pRegraCessaoRefinCompra);
		}

		public void ExcluirRegraCessaoRefinCompra(int pCodigo)
		{
			var dspRefinCompra = new DispatcherRefinCompra();
			dspRefinCompra.ExcluirRegraCessaoRefinCompra(pCodigo);
		}

		public RegraCessaoRefinCompraLista ConsultarRegrasCessaoRefinCompra(int pCodigoEmpregador)
		{
			var dspRefinCompra = new DispatcherRefinCompra();
			return dspRefinCompra.ConsultarRegraCessaoRefinCompra(pCodigoEmpregador);
		}

		public RegrasSaldoValorParcelaRefinCompra ConsultarRegraSaldoValorParcelaRefinCompra(int pCodigoEmpregador)
		{
			DispatcherRefinCompra dspRefinCompra = new DispatcherRefinCompra();
			return dspRefinCompra.ConsultarRegraSaldoValorParcelaRefinCompra(pCodigoEmpregador);
		}

		public void IncluirRegraSaldoValorParcelaRefinCompra(RegraSaldoValorParcelaRefinCompra pRegra)
		{
			DispatcherRefinCompra dspRefinCompra = new DispatcherRefinCompra();
			dspRefinCompra.IncluirRegraSaldoValorParcelaRefinCompra(pRegra);
		}

		public void ExcluirRegraSaldoValorParcelaRefinCompra(int pCodigoEmpregador)
		{
			DispatcherRefinCompra dspRefinCompra = new DispatcherRefinCompra();
			dspRefinCompra.ExcluirRegraSaldoValorParcelaRefinCompra(pCodigoEmpregador);
		}

		public void AlterarRegraSaldoValorParcelaRefinCompra(int pCodigoEmpregador, RegrasSaldoValorParcelaRefinCompra pRegras)
		{
			DispatcherTransacionalJD dispatcherTransacionalJD = new DispatcherTransacionalJD();
			DispatcherRefinCompra dspRefinCompra = new DispatcherRefinCompra();
			dispatcherTransacionalJD.AddDispatcher(dspRefinCompra);
			dispatcherTransacionalJD.BeginTrans();

			try
			{
				// The delete and the inserts share the transaction, so a failure restores the
				// previous rules; a null or empty list just clears them.
				dspRefinCompra.ExcluirRegraSaldoValorParcelaRefinCompra(pCodigoEmpregador);

				if (pRegras != null && pRegras.Count > 0)
				{
					foreach (var regra in pRegras)
					{
						// Each rule is inserted as given; its employer code is not set from
						// pCodigoEmpregador here.
						dspRefinCompra.IncluirRegraSaldoValorParcelaRefinCompra(regra);
					}
				}

				dispatcherTransacionalJD.Commit();
			}
			catch (Exception ex)
			{
				dispatcherTransacionalJD.Rollback();
				// Rolls back, then wraps the original message in a MsgErroException built from the
				// format string.
				throw new MsgErroException("Erro ao alterar as Regras de Saldo Vencido ou Valor de Parcela para Refin/Compra. Mensagem original: {0}", ex.Message);
			}
		}
	}
}
