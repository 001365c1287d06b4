/*
 * Builds consigned-loan proposal simulations and runs the business checks that gate a proposal.
 * First-due-date logic turns an employer's cut-off day, grace band and due day into the first
 * installment date. The public SimularPropostaBPO overloads fill in the base date and that first
 * due date, load the employer, product and modality, and hand everything to
 * SimularPropostaBPOInterno. SimularPropostaBPOInterno assembles a rule, conditions and fee policy
 * for BoCalculoPropostaEmpr, choosing the target value from the financing table's calculation
 * type. The validation methods check CPF, term, installment and operation limits, age, duplicate
 * proposals and total CPF risk, throwing on the first broken rule.
 */
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;
using IXTEREN.Calculos;
using IXTEREN.Calculos.BLL;
using IXTEREN.Calculos.DML;
using IXTEREN.Clientes;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Util;
using IXTEREN.Util.DML;
using IXTEREN.Util.Tipos;
using System;
using System.Collections.Generic;
using System.Linq;
using TiposConsigNS = IXTEREN.Consig.DML.TiposConsig;
using TipoProposta = IXTEREN.Consig.DML.TiposConsig.TipoProposta;
using Produto = IXTEREN.Consig.DML.Produto;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Stateless holder of static methods; every call builds its own BO instances and does its own
    /// lookups, so nothing is cached between calls.
    /// </summary>
    public class LanlaLorSimulacao
    {
        /// <summary>
        /// Shared class logger, used for the diagnostic traces in installment and CPF-risk
        /// validation.
        /// </summary>
        protected static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Chooses which simulation value ValidaFaixaValor compares with the operation limits:
        /// ValorSolicitado checks the simulation's ValorFinanciado, ValorFinanciado checks its
        /// ValorPrincipal.
        /// </summary>
        public enum TipoValorMinimoOperacao
        {
            ValorSolicitado = 0,
            ValorFinanciado = 1
        }

        /// <summary>
        /// Core first-due-date rule, reached by every overload that takes an employer or employer
        /// code. Example: base day 20 of month M, cut-off 15, grace 1, due day 31 gives M+1, then
        /// M+2 because 20 &gt; 15, then M+3 for the grace; if M+3 has 30 days the due day is
        /// clamped to 30.
        /// </summary>
        public static DateTime RetornaData1Vcto(
            int pDiaCorte,
            int pFaixaCarencia,
            int pDiaVencimento,
            DateTime pDataBase)
        {
            int lDiaCorte = pDiaCorte;
            int lFaixaCarencia = pFaixaCarencia;
            int lDiaVencimento = pDiaVencimento;
            // The first installment always falls at least one month after the base date.
            DateTime lData1Vcto = pDataBase.AddMonths(1);

            // A base date after the cut-off day misses that month's payroll, so the due date moves
            // one more month out; a base date on the cut-off day itself does not.
            if (pDataBase.Day > lDiaCorte) lData1Vcto = lData1Vcto.AddMonths(1);

            // Grace band counts whole months, added after the cut-off shift.
            lData1Vcto = lData1Vcto.AddMonths(lFaixaCarencia);
            // Moving to the last day of the target month gives a reference for clamping the due
            // day; AddMonths has already clamped any day past the end of a shorter month.
            lData1Vcto = lData1Vcto.UltimoDiaDoMes();
            // A due day of 29 to 31 is capped to the month's length, so a due day of 31 yields the
            // 28th or 29th in February.
            if (lDiaVencimento > lData1Vcto.UltimoDiaDoMes().Day)
                lDiaVencimento = lData1Vcto.UltimoDiaDoMes().Day;
            // Rebuilds the date as the due day in the target month and year from a zero-padded
            // dd/MM/yyyy string; the time part is dropped.
            lData1Vcto = $"{Convert.ToString(lDiaVencimento).PadLeft(2, '0')}/{lData1Vcto.Month.ToString().PadLeft(2, '0')}/{lData1Vcto.Year}".StringToDatetimeISO();

            return lData1Vcto;
        }

        /// <summary>
        /// Delegates to the employer's own calculation; with no base date the current date without
        /// time is used.
        /// </summary>
        public static DateTime RetornaData1Vcto(
            Empregador empregador,
            DateTime? dataBase = null)
        {
            return empregador.DataPrimeiroVencimentoCalculada(dataBase ?? DateTime.Now.Date);
        }

        /// <summary>
        /// Loads the employer by code and applies the cut-off rule; an unknown code throws
        /// MsgErroException rather than returning a default date.
        /// </summary>
        public static DateTime RetornaData1Vcto(
            int pCodigoEmpregador,
            DateTime pDataBase)
        {
            var lEmpregador = new BoEmpregador().ConsultarEmpregador(pCodigoEmpregador);
            if (lEmpregador == null)
                throw new MsgErroException($"Empregador {pCodigoEmpregador} não localizado para cálculo do primeiro vencimento!");

            // RetornaData1Vcto2 checks for null again, but the lookup result has already been
            // checked.
            return RetornaData1Vcto2(lEmpregador, pDataBase);
        }

        /// <summary>
        /// Reads cut-off day, grace band and due day from an already-loaded employer, so callers
        /// holding an Empregador avoid a second lookup.
        /// </summary>
        public static DateTime RetornaData1Vcto2(
            Empregador empregador,
            DateTime pDataBase)
        {
            if (empregador == null)
                throw new MsgErroException("Empregador não localizado para cálculo do primeiro vencimento!");

            int lDiaCorte = empregador.DiaCorte;
            int lFaixaCarencia = empregador.FaixaDeCarencia;
            int lDiaVencimento = empregador.DiaVencimento;

            return RetornaData1Vcto(lDiaCorte, lFaixaCarencia, lDiaVencimento, pDataBase);
        }

        /// <summary>
        /// Entry point that needs no dates: the base date is the next business day after today, and
        /// the first due date follows from it.
        /// </summary>
        public static Simulacao SimularPropostaBPO(
            TipoProposta pTipoProposta,
            int pCodigoEmpregador,
            int pCodigoOrgao,
            int pCodigoPromotora,
            string pCodigoProduto,
            TabelaFinanciamento pTabelaFinanciamento,
            string pCodigoTabela,
            double pValorFinanciado,
            double pValorParcela,
            int pQuantidadeParcelas,
            double pTaxaCliente,
            LiberacaoCliente pLibCliente)
        {
            // ProximoDiaUtil sets the base date that later drives both the first due date and the
            // grace in days.
            return SimularPropostaBPO(pTipoProposta, pCodigoEmpregador, pCodigoOrgao, pCodigoPromotora, pCodigoProduto, pTabelaFinanciamento, pCodigoTabela, pValorFinanciado, pValorParcela, pQuantidadeParcelas, pTaxaCliente, IXTEREN.Back.DML.DiaUtil.ProximoDiaUtil(DateTime.Now.Date), pLibCliente);
        }

        /// <summary>
        /// Entry point with an explicit base date; the first due date is derived from the
        /// employer's cut-off rules for that date.
        /// </summary>
        public static Simulacao SimularPropostaBPO(
            TipoProposta pTipoProposta,
            int pCodigoEmpregador,
            int pCodigoOrgao,
            int pCodigoPromotora,
            string pCodigoProduto,
            TabelaFinanciamento pTabelaFinanciamento,
            string pCodigoTabela,
            double pValorFinanciado,
            double pValorParcela,
            int pQuantidadeParcelas,
            double pTaxaCliente,
            DateTime pDataBase,
            LiberacaoCliente pLibCliente)
        {
            // Does its own employer lookup by code; the private overload looks the same employer
            // up again.
            DateTime lData1Vcto = RetornaData1Vcto(pCodigoEmpregador, pDataBase);

            return SimularPropostaBPO(pTipoProposta, pCodigoEmpregador, pCodigoOrgao, pCodigoPromotora, pCodigoProduto, pTabelaFinanciamento, pCodigoTabela, pValorFinanciado, pValorParcela, pQuantidadeParcelas, pTaxaCliente, pDataBase, lData1Vcto, pLibCliente);
        }

        /// <summary>
        /// Checks the table and loads employer, product and modality, each failing with its own
        /// MsgErroException message, before the calculation runs.
        /// </summary>
        private static Simulacao SimularPropostaBPO(
            TiposConsigNS.TipoProposta pTipoProposta,
            int pCodigoEmpregador,
            int pCodigoOrgao,
            int pCodigoPromotora,
            string pCodigoProduto,
            TabelaFinanciamento pTabelaFinanciamento,
            string pCodigoTabela,
            double pValorFinanciado,
            double pValorParcela,
            int pQuantidadeParcelas,
            double pTaxaCliente,
            DateTime pDataBase,
            DateTime pData1Vcto,
            LiberacaoCliente pLibCliente)
        {
            if (pTabelaFinanciamento == null)
                throw new MsgErroException("Tabela de financiamento não informada para simulação!");

            // A missing employer stops the simulation here, before any product lookup.
            var empregador = new BoEmpregador().ConsultarEmpregador(pCodigoEmpregador);
            if (empregador == null)
                throw new MsgErroException($"Empregador {pCodigoEmpregador} não localizado para simulação!");

            // Product codes arrive as strings; Convert.ToInt32 throws FormatException on a
            // non-numeric code before any lookup.
            var produto = new BoProduto().ConsultarProduto(Convert.ToInt32(pCodigoProduto));
            if (produto == null)
                throw new MsgErroException($"Produto {pCodigoProduto} não localizado para simulação!");

            // The modality supplies the interest base (BaseCalculoJuros) that every Calcular call
            // below converts and passes on.
            var modalidade = new IXTEREN.Back.BLL.BoModalidade().ConsultarModalidade(produto.CodigoModalidade);
            if (modalidade == null)
                throw new MsgErroException($"Modalidade {produto.CodigoModalidade} não localizada para o produto {pCodigoProduto}!");

            return SimularPropostaBPOInterno(
                pTipoProposta,
                pCodigoEmpregador,
                pCodigoOrgao,
                pCodigoPromotora,
                pCodigoProduto,
                pTabelaFinanciamento,
                pCodigoTabela,
                pValorFinanciado,
                pValorParcela,
                pQuantidadeParcelas,
                pTaxaCliente,
                pDataBase,
                pData1Vcto,
                pLibCliente,
                empregador,
                produto,
                modalidade
                );
        }

        /// <summary>
        /// Shared calculation step used by the single and multi-date simulations; the caller must
        /// pass the base date and a first due date already computed from it. Re-checks its object
        /// arguments because SimularPropostaBPOMultiData calls it directly.
        /// </summary>
        private static Simulacao SimularPropostaBPOInterno(
            TiposConsigNS.TipoProposta pTipoProposta,
            int pCodigoEmpregador,
            int pCodigoOrgao,
            int pCodigoPromotora,
            string pCodigoProduto,
            TabelaFinanciamento pTabelaFinanciamento,
            string pCodigoTabela,
            double pValorFinanciado,
            double pValorParcela,
            int pQuantidadeParcelas,
            double pTaxaCliente,
            DateTime pDataBase,
            DateTime pData1Vcto,
            LiberacaoCliente pLibCliente,
            Empregador pEmpregador,
            Produto pProduto,
            IXTEREN.Back.DML.Modalidade pModalidade)
        {
            if (pTabelaFinanciamento == null)
                throw new MsgErroException("Tabela de financiamento não informada para simulação!");

            if (pEmpregador == null)
                throw new MsgErroException("Empregador não informado para simulação!");

            if (pProduto == null)
                throw new MsgErroException("Produto não informado para simulação!");

            if (pModalidade == null)
                throw new MsgErroException("Modalidade não informada para simulação!");

            var calc = new BoCalculoPropostaEmpr();
            Simulacao lResult = null;

            // Defaults are no IOC and Price amortization; each is switched only when the product
            // or table asks for it.
            var tipoIOC = TipoIOC.NaoTem;
            var metodoCalc = TiposMetodoParaCalculo.PriceBrasil;

            // Any product IOC type other than Decreto2219 is simulated without IOC.
            if (pProduto.TipoIOC == IXTEREN.Consig.DML.TiposConsig.TipoIOC.Decreto2219) tipoIOC = TipoIOC.Decreto2219;
            // Only tables that fix both requested value and installment use SAC; every other
            // calculation type uses Price.
            if (pTabelaFinanciamento.TipoDeCalculo == IXTEREN.Consig.DML.TiposConsig.TipoCalculoOperacao.VlrSol_E_VlrParc)
                metodoCalc = TiposMetodoParaCalculo.SAC;

            // Calculation-library product with no late-payment interest, used only to carry that
            // condition into Calcular.
            IXTEREN.Calculos.DML.Produto produto = new IXTEREN.Calculos.DML.Produto
            {
                Condicoes = new ProdutoCondicoes
                {
                    MoraTipo = TiposMoraProduto.Nenhuma
                }
            };

            // The IOC rule both finances and debits according to the product's FinanciaIOC flag,
            // with no fixed IOC value of its own.
            var lRegra = new Regra();
            lRegra.TaxaPrazos.Iof = new RegraIOF
            {
                IocRegra = new IOC
                {
                    Financia = pProduto.FinanciaIOC,
                    Debita = pProduto.FinanciaIOC,
                    TipoIOC = tipoIOC,
                    Valor = 0
                },
                Tipo = tipoIOC
            };

            // Monthly installments, with intermediate values kept to 9 decimals.
            lRegra.TaxaPrazos.MetodoCalculo = metodoCalc;
            lRegra.TaxaPrazos.Vencimento.PeriodicidadeVencimento = TiposPeriodicidadeVencimento.Mensal;
            lRegra.TaxaPrazos.Vencimento.NumeroDecimais = 9;

            // One rate rule covering every term from 1 to 999 installments, its rate band pinned
            // to the client rate so the lookup always resolves to pTaxaCliente.
            var lTaxaRegra = new TaxaRegra
            {
                FaixaParcela = new FaixaParcelas
                {
                    new FaixaParcela
                    {
                        // The 1 to 999 range is meant to accept any installment count passed as
                        // pQuantidadeParcelas.
                        Inicial = 1,
                        Final = 999
                    }
                },
                FaixaTaxas = new FaixaTaxas
                {
                    new FaixaTaxa
                    {
                        // Start and end of the band are equal, so the rate is fixed rather than
                        // chosen from a range.
                        Inicial = pTaxaCliente,
                        Final = pTaxaCliente
                    }
                },
                TaxaTabelao = pTaxaCliente
            };
            lRegra.TaxaPrazos.Taxas.Add(lTaxaRegra);

            // Validity entry keyed by a wide rate range and a far-off expiry, so the client rate
            // stays valid whatever date is simulated.
            lRegra.TaxaPrazos.Taxas.FaixasValidade.Add(
                new TaxasPorValidade
                {
                    new TaxaPorValidade
                    {
                        FaixaTaxa = "0,01-999,99",
                        Validade = Convert.ToDateTime("02/02/2079"),
                        Taxa = pTaxaCliente
                    }
                }
            );
            // Due dates are counted from the request date; the employer's due day becomes the
            // debit day.
            lRegra.TaxaPrazos.Vencimento.CalculoParaVencimento = TiposCalculoParaVencimento.DataDeSoliticacao;
            lRegra.TaxaPrazos.Vencimento.DiaDebito = (byte)pEmpregador.DiaVencimento;
            // Payroll closing is fixed on the employer's cut-off day, matching the cut-off used by
            // RetornaData1Vcto.
            lRegra.TaxaPrazos.Vencimento.FechamentoFolha = new ParametroFechamentoFolha
            {
                FechamentoFolha = TiposFechamentoFolha.FixoNoMes,
                DiaFechamentoFixoFolha = (byte)pEmpregador.DiaCorte
            };
            // The closing day is given as a calendar day, not a business day.
            lRegra.TaxaPrazos.Vencimento.DuDcFechamento = "DC";

            // Grace band with start and end equal to the employer's FaixaDeCarencia, mirroring the
            // months added in RetornaData1Vcto.
            lRegra.TaxaPrazos.Vencimento.FaixaCarenciaFolhaPagamento = new FaixasCarencia { new FaixaCarencia { Inicial = (short)pEmpregador.FaixaDeCarencia, Final = (short)pEmpregador.FaixaDeCarencia } };

            var lCliente = new IXTEREN.Calculos.DML.Cliente();

            var lCondicoes = new CondicoesFinanciamento
            {
                DataBase = pDataBase,
                Vencimento1oTipo = Tipo1oVencimento.Data,
                Vencimento1oData = pData1Vcto,
                QuantidadeParcelas = pQuantidadeParcelas,
                ValorParcela = pValorParcela,
                ValorFinanciado = pValorFinanciado,
                TaxaCliente = pTaxaCliente
            };
            // Grace in days between base date and first due date, rounded to an int; a base date
            // 10 days before a due date 45 days later gives 35.
            lCondicoes.Carencia = Convert.ToInt32((lCondicoes.Vencimento1oData - lCondicoes.DataBase).TotalDays);

            var lPolitica = new PoliticaDespesa();
            var lLiberacao = new Liberacoes();

            // Fills the fee policy with the registration fee before any calculation, so every
            // branch below includes it.
            AdicionaTaxaCadastroNaSimulacao(lPolitica, pTabelaFinanciamento, pProduto);

            // Installment and rate are given; the financed value is zeroed and Calcular solves for
            // the requested amount (ValorMeta.Solicitado).
            if (pTabelaFinanciamento.TipoDeCalculo == TiposConsigNS.TipoCalculoOperacao.VlrParc_E_Taxa)
            {
                if (lCondicoes.TaxaCliente == 0 || lCondicoes.ValorParcela == 0)
                    throw new InvalidOperationException("É obrigatório informar o Valor da Parcela e Taxa para este tipo de Cálculo!");

                // Clears any financed value the caller passed so it cannot compete with the
                // installment as a target.
                lCondicoes.ValorFinanciado = 0;

                // All four Calcular calls share the same product, rule, client, fee policy and
                // releases; only ValorMeta and the zeroed field differ.
                lResult = calc.Calcular(ValorMeta.Solicitado, produto, lRegra, lCliente, lCondicoes, lPolitica, lLiberacao, TiposCalculoTxCetAm.PorSemelhanca, Juros.ConverterBaseClcJr(pModalidade.BaseCalculoJuros));
            }
            else if (pTabelaFinanciamento.TipoDeCalculo == TiposConsigNS.TipoCalculoOperacao.VlrSol_E_Taxa)
            {
                if (lCondicoes.TaxaCliente == 0 || lCondicoes.ValorFinanciado == 0)
                    throw new InvalidOperationException("É obrigatório informar o Valor Financiado e Taxa para este tipo de Cálculo!");

                // Requested value and rate are given; the installment is zeroed and Calcular
                // solves for the installment (ValorMeta.Parcelas).
                lCondicoes.ValorParcela = 0;

                lResult = calc.Calcular(ValorMeta.Parcelas, produto, lRegra, lCliente, lCondicoes, lPolitica, lLiberacao, TiposCalculoTxCetAm.PorSemelhanca, Juros.ConverterBaseClcJr(pModalidade.BaseCalculoJuros));
            }
            else if (pTabelaFinanciamento.TipoDeCalculo == TiposConsigNS.TipoCalculoOperacao.Taxa_E_VlrSol_OU_VlrParc)
            {
                // This calculation type accepts either installment or financed value, but exactly
                // one of them, plus a rate.
                if (lCondicoes.TaxaCliente == 0)
                    throw new InvalidOperationException("É obrigatório informar a Taxa para este tipo de Cálculo!");

                // Both zero is rejected here, and both positive in the next check, so exactly one
                // branch below applies.
                if (lCondicoes.ValorParcela == 0 && lCondicoes.ValorFinanciado == 0)
                    throw new InvalidOperationException("É obrigatório informar o Valor da Parcela ou o Valor Financiado para este tipo de Cálculo!");

                if (lCondicoes.ValorParcela > 0 && lCondicoes.ValorFinanciado > 0)
                    throw new InvalidOperationException("Favor informar apenas o Valor da Parcela ou o Valor Financiado para este tipo de Cálculo!");

                // A positive installment wins: it solves for the requested value; otherwise the
                // financed value drives the installment calculation.
                if (lCondicoes.ValorParcela > 0)
                {
                    lCondicoes.ValorFinanciado = 0;
                    lResult = calc.Calcular(ValorMeta.Solicitado, produto, lRegra, lCliente, lCondicoes, lPolitica, lLiberacao, TiposCalculoTxCetAm.PorSemelhanca, Juros.ConverterBaseClcJr(pModalidade.BaseCalculoJuros));
                }
                else
                {
                    lCondicoes.ValorParcela = 0;
                    lResult = calc.Calcular(ValorMeta.Parcelas, produto, lRegra, lCliente, lCondicoes, lPolitica, lLiberacao, TiposCalculoTxCetAm.PorSemelhanca, Juros.ConverterBaseClcJr(pModalidade.BaseCalculoJuros));
                }
            }
            else if (pTabelaFinanciamento.TipoDeCalculo == TiposConsigNS.TipoCalculoOperacao.VlrSol_E_VlrParc)
            {
                // Both values are fixed and the rate is the result; the client rate is not checked
                // for zero in this branch.
                if (lCondicoes.ValorParcela == 0 || lCondicoes.ValorFinanciado == 0)
                    throw new InvalidOperationException("É obrigatório informar o Valor da Parcela e o Valor Financiado para este tipo de Cálculo!");

                // ValorMeta.ParcelasSolicitado pairs with the SAC method chosen earlier for this
                // calculation type.
                lResult = calc.Calcular(ValorMeta.ParcelasSolicitado, produto, lRegra, lCliente, lCondicoes, lPolitica, lLiberacao, TiposCalculoTxCetAm.PorSemelhanca, Juros.ConverterBaseClcJr(pModalidade.BaseCalculoJuros));
            }
            else
                throw new MsgErroException($"Tipo de cálculo da tabela de financiamento não suportado para simulação ({pTabelaFinanciamento.TipoDeCalculo})!");

            // A null from Calcular becomes a business error so callers never receive a null
            // simulation.
            if (lResult == null)
                throw new MsgErroException("Não foi possível calcular a simulação da proposta com as condições informadas!");

            return lResult;
        }


        /// <summary>
        /// Além da simulação principal para a data de hoje, gera mais uma simulação para cada data complementar informada
        /// </summary>
        /// <param name="diasAdicionaisDataBase">Dias adicionais à partir da data atual</param>
        /// <returns></returns>
        public static IEnumerable<Simulacao> SimularPropostaBPOMultiData(
            int[] diasAdicionaisDataBase,
            TipoProposta pTipoProposta,
            int pCodigoEmpregador,
            int pCodigoOrgao,
            int pCodigoPromotora,
            string pCodigoProduto,
            TabelaFinanciamento pTabelaFinanciamento,
            string pCodigoTabela,
            double pValorFinanciado,
            double pValorParcela,
            int pQuantidadeParcelas,
            double pTaxaCliente,
            LiberacaoCliente pLibCliente)
        {
            // The method is an iterator: these checks and lookups run only when enumeration
            // starts, not when it is called.
            if (pTabelaFinanciamento == null)
                throw new MsgErroException("Tabela de financiamento não informada para simulação!");

            var empregador = new BoEmpregador().ConsultarEmpregador(pCodigoEmpregador);
            if (empregador == null)
                throw new MsgErroException($"Empregador {pCodigoEmpregador} não localizado para simulação!");

            var produto = new BoProduto().ConsultarProduto(Convert.ToInt32(pCodigoProduto));
            if (produto == null)
                throw new MsgErroException($"Produto {pCodigoProduto} não localizado para simulação!");

            var modalidade = new IXTEREN.Back.BLL.BoModalidade().ConsultarModalidade(produto.CodigoModalidade);
            if (modalidade == null)
                throw new MsgErroException($"Modalidade {produto.CodigoModalidade} não localizada para o produto {pCodigoProduto}!");



            // The first simulation always uses the next business day after today and the
            // employer's first due date for it.
            DateTime pDataBase = IXTEREN.Back.DML.DiaUtil.ProximoDiaUtil(DateTime.Now.Date);
            // Takes the employer already loaded above, avoiding a second lookup by code.
            DateTime pData1Vcto = RetornaData1Vcto2(empregador, pDataBase);

            // Uses the caller's financed value and installment, exactly as a single-date
            // simulation would.
            Simulacao simulacaoDataBaseOriginal = SimularPropostaBPOInterno(
                pTipoProposta,
                pCodigoEmpregador,
                pCodigoOrgao,
                pCodigoPromotora,
                pCodigoProduto,
                pTabelaFinanciamento,
                pCodigoTabela,
                pValorFinanciado,
                pValorParcela,
                pQuantidadeParcelas,
                pTaxaCliente,
                pDataBase,
                pData1Vcto,
                pLibCliente,
                empregador,
                produto,
                modalidade
                );
            // Yielded before any extra date is computed, so a caller that stops after one item
            // runs only this calculation.
            yield return simulacaoDataBaseOriginal;


            // Extra dates hold the first result's installment fixed and pass a financed value of
            // zero, so each later simulation solves for the amount that installment supports;
            // calculation types requiring a financed value throw their required-value error for
            // these dates.
            double parcelaDatasBase = simulacaoDataBaseOriginal.ValorParcela, solicitadoDatasBase = 0;

            // One extra simulation per offset, in array order; an empty array yields only the
            // first result.
            foreach (int diaAdicional in diasAdicionaisDataBase)
            {
                // Offsets are calendar days added to the business-day base, not business days;
                // each new date gets its own first due date.
                DateTime novaData = pDataBase.AddDays(diaAdicional);
                var simulacaoResult = SimularPropostaBPOInterno(
                        pTipoProposta,
                        pCodigoEmpregador,
                        pCodigoOrgao,
                        pCodigoPromotora,
                        pCodigoProduto,
                        pTabelaFinanciamento,
                        pCodigoTabela,
                        solicitadoDatasBase,
                        parcelaDatasBase,
                        pQuantidadeParcelas,
                        pTaxaCliente,
                        novaData,
                        RetornaData1Vcto2(empregador, novaData),
                        pLibCliente,
                        empregador,
                        produto,
                        modalidade
                    );

                yield return simulacaoResult;
            }
        }


        /// <summary>
        /// Checks run in a fixed order and the first failure throws: CPF, simulation, term,
        /// installment limits, per-installment limits on some layouts, age and operation value,
        /// then the contract count and refinancing rules by proposal type. Besides throwing, it
        /// records an outcome code on the margin consultation when pIDConsultaMargem is not zero.
        /// </summary>
        public static void ValidarSimulacaoProposta(
            TiposConsigNS.TipoProposta pTipoProposta,
            string pCPF,
            string pMatricula,
            DateTime pDataNascimento,
            Empregador pEmpregador,
            Produto pProduto,
            TipoValorMinimoOperacao pTipoValidacaoValorMinimo,
            Simulacao pDadosSimulacao,
            int pIDConsultaMargem,
            TabelaFinanciamento pTabelaFinanciamento)
        {
            // CPF validity is checked on digits only, so formatted input such as dotted CPFs is
            // accepted.
            if (string.IsNullOrWhiteSpace(pCPF))
            {
                throw new ArgumentException("CPF é obrigatório!");
            }
            else if (!CpfCNPJ.ValidaCpfCNPJ(CpfCNPJ.TipoCPFCNPJ.TpCPF, pCPF.OnlyNr()))
            {
                throw new ArgumentException("CPF inválido!");
            }

            // The CPF is checked before the simulation, so a bad CPF wins over a null simulation
            // in the error returned.
            if (pDadosSimulacao == null)
            {
                throw new ArgumentException("Simulação não pode ser nula");
            }

            // A zero installment count is rejected before the product and installment list are
            // checked.
            if (pDadosSimulacao.QuantidadeParcelas == 0)
            {
                throw new ArgumentException("Quantidade de Parcelas é obrigatório!");
            }

            if (pProduto == null)
            {
                throw new ArgumentException("Produto não pode ser nulo");
            }

            // An empty installment list is reported as an internal server error, unlike the
            // argument errors above.
            if (pDadosSimulacao.Parcelas == null || pDadosSimulacao.Parcelas.Count == 0)
            {
                throw new InternalServerErrorException("Erro na Simulação. Parcelas não foram geradas. Favor acionar a LanlaLor");
            }

            if (pTabelaFinanciamento == null)
            {
                throw new ArgumentException("Tabela de financiamento não oode ser nula");
            }

            if (pEmpregador == null)
            {
                throw new ArgumentException("Empregador não pode ser nulo");
            }
            // A null or zero PrazoMaximo means no term limit; with PrazoMaximo 96, 120
            // installments are rejected and 96 are accepted.
            if (pDadosSimulacao.QuantidadeParcelas > (pEmpregador.PrazoMaximo ?? 0)
                && (pEmpregador.PrazoMaximo ?? 0) > 0)
            {
                throw new InvalidOperationException("A Quantidade de parcelas selecionadas é maior do que o Empregador " + pEmpregador.Codigo + " permite!");
            }

            // Only a positive installment is checked against the minimum; a zero installment
            // passes this check.
            if (pDadosSimulacao.ValorParcela > 0 &&
                pDadosSimulacao.ValorParcela < pEmpregador.ValorMinimoParcela)
            {
                // For products with this simulation calculation type and a known margin
                // consultation, the "success_balance_lower_min" code is stored on the consultation
                // before throwing; if the error map or that code is missing, nothing is stored.
                if (pProduto.TipoCalculoSimulacao == TiposConsigNS.TipoCalculoSimulacao.QiTech
                    && pIDConsultaMargem != 0)
                {
                    BoQiTech boQiTech = new BoQiTech();
                    QiTechMapaErrosCache mapaErros = new BoQiTech().QiTechConsultarMapaErros();
                    if (mapaErros != null) {
                        var mapaErro = mapaErros.Find(
                        a => a.Erro == "success_balance_lower_min"
                        );

                        if (mapaErro != null)
                        {
                            boQiTech.AtualizarConsultaMargemIDMapaErro(pIDConsultaMargem, mapaErro.ID);
                        }
                    }
                }
              // Thrown whether or not an error code was stored above.
              throw new InvalidOperationException($"Valor da parcela não pode ser menor do que R$ {Converter.FormataMonetario(pEmpregador.ValorMinimoParcela)}");
            }

            if (pDadosSimulacao.ValorParcela > 0 &&
                pEmpregador.ValorMaximoParcela > 0 &&
                pDadosSimulacao.ValorParcela > pEmpregador.ValorMaximoParcela)
            {
                throw new InvalidOperationException($"Valor da parcela não pode ser maior do que R$ {Converter.FormataMonetario(pEmpregador.ValorMaximoParcela)}");
            }

            // For the three layouts listed, every installment is checked, not only the
            // simulation's summary installment value.
            if (pEmpregador.LayoutConsignacao == IXTEREN.Padrao.Tipos.LayoutConsignacao.DataPrev_v38 ||
                        pEmpregador.LayoutConsignacao == IXTEREN.Padrao.Tipos.LayoutConsignacao.DataPrev_v152 ||
                        pEmpregador.LayoutConsignacao == IXTEREN.Padrao.Tipos.LayoutConsignacao.DataPrev_v154)
            {
                // Stops at the first installment below the minimum or above the maximum, logging
                // the low case before throwing.
                for (int i = 0; i < pDadosSimulacao.Parcelas.Count; i++)
                {
                    if (pDadosSimulacao.Parcelas[i].ValorParcela < pEmpregador.ValorMinimoParcela)
                    {
                        if (pProduto.TipoCalculoSimulacao == TiposConsigNS.TipoCalculoSimulacao.QiTech
                            && pIDConsultaMargem != 0)
                        {
                            BoQiTech boQiTech = new BoQiTech();
                            QiTechMapaErrosCache mapaErros = new BoQiTech().QiTechConsultarMapaErros();
                            if (mapaErros != null)
                            {                                
                                var mapaErro = mapaErros.Find(
                                a => a.Erro == "success_balance_lower_min"
                                );

                                if (mapaErro != null)
                                {
                                    boQiTech.AtualizarConsultaMargemIDMapaErro(pIDConsultaMargem, mapaErro.ID);
                                }
                            }
                        }
                        _logger.Info($"Valor da parcela menor que o permitido pelo Empregador. Valor Parcela: {pDadosSimulacao.Parcelas[i].ValorParcela}, Mínimo Empregador: {pEmpregador.ValorMinimoParcela}");
                        throw new InvalidOperationException($"Valor da parcela não pode ser menor do que R$ {Converter.FormataMonetario(pEmpregador.ValorMinimoParcela)}");
                    }

                    // A zero ValorMaximoParcela means no upper limit per installment.
                    if (pDadosSimulacao.Parcelas[i].ValorParcela > 0 &&
                        pEmpregador.ValorMaximoParcela > 0 &&
                        pDadosSimulacao.Parcelas[i].ValorParcela > pEmpregador.ValorMaximoParcela)
                    {
                        throw new InvalidOperationException($"Valor da parcela não pode ser maior do que R$ {Converter.FormataMonetario(pEmpregador.ValorMaximoParcela)}");
                    }
                }
            }


            // Age must fit the product before the operation value is checked.
            ValidaFaixaEtariaProduto(pProduto, pDataNascimento);
            ValidaFaixaValor(pTipoValidacaoValorMinimo, pProduto, pDadosSimulacao, pIDConsultaMargem, pDataNascimento, pTabelaFinanciamento);

            // Reached only when every check above passed; the code stored is the one for
            // "success", or 0 if that code is missing from the map. It is stored before the
            // contract-count and refinancing checks below, which can still throw.
            if (pProduto.TipoCalculoSimulacao == TiposConsigNS.TipoCalculoSimulacao.QiTech
                    && pIDConsultaMargem != 0)
            {
                BoQiTech boQiTech = new BoQiTech();
                QiTechMapaErrosCache mapaErros = new BoQiTech().QiTechConsultarMapaErros();
                if (mapaErros != null)
                {
                    var mapaErro = mapaErros.Find(
                    a => a.Erro == "success"
                    );

                    int idMapaErro = 0;
                    if (mapaErro != null)
                    {
                        idMapaErro = mapaErro.ID;
                    }
                    boQiTech.AtualizarConsultaMargemIDMapaErro(pIDConsultaMargem, idMapaErro);
                }
            }

            // New, Transfer and Portabilidade proposals count toward the employer's maximum number
            // of contracts for this CPF and registration.
            if (pTipoProposta.Equals(TipoProposta.Nova) || pTipoProposta.Equals(TipoProposta.Transfer) || pTipoProposta.Equals(TipoProposta.Portabilidade))
            {
                BoProposta boProposta = new BoProposta();
                Propostas propostas = boProposta.ConsultarPropostaEsteira(Convert.ToInt32(pEmpregador.Codigo), pCPF, pMatricula, TiposConsigNS.TipoSituacaoProposta.Total);
                // For one configured client, personal-credit, portability and benefits-club
                // proposals do not count toward the limit.
                if (IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.FORTALEZA_CALMEDOR && propostas != null && propostas.Count > 0)
                {
                    propostas.RemoveAll(a => a.TipoProposta == TiposConsigNS.TipoProposta.CreditoPessoal || a.TipoProposta == TiposConsigNS.TipoProposta.Portabilidade || a.TipoProposta == TiposConsigNS.TipoProposta.ClubeBeneficios);
                }

                // The limit is reached when the count equals QuantidadeDeContratos; with a limit
                // of 2, two existing proposals already block a third.
                if (propostas != null && propostas.Count >= pEmpregador.QuantidadeDeContratos)
                {
                    throw new InvalidOperationException($"CPF já possui o número máximo de operações permitidas para este Empregador!");
                }
            }

            // Transfer, Refinanciamento and RefinTransfer proposals also go through the employer's
            // refinancing and purchase rule, using financed and net values.
            if (pTipoProposta.Equals(TipoProposta.Transfer) || pTipoProposta.Equals(TipoProposta.Refinanciamento) || pTipoProposta.Equals(TipoProposta.RefinTransfer))
            {
                BoEmpregadorRefinCompra boEmprRefinCompra = new BoEmpregadorRefinCompra();
                boEmprRefinCompra.ValidaRegraRefinCompraSimProp(Convert.ToInt32(pEmpregador.Codigo), pDadosSimulacao.ValorFinanciado, pDadosSimulacao.ValorLiquido);
            }
        }

        /// <summary>
        /// Benefits-club check: loads the club's product, then applies age and operation-value
        /// rules with no financing table and no margin consultation, so no error codes are stored,
        /// before the club-specific checks.
        /// </summary>
        public static void ValidaAdesaoClubeBeneficios(string pCPF, Simulacao pDadosSimulacao, ClubeBeneficios pClubeBeneficios, DateTime pDataNascimento, bool pProcessamentoLote)
        {
            var boProduto = new BoProduto();
            var produto = boProduto.ConsultarProduto(pClubeBeneficios.CodigoProduto);
            if (produto == null)
                throw new IXTEREN.Padrao.Exceptions.NotFoundException("Produto vínculado ao clube de benefícios não encontrado.");

            // Uses the ValorFinanciado mode, so the simulation's ValorPrincipal is what is
            // compared with the product limits.
            ValidaFaixaEtariaProduto(produto, pDataNascimento);
            ValidaFaixaValor(TipoValorMinimoOperacao.ValorFinanciado, produto, pDadosSimulacao, 0, pDataNascimento);
            ValidaAdesaoClubeBeneficios(pCPF, pClubeBeneficios, pProcessamentoLote);
        }
        /// <summary>
        /// Runs the operation check before the beneficiary check; either can throw and stop the
        /// other.
        /// </summary>
        public static void ValidaAdesaoClubeBeneficios(string pCPF, ClubeBeneficios pClubeBeneficios, bool pProcessamentoLote)
        {
            var boClubeBeneficios = new BoClubeBeneficios();
            boClubeBeneficios.ValidarOperacaoAdesaoClubeBeneficios(pCPF, pClubeBeneficios, pProcessamentoLote);
            boClubeBeneficios.ValidarBeneficiariosAdesaoClubeBeneficios(pCPF, pClubeBeneficios, pProcessamentoLote);
        }

        public static bool ConsultarClientePossuiPropostaIntegrada(string pCPF, bool pValidaPromotora)
        {
            return true;
        }

        /// <summary>
        /// Caso tenha valor em tabela de financiamento, ele é o principal, caso contrário, o da tabela de produto
        /// </summary>
        /// <param name="tabelaFinanciamento"></param>
        /// <param name="produto"></param>
        /// <param name="valorMinimoOperacao"></param>
        /// <param name="valorTC"></param>
        /// <param name="tipoTc"></param>
        public static void ValidarConsultaTabFinOuProduto(TabelaFinanciamento tabelaFinanciamento, Produto produto, out double valorMinimoOperacao, out double valorTC, out TiposConsigNS.TipoValor tipoTc, out string mensagemValidacaoValorMinimoOper)
        {
            // A positive table fee overrides the product's fee, and its type always travels with
            // it, so value and type never come from different sources.
            valorTC = tabelaFinanciamento.ValorTC > 0 ? tabelaFinanciamento.ValorTC : produto.ValorTC;
            tipoTc = tabelaFinanciamento.ValorTC > 0 ? tabelaFinanciamento.TipoValorTC : produto.TipoValorTC;
            // The larger minimum applies, each with its own message; with table 500 and product
            // 300 the table's 500 applies, and with equal values the product's message is used.
            if (tabelaFinanciamento.ValorMinimoOperacao > produto.ValorMinimoOperacao)
            {
                valorMinimoOperacao = tabelaFinanciamento.ValorMinimoOperacao;
                mensagemValidacaoValorMinimoOper = "Valor Líquido é menor que o mínimo permitido para esta tabela de financiamento!";
            }
            else
            {
                valorMinimoOperacao = produto.ValorMinimoOperacao;
                mensagemValidacaoValorMinimoOper = "Valor Líquido é menor que o mínimo permitido para este produto!";
            }
        }

        private static void AdicionaTaxaCadastroNaSimulacao(
            PoliticaDespesa politicaDespesa,
            TabelaFinanciamento pTabelaFinanciamento,
            Produto pProduto)
        {
            // The fee defaults to a fixed amount and becomes a free percentage over expenses only
            // when its value type is percentual.
            var lTipoCalcTC = JDEnum.TipoCalculoDespesa.FixoFlexivel;
            TiposConsigNS.TipoValor lTipoValorTC = pProduto.TipoValorTC;
            double lValorTC = pProduto.ValorTC;
            // With the table-or-product feature on, the fee value and type may come from the
            // financing table; otherwise the product's values are kept.
            if (Funcionalidades.RegraProdutoOuTabFin)
                ValidarConsultaTabFinOuProduto(pTabelaFinanciamento, pProduto, out _, out lValorTC, out lTipoValorTC, out _);
            if (lTipoValorTC == TiposConsigNS.TipoValor.Percentual)
                lTipoCalcTC = JDEnum.TipoCalculoDespesa.PercentualLivreComSobreDespesa;

            // Replaces any existing items: the policy holds exactly one fee item, financed and
            // debited, that cannot be waived, limited to values from 0 to 9999.
            politicaDespesa.Codigo = 1;
            politicaDespesa.Descricao = "POLÍTICA TC";
            politicaDespesa.Itens = new ItensPoliticaDespesa
            {
                new ItemPoliticaDespesa
                {
                    Debita = true,
                    Financia = true,
                    TipoCalculo = lTipoCalcTC,
                    PermiteIsentar = false,
                    Valor = lValorTC,
                    ValorLimitadoInicial = 0,
                    ValorLimitadoFinal = 9999
                }
            };
        }


        /// <summary>
        /// Minimum age is inclusive and maximum exclusive; with limits 21 and 75, age 74 passes and
        /// 75 is rejected.
        /// </summary>
        private static void ValidaFaixaEtariaProduto(Produto pProduto, DateTime pDataNascimento)
        {
            var lIdade = Util.CalcularIdadeCliente(pDataNascimento);
            // Age comes from the birth date via Util.CalcularIdadeCliente.
            if (lIdade < pProduto.IdadeMinima || lIdade >= pProduto.IdadeMaxima)
                throw new InvalidOperationException("Idade do cliente não permitida para este Produto!");
        }

        /// <summary>
        /// Operation-value limits: the minimum comes from the table or product, and the maximum
        /// from the product's age-based risk limits when it has any, otherwise from
        /// ValorMaximoOperacao.
        /// </summary>
        private static void ValidaFaixaValor(TipoValorMinimoOperacao pTipoValidacaoValorMinimo, Produto pProduto, Simulacao pDadosSimulacao, int pIDConsultaMargem, DateTime pDataNascimento, TabelaFinanciamento pTabela = null)
        {
            BoProduto boProduto = new BoProduto();
            BoQiTech boQiTech = new BoQiTech();
            int lIdade = Util.CalcularIdadeCliente(pDataNascimento);

            double lValorMinimoOperacao;
            string lMensagemOutput;

            // Without a financing table, as on a club adhesion, the product's minimum applies.
            if (Funcionalidades.RegraProdutoOuTabFin && pTabela != null)
                ValidarConsultaTabFinOuProduto(pTabela, pProduto, out lValorMinimoOperacao, out _, out _, out lMensagemOutput);
            else
            {
                // Product-only minimum and message, matching the product case of
                // ValidarConsultaTabFinOuProduto.
                lValorMinimoOperacao = pProduto.ValorMinimoOperacao;
                lMensagemOutput = "Valor Líquido é menor que o mínimo permitido para este produto!";
            }

            // ValorPrincipal is checked against the minimum for every mode before the
            // mode-specific checks below.
            if (pDadosSimulacao.ValorPrincipal < lValorMinimoOperacao)
                throw new InvalidOperationException(lMensagemOutput + " Valor Financiado " + Converter.FormataMonetario(pDadosSimulacao.ValorPrincipal) + " / Valor Mínimo: " + Converter.FormataMonetario(lValorMinimoOperacao));

            // ValorFinanciado mode measures ValorPrincipal; a value below the minimum also stores
            // the "success_balance_lower_min" code on the margin consultation for products with
            // this simulation calculation type.
            if (pTipoValidacaoValorMinimo == TipoValorMinimoOperacao.ValorFinanciado)
            {
                if (pDadosSimulacao.ValorPrincipal > 0 && pDadosSimulacao.ValorPrincipal < lValorMinimoOperacao)
                {
                    if (pProduto.TipoCalculoSimulacao == TiposConsigNS.TipoCalculoSimulacao.QiTech
                        && pIDConsultaMargem != 0)
                    {
                        QiTechMapaErrosCache mapaErros = new BoQiTech().QiTechConsultarMapaErros();
                        if (mapaErros != null)
                        {
                            var mapaErro = mapaErros.Find(
                                a => a.Erro == "success_balance_lower_min"
                                );

                            if (mapaErro != null)
                            {
                                boQiTech.AtualizarConsultaMargemIDMapaErro(pIDConsultaMargem, mapaErro.ID);
                            }
                        }
                    }
                    throw new InvalidOperationException(lMensagemOutput + "Valor Financiado " + Converter.FormataMonetario(pDadosSimulacao.ValorPrincipal) + " / Valor Mínimo: " + Converter.FormataMonetario(lValorMinimoOperacao));
                }
                // Age-based risk limits take precedence; ValidarRiscoLimiteIdade reports the
                // applicable maximum through the ref argument for the error message.
                if (pProduto.LimitesRiscoMaximo != null && pProduto.LimitesRiscoMaximo.Count > 0)
                {
                    double lValorMaximoOperacao = 0;
                    // lValorMaximoOperacao starts at 0 and holds whatever maximum the product
                    // check writes back.
                    if (!(boProduto.ValidarRiscoLimiteIdade(pProduto, pDadosSimulacao.ValorPrincipal, lIdade, ref lValorMaximoOperacao)))
                        throw new InvalidOperationException($"Valor Financiado é maior que o máximo permitido para este Produto! Valor Financiado {Converter.FormataMonetario(pDadosSimulacao.ValorPrincipal)} / Valor Máximo: {Converter.FormataMonetario(lValorMaximoOperacao)}");
                }
                else
                {
                    // Without risk limits the flat product maximum applies; a zero maximum rejects
                    // every positive value.
                    if (pDadosSimulacao.ValorPrincipal > 0 && pDadosSimulacao.ValorPrincipal > pProduto.ValorMaximoOperacao)
                        throw new InvalidOperationException($"Valor Financiado é maior que o máximo permitido para este Produto! Valor Financiado {Converter.FormataMonetario(pDadosSimulacao.ValorPrincipal)} / Valor Máximo: {Converter.FormataMonetario(pProduto.ValorMaximoOperacao)}");
                }
            }
            else if (pTipoValidacaoValorMinimo == TipoValorMinimoOperacao.ValorSolicitado)
            {
                // ValorSolicitado mode measures the simulation's ValorFinanciado against the same
                // minimum, with the same error-code storage.
                if (pDadosSimulacao.ValorFinanciado > 0 && pDadosSimulacao.ValorFinanciado < lValorMinimoOperacao)
                {
                    if (pProduto.TipoCalculoSimulacao == TiposConsigNS.TipoCalculoSimulacao.QiTech
                            && pIDConsultaMargem != 0)
                    {
                        QiTechMapaErrosCache mapaErros = new BoQiTech().QiTechConsultarMapaErros();
                        if (mapaErros != null)
                        {
                            var mapaErro = mapaErros.Find(
                                a => a.Erro == "success_balance_lower_min"
                                );

                            if (mapaErro != null)
                            {
                                boQiTech.AtualizarConsultaMargemIDMapaErro(pIDConsultaMargem, mapaErro.ID);
                            }
                        }
                    }
                    throw new InvalidOperationException(lMensagemOutput + " Valor Líquido " + Converter.FormataMonetario(pDadosSimulacao.ValorFinanciado) + " / Valor Mínimo: " + Converter.FormataMonetario(lValorMinimoOperacao));
                }
                // Same maximum choice as above, measured on ValorFinanciado.
                if (pProduto.LimitesRiscoMaximo != null && pProduto.LimitesRiscoMaximo.Count > 0)
                {
                    double lValorMaximoOperacao = 0;
                    if (!(boProduto.ValidarRiscoLimiteIdade(pProduto, pDadosSimulacao.ValorFinanciado, lIdade, ref lValorMaximoOperacao)))
                        throw new InvalidOperationException("Valor Financiado é maior que o máximo permitido para este Produto! Valor Financiado " + Converter.FormataMonetario(pDadosSimulacao.ValorFinanciado) + " / Valor Máximo: " + Converter.FormataMonetario(lValorMaximoOperacao));
                }
                else
                {
                    // Flat product maximum, again rejecting every positive value when it is zero.
                    if (pDadosSimulacao.ValorFinanciado > 0 && pDadosSimulacao.ValorFinanciado > pProduto.ValorMaximoOperacao)
                        throw new InvalidOperationException("Valor Líquido é maior que o máximo permitido para este Produto! Valor Líquido " + Converter.FormataMonetario(pDadosSimulacao.ValorFinanciado) + " / Valor Máximo: " + Converter.FormataMonetario(pProduto.ValorMaximoOperacao));
                }
            }
        }

        /// <summary>
        /// Blocks a new proposal while another non-integrated proposal exists for the same
        /// employer, CPF and registration; which proposals count depends on the configured client.
        /// </summary>
        public static void ValidarPropostaEmAndamento(
            string pCPF,
            string pMatricula,
            int pCodigoEmpregador,
            string pNomeTabelaFinanciamento,
            int pNumeroLote = -1,
            int? pCodigoPromotora = null)
        {

            // Exits before any lookup, so no in-progress check runs for this client.
            if (IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.NORDEVAN_GOVERNADOR_VALADARES)
                //O cliente possui um trilho customizado, onde ele decide de acordo com o CPF se tem validação de operação em andamento
                return;

            // All situations are loaded; only the non-integrated ones are filtered out below.
            BoProposta boProposta = new BoProposta();
            Propostas propostas = boProposta.ConsultarPropostaEsteira(pCodigoEmpregador, pCPF, pMatricula, TiposConsigNS.TipoSituacaoProposta.Total);
            if (propostas != null)
            {
                IEnumerable<Proposta> lPropPendente = null;
                // For these four clients a proposal counts only when it already has a contract
                // number or belongs to the given promoter; lot number is ignored.
                if (IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.NORVOZA
                    || IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.VALLEMEX
                    || IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.LANTAVIK
                    || IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.QUADARIO)
                    lPropPendente = propostas.Where(a => a.StatusProposta != TiposConsigNS.TipoSituacaoProposta.Integrado && (!string.IsNullOrWhiteSpace(a.NumeroContrato) || (pCodigoPromotora.HasValue ? (a.CodigoPromotora == pCodigoPromotora.GetValueOrDefault()) : false)));
                else if (pCodigoPromotora.HasValue && IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.FORTALEZA_CALMEDOR)
                    lPropPendente = propostas.Where(a => a.StatusProposta != TiposConsigNS.TipoSituacaoProposta.Integrado && a.NumeroLote != pNumeroLote && a.CodigoPromotora != pCodigoPromotora);
                else if (IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.PREVIDENCIA_MUNICIPAL)
                {
                    // For this client, proposals in tables with "AUMENTO" in the name and those
                    // without it are counted separately, so each kind blocks only its own kind.
                    if (!string.IsNullOrWhiteSpace(pNomeTabelaFinanciamento) && pNomeTabelaFinanciamento.Contains("AUMENTO"))
                        lPropPendente = propostas.Where(a => a.StatusProposta != TiposConsigNS.TipoSituacaoProposta.Integrado && a.NumeroLote != pNumeroLote && a.NomeTabela.Contains("AUMENTO"));
                    else
                        lPropPendente = propostas.Where(a => a.StatusProposta != TiposConsigNS.TipoSituacaoProposta.Integrado && a.NumeroLote != pNumeroLote && !a.NomeTabela.Contains("AUMENTO"));
                }
                else
                    lPropPendente = propostas.Where(a => a.StatusProposta != TiposConsigNS.TipoSituacaoProposta.Integrado && a.NumeroLote != pNumeroLote);

                
                // Any remaining proposal blocks the new one.
                if (lPropPendente != null && lPropPendente.Any())
                    throw new InvalidOperationException("Já existe uma proposta em Andamento para este CPF/Matrícula!");
            }
        }

        /// <summary>
        /// Same in-progress check, limited to proposals of the given type, so proposals of other
        /// types never block.
        /// </summary>
        public static void ValidarPropostaEmAndamentoPorTipoProposta(
               string pCPF,
               string pMatricula,
               int pCodigoEmpregador,
               TipoProposta pTipoProposta,
               int pNumeroLote = -1)
        {

            BoProposta boProposta = new BoProposta();
            Propostas propostas = boProposta.ConsultarPropostaEsteira(pCodigoEmpregador, pCPF, pMatricula, TiposConsigNS.TipoSituacaoProposta.Total);
            if (propostas != null)
            {
                IEnumerable<Proposta> lPropPendente = null;
                // For these five clients only proposals with a contract number count and the lot
                // number is ignored; for the rest, proposals from the given lot are excluded.
                if (IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.NORDEVAN_GOVERNADOR_VALADARES
                    || IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.NORVOZA
                    || IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.VALLEMEX
                    || IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.LANTAVIK
                    || IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.QUADARIO)
                    lPropPendente = propostas.Where(a => a.StatusProposta != TiposConsigNS.TipoSituacaoProposta.Integrado && !string.IsNullOrWhiteSpace(a.NumeroContrato) && a.TipoProposta.Equals(pTipoProposta));
                else
                    lPropPendente = propostas.Where(a => a.StatusProposta != TiposConsigNS.TipoSituacaoProposta.Integrado && a.NumeroLote != pNumeroLote && a.TipoProposta.Equals(pTipoProposta));

                // Without a registration the message names the CPF; with one it refers to CPF and
                // registration.
                if (lPropPendente != null && lPropPendente.Any())
                    if (string.IsNullOrWhiteSpace(pMatricula))
                        throw new InvalidOperationException("Já existe uma proposta em Andamento para o CPF: " + pCPF + "!");
                    else
                        throw new InvalidOperationException("Já existe uma proposta em Andamento para este CPF/Matrícula!");
            }
        }


        /// <summary>
        /// Total exposure check: back-office balance for the CPF plus financed values of
        /// non-integrated proposals, minus the amount to disregard, plus the new proposal, must not
        /// exceed the applicable maximum. Business-rule exceptions are logged and rethrown.
        /// </summary>
        public static void ValidarRiscoCPF(string pCPF, double pValorProposta, DateTime pDataNascimento, double pSaldoDesconsiderar, LazyLoad<ParametrosGerais> parametrosGerais)
        {
            _logger.Info("Entrou no metodo ValidarRiscoCPF {CPF}", pCPF);
            try
            {
                var boParametros = new BoParametros();
                Parametros lParametros = boParametros.ConsultarParametrosGerais();

                BoSaldo boSaldo = new BoSaldo();
                // Balance as of today for the CPF across all employers, wrapped so it can be
                // summed by curve balance.
                IXTEREN.Back.DML.SaldoParcelas lSaldoParcelas = new SaldoParcelas(boSaldo.ConsultarSaldoCPF(pCPF, DateTime.Now.Date, 0).ToList());
                BoProposta boProposta = new BoProposta();

                // Employer 0 and an empty registration make the proposal lookup CPF-wide.
                Propostas lPropostas = boProposta.ConsultarPropostaEsteira(0, pCPF, string.Empty, TiposConsigNS.TipoSituacaoProposta.Total);
                // For one configured client, personal-credit and portability proposals are left
                // out of the exposure total.
                if (IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.FORTALEZA_CALMEDOR && lPropostas != null && lPropostas.Count > 0)
                {
                    lPropostas.RemoveAll(a => a.TipoProposta == TiposConsigNS.TipoProposta.CreditoPessoal || a.TipoProposta == TiposConsigNS.TipoProposta.Portabilidade);
                }

                double lSaldoTotal = 0;

                // With no balance rows the back-office part stays 0.
                if (lSaldoParcelas != null && lSaldoParcelas.Count > 0)
                {
                    lSaldoTotal = lSaldoParcelas.Sum(a => a.SaldoCurva);
                }
                _logger.Info($"Saldo BackOffice CPF: {lSaldoTotal}");

                if (lPropostas != null && lPropostas.Count > 0)
                {
                    // Integrated proposals are skipped, as their amounts are expected in the
                    // back-office balance; each addition is rounded to cents.
                    for (int i = 0; i < lPropostas.Count; i++)
                    {
                        if (lPropostas[i].StatusProposta != TiposConsigNS.TipoSituacaoProposta.Integrado)
                            lSaldoTotal = Math.Round(lSaldoTotal + lPropostas[i].ValorFinanciado, 2);
                    }
                }

                // The amount to disregard, such as a refinanced balance, is subtracted before the
                // limit check.
                lSaldoTotal = Math.Round(lSaldoTotal - pSaldoDesconsiderar, 2);
                _logger.Info($"Valor Refin Desconsiderar: {pSaldoDesconsiderar}");
                _logger.Info($"Saldo Total CPF: {lSaldoTotal}");

                // Age brackets in the general parameters take precedence over the flat per-CPF
                // maximum from ParametrosGerais.
                if (lParametros.LimitesRiscoMaximo != null && lParametros.LimitesRiscoMaximo.Count > 0)
                {
                    ParametroRiscoMaximo lRiscoMaximo = null;
                    double lIdade = 0;

                    lIdade = Util.CalcularIdadeCliente(pDataNascimento);
                    // Picks the first bracket whose IdadeMaxima is above the age, so list order
                    // matters; with brackets 60 then 75, age 62 takes the 75 bracket.
                    for (int i = 0; i < lParametros.LimitesRiscoMaximo.Count; i++)
                    {
                        if (lParametros.LimitesRiscoMaximo[i].IdadeMaxima > lIdade)
                        {
                            lRiscoMaximo = lParametros.LimitesRiscoMaximo[i];
                            break;
                        }
                    }

                    // An age at or above every bracket's maximum has no policy and is rejected.
                    if (lRiscoMaximo == null)
                        throw new NotFoundException("Idade do cliente está fora das políticas do Sistema!");

                    _logger.Info($"Idade Cliente: {lIdade}");
                    _logger.Info($"Parâmetro Risco Máximo: {lRiscoMaximo.ValorMaximoOperacao}");
                    _logger.Info($"Valor Total Cliente: {lSaldoTotal + pValorProposta}");
                    // With a maximum of 100000, an exposure of 80000 and a proposal of 25000, the
                    // 105000 total throws, reporting 20000 available.
                    if (lRiscoMaximo.ValorMaximoOperacao < Math.Round(lSaldoTotal + pValorProposta, 2))
                    {
                        throw new InvalidOperationException($"Risco Máximo do CPF atingido! Não será possível seguir com a proposta! \n                            Valor disponível para o CPF R$ {Converter.FormataMonetario(lRiscoMaximo.ValorMaximoOperacao - lSaldoTotal)}");
                    }
                }
                else
                {
                    // The lazy value is read only here, so the general-parameters lookup runs only
                    // when there are no age brackets.
                    ParametrosGerais parametrosGeraisTab = parametrosGerais.Value;

                    if (parametrosGeraisTab == null)
                    {
                        throw new MsgWarningException("Parâmetros Gerais não localizados/configurados. Favor parametrizá-los no AppAcesso > Parâmetros Rotina");
                    }

                    // Same comparison against the flat ValorMaximoCPF, with the available amount
                    // shown as that maximum minus current exposure.
                    if (parametrosGeraisTab.ValorMaximoCPF < Math.Round(lSaldoTotal + pValorProposta, 2))
                    {
                        throw new InvalidOperationException($"Risco Máximo do CPF atingido! Não será possível seguir com a proposta! \n                            Valor disponível para o CPF R$ {Converter.FormataMonetario(parametrosGeraisTab.ValorMaximoCPF - lSaldoTotal)}");
                    }
                }
            }
            catch (Exception ex) when (ex is IXTEREN.Padrao.Exceptions.NotFoundException || ex is InvalidOperationException || ex is IXTEREN.Padrao.Exceptions.MsgWarningException)
            {
                // Business-rule exceptions are logged with the CPF and rethrown unchanged.
                _logger.Error(ex, "Regra de negócios violada durante validação de risco CPF {0}", pCPF);
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a lookup error, is logged with its message and
                // rethrown with its original stack.
                _logger.Error(ex, "Erro ao validar Risco CPF {Message}", ex.Message);
                throw;
            }
        }
    }
}
