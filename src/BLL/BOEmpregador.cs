/*
 * Business layer for employers: most methods pass their arguments straight to the
 * DispatcherEmpregador held in _dspEmpr, while the long-argument Incluir and Alterar overloads
 * first pack their values into an Empregador. Replacing an employer's promoter links or
 * consignment data works differently. It creates a fresh dispatcher, enlists it in a
 * DispatcherTransacionalJD and runs delete-then-insert between BeginTrans and Commit, rolling back
 * on any exception. The disbursement section works out how many days remain before the employer's
 * next cut-off day, bounded by QuantidadeMaximaDiasDesembolso, and turns that count into a date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Clientes;
using IXTEREN.Back.DML;
using IXTEREN.Calculos;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util;

namespace IXTEREN.Consig.BLL
{
	public class BoEmpregador : IExtrairDadosCSV
	{
		#region Variáveis Globais

		/// <summary>
		/// Used by every non-transactional method in this class; it is never added to a
		/// DispatcherTransacionalJD, so the transactional methods build their own dispatcher
		/// instead.
		/// </summary>
		private readonly DispatcherEmpregador _dspEmpr;

		#endregion

		#region Construtores

		public BoEmpregador()
		{
			_dspEmpr = new DispatcherEmpregador();
		}

		#endregion

		#region Método(s) Manipuladores

		public string ConsultarDescricaoEmpregador(int pCodigoEmpregador)
		{
			return _dspEmpr.ConsultarDescricaoEmpregador(pCodigoEmpregador);
		}

		public int IncluirEmpregador(Empregador empregador)
		{
			return _dspEmpr.IncluirEmpregador(empregador);
		}

		/// <summary>
		/// Packs the arguments into an Empregador with no Codigo and delegates to the dispatcher;
		/// the int result is passed back unchanged.
		/// </summary>
		public int IncluirEmpregador(LayoutConsignacao pLayoutConsig, string pNomeEmpregador, string pCNPJ,
			double pPercentualMargem, double pValorMinimoParcela, double pValorMaximoParcela,
			int pDiaCorte, int pDiaVencimento, int pFaixaCarencia, bool pConsultaMargem, bool pReservaMargem,
			int pTamanhoMatricula, string pCodigoExterno, string pCodigoConvenioRefin, string pCodigoBancoRetencao,
			int pQuantidadeDeContratos, int pQtdeParcPagasRefinCompra,
			double pPorcentagemParcelasPagasRefin, bool pCompletarMatricula, int pPrazoMaximo)
		{
			Empregador empregador = new Empregador
			{
				LayoutConsignacao = pLayoutConsig,
				NomeEmpregador = pNomeEmpregador,
				CNPJ = pCNPJ,
				PercentualMargem = pPercentualMargem,
				ValorMinimoParcela = pValorMinimoParcela,
				ValorMaximoParcela = pValorMaximoParcela,
				DiaCorte = pDiaCorte,
				DiaVencimento = pDiaVencimento,
				FaixaDeCarencia = pFaixaCarencia,
				PossuiConsultaMargem = pConsultaMargem,
				PossuiReservaMargem = pReservaMargem,
				TamanhoMatricula = pTamanhoMatricula,
				CodigoExterno = pCodigoExterno,
				CodigoConvenioRefin = pCodigoConvenioRefin,
				CodigoBancoRetencao = pCodigoBancoRetencao,
				QuantidadeDeContratos = pQuantidadeDeContratos,
				QtdeParcPagasRefinCompra = pQtdeParcPagasRefinCompra,
				PercParcPagasRefin = pPorcentagemParcelasPagasRefin,
				CompletarMatricula = pCompletarMatricula,
				PrazoMaximo = pPrazoMaximo
			};
			return _dspEmpr.IncluirEmpregador(empregador);
		}

		public void AlterarEmpregador(Empregador empregador)
		{
			_dspEmpr.AlterarEmpregador(empregador);
		}

		/// <summary>
		/// Same mapping as the insert overload plus Codigo, which is taken as a string here while
		/// the lookup methods take int codes.
		/// </summary>
		public void AlterarEmpregador(string pCodigoEmpregador, LayoutConsignacao pLayoutConsig, string pNomeEmpregador,
			string pCNPJ, double pPercentualMargem, double pValorMinimoParcela, double pValorMaximoParcela,
			int pDiaCorte, int pDiaVencimento, int pFaixaCarencia, bool pConsultaMargem, bool pReservaMargem,
			int pTamanhoMatricula, string pCodigoExterno, string pCodigoConvenioRefin, string pCodigoBancoRetencao,
			int pQuantidadeDeContratos, int pQtdeParcPagasRefinCompra,
			double pPorcentagemParcelasPagasRefin, bool pCompletarMatricula, int pPrazoMaximo)
		{
			Empregador empregador = new Empregador
			{
				Codigo = pCodigoEmpregador,
				LayoutConsignacao = pLayoutConsig,
				NomeEmpregador = pNomeEmpregador,
				CNPJ = pCNPJ,
				PercentualMargem = pPercentualMargem,
				ValorMinimoParcela = pValorMinimoParcela,
				ValorMaximoParcela = pValorMaximoParcela,
				DiaCorte = pDiaCorte,
				DiaVencimento = pDiaVencimento,
				FaixaDeCarencia = pFaixaCarencia,
				PossuiConsultaMargem = pConsultaMargem,
				PossuiReservaMargem = pReservaMargem,
				TamanhoMatricula = pTamanhoMatricula,
				CodigoExterno = pCodigoExterno,
				CodigoConvenioRefin = pCodigoConvenioRefin,
				CodigoBancoRetencao = pCodigoBancoRetencao,
				QuantidadeDeContratos = pQuantidadeDeContratos,
				QtdeParcPagasRefinCompra = pQtdeParcPagasRefinCompra,
				PercParcPagasRefin = pPorcentagemParcelasPagasRefin,
				CompletarMatricula = pCompletarMatricula,
				PrazoMaximo = pPrazoMaximo
			};
			_dspEmpr.AlterarEmpregador(empregador);
		}
		public Empregadores ConsultarEmpregadorLista(TipoSituacao pStatus)
		{
			return _dspEmpr.ConsultarEmpregadorLista(pStatus);
		}

		public Empregadores ConsultarEmpregador_ListaPaginada(string pFiltroNome, int pStartRow, int pMaxRows)
		{
			return _dspEmpr.ConsultarEmpregador_ListaPaginada(pFiltroNome, pStartRow, pMaxRows);
		}

		public int ConsultarEmpregador_QtdListaPaginada(string pFiltroNome)
		{
			return _dspEmpr.ConsultarEmpregador_QtdListaPaginada(pFiltroNome);
		}

		public Empregador ConsultarEmpregador(int pCodigoEmpregador)
		{
			return _dspEmpr.ConsultarEmpregador(pCodigoEmpregador);
		}

		public Empregadores ConsultarEmpregador_CodigoExterno(string pCodigoExterno)
		{
			return _dspEmpr.ConsultarEmpregador_CodigoExterno(pCodigoExterno);
		}

		public Empregador ConsultarEmpregador_CodigoExternoRetencao(string pCodigoExternoRetencao)
		{
			return _dspEmpr.ConsultarEmpregador_CodigoExternoRetencao(pCodigoExternoRetencao);
		}

		public void AlterarStatus(int pCodigoEmpregador, TipoSituacao pStatus)
		{
			_dspEmpr.AlterarStatus(pCodigoEmpregador, pStatus);
		}

		public void IncluirPromotoraEmpregador(int pCodigoPromotora, int pCodigoEmpregador, bool pConsultaMargem, bool pReservaMargem)
		{
			_dspEmpr.IncluirPromotoraEmpregador(pCodigoPromotora, pCodigoEmpregador, pConsultaMargem, pReservaMargem);
		}
		public void ExcluirPromotorasDoEmpregador(int pCodigoEmpregador)
		{
			_dspEmpr.ExcluirPromotorasDoEmpregador(pCodigoEmpregador);
		}
		public void ExcluirEmpregadoresDaPromotora(int pCodigoPromotora)
		{
			_dspEmpr.ExcluirEmpregadoresDaPromotora(pCodigoPromotora);
		}
		public EmpregadorPromotoras ConsultarPromotoraEmpregador(int pCodigoEmpregador, int pCodigoPromotora)
		{
			return _dspEmpr.ConsultarPromotoraEmpregador(pCodigoEmpregador, pCodigoPromotora);
		}

		public EmpregadorPromotoras ConsultarPromotoraEmpregador(string pLoginUsuario, TipoConsultaEmpregadorPromotora pTipoConsulta, int pCodigo)
		{
			return _dspEmpr.ConsultarPromotoraEmpregador(pLoginUsuario, pTipoConsulta, pCodigo);
		}
		/// <param name="pCodigo">Código Promotora ou Código Empregador,
		/// dependendo do pTipoConsulta</param>
		public EmpregadorPromotoras ConsultarPromotoraEmpregador_Lista(TipoConsultaEmpregadorPromotora pTipoConsulta, int pCodigo, TipoSituacao pStatus)
		{
			return _dspEmpr.ConsultarPromotoraEmpregador_Lista(pTipoConsulta, pCodigo, pStatus);
		}

		public void AtualizarListaEmpregadorPromotora(TipoConsultaEmpregadorPromotora pTipoLista, int pCodigo, EmpregadorPromotoras pLista)
		{
			// A local dispatcher, not _dspEmpr, is enlisted so that the deletes and inserts below
			// run inside the same transaction.
			var dspEmpr = new DispatcherEmpregador();
			var dspTransac = new DispatcherTransacionalJD();

			dspTransac.AddDispatcher(dspEmpr);

			dspTransac.BeginTrans();
			try
			{
				// The list type picks which side is cleared: all promoters of employer pCodigo or
				// all employers of promoter pCodigo. Any other value clears nothing, and the items
				// are only added.
				if (pTipoLista == TipoConsultaEmpregadorPromotora.Empregador)
				{
					dspEmpr.ExcluirPromotorasDoEmpregador(pCodigo);
				}
				else if (pTipoLista == TipoConsultaEmpregadorPromotora.Promotora)
				{
					dspEmpr.ExcluirEmpregadoresDaPromotora(pCodigo);
				}

				// A null list leaves the links cleared with nothing re-added; each item supplies
				// its own promotora and empregador codes, so pCodigo is not applied to the items.
				pLista?.ForEach(item =>
				{
					dspEmpr.IncluirPromotoraEmpregador(
						item.CodigoPromotora, item.CodigoEmpregador, item.PossuiConsultaMargem, item.PossuiReservaMargem);
				});

				dspTransac.Commit();
			}
			catch (Exception ex)
			{
				// Rolls back both the delete and any inserts, then rethrows as a plain Exception
				// carrying only the original message.
				dspTransac.Rollback();
				throw new Exception("Erro na atualização da lista: " + ex.Message);
			}
		}

		#region DadosConsignacao

		public void AlterarDadosConsignacao(int codigoEmpregador, IEnumerable<IDadosConsignacao> dados)
		{
			// Null is treated as an empty list, so the call still deletes the existing data and
			// inserts nothing.
			if (dados == null)
				dados = Array.Empty<IDadosConsignacao>();

			// Delete then insert in one transaction. A failure in the insert keeps the employer's
			// existing consignment data.
			var dspEmpr = new DispatcherEmpregador();
			var dspTransac = new DispatcherTransacionalJD();

			dspTransac.AddDispatcher(dspEmpr);

			dspTransac.BeginTrans();
			try
			{
				dspEmpr.ExcluirDadosConsignacao(codigoEmpregador);
				dspEmpr.IncluirEmpregadorDadosConsignacao(codigoEmpregador, dados);

				dspTransac.Commit();
			}
			catch
			{
				// A plain throw keeps the original exception and its stack trace for the caller.
				dspTransac.Rollback();
				throw;
			}
		}

		public DataSet GetDataSetToCSV(string pLoginUsuario)
		{
			var dispatcher = new DispatcherEmpregador();
			return dispatcher.GetDataSetToCSV(pLoginUsuario);
		}

		#endregion

		#region Desembolso

		/// <summary>
		/// Quantidade de dias a mais para calcular o DataLimiteDesembolso e DiasLimiteDesembolso.
		/// Esse motivo deve-se às feriados, etc.
		/// </summary>
		private static int QuantidadeMaximaDiasDesembolso
		{
			// LorriNex gets 4 days and every other client gets 7. This value is both the starting
			// allowance and the upper bound in CalcularDiasLimiteDesembolso.
			get { return Sigla.Cliente != Sigla.Clientes.LorriNex ? 7 : 4; }
		}

		public int CalcularDiasLimiteDesembolso(Empregador pEmpregador)
		{
			// With the feature off, the full allowance is returned unchanged, whatever the
			// employer.
			if (!Funcionalidades.LimiteDesembolsoComDataCorteEmpregador()) return QuantidadeMaximaDiasDesembolso;

			int diasLimite = QuantidadeMaximaDiasDesembolso;

			// Without an employer or a Codigo, the allowance is only clamped and returned.
			if (pEmpregador != null && !string.IsNullOrWhiteSpace(pEmpregador.Codigo))
			{
				// dataUltimo is the furthest day the allowance reaches; the Gringo layout computes
				// it with SomaDiasUteis instead of AddDays.
				DateTime dataUltimo = DateTime.Now.Date.AddDays(diasLimite);

				if (pEmpregador.LayoutConsignacao == LayoutConsignacao.Gringo)
					dataUltimo = DateTime.Now.Date.SomaDiasUteis(diasLimite);

				/* Data do próximo corte */
				DateTime dataCorte = DateTime.Now.Date;

				// The cut-off is already past this month, so move to next month, using DiaCorte if
				// that month has such a day and its last day otherwise. E.g. today the 10th with
				// DiaCorte 5 gives the 5th of next month.
				if (pEmpregador.DiaCorte < dataCorte.Day)
				{
					dataCorte = dataCorte.AddMonths(1).UltimoDiaDoMes();
					if (pEmpregador.DiaCorte < dataCorte.Day)
					{
						dataCorte = new DateTime(dataCorte.Year, dataCorte.Month, pEmpregador.DiaCorte);
					}
				}
				else
				{
					// The cut-off is still ahead or is today, so use DiaCorte in this month,
					// capped to the month's last day. E.g. DiaCorte 31 in a 30-day month gives the
					// 30th.
					var ultimoDiaDoMes = dataCorte.UltimoDiaDoMes();
					if (pEmpregador.DiaCorte <= ultimoDiaDoMes.Day)
					{
						dataCorte = new DateTime(dataCorte.Year, dataCorte.Month, pEmpregador.DiaCorte);
					}
					else
					{
						dataCorte = ultimoDiaDoMes;
					}
				}

				// Only when the allowance reaches the cut-off is it shortened to end before that
				// date.
				if (dataUltimo >= dataCorte)
				{
					if (pEmpregador.LayoutConsignacao == LayoutConsignacao.Gringo)
						diasLimite = DiaUtil.L_DUC(DateTime.Now.Date, dataCorte);
					else
					{
						// Days until the cut-off minus one. E.g. today the 10th, DiaCorte 15,
						// allowance 7: dataUltimo is the 17th, which is on or after the 15th, so 5
						// - 1 = 4. A cut-off tomorrow gives 0, raised to 1; a cut-off today gives
						// -1, clamped to 0 below.
						diasLimite = Convert.ToInt32(dataCorte.Subtract(DateTime.Now.Date).TotalDays) - 1;
						if (diasLimite == 0) diasLimite = 1;
					}
				}
			}

			// Clamps the result to the range 0 to QuantidadeMaximaDiasDesembolso.
			if (diasLimite < 0)
				diasLimite = 0;

			int qtdeMaxDias = QuantidadeMaximaDiasDesembolso;
			if (diasLimite > qtdeMaxDias)
				diasLimite = qtdeMaxDias;

			return diasLimite;
		}

		public DateTime CalcularDataLimiteDesembolso(Empregador pEmpregador)
		{
			if (Funcionalidades.LimiteDesembolsoComDataCorteEmpregador())
			{
				DateTime dataLimite = DateTime.Now.Date;

				// Today plus the days from CalcularDiasLimiteDesembolso, so a result of 0 days
				// means today.
				dataLimite = dataLimite.AddDays(CalcularDiasLimiteDesembolso(pEmpregador));

				return dataLimite;
			}

			// With the feature off, the limit is today, not today plus the allowance that
			// CalcularDiasLimiteDesembolso would return.
			return DateTime.Now.Date;
		}

		#endregion
		#endregion
	}
}
