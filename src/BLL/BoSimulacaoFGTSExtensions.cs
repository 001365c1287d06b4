/*
 * Turns a lender's simulation response into the domain Simulacao. Disbursement options are sorted
 * by disbursed amount, and the one with the smallest amount supplies the dates, rates, values,
 * fees and installments. DataBase is the only value taken from all options. When data or its
 * option list is missing or empty, the result only has its Taxa and Cet containers and default
 * values.
 */
using IXTEREN.Calculos.DML;
using IXTEREN.Consig.DML;
using IXTEREN.Util.DML;
using System;
using System.Collections.Generic;
using System.Linq;
using TipoCalculoDespesa = IXTEREN.Util.DML.JDEnum.TipoCalculoDespesa;

namespace IXTEREN.Consig.BLL
{
	/// <summary>
	/// Holds extension methods that map lender response types onto Consig domain objects.
	/// </summary>
	public static class BoSimulacaoFGTSExtensions
	{
		///<summary>Conversor de simulação</summary>
		public static Simulacao ToSimulacaoIXTEREN(this QiTechResponseSimulacao pResponseSimulacao)
		{
			// Taxa and Cet are created up front, so the result for empty input still has them, and
			// the CET assignments further down can write straight into Cet.
			Simulacao oSimulacao = new Simulacao() { Taxa = new TaxaJuros() { Cet = new TaxaMesAno() } };

			//Somente um resultado!!!!!
			if (pResponseSimulacao.data is object && pResponseSimulacao.data.disbursement_options is object && pResponseSimulacao.data.disbursement_options.Count > 0)
			{
				//Ordenando dos valores liberados
				List<QiTechResponseSimulacaoDataDisbursementOptions> aDisbursementOptions = pResponseSimulacao.data.disbursement_options.OrderBy(a => a.disbursed_issue_amount).ToList();

				//Data entrada
				oSimulacao.DataBase = aDisbursementOptions.Min(a => Convert.ToDateTime(a.disbursement_date));
				//Prazo
				oSimulacao.Prazo = aDisbursementOptions[0].installments.Sum(a => a.calendar_days);

				//Dados da aprovação - O primeiro
				QiTechResponseSimulacaoDataDisbursementOptions oFinancialSummary = aDisbursementOptions[0];
				// DataEntrada uses the chosen option's own date. It can be later than DataBase,
				// which is the earliest disbursement date across every option.
				oSimulacao.DataEntrada = Convert.ToDateTime(oFinancialSummary.disbursement_date);
				oSimulacao.Vencimento1oData = Convert.ToDateTime(oFinancialSummary.first_due_date);
				//Somente para o resumo da tela
				oSimulacao.VencimentoUltimoData = oFinancialSummary.installments.Max(a => Convert.ToDateTime(a.due_date));


				// -- Dados das taxas
				oSimulacao.Taxa.Cet.Ano = oFinancialSummary.annual_cet * 100;
				// The lender sends rates as fractions, so they are scaled to percent: 0.0179
				// becomes 1.79. CET values are kept unrounded, while the contract rates below are
				// rounded to 6 decimals.
				oSimulacao.Taxa.Cet.Mes = oFinancialSummary.cet * 100;
				oSimulacao.Taxa.Cl.Ano = Math.Round(pResponseSimulacao.data.prefixed_interest_rate.annual_rate * 100, 6);
				oSimulacao.Taxa.Cl.Mes = Math.Round(pResponseSimulacao.data.prefixed_interest_rate.monthly_rate * 100, 6);
				// Ap repeats the same prefixed rates as Cl, and TaxaTir takes the annual one.
				oSimulacao.Taxa.Ap.Ano = Math.Round(pResponseSimulacao.data.prefixed_interest_rate.annual_rate * 100, 6);
				oSimulacao.Taxa.Ap.Mes = Math.Round(pResponseSimulacao.data.prefixed_interest_rate.monthly_rate * 100, 6);
				oSimulacao.TaxaTir = Math.Round(pResponseSimulacao.data.prefixed_interest_rate.annual_rate * 100, 6);

				// -- Dados simulados
				oSimulacao.ValorPrincipal = Math.Round(oFinancialSummary.issue_amount, 2);
				// disbursed_issue_amount is the sort key, so ValorFinanciado is the lowest
				// disbursed amount among the options.
				oSimulacao.ValorFinanciado = oFinancialSummary.disbursed_issue_amount;

				// The final disbursement amount is used when present. Otherwise ValorLiquido falls
				// back to the disbursed issue amount.
				if (oFinancialSummary.final_disbursement_amount.HasValue) { oSimulacao.ValorLiquido = oFinancialSummary.final_disbursement_amount.Value; }
				else { oSimulacao.ValorLiquido = oFinancialSummary.disbursed_issue_amount; }

				// The gross value adds the total prefixed interest to the issue amount. For
				// example, 1000.00 + 350.456 gives 1350.456, which rounds to 1350.46.
				oSimulacao.ValorBruto = Math.Round(oFinancialSummary.issue_amount + oFinancialSummary.total_pre_fixed_amount, 2); //Não confundir com o financiado.
				oSimulacao.ValorIOC = oFinancialSummary.iof_amount;

				oSimulacao.QuantidadeParcelas = oFinancialSummary.installments.Count;

				// Despesas is always replaced with a new collection, so fees are only ever
				// appended by the two loops below.
				oSimulacao.Despesas = new Despesas();
				//contract_fees do mas, a despesa é agregada na simulação
				if (oFinancialSummary.contract_fees != null && oFinancialSummary.contract_fees.Count > 0)
				{
					// Fee types are matched by exact, case-sensitive string. tac and ted_fee
					// become fixed expenses, the two insurance premium types become Seguro, and
					// any other type is dropped. Every kept fee is financed and debited, never
					// exempted.
					for (int i = 0; i < oFinancialSummary.contract_fees.Count; i++)
					{
						//Somente Tac e seguros
						if (oFinancialSummary.contract_fees[i].fee_type == "tac" || oFinancialSummary.contract_fees[i].fee_type == "ted_fee")
						{
							oSimulacao.Despesas.Add(new Despesa()
							{
								Valor = oFinancialSummary.contract_fees[i].fee_amount,
								Isentar = false, //Bug do fee zero QI
								TipoCalculo = TipoCalculoDespesa.Fixo,
								Financia = true,
								Debita = true
							});
						}
						//Somente Tac e seguros
						else if (oFinancialSummary.contract_fees[i].fee_type == "insurance_premium" || oFinancialSummary.contract_fees[i].fee_type == "insurance_premium_qi")
						{
							oSimulacao.Despesas.Add(new Despesa()
							{
								Valor = oFinancialSummary.contract_fees[i].fee_amount,
								Isentar = false, //Bug do fee zero QI
								TipoCalculo = TipoCalculoDespesa.Seguro,
								Financia = true,
								Debita = true
							});
						}
					}
				}
				//External Fees do mas, a despesa é agregada na simulação
				if (oFinancialSummary.external_contract_fees != null && oFinancialSummary.external_contract_fees.Count > 0)
				{
					// External fees use the same mapping and go after the contract fees in the
					// same list. A fee present in both lists is added twice.
					foreach (QiTechResponseSimulacaoExternalFees fee in oFinancialSummary.external_contract_fees)
					{
						//Somente Tac e seguros
						if (fee.fee_type == "tac" || fee.fee_type == "ted_fee")
						{
							oSimulacao.Despesas.Add(new Despesa()
							{
								Valor = fee.fee_amount,
								Isentar = false, //Bug do fee zero QI
								TipoCalculo = TipoCalculoDespesa.Fixo,
								Financia = true,
								Debita = true
							});
						}
						//Somente Tac e seguros
						else if (fee.fee_type == "insurance_premium" || fee.fee_type == "insurance_premium_qi")
						{
							oSimulacao.Despesas.Add(new Despesa()
							{
								Valor = fee.fee_amount,
								Isentar = false, //Bug do fee zero QI
								TipoCalculo = TipoCalculoDespesa.Seguro,
								Financia = true,
								Debita = true
							});
						}
					}
				}


				// ValorParcela comes from the first installment in response order, not from the
				// lowest installment number.
				oSimulacao.Parcelas = new Parcelas();
				//Preenchendo os do 1 resultado
				oSimulacao.ValorParcela = oFinancialSummary.installments.FirstOrDefault().total_amount;
				//Preenchendo as parcelas Tabela prove
				foreach (QiTechResponseSimulacaoInstallments oParcela in oFinancialSummary.installments)
				{
					// Each installment's amounts are rounded to 2 decimals. Its interest period
					// runs from the option's disbursement date to its own due date, so Datajuros1
					// is the same for every installment.
					oSimulacao.Parcelas.Add(new Parcela()
					{
						Numero = oParcela.installment_number,
						DataVencimento = Convert.ToDateTime(oParcela.due_date),
						PrincipalParcela = Math.Round(oParcela.principal_amortization_amount, 2),
						JurosParcela = Math.Round(oParcela.pre_fixed_amount, 2),
						ValorParcela = Math.Round(oParcela.total_amount, 2),
						Datajuros1 = Convert.ToDateTime(oFinancialSummary.disbursement_date),
						Datajuros2 = Convert.ToDateTime(oParcela.due_date)
					});
				}

				//QI Simulação. Opção de código de autorização
				oSimulacao.CodigoAutorizacao = pResponseSimulacao.data.requester_key;

			}

			// A new object is returned on every call, filled or not.
			return oSimulacao;
		}

	}
}
