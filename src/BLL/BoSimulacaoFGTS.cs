/*
 * Builds FGTS withdrawal-advance simulations. CarregarParametros loads the product, the employer
 * and, when an id is given, the financing table. DefinirSaldoFGTS then DefinirParcelasFGTS turn
 * the stored balance periods into a numbered instalment schedule, filtered by the employer's
 * minimum and maximum instalment value. From that schedule the code either runs a local
 * calculation through BoCalculoPropostaEmpr, or builds J17 and PEAK requests and maps their
 * responses back into a Simulacao. ParcelasFGTS and Prazo are shared state that later steps read
 * and can change. Each response conversion replaces SimulacaoFGTS with a new object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Back.DML;
using IXTEREN.Calculos;
using IXTEREN.Calculos.BLL;
using IXTEREN.Calculos.DML;
using IXTEREN.Clientes;
using IXTEREN.Consig;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.DML.Exceptions;
using IXTEREN.Util;
using IXTEREN.Util.DML;
using IXTEREN.Util.Tipos;
using Produto = IXTEREN.Consig.DML.Produto;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Call order matters: CarregarParametros must run before DefinirParcelasFGTS, which reads
    /// Empregador, and before the request builders and SimularPropostaFGTS, which read Produto.
    /// DefinirSaldoFGTS must run before DefinirParcelasFGTS.
    /// </summary>
    public class BoSimulacaoFGTS
    {
        /// <summary>
        /// CarregarParametros loads TabelaDeFinanciamento only when this is greater than zero. The
        /// product-based constructor leaves it at zero.
        /// </summary>
        private readonly int _idTabela;
        private readonly string _codigoTabela;
        private readonly int _codigoProduto;
        private readonly int _codigoEmpregador;
        private readonly TiposConsig.TipoProposta _tipoProposta;
        /// <summary>
        /// Only DefinirParcelasFGTS reads this, comparing it with the available total. It stays
        /// zero with the product-based constructor, so that check cannot fire there.
        /// </summary>
        private readonly double _valorSolicitado;
        private readonly NLog.Logger _logger;

        /// <summary>
        /// Filled by DefinirParcelasFGTS. SimularPropostaFGTS can overwrite one instalment's
        /// ValorParcela in place, and later readers see that reduced value.
        /// </summary>
        public Parcelas ParcelasFGTS { get; internal set; }

        /// <summary>
        /// Replaced by a fresh object on every ToSimulacaoIXTEREN call through
        /// PreencherResultadoSimulacao.
        /// </summary>
        public Simulacao SimulacaoFGTS { get; set; }

        public List<FuncaoFGTSRequestListaPeriodoSaque> SaldoFGTS { get; internal set; }

        public Produto Produto { get; internal set; }

        public Empregador Empregador { get; internal set; }

        public TabelaFinanciamento TabelaDeFinanciamento { get; internal set; }

        /// <summary>
        /// Starts as the requested term. DefinirParcelasFGTS lowers it to the instalment count when
        /// it is zero or larger than that count.
        /// </summary>
        public int Prazo { get; internal set; }

        /// <summary>
        /// Stores identifiers only. Produto, Empregador and TabelaDeFinanciamento stay null until
        /// CarregarParametros runs.
        /// </summary>
        public BoSimulacaoFGTS(int pCodigoProduto, int pIdTabela, string pCodigoTabela, TiposConsig.TipoProposta pTipoProposta, int pCodigoEmpregador, double pValorSolicitado, int pPrazo)
        {
            _idTabela = pIdTabela;
            _codigoProduto = pCodigoProduto;
            _codigoTabela = pCodigoTabela;
            _tipoProposta = pTipoProposta;
            _codigoEmpregador = pCodigoEmpregador;
            _valorSolicitado = pValorSolicitado;
            Prazo = pPrazo;
            _logger = NLog.LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Takes an already loaded product, so CarregarParametros will not fetch it again. No table
        /// id or requested value is set, so both remain zero.
        /// </summary>
        public BoSimulacaoFGTS(Produto pProduto, int pCodigoEmpregador, int pPrazo)
        {
            Produto = pProduto;
            _codigoProduto = pProduto.CodigoProduto;
            _codigoEmpregador = pCodigoEmpregador;
            Prazo = pPrazo;
            _logger = NLog.LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Stores the list as given. A null list is logged as zero periods, but DefinirParcelasFGTS
        /// iterates it afterwards.
        /// </summary>
        public void DefinirSaldoFGTS(List<FuncaoFGTSRequestListaPeriodoSaque> pSaldoFGTS)
        {
            SaldoFGTS = pSaldoFGTS;
            _logger.Debug("Periodos Saldo FGTS: {Periodo}", pSaldoFGTS?.Count ?? 0);
        }

        /// <summary>
        /// Walks the periods in order and keeps a period only when its value is strictly above the
        /// employer minimum, capping it at the maximum when a maximum is set. Kept instalments are
        /// numbered consecutively. Example with minimum 50 and no maximum: periods 40, 120 and 80
        /// give instalment 1 = 120 and instalment 2 = 80.
        /// </summary>
        public void DefinirParcelasFGTS()
        {
            // The counter holds the next instalment number and advances only when a period is
            // kept, so skipped periods leave no gaps in the numbering.
            double valorLiquidoTotal = 0,
                contador = 1;

            ParcelasFGTS = new Parcelas();
            foreach (FuncaoFGTSRequestListaPeriodoSaque liquidoPeriodo in SaldoFGTS)
            {
                double valorLiquidoParcela = liquidoPeriodo.Valor;

                // For these two client siglas under the MargemFGTS layout, any period below the
                // minimum aborts the simulation while no instalment has been kept yet. A period
                // exactly equal to the minimum does not abort, but it is not kept either.
                if (Ambiente.SiglaCliente == IXTEREN.Clientes.Sigla.Clientes.ElsaNor ||
                    Ambiente.SiglaCliente == IXTEREN.Clientes.Sigla.Clientes.LANMEREN)
                {
                    if (contador == 1)
                    {
                        if (valorLiquidoParcela < Empregador.ValorMinimoParcela &&
                            Empregador.LayoutConsignacao == IXTEREN.Padrao.Tipos.LayoutConsignacao.MargemFGTS)
                        {
                            throw new AlertaSimulacaoException(
                                "Valor da primeira parcela não pode ser menor do que R$ " +
                                Converter.FormataMonetario(Empregador.ValorMinimoParcela) +
                                "! Não será possível seguir com a simulação!");
                        }
                    }
                }

                // A strict comparison, so a value equal to the minimum is dropped. A maximum of
                // zero means no cap. Example: maximum 500 and period 800 gives an instalment of
                // 500.
                if (valorLiquidoParcela > Empregador.ValorMinimoParcela)
                {
                    if (Empregador.ValorMaximoParcela > 0.0 && valorLiquidoParcela > Empregador.ValorMaximoParcela)
                    {
                        valorLiquidoParcela = Empregador.ValorMaximoParcela;
                    }

                    ParcelasFGTS.Add(new Parcela()
                    {
                        Numero = Convert.ToInt32(contador),
                        DataVencimento = Convert.ToDateTime(liquidoPeriodo.DataRepasse),
                        ValorParcela = valorLiquidoParcela
                    });
                    contador++;
                }

                // The total adds every period's value, including periods that were not kept; kept
                // periods count at their capped value. With the example above the total is 240.
                valorLiquidoTotal += valorLiquidoParcela;
            }

            // Compares the requested amount with that total and raises the same alert type as the
            // validations below.
            if (_valorSolicitado > valorLiquidoTotal)
            {
                throw new AlertaSimulacaoException(
                    $"{Ambiente.CaptionValorSolicitado} não pode ser maior que Valor Disponível! Utilize a opção Valor Total Saque!");
            }

            // No period passed the minimum, so the alert reports the configured minimum.
            if (!ParcelasFGTS.Any())
            {
                throw new AlertaSimulacaoException(
                    $"Nenhum vencimento encontrado que corresponda as parametrizações do empregador '{Empregador.NomeEmpregador}'!{System.Environment.NewLine} Valor parcela mínima configurado: {Empregador.ValorMinimoParcela}");
            }

            // Example: 7 instalments with Prazo 10, or with Prazo 0, gives Prazo 7.
            if (Prazo > ParcelasFGTS.Count || Prazo == 0)
            {
                Prazo = ParcelasFGTS.Count;
            }
            _logger.Debug("Prazo {Prazo}", Prazo);
        }

        #region QITECH

        /// <summary>
        /// Montar solicitação para simulação FGTS J17
        /// </summary>
        /// <param name="pCPF"></param>
        /// <param name="pRebates"></param>
        /// <returns></returns>
        public J17RequestSimulationFgts RetornaRequestCriarSimulacaoFGTS_J17(string pCPF, List<object> pRebates)
        {
            // Uses the Prazo property, which DefinirParcelasFGTS may already have lowered.
            return RetornaRequestCriarSimulacaoFGTS_J17(pCPF, Prazo, pRebates);
        }

        /// <summary>
        /// Retorna a taxa TAC da J17
        /// </summary>
        /// <param name="pRebates"></param>
        /// <returns></returns>
        public QiTechPropostaFinancialRebate RetornaRebateTCJ17(List<object> pRebates)
        {
            // Scans the whole list and does not stop early, so the last TAC-type QiTech rebate
            // wins. The result is null when no entry matches. Entries of other types are ignored.
            QiTechPropostaFinancialRebate obRebateTC = null;
            for (int i = 0; i < pRebates.Count; i++)
            {
                if (pRebates[i] is QiTechPropostaFinancialRebate &&
                    ((QiTechPropostaFinancialRebate) pRebates[i]).fee_type ==
                    TiposConsig.QiTechRebateFeeType.Tac.ToDescription())
                {
                    obRebateTC = (QiTechPropostaFinancialRebate)pRebates[i];
                }
            }

            return obRebateTC;
        }

        public J17RequestSimulationFgts RetornaRequestCriarSimulacaoFGTS_J17(string pCPF, int pPrazo, List<object> pRebates)
        {
            //Taxa de TC
            QiTechPropostaFinancialRebate obRebateTC =  RetornaRebateTCJ17(pRebates);

            // Defaults come from the product: a fixed value becomes "monetary", anything else
            // "percent". The value is scaled to hundredths, so ValorTC 15.5 gives 1550.
            // Convert.ToInt32 rounds halves to even.
            var tc_type = Produto.TipoValorTC == TiposConsig.TipoValor.Fixo ? "monetary" : "percent";
            var tc_value = Convert.ToInt32(Math.Round((Produto.ValorTC * 100), 2));

            // A TAC rebate overrides both the product's type and its value. Absolute amounts map
            // to "monetary", everything else to "percent".
            if (obRebateTC != null)
            {
                //Se cobrar TC utilizar o rebate de Tc
                if (obRebateTC.amount_type == TiposConsig.QiTechRebateAmountType.Absolute.ToDescription())
                {
                    tc_type = "monetary";
                }
                else
                {
                    tc_type = "percent";
                }
                tc_value = Convert.ToInt32(Math.Round((obRebateTC.amount * 100), 2));
            }

            // Keeps only the digits of the CPF. The request date is today's local date.
            var cpf = Caracter.OnlyNr(pCPF);
            var request = new J17RequestSimulationFgts
            {
                Cpf = cpf,
                Date = DateTime.Now.ToString(@"yyyy-MM-dd"),
                Type = "VALOR_PARCELA",
                Installment = new List<J17RequestSimulationFgtsInstallment>(),
                Tc = new J17RequestOperationFgtsTC
                {
                    Type = tc_type,
                    Value = tc_value
                }
            };

            // Sends only the first pPrazo instalments, each as both due value and anticipated
            // value. With pPrazo 3 and 5 instalments, indexes 0 to 2 are sent; pPrazo 0 sends
            // none.
            for (int i = 0; i < ParcelasFGTS.Count; i++)
            {
                if (pPrazo >= i + 1)
                {
                    request.Installment.Add(new J17RequestSimulationFgtsInstallment
                    {
                        expirationDate = ParcelasFGTS[i].DataVencimento.ToString(@"yyyy-MM-dd"),
                        value = ParcelasFGTS[i].ValorParcela,
                        anticipateValue = ParcelasFGTS[i].ValorParcela
                    });
                }
            }

            return request;
        }

        /// <summary>
        /// Retorna os dados para realizar a consulta de saldo FGTS na PEAK
        /// </summary>
        /// <param name="pCPF"></param>
        /// <param name="pPrazo"></param>
        /// <param name="pTaxaCL"></param>
        /// <returns></returns>
        public PeakRequestSimularOperacaoFgts RetornarRequestConsultaSaldoFgtsPeak(string pCPF, int pPrazo, double pTaxaCL)
        {
            // The TAC comes only from the product, scaled to hundredths like the J17 request, and
            // rebates are not considered. The CPF and rate are passed through unchanged.
            var valorTC = Convert.ToInt32(Math.Round(Produto.ValorTC * 100, 2));
            
            return new PeakRequestSimularOperacaoFgts
            {
                cpf = pCPF,
                periodQuantity = pPrazo,
                tac = valorTC,
                taxa = pTaxaCL
            };
        }
        /// <summary>
        /// Converter o retorno da simulação em um objeto conhecido pelo C# para funcionar o envio de simulação
        /// </summary>
        /// <param name="pResponseSimulacao"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public Simulacao ToSimulacaoIXTEREN(J17ResponseSimulationFgts pResponseSimulacao)
        {

            // Both the response and its data block are required. Either one missing raises
            // ArgumentNullException, and the second message carries the request id.
            if (pResponseSimulacao == null)
            {
                throw new ArgumentNullException(nameof(pResponseSimulacao), "Não houve retorno da simulação FGTS na J17.");
            }

            if (pResponseSimulacao.data == null)
            {
                throw new ArgumentNullException($"Retorno simulação J17 vazio. RequestID: {pResponseSimulacao.requestId}");
            }

            J17ResponseSimulationFgtsData J17dados = pResponseSimulacao.data;
            Despesas despesas = new Despesas();
            // Turns every fee component except the two IOF sub-codes into a financed, debited
            // expense rounded to 2 places. TAC is typed as TCP; all other codes get no calculation
            // type.
            foreach (J17ResponseSimulationFgtsComponente componente in J17dados.componentes)
            {
                if (componente.codigo == "IOFAMORTIZACAO" || componente.codigo == "IOFADICIONAL")
                {
                    continue;
                }
                
                var enTipoCalculoDespesa = JDEnum.TipoCalculoDespesa.None;
                if (componente.codigo == "TAC")
                {
                    enTipoCalculoDespesa = JDEnum.TipoCalculoDespesa.TCP;
                }
                
                despesas.Add(new Despesa
                {
                    Valor = Math.Round(componente.valor, 2),
                    Isentar = false,
                    TipoCalculo = enTipoCalculoDespesa,
                    Financia = true,
                    Debita = true
                });
            }
            
            // Must run before the Parcelas assignments below because it replaces SimulacaoFGTS.
            // valorMaximoEmprestimo fills both the financed and net values, valorEmissao fills the
            // principal, cet and cetAnual fill the CET rates, and the other rates and the gross
            // value start at zero.
            PreencherResultadoSimulacao(Convert.ToDateTime(J17dados.dataDesembolso), J17dados.valorMaximoEmprestimo,
                J17dados.valorIof, J17dados.valorEmissao, 0, J17dados.valorMaximoEmprestimo, 0, 0, J17dados.cet, J17dados.cetAnual, 0, 0,
                J17dados.fluxoPagamentos.Count, despesas);

            double contador = 1, somaValorLiberado = 0, somaValorPrincipal = 0;

            SimulacaoFGTS.Parcelas = new Parcelas();
            foreach (var J17Parcela in J17dados.fluxoPagamentos)
            {
                // The unrounded sums later overwrite ValorBruto and ValorPrincipal, replacing the
                // zero gross value and the emission value set just above.
                somaValorLiberado += J17Parcela.valorTotalParcela;
                somaValorPrincipal += J17Parcela.valorPrincipalMaximo;

                SimulacaoFGTS.Parcelas.Add(new Parcela
                {
                    Numero = Convert.ToInt32(contador),
                    DataVencimento = Convert.ToDateTime(J17Parcela.dataParcela),
                    PrincipalParcela = Math.Round(J17Parcela.valorAmortizacao, 2),
                    JurosParcela = Math.Round(J17Parcela.valorJuros, 2),
                    ValorParcela = Math.Round(J17Parcela.valorTotalParcela, 2)
                });

                // The summary ValorParcela is the first instalment's total.
                if (contador == 1)
                    SimulacaoFGTS.ValorParcela = Math.Round(J17Parcela.valorTotalParcela, 2);

                contador++;
            }
            
            SimulacaoFGTS.ValorBruto = somaValorLiberado;
            SimulacaoFGTS.ValorPrincipal = somaValorPrincipal;
            // contador ends one past the last instalment, so one is taken off and Prazo matches
            // QuantidadeParcelas.
            SimulacaoFGTS.Prazo = (int)contador - 1;

            return SimulacaoFGTS;
        }

        /// <summary>
        /// Converter o retorno da consulta de saldo da PEAK em um objeto conhecido pelo C# para funcionar o envio de simulação
        /// </summary>
        /// <param name="pResponseSimulacao"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public Simulacao ToSimulacaoIXTEREN(PeakResponseConsultarFgts pResponseSimulacao)
        {
            // A missing response or a missing simulation block both raise the same exception.
            if (pResponseSimulacao == null || pResponseSimulacao.simulacao == null)
            {
                throw new ArgumentNullException(nameof(pResponseSimulacao), "Não houve retorno da simulação FGTS na PEAK.");
            }

            var objSimulacao = pResponseSimulacao.simulacao;
            Despesas despesas = new Despesas();

            // The creation date is the base date and vlr_liquido fills both the financed and net
            // values. No rates or expenses are returned by this provider, so they stay zero or
            // empty.
            PreencherResultadoSimulacao(Convert.ToDateTime(pResponseSimulacao.data_criacao), objSimulacao.vlr_liquido,
                objSimulacao.vlr_total_iof, objSimulacao.vlr_principal, 0, objSimulacao.vlr_liquido, 0, 0, 0, 0, 0, 0,
                objSimulacao.simulacao_parcelas?.Count ?? 0, despesas);

            double contador = 1, somaValorLiberado = 0, somaValorPrincipal = 0;

            SimulacaoFGTS.Parcelas = new Parcelas();
            foreach (var objParcela in objSimulacao.simulacao_parcelas)
            {
                // ValorBruto accumulates vlr_liberado while each instalment's value is
                // vlr_repasse, so the gross total is not the sum of the instalment values.
                somaValorLiberado += objParcela.vlr_liberado;
                somaValorPrincipal += objParcela.valor_principal;

                SimulacaoFGTS.Parcelas.Add(new Parcela
                {
                    Numero = Convert.ToInt32(contador),
                    DataVencimento = Convert.ToDateTime(objParcela.dt_vencimento),
                    PrincipalParcela = Math.Round(objParcela.valor_principal, 2),
                    JurosParcela = Math.Round(objParcela.vlr_juros, 2),
                    ValorParcela = Math.Round(objParcela.vlr_repasse, 2)
                });

                if (contador == 1)
                    SimulacaoFGTS.ValorParcela = Math.Round(objParcela.vlr_repasse, 2);

                contador++;
            }

            SimulacaoFGTS.ValorBruto = somaValorLiberado;
            SimulacaoFGTS.ValorPrincipal = somaValorPrincipal;
            // As in the J17 conversion, the counter ends one past the last instalment.
            SimulacaoFGTS.Prazo = (int)contador - 1;

            return SimulacaoFGTS;
        }

        /// <summary>
        /// Builds a new Simulacao from scalar results and assigns it to SimulacaoFGTS, discarding
        /// whatever was there before. It fills neither Parcelas nor ValorParcela; callers set those
        /// afterwards.
        /// </summary>
        private void PreencherResultadoSimulacao(DateTime pDataBase, double pValorFinanciado,
            double pValorIOF, double pValorPrincipal, double pValorBruto, double pValorLiquido,
            double pTaxaApMes, double pTaxaApAno, double pTaxaCetMes, double pTaxaCetAno, double pTaxaClMes,
            double pTaxaClAno, int pPrazo, Despesas pDespesas = null)
        {
            SimulacaoFGTS = new Simulacao
            {
                DataBase = pDataBase,
                ValorFinanciado = pValorFinanciado,
                ValorIOC = pValorIOF,
                ValorPrincipal = pValorPrincipal,
                ValorBruto = pValorBruto,
                ValorLiquido = pValorLiquido,
                Taxa = new TaxaJuros
                {
                    Ap = new TaxaMesAno
                    {
                        Ano = pTaxaApAno,
                        Mes = pTaxaApMes
                    },
                    Cet = new TaxaMesAno
                    {
                        Ano = pTaxaCetAno,
                        Mes = pTaxaCetMes
                    },
                    Cl = new TaxaMesAno
                    {
                        Ano = pTaxaClAno,
                        Mes = pTaxaClMes
                    },
                },

                QuantidadeParcelas = pPrazo,
                Despesas = pDespesas
            };
        }

        #endregion

        /// <summary>
        /// Produto is fetched only when no product was supplied. Empregador is always reloaded. The
        /// table is fetched only for a positive id; otherwise TabelaDeFinanciamento keeps its
        /// previous value.
        /// </summary>
        public void CarregarParametros()
        {
            #region Produto

            if (Produto == null)
            {
                Produto = new BoProduto().ConsultarProduto(_codigoProduto);
            }

            #endregion

            #region Empregador

            Empregador = new BoEmpregador().ConsultarEmpregador(_codigoEmpregador);

            #endregion

            #region  TabelaDeFinanciamento 

            if (_idTabela > 0)
            {
                TabelaDeFinanciamento = new BoTabelaFinanciamento().ConsultarTabelaFinanciamento(_idTabela);
            }
            #endregion
        }

        /// <summary>
        /// Builds a single-rate rule and conditions for the local calculation engine, using
        /// ParcelasFGTS as a custom instalment flow. It returns the engine's result without storing
        /// it in SimulacaoFGTS. A non-zero pValorSolicitado trims the flow so that it finances
        /// roughly that amount.
        /// </summary>
        public Simulacao SimularPropostaFGTS(double pTaxaCliente, double pValorSolicitado, bool permiteCobrarTc, bool regraProdutoETabFin)
        {
            var bo = new BoCalculoPropostaEmpr();

            var tipoIof = TipoIOC.SemIOC;
            
            // Only the Decreto2219 product setting turns IOF on, mapped to the engine's
            // Decreto6306 type; any other setting means no IOF.
            if (Produto.TipoIOC == TiposConsig.TipoIOC.Decreto2219)
            {
                tipoIof = TipoIOC.Decreto6306;
            } 

            var metodoCalculo = TiposMetodoParaCalculo.TaxaPrazo;
            
            IXTEREN.Calculos.DML.Produto produto = new IXTEREN.Calculos.DML.Produto
            {
                Condicoes = new ProdutoCondicoes
                {
                    MoraTipo = TiposMoraProduto.PricePR
                }
            };

            Regra regra = new Regra();
            // The product's FinanciaIOC drives both the financed flag and the debited flag.
            regra.TaxaPrazos.Iof = new RegraIOF()
            {
                IocRegra = new IOC
                {
                    Financia = Produto.FinanciaIOC,
                    Debita = Produto.FinanciaIOC,
                    TipoIOC = tipoIof,
                    Valor = 0
                },
                Tipo = tipoIof,
            };
            regra.TaxaPrazos.MetodoCalculo = metodoCalculo;

            regra.TaxaPrazos.Vencimento.PeriodicidadeVencimento = TiposPeriodicidadeVencimento.MENSAL_30;

            regra.TaxaPrazos.Vencimento.NumeroDecimais = 9;

            TaxasRegra taxasRegra = regra.TaxaPrazos.Taxas;
            // One band covers instalments 1 to 99, with the client rate as both the minimum and
            // the maximum, so the engine cannot choose another rate.
            taxasRegra.Add(new TaxaRegra
            {
                FaixaParcela =
                    new FaixaParcelas()
                    {
                        new FaixaParcela() {Inicial = 1, Final = 99}
                    },
                FaixaTaxas =
                    new FaixaTaxas()
                    {
                        new FaixaTaxa {Inicial = pTaxaCliente, Final = pTaxaCliente}
                    },
                TaxaTabelao = pTaxaCliente
            });

            regra.TaxaPrazos.Taxas.FaixasValidade.Add(new TaxasPorValidade
            {
                new TaxaPorValidade
                {
                    FaixaTaxa = "0,01-10,00", Validade = Convert.ToDateTime("02/02/2079"),
                    Taxa = pTaxaCliente
                }
            });

            regra.TaxaPrazos.Vencimento.CalculoParaVencimento = TiposCalculoParaVencimento.TabelaVencimentos;
            // The employer's due day and fixed payroll cut-off day, plus a grace band whose start
            // equals its end, feed the due-date rules.
            regra.TaxaPrazos.Vencimento.DiaDebito = (byte)Empregador.DiaVencimento;
            regra.TaxaPrazos.Vencimento.FechamentoFolha = new ParametroFechamentoFolha
            {
                FechamentoFolha = TiposFechamentoFolha.Fixo,
                DiaFechamentoFixoFolha = (byte)Empregador.DiaCorte
            };

            regra.TaxaPrazos.Vencimento.DuDcFechamento = "DC";
            regra.TaxaPrazos.Vencimento.FaixaCarenciaFolhaPagamento = new FaixasCarencia
            {
                new FaixaCarencia {Inicial=(short)Empregador.FaixaDeCarencia,Final = (short)Empregador.FaixaDeCarencia}
            };

            IXTEREN.Calculos.DML.Cliente cliente = new IXTEREN.Calculos.DML.Cliente();

            CondicoesFinanciamento condicoesFinanciamento = new CondicoesFinanciamento();
            DateTime dataPrimeiroVencimento = DateTime.Now.Date;
            DateTime dataUltimoVencimento = DateTime.Now.Date;

            // Takes the first and last instalment dates. Both remain today if the schedule is
            // empty.
            for (int i = 0; i < ParcelasFGTS.Count; i++)
            {
                if (i == 0)
                    dataPrimeiroVencimento = ParcelasFGTS[i].DataVencimento;

                if (i == ParcelasFGTS.Count - 1)
                    dataUltimoVencimento = ParcelasFGTS[i].DataVencimento;
            }

            // The base date is the next business day from today. Carencia is the whole number of
            // days from there to the first due date; a first due date 40 days after the base gives
            // 40.
            condicoesFinanciamento.DataBase = DiaUtil.ProximoDiaUtil(DateTime.Now.Date);
            condicoesFinanciamento.Vencimento1oTipo = Tipo1oVencimento.PrimeiroDataBase;
            condicoesFinanciamento.Vencimento1oData = dataPrimeiroVencimento;
            condicoesFinanciamento.VencimentoUltimoData = dataUltimoVencimento;
            // This is the term from DefinirParcelasFGTS, while the full-withdrawal branch below
            // still passes every instalment as the flow.
            condicoesFinanciamento.QuantidadeParcelas = Prazo;
            condicoesFinanciamento.ValorParcela = 0;
            condicoesFinanciamento.ValorFinanciado = 0;
            condicoesFinanciamento.TaxaCliente = pTaxaCliente;
            condicoesFinanciamento.Carencia =
                Convert.ToInt32(condicoesFinanciamento.Vencimento1oData.Subtract(condicoesFinanciamento.DataBase)
                    .TotalDays);
            condicoesFinanciamento.TipoFluxoParcela = TipoFluxoLeasing.IguaisECustomizadas;

            // A requested value of zero means the full balance, so the schedule is used unchanged.
            if (pValorSolicitado == 0)
            {
                condicoesFinanciamento.FluxoParcelas = ParcelasFGTS;
            }
            else
            {
                // Each instalment is divided by Matemati.L_Fin for the client rate over its term,
                // counted as days from the base date divided by 30. The results accumulate until
                // their sum passes the requested amount.
                Parcelas possiveisParcelas = new Parcelas();
                double[] novaParcela = new double[ParcelasFGTS.Count];
                int contadorParcelaRelease = 0;

                for (int i = 0; i < ParcelasFGTS.Count; i++)
                {
                    novaParcela[i] = Matemati.L_Round(
                        ParcelasFGTS[i].ValorParcela /
                        Matemati.L_Fin(pTaxaCliente, Matemati.TpRetFin.FatorMultiplicador, TpJrSC.CalcularComFatorCorrecao,
                            Matemati.TpRetFin.ValorPrestacao,
                            (ParcelasFGTS[i].DataVencimento
                                .Subtract(condicoesFinanciamento.DataBase).TotalDays / 30.0)), 2);

                    contadorParcelaRelease++;

                    // Example with a request of 1000: divided values of 600 then 550 sum to 1150.
                    // The excess of 150 cuts the second value to 400, which is multiplied back by
                    // the same factor to give its new instalment value. The loop then stops.
                    if (novaParcela.Sum() > pValorSolicitado)
                    {
                        double pSobra = Math.Round(novaParcela.Sum() - pValorSolicitado, 2);
                        novaParcela[i] = Math.Round(novaParcela[i] - pSobra, 2);

                        double novoValorParcela = Matemati.L_Round(novaParcela[i] *
                                                                   Matemati.L_Fin(pTaxaCliente,
                                                                       Matemati.TpRetFin.FatorMultiplicador,
                                                                       TpJrSC.CalcularComFatorCorrecao,
                                                                       Matemati.TpRetFin.ValorPrestacao,
                                                                       (ParcelasFGTS[i].DataVencimento
                                                                           .Subtract(condicoesFinanciamento.DataBase)
                                                                           .TotalDays / 30.0)), 2);


                        // This writes into the shared ParcelasFGTS, so the reduced value persists
                        // for any later use of the schedule.
                        ParcelasFGTS[i].ValorParcela = novoValorParcela;
                        break;
                    }
                }

                // Only the instalments visited before the break are candidates. If the sum never
                // exceeds the request, all of them are.
                for (int i = 0; i < contadorParcelaRelease; i++)
                {
                    // An instalment whose value is zero or negative after the reduction is left
                    // out, and the term becomes the count that remains.
                    if (ParcelasFGTS[i].ValorParcela > 0)
                        possiveisParcelas.Add(ParcelasFGTS[i]);
                }

                condicoesFinanciamento.FluxoParcelas = possiveisParcelas;
                condicoesFinanciamento.QuantidadeParcelas = possiveisParcelas.Count;
            }

            PoliticaDespesa pPoliticaDespesa = new PoliticaDespesa();

            // Without permission to charge TC, the expense policy stays empty.
            if (permiteCobrarTc)
            {
                AdicionaTaxaCadastroNaSimulacao(ref pPoliticaDespesa, TabelaDeFinanciamento, Produto, regraProdutoETabFin);
            }

            Liberacoes liberacoesDiarias = new Liberacoes();


            // The engine validates both the instalment and the financed value, and uses the CL
            // rate as the interest base.
            return bo.Calcular(ValorMeta.ParcelaEValorFinanciadoValidado, produto, regra, cliente, condicoesFinanciamento,
                pPoliticaDespesa,
                liberacoesDiarias, TiposCalculoTxCetAm.BrutoEFaceValidado, ClBaseClcJr.CL);
        }

        /// <summary>
        /// Com base na tabela do cliente, atualiza os dados de TC somente se estiver cadastrada
        /// </summary>
        /// <param name="tabelaFinanciamento"></param>
        /// <param name="produto"></param>
        public static void ValidarConsultaTabFinOuProduto(TabelaFinanciamento tabelaFinanciamento,
            Produto produto, out double valorMinimoOperacao, out double valorTC, out TiposConsig.TipoValor tipoTc, out string mensagemValidacaoValorMinimoOper)
        {
            // A positive table TC takes precedence, together with the table's TC type; otherwise
            // the product's value and type apply.
            valorTC = tabelaFinanciamento.ValorTC > 0
                ? tabelaFinanciamento.ValorTC
                : produto.ValorTC;

            tipoTc = tabelaFinanciamento.ValorTC > 0
                ? tabelaFinanciamento.TipoValorTC
                : produto.TipoValorTC;

            // The larger of the two minimum operation values wins, and the message names its
            // source. On a tie the product wins. Example: table 300 and product 200 gives 300 with
            // the table message.
            if (tabelaFinanciamento.ValorMinimoOperacao > produto.ValorMinimoOperacao)
            {
                valorMinimoOperacao = tabelaFinanciamento.ValorMinimoOperacao;
                mensagemValidacaoValorMinimoOper =
                    "Valor Líquido é menor que o mínimo permitido para esta tabela de financiamento!";
            }
            else
            {
                valorMinimoOperacao = produto.ValorMinimoOperacao;
                mensagemValidacaoValorMinimoOper =
                    "Valor Líquido é menor que o mínimo permitido para este produto!";
            }
        }

        /// <summary>
        /// TCP e TCM
        /// </summary>
        /// <param name="politicaDespesa"></param>
        /// <param name="pTabelaFinanciamento"></param>
        /// <param name="pProduto"></param>
        /// <param name="regraProdutoETabFin"></param>
        private static void AdicionaTaxaCadastroNaSimulacao(ref PoliticaDespesa politicaDespesa,
            TabelaFinanciamento pTabelaFinanciamento,
            Produto pProduto, bool regraProdutoETabFin)
        {
            // Starts from the product's TC. Only when regraProdutoETabFin is set does it apply the
            // table-over-product precedence from ValidarConsultaTabFinOuProduto.
            JDEnum.TipoCalculoDespesa tipoCalculoTax = JDEnum.TipoCalculoDespesa.TCP;
            TiposConsig.TipoValor tipoTc = pProduto.TipoValorTC;

            double valorTc = pProduto.ValorTC;

            if (regraProdutoETabFin)
            {
                ValidarConsultaTabFinOuProduto(pTabelaFinanciamento, pProduto, out _, out valorTc, out tipoTc, out _);
            }

            if (tipoTc == TiposConsig.TipoValor.Percentual)
            {
                tipoCalculoTax = JDEnum.TipoCalculoDespesa.PP_TCP;     //PP = percentual referente principal = Tarifa de Cadastro Percentual
            }

            // Overwrites the code, description and items of the policy passed in by the caller.
            // The policy ends with a single financed, debited TC item that cannot be waived.
            politicaDespesa.Codigo = 1;
            politicaDespesa.Descricao = "POLÍTICA TC";
            politicaDespesa.Itens = new ItensPoliticaDespesa()
            {
                new ItemPoliticaDespesa()
                {
                    Debita = true,
                    Financia = true,
                    TipoCalculo = tipoCalculoTax,
                    PermiteIsentar = false,
                    Valor = valorTc,
                    ValorMinimo = 0,
                    ValorMaximo = 999999,
                    ValorLimitadoInicial = 0,
                    ValorLimitadoFinal = 999999
                }
            };
        }
    }
}
