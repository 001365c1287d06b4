/*
 * Computes a payroll-loan simulation. Calcular builds a Cenario holding the due dates, each due
 * date's distance from the base date in months (T) and in days, the IOC settings and the expense
 * items. It then solves for the instalment, the requested amount, the principal of a given flow or
 * the monthly rate. Every solver builds on MontarCronograma, Ioc and Despesas, and loops because
 * financed IOC and expenses change the principal they are computed from. Montar copies the
 * Resultado into a Simulacao with one row per instalment, then derives the client, applied and CET
 * rates, the last two through the bisection in Tir.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Calculos.DML;
using IXTEREN.Util;
using IXTEREN.Util.DML;

namespace IXTEREN.Calculos.BLL
{
    /// <summary>
    /// Loan calculation of a payroll-loan proposal: instalments (price table or SAC, or a given
    /// instalment flow), IOC, expenses, due dates and rates (client, applied, CET).
    /// </summary>
    public class BoCalculoPropostaEmpr
    {
        // IOC/IOF for individuals: daily rate on each amortisation for the days until its due date
        // (at most 365 days) plus an additional rate on the principal.
        private const double IocDiarioDecreto6306 = 0.000082;
        /// <summary>
        /// The additional rate is charged once per instalment on its amortisation: 0.38% of it,
        /// regardless of days.
        /// </summary>
        private const double IocAdicionalDecreto6306 = 0.0038;
        /// <summary>
        /// Under Decreto2219 only this daily rate applies, with no additional rate.
        /// </summary>
        private const double IocDiarioDecreto2219 = 0.000041;
        /// <summary>
        /// Caps the day count, so an instalment due after 400 days is charged for 365.
        /// </summary>
        private const int IocDiasMaximo = 365;
        /// <summary>
        /// Upper bound of the rate search in ResolverTaxa, as a fraction: 50% a month.
        /// </summary>
        private const double TaxaMaximaMensal = 0.5;

        /// <summary>
        /// Calculates the loan. pValorMeta says what is solved: Parcelas = instalment from
        /// pCondicoes.ValorFinanciado; Solicitado = requested amount from pCondicoes.ValorParcela;
        /// ParcelasSolicitado = rate from both; ParcelaEValorFinanciadoValidado = amount from the given
        /// flow pCondicoes.FluxoParcelas (or from the instalment, else the instalment from the amount).
        /// A given instalment flow always fixes the instalments. The monthly rate (percent) is
        /// pCondicoes.TaxaCliente, else the band of pRegra.TaxaPrazos.Taxas matching the term.
        /// </summary>
        /// <exception cref="ArgumentException">Term &lt;= 0, non-positive amount or instalment, missing or negative rate, first due date not after the base date, or conditions that no rate can meet.</exception>
        public Simulacao Calcular(
            ValorMeta pValorMeta,
            Produto pProduto,
            Regra pRegra,
            Cliente pCliente,
            CondicoesFinanciamento pCondicoes,
            PoliticaDespesa pPoliticaDespesa,
            IXTEREN.Consig.DML.Liberacoes pLiberacoes,
            TiposCalculoTxCetAm pTipoCalculoCet,
            ClBaseClcJr pBaseCalculoJuros)
        {
            // ArgumentNullException derives from ArgumentException, so callers catching the
            // documented exception also catch this one.
            if (pCondicoes == null)
                throw new ArgumentNullException(nameof(pCondicoes), "Condições de financiamento não informadas.");

            // A null rule is replaced by a new Regra, so the rule reads below see its default
            // members.
            var regra = pRegra ?? new Regra();
            // The Cenario constructor checks the term, the flow values and the first due date.
            // Those errors surface before any rate is looked up.
            var cenario = new Cenario(regra, pCondicoes, pPoliticaDespesa);

            Resultado res;
            double taxa;
            bool temFluxo = cenario.Fluxo != null;

            // Here the rate is solved rather than looked up, so both amounts must be positive. A
            // given flow makes ResolverTaxa throw.
            if (pValorMeta == ValorMeta.ParcelasSolicitado)
            {
                Exigir(pCondicoes.ValorFinanciado, "Valor financiado");
                Exigir(pCondicoes.ValorParcela, "Valor da parcela");
                taxa = cenario.ResolverTaxa(pCondicoes.ValorFinanciado, pCondicoes.ValorParcela);
                res = cenario.DoSolicitado(pCondicoes.ValorFinanciado, taxa);
            }
            else
            {
                // With a flow, cenario.N is the flow length, capped by QuantidadeParcelas, so the
                // rule band is matched on that term.
                taxa = ObterTaxa(regra, pCondicoes, cenario.N);
                if (temFluxo)
                {
                    // A given flow wins over ValorMeta.Parcelas and Solicitado: the instalments
                    // are the flow and only the principal follows from it.
                    res = cenario.DoFluxo(taxa);
                }
                else if (pValorMeta == ValorMeta.Parcelas)
                {
                    Exigir(pCondicoes.ValorFinanciado, "Valor financiado");
                    res = cenario.DoSolicitado(pCondicoes.ValorFinanciado, taxa);
                }
                else if (pValorMeta == ValorMeta.Solicitado)
                {
                    Exigir(pCondicoes.ValorParcela, "Valor da parcela");
                    res = cenario.DaParcela(pCondicoes.ValorParcela, taxa);
                }
                else if (pCondicoes.ValorParcela > 0)
                {
                    // Reached by ParcelaEValorFinanciadoValidado and any other meta value. A
                    // positive instalment is preferred over the financed amount.
                    res = cenario.DaParcela(pCondicoes.ValorParcela, taxa);
                }
                else
                {
                    Exigir(pCondicoes.ValorFinanciado, "Valor financiado ou valor da parcela");
                    res = cenario.DoSolicitado(pCondicoes.ValorFinanciado, taxa);
                }

                // Allows one cent of shortfall. With ValorFinanciado 1000.00 the limit is 999.99,
                // so a result of 999.99 passes and 999.98 throws. The check runs only when both a
                // financed amount and a flow or instalment were given.
                if (pValorMeta == ValorMeta.ParcelaEValorFinanciadoValidado && pCondicoes.ValorFinanciado > 0
                    && (temFluxo || pCondicoes.ValorParcela > 0)
                    && res.Solicitado < Matemati.L_Round(pCondicoes.ValorFinanciado - 0.01, 2))
                    throw new ArgumentException(
                        $"As parcelas informadas suportam no máximo {res.Solicitado:0.00}, menos que o valor financiado {pCondicoes.ValorFinanciado:0.00}.");
            }

            // Catches, for example, financed expenses or IOC that consume the whole principal when
            // the requested amount is derived from instalments.
            if (res.Principal <= 0 || res.Solicitado <= 0)
                throw new ArgumentException("As condições informadas não geram um valor financiado positivo.");

            return Montar(cenario, res, taxa, pTipoCalculoCet);
        }

        /// <summary>
        /// Written as !(x &gt; 0) so that NaN is rejected along with zero and negatives.
        /// </summary>
        private static void Exigir(double pValor, string pNome)
        {
            if (!(pValor > 0))
                throw new ArgumentException(pNome + " deve ser maior que zero.");
        }

        /// <summary>Monthly rate as a fraction: the conditions' client rate, else the rule band for the term.</summary>
        private static double ObterTaxa(Regra pRegra, CondicoesFinanciamento pCondicoes, int pPrazo)
        {
            // A client rate of 0 means not given. A negative rate is not 0, so it skips both
            // lookups and is rejected below.
            double taxa = pCondicoes.TaxaCliente;
            if (taxa == 0 && pRegra.TaxaPrazos.Taxas != null)
            {
                // Takes the first band, in list order, with a positive rate that either has no
                // term ranges or has a range containing the term, bounds included. For term 24, a
                // band 13..24 matches and a band 25..36 does not.
                var faixa = pRegra.TaxaPrazos.Taxas.FirstOrDefault(t => t != null && t.TaxaTabelao > 0
                    && (t.FaixaParcela == null || t.FaixaParcela.Count == 0
                        || t.FaixaParcela.Any(f => f != null && pPrazo >= f.Inicial && pPrazo <= f.Final)));
                if (faixa != null)
                    taxa = faixa.TaxaTabelao;
            }
            // Last resort: all validity entries are flattened, and the positive rate with the
            // earliest validity on or after the base date wins. Validities 10 and 40 days ahead
            // give the 10-day one; past validities are skipped.
            if (taxa == 0 && pRegra.TaxaPrazos.Taxas != null && pRegra.TaxaPrazos.Taxas.FaixasValidade != null)
            {
                DateTime dataBase = pCondicoes.DataBase == default(DateTime) ? DateTime.Today : pCondicoes.DataBase.Date;
                var validade = pRegra.TaxaPrazos.Taxas.FaixasValidade.Where(v => v != null).SelectMany(v => v)
                    .Where(v => v != null && v.Taxa > 0 && v.Validade >= dataBase)
                    .OrderBy(v => v.Validade).FirstOrDefault();
                if (validade != null)
                    taxa = validade.Taxa;
            }
            if (taxa < 0 || double.IsNaN(taxa))
                throw new ArgumentException("A taxa não pode ser negativa.");
            if (taxa == 0)
                throw new ArgumentException("Taxa do cliente não informada e não encontrada na regra para o prazo " + pPrazo + ".");
            // Percent to fraction: 1.8 becomes 0.018.
            return taxa / 100.0;
        }

        private Simulacao Montar(Cenario c, Resultado r, double pTaxa, TiposCalculoTxCetAm pTipoCet)
        {
            // ValorParcela is the first instalment, which under SAC or with a flow can differ from
            // later ones. ValorLiquido subtracts only the IOC and expenses debited from the
            // release, not the financed ones.
            var sim = new Simulacao
            {
                DataBase = c.DataBase,
                DataEntrada = c.DataBase,
                Vencimento1oData = c.Vencimentos[0],
                VencimentoUltimoData = c.Vencimentos[c.N - 1],
                QuantidadeParcelas = c.N,
                Prazo = c.N,
                ValorPrincipal = r.Principal,
                ValorFinanciado = r.Solicitado,
                ValorParcela = r.Cronograma.Parcela[0],
                ValorIOC = Matemati.L_Round(r.Ioc.Sum(), 2),
                ValorBruto = Matemati.L_Round(r.Cronograma.Parcela.Sum(), 2),
                ValorLiquido = Matemati.L_Round(r.Solicitado - r.DebitadoIoc - r.DebitadoDespesas, 2),
                Parcelas = new Parcelas(),
                Despesas = new Despesas()
            };

            // Datajuros1 and Datajuros2 bound each instalment's interest period: base date to
            // first due date, then one due date to the next.
            for (int k = 0; k < c.N; k++)
            {
                sim.Parcelas.Add(new Parcela
                {
                    Numero = k + 1,
                    DataVencimento = c.Vencimentos[k],
                    ValorParcela = r.Cronograma.Parcela[k],
                    PrincipalParcela = r.Cronograma.Amortizacao[k],
                    JurosParcela = r.Cronograma.Juros[k],
                    IOCParcela = r.Ioc[k],
                    Datajuros1 = k == 0 ? c.DataBase : c.Vencimentos[k - 1],
                    Datajuros2 = c.Vencimentos[k]
                });
            }
            sim.Despesas.AddRange(r.Despesas);

            // The nominal annual rate is simply 12 times the monthly rate (2% gives 24). The Cl
            // annual rate goes through Anual with compound interest.
            double mensalCl = pTaxa * 100.0;
            sim.Taxa.Cl.Mes = Matemati.L_Round(mensalCl, 6);
            sim.Taxa.Cl.Ano = Matemati.L_Round(Anual(mensalCl), 6);
            sim.Taxa.Nominal.Mes = sim.Taxa.Cl.Mes;
            sim.Taxa.Nominal.Ano = Matemati.L_Round(mensalCl * 12.0, 6);

            // Applied rate: the monthly IRR of the instalments against the principal, with the T
            // periods in months, so it reflects fractional periods and rounding.
            double ap = Tir(sim.ValorPrincipal, r.Cronograma.Parcela, c.T) * 100.0;
            sim.Taxa.Ap.Mes = Matemati.L_Round(ap, 6);
            sim.Taxa.Ap.Ano = Matemati.L_Round(Anual(ap), 6);
            sim.TaxaTir = sim.Taxa.Ap.Ano;

            // Here CET is solved per year on t = days/365 against the net amount, and the monthly
            // rate is derived from it. An annual 26.8242% gives (1.268242)^(1/12) - 1, which is 2%
            // a month.
            if (pTipoCet == TiposCalculoTxCetAm.BrutoEFaceValidado)
            {
                double[] anos = c.Dias.Select(d => d / 365.0).ToArray();
                double cetAno = Tir(sim.ValorLiquido, r.Cronograma.Parcela, anos) * 100.0;
                sim.Taxa.Cet.Ano = Matemati.L_Round(cetAno, 6);
                sim.Taxa.Cet.Mes = Matemati.L_Round((Math.Pow(1.0 + cetAno / 100.0, 1.0 / 12.0) - 1.0) * 100.0, 6);
            }
            else
            {
                // Otherwise CET is the monthly IRR of the instalments against the net amount, then
                // annualised like the other rates.
                double cetMes = Tir(sim.ValorLiquido, r.Cronograma.Parcela, c.T) * 100.0;
                sim.Taxa.Cet.Mes = Matemati.L_Round(cetMes, 6);
                sim.Taxa.Cet.Ano = Matemati.L_Round(Anual(cetMes), 6);
            }
            return sim;
        }

        /// <summary>
        /// Monthly percent to annual percent through Matemati.L_Fin, with compound interest over 12
        /// periods.
        /// </summary>
        private static double Anual(double pMensalPercentual)
            => Matemati.L_Fin(pMensalPercentual, Matemati.TpRetFin.Percentual, TpJrSC.Composto, Matemati.TpRetFin.Percentual, 12);

        /// <summary>Rate r (per unit of t) with pValorInicial = sum of pParcelas[k] / (1+r)^t[k]; bisection.</summary>
        internal static double Tir(double pValorInicial, double[] pParcelas, double[] pT)
        {
            // A non-positive or NaN initial value gives 0 instead of a rate.
            if (!(pValorInicial > 0))
                return 0;
            Func<double, double> vpl = r =>
            {
                double s = -pValorInicial;
                for (int k = 0; k < pParcelas.Length; k++)
                    s += pParcelas[k] / Math.Pow(1.0 + r, pT[k]);
                return s;
            };
            // The search window is -99% to 1000% per unit of t. With positive instalments vpl
            // falls as r rises, so vpl(lo) < 0 or vpl(hi) > 0 means no root inside, and 0 is
            // returned.
            double lo = -0.99, hi = 10.0;
            if (vpl(lo) < 0 || vpl(hi) > 0)
                return 0;
            for (int it = 0; it < 300 && hi - lo > 1e-14; it++)
            {
                double mid = (lo + hi) / 2.0;
                // A positive vpl means r is still too low. Example: initial 100 and one instalment
                // of 110 at t = 1 converges to 0.10.
                if (vpl(mid) > 0) lo = mid; else hi = mid;
            }
            return (lo + hi) / 2.0;
        }

        /// <summary>
        /// Parallel arrays of length N indexed by instalment; Parcela[k] = Amortizacao[k] +
        /// Juros[k] up to rounding.
        /// </summary>
        private sealed class Cronograma
        {
            public double[] Parcela;
            public double[] Juros;
            public double[] Amortizacao;
        }

        /// <summary>
        /// Principal is what the schedule amortises. Solicitado is the amount asked for. The
        /// Debitado fields are the IOC and expense totals taken from the release rather than
        /// financed.
        /// </summary>
        private sealed class Resultado
        {
            public double Principal;
            public double Solicitado;
            public Cronograma Cronograma;
            public double[] Ioc;
            public List<Despesa> Despesas;
            public double DebitadoIoc;
            public double DebitadoDespesas;
        }

        /// <summary>Dates, periods and charge rules of one calculation.</summary>
        private sealed class Cenario
        {
            public readonly DateTime DataBase;
            /// <summary>
            /// Number of instalments and the length of every per-instalment array here and in the
            /// schedules.
            /// </summary>
            public readonly int N;
            public readonly DateTime[] Vencimentos;
            /// <summary>Periods (months) from the base date to each due date.</summary>
            public readonly double[] T;
            /// <summary>Calendar days from the base date to each due date.</summary>
            public readonly int[] Dias;
            /// <summary>Given instalment values, or null for computed instalments.</summary>
            public readonly double[] Fluxo;

            private readonly bool _sac;
            private readonly int _decimais;
            private readonly TipoIOC _tipoIoc;
            /// <summary>
            /// A fixed IOC total spread over the instalments pro rata. 0 means the IOC is computed
            /// from the decree rates.
            /// </summary>
            private readonly double _iocInformado;
            private readonly bool _iocFinancia;
            /// <summary>
            /// Without an IocRegra these stay false, so IOC is neither financed nor debited, though
            /// it is still computed when the type calls for it.
            /// </summary>
            private readonly bool _iocDebita;
            private readonly List<ItemPoliticaDespesa> _itens;

            public Cenario(Regra pRegra, CondicoesFinanciamento pCond, PoliticaDespesa pPolitica)
            {
                var vencimento = pRegra.TaxaPrazos.Vencimento ?? new RegraVencimento();
                // A base date left at default means today. Either way it is midnight, so day
                // counts are whole.
                DataBase = pCond.DataBase == default(DateTime) ? DateTime.Today : pCond.DataBase.Date;
                _sac = pRegra.TaxaPrazos.MetodoCalculo == TiposMetodoParaCalculo.SAC;
                // When positive, the number of decimals the discount factors are rounded to in
                // Desconto.
                _decimais = vencimento.NumeroDecimais;

                // Null rows are dropped and the rest sorted by due date, so an unsorted flow still
                // yields a chronological schedule.
                var fluxo = pCond.FluxoParcelas == null ? new List<Parcela>()
                    : pCond.FluxoParcelas.Where(p => p != null).OrderBy(p => p.DataVencimento).ToList();
                if (fluxo.Count > 0)
                {
                    // With 12 flow rows and QuantidadeParcelas 10, the 10 earliest rows are used.
                    // With QuantidadeParcelas 0, all 12 are.
                    N = pCond.QuantidadeParcelas > 0 ? Math.Min(pCond.QuantidadeParcelas, fluxo.Count) : fluxo.Count;
                    fluxo = fluxo.Take(N).ToList();
                    if (fluxo.Any(p => !(p.ValorParcela > 0)))
                        throw new ArgumentException("Toda parcela do fluxo deve ter valor maior que zero.");
                    Fluxo = fluxo.Select(p => p.ValorParcela).ToArray();
                    Vencimentos = fluxo.Select(p => p.DataVencimento.Date).ToArray();
                }
                else
                {
                    N = pCond.QuantidadeParcelas;
                    if (N <= 0)
                        throw new ArgumentException("A quantidade de parcelas deve ser maior que zero.");
                    DateTime primeiro = PrimeiroVencimento(pCond, vencimento);
                    Vencimentos = new DateTime[N];
                    // Each date is added from the first one, so day clamping does not build up. A
                    // first due date on the 31st gives the last day of a 30-day month, then the
                    // 31st again in the next 31-day month.
                    for (int k = 0; k < N; k++)
                        Vencimentos[k] = primeiro.AddMonths(k);
                }
                // Applies to flows too: an instalment due on or before the base date is rejected.
                if (Vencimentos[0] <= DataBase)
                    throw new ArgumentException("O primeiro vencimento deve ser posterior à data base.");

                T = new double[N];
                Dias = new int[N];
                for (int k = 0; k < N; k++)
                {
                    Dias[k] = (int)(Vencimentos[k] - DataBase).TotalDays;
                    if (vencimento.PeriodicidadeVencimento == TiposPeriodicidadeVencimento.Mensal)
                    {
                        // Whole months plus the leftover days as a fraction of 30. With meses 2
                        // and the due date 5 days past DataBase.AddMonths(2), T = 2 + 5/30 =
                        // 2.1667.
                        int meses = Datas.Dt_Meses(DataBase, Vencimentos[k], true);
                        T[k] = meses + (Vencimentos[k] - DataBase.AddMonths(meses)).TotalDays / 30.0;
                    }
                    else
                    {
                        // Any other periodicity counts 30-day months: 45 days gives T = 1.5.
                        T[k] = Dias[k] / 30.0;
                    }
                }

                var iof = pRegra.TaxaPrazos.Iof;
                _tipoIoc = TipoIOC.NaoTem;
                if (iof != null)
                {
                    // The rule's IOC type is preferred. When it is none but iof.Tipo names one,
                    // iof.Tipo is used instead.
                    _tipoIoc = iof.IocRegra != null ? iof.IocRegra.TipoIOC : iof.Tipo;
                    if (SemIoc(_tipoIoc) && !SemIoc(iof.Tipo))
                        _tipoIoc = iof.Tipo;
                    if (iof.IocRegra != null)
                    {
                        _iocInformado = iof.IocRegra.Valor;
                        _iocFinancia = iof.IocRegra.Financia;
                        _iocDebita = iof.IocRegra.Debita;
                    }
                }

                _itens = pPolitica == null || pPolitica.Itens == null ? new List<ItemPoliticaDespesa>()
                    : pPolitica.Itens.Where(i => i != null).ToList();
            }

            private static bool SemIoc(TipoIOC pTipo) => pTipo == TipoIOC.NaoTem || pTipo == TipoIOC.SemIOC;

            /// <summary>
            /// The given first due date, else one month after the base date, one more when the base day
            /// is past the payroll cut-off, plus the grace months, on the debit day (clamped to the month).
            /// </summary>
            private DateTime PrimeiroVencimento(CondicoesFinanciamento pCond, RegraVencimento pVenc)
            {
                if (pCond.Vencimento1oData != default(DateTime))
                    return pCond.Vencimento1oData.Date;
                if (pCond.Vencimento1oTipo == Tipo1oVencimento.Data)
                    throw new ArgumentException("Data do primeiro vencimento não informada.");

                DateTime d = DataBase.AddMonths(1);
                // Example: base day 20 with cut-off 15 moves the due date two months ahead. A
                // grace Inicial of 1 makes it three. A debit day of 31 becomes 30 in a 30-day
                // month.
                int corte = pVenc.FechamentoFolha == null ? 0 : pVenc.FechamentoFolha.DiaFechamentoFixoFolha;
                if (corte > 0 && DataBase.Day > corte)
                    d = d.AddMonths(1);
                // Only the first non-null grace band counts, and only its Inicial months.
                var carencia = pVenc.FaixaCarenciaFolhaPagamento == null ? null : pVenc.FaixaCarenciaFolhaPagamento.FirstOrDefault(f => f != null);
                if (carencia != null && carencia.Inicial > 0)
                    d = d.AddMonths(carencia.Inicial);
                if (pVenc.DiaDebito > 0)
                    d = new DateTime(d.Year, d.Month, Math.Min((int)pVenc.DiaDebito, DateTime.DaysInMonth(d.Year, d.Month)));
                return d;
            }

            /// <summary>
            /// T[k] may be fractional, so the factor is (1+i) raised to a non-integer number of
            /// months.
            /// </summary>
            private double Fator(double i, int k) => Math.Pow(1.0 + i, T[k]);

            private double Desconto(double i, int k)
            {
                double v = 1.0 / Fator(i, k);
                // Math.Round accepts at most 15 decimals, hence the Math.Min. With 0 decimals the
                // factor is left unrounded.
                return _decimais > 0 ? Math.Round(v, Math.Min(_decimais, 15), MidpointRounding.AwayFromZero) : v;
            }

            /// <summary>Price: sum of the discount factors, so instalment = principal / sum.</summary>
            private double SomaDescontos(double i)
            {
                // Example: N = 2, T = {1, 2}, i = 0.1 gives 0.909091 + 0.826446 = 1.735537, so a
                // principal of 1000 yields an instalment of 576.19.
                double s = 0;
                for (int k = 0; k < N; k++) s += Desconto(i, k);
                return s;
            }

            /// <summary>
            /// Schedule of principal pPrincipal: interest on the balance for each period,
            /// balance*((1+i)^(T[k]-T[k-1]) - 1); SAC amortises principal/N; otherwise the
            /// instalments are pParcelas (or the price instalment). The last instalment settles the balance.
            /// </summary>
            public Cronograma MontarCronograma(double pPrincipal, double i, double[] pParcelas, bool pArredondar)
            {
                var c = new Cronograma { Parcela = new double[N], Juros = new double[N], Amortizacao = new double[N] };
                // The price instalment is computed only without given instalments and outside SAC.
                // SAC uses amortSac, and given instalments are used as they are.
                double pmt = pParcelas == null && !_sac ? pPrincipal / SomaDescontos(i) : 0;
                double amortSac = pPrincipal / N;
                if (pArredondar)
                {
                    pmt = Matemati.L_Round(pmt, 2);
                    amortSac = Matemati.L_Round(amortSac, 2);
                }
                double saldo = pPrincipal;
                // Keeps the previous factor so each period's interest spans only T[k] - T[k-1].
                double anterior = 1.0;
                for (int k = 0; k < N; k++)
                {
                    double fator = Fator(i, k);
                    // Continuing 1000 at 10%: the first period's interest is 1000 * (1.1 - 1) =
                    // 100, amortisation 476.19, balance 523.81. Then 523.81 * (1.21/1.1 - 1) =
                    // 52.38.
                    double juros = saldo * (fator / anterior - 1.0);
                    anterior = fator;
                    if (pArredondar) juros = Matemati.L_Round(juros, 2);

                    double amort;
                    // The last instalment takes the whole remaining balance, absorbing rounding
                    // drift. In the example it is 523.81 + 52.38 = 576.19.
                    if (k == N - 1)
                        amort = saldo;
                    else if (_sac)
                        amort = amortSac;
                    else
                        amort = (pParcelas != null ? pParcelas[k] : pmt) - juros;

                    c.Juros[k] = juros;
                    c.Amortizacao[k] = pArredondar ? Matemati.L_Round(amort, 2) : amort;
                    c.Parcela[k] = pArredondar ? Matemati.L_Round(amort + juros, 2) : amort + juros;
                    saldo = pArredondar ? Matemati.L_Round(saldo - amort, 2) : saldo - amort;
                }
                return c;
            }

            /// <summary>IOC of each instalment: amortisation * (daily rate * min(days, 365) + additional rate), or the given amount pro rata.</summary>
            public double[] Ioc(Cronograma pCron, bool pArredondar)
            {
                var ioc = new double[N];
                // No IOC type, or SemIOC, gives an array of zeros.
                if (SemIoc(_tipoIoc))
                    return ioc;
                double principal = pCron.Amortizacao.Sum();
                for (int k = 0; k < N; k++)
                {
                    // An instalment smaller than its interest has a negative amortisation, which
                    // is charged as zero.
                    double amort = Math.Max(0, pCron.Amortizacao[k]);
                    double valor;
                    // Pro rata example: a given total of 30 with amortisation 476.19 of 1000 gives
                    // 14.29. Decreto6306 with 31 days gives 476.19 * (0.000082 * 31 + 0.0038) =
                    // 3.02.
                    if (_iocInformado > 0)
                        valor = principal > 0 ? _iocInformado * amort / principal : 0;
                    else if (_tipoIoc == TipoIOC.Decreto2219)
                        valor = amort * IocDiarioDecreto2219 * Math.Min(Dias[k], IocDiasMaximo);
                    else
                        valor = amort * (IocDiarioDecreto6306 * Math.Min(Dias[k], IocDiasMaximo) + IocAdicionalDecreto6306);
                    ioc[k] = pArredondar ? Matemati.L_Round(valor, 2) : valor;
                }
                return ioc;
            }

            /// <summary>
            /// Expenses of the policy for principal pPrincipal and requested amount pSolicitado: fixed
            /// types are the item value; PP_TCP and PercentualLivreComSobreDespesa are percent of the
            /// principal (so they are also charged on themselves when financed); the other percentual
            /// types are percent of the requested amount. Clamped to ValorLimitadoInicial..Final; an item
            /// applies only while the requested amount is within ValorMinimo..ValorMaximo (0 = no limit).
            /// </summary>
            public List<Despesa> Despesas(double pPrincipal, double pSolicitado, bool pArredondar)
            {
                var lista = new List<Despesa>();
                foreach (var item in _itens)
                {
                    // The limits test the requested amount, not the principal, and 0 disables
                    // either bound.
                    if (item.ValorMinimo > 0 && pSolicitado < item.ValorMinimo) continue;
                    if (item.ValorMaximo > 0 && pSolicitado > item.ValorMaximo) continue;

                    double valor;
                    switch (item.TipoCalculo)
                    {
                        case JDEnum.TipoCalculoDespesa.None:
                            continue;
                        case JDEnum.TipoCalculoDespesa.PP_TCP:
                        case JDEnum.TipoCalculoDespesa.PercentualLivreComSobreDespesa:
                            // A 2% item on a principal of 1000 gives 20. Since the principal
                            // includes financed expenses, the item also charges on itself.
                            valor = pPrincipal * item.Valor / 100.0;
                            break;
                        case JDEnum.TipoCalculoDespesa.TarifaCadastroPercentual:
                        case JDEnum.TipoCalculoDespesa.TACPercentual:
                        case JDEnum.TipoCalculoDespesa.OutrasTaxasPercentuais:
                            valor = pSolicitado * item.Valor / 100.0;
                            break;
                        default:
                            valor = item.Valor;
                            break;
                    }
                    // The floor always applies, even when it is 0. The ceiling only when it is
                    // positive. Values of zero or less after clamping are dropped.
                    if (valor < item.ValorLimitadoInicial) valor = item.ValorLimitadoInicial;
                    if (item.ValorLimitadoFinal > 0 && valor > item.ValorLimitadoFinal) valor = item.ValorLimitadoFinal;
                    if (pArredondar) valor = Matemati.L_Round(valor, 2);
                    if (valor <= 0) continue;

                    lista.Add(new Despesa
                    {
                        Valor = valor,
                        Isentar = false,
                        TipoCalculo = item.TipoCalculo,
                        Financia = item.Financia,
                        Debita = item.Debita
                    });
                }
                return lista;
            }

            private Resultado Fechar(double pPrincipal, double pSolicitado, Cronograma pCron, double[] pIoc, List<Despesa> pDespesas)
            {
                // IOC counts as debited only when it is not financed and Debita is set; expenses
                // follow the same rule per item. An item that is both financed and debited counts
                // only as financed.
                return new Resultado
                {
                    Principal = pPrincipal,
                    Solicitado = pSolicitado,
                    Cronograma = pCron,
                    Ioc = pIoc,
                    Despesas = pDespesas,
                    DebitadoIoc = !_iocFinancia && _iocDebita ? pIoc.Sum() : 0,
                    DebitadoDespesas = pDespesas.Where(d => !d.Financia && d.Debita).Sum(d => d.Valor)
                };
            }

            /// <summary>
            /// Total added on top of the requested amount: the IOC when it is financed, plus every
            /// financed expense.
            /// </summary>
            private double Financiado(double[] pIoc, List<Despesa> pDespesas)
                => (_iocFinancia ? pIoc.Sum() : 0) + pDespesas.Where(d => d.Financia).Sum(d => d.Valor);

            /// <summary>Principal = requested + financed IOC and expenses (fixed point, they depend on the principal).</summary>
            public Resultado DoSolicitado(double pSolicitado, double i)
            {
                // Fixed point from principal = requested. With one financed 2% item and 1000
                // requested: 1000 gives 1020, then 1020.40, then 1020.41, and the next pass
                // repeats 1020.41 within half a cent and stops. At most 100 passes.
                double solicitado = Matemati.L_Round(pSolicitado, 2);
                double principal = solicitado;
                Cronograma cron = null;
                double[] ioc = null;
                List<Despesa> despesas = null;
                for (int it = 0; it < 100; it++)
                {
                    cron = MontarCronograma(principal, i, null, true);
                    ioc = Ioc(cron, true);
                    despesas = Despesas(principal, solicitado, true);
                    double novo = Matemati.L_Round(solicitado + Financiado(ioc, despesas), 2);
                    if (Math.Abs(novo - principal) < 0.005)
                        break;
                    principal = novo;
                }
                return Fechar(principal, solicitado, cron, ioc, despesas);
            }

            /// <summary>Principal = instalment * sum of discount factors (SAC: instalment / (1/N + first period rate)).</summary>
            public Resultado DaParcela(double pParcela, double i)
            {
                // SAC: the first instalment is P/N + P*(Fator0 - 1), solved for P. N = 10, first
                // factor 1.02 and instalment 120 give 120 / 0.12 = 1000. Price multiplies the
                // instalment by the sum of the discount factors.
                double principal = _sac
                    ? pParcela / (1.0 / N + Fator(i, 0) - 1.0)
                    : pParcela * SomaDescontos(i);
                principal = Matemati.L_Round(principal, 2);
                // The rounded instalment is passed as the fixed flow, so every price instalment
                // but the last equals it exactly. SAC recomputes its own.
                double[] parcelas = _sac ? null : Enumerable.Repeat(Matemati.L_Round(pParcela, 2), N).ToArray();
                return DoPrincipal(principal, i, parcelas);
            }

            /// <summary>Principal = present value of the given flow at the rate.</summary>
            public Resultado DoFluxo(double i)
            {
                double pv = 0;
                // Uses the same discount factors as the price solver, rounded when NumeroDecimais
                // is set.
                for (int k = 0; k < N; k++) pv += Fluxo[k] * Desconto(i, k);
                return DoPrincipal(Matemati.L_Round(pv, 2), i, Fluxo);
            }

            /// <summary>Requested = principal - financed IOC and expenses.</summary>
            private Resultado DoPrincipal(double pPrincipal, double i, double[] pParcelas)
            {
                // The schedule and IOC depend only on the principal and are built once. Only the
                // requested amount iterates, because percent-of-requested expenses and the
                // ValorMinimo/ValorMaximo limits depend on it.
                var cron = MontarCronograma(pPrincipal, i, pParcelas, true);
                var ioc = Ioc(cron, true);
                double solicitado = pPrincipal;
                List<Despesa> despesas = null;
                for (int it = 0; it < 100; it++)
                {
                    despesas = Despesas(pPrincipal, solicitado, true);
                    double novo = Matemati.L_Round(pPrincipal - Financiado(ioc, despesas), 2);
                    if (Math.Abs(novo - solicitado) < 0.005)
                        break;
                    solicitado = novo;
                }
                return Fechar(pPrincipal, solicitado, cron, ioc, despesas);
            }

            /// <summary>Headline instalment (unrounded) for a requested amount at monthly rate i.</summary>
            private double ParcelaPara(double pSolicitado, double i)
            {
                double principal = pSolicitado;
                Cronograma cron = null;
                // The same fixed point as DoSolicitado, but unrounded, with a tolerance of 1e-9
                // and up to 200 passes, so the rate search compares unrounded instalments.
                for (int it = 0; it < 200; it++)
                {
                    cron = MontarCronograma(principal, i, null, false);
                    double novo = pSolicitado + Financiado(Ioc(cron, false), Despesas(principal, pSolicitado, false));
                    if (Math.Abs(novo - principal) < 1e-9)
                        break;
                    principal = novo;
                }
                return cron.Parcela[0];
            }

            /// <summary>Monthly rate (fraction) at which pSolicitado gives the instalment pParcela; bisection.</summary>
            public double ResolverTaxa(double pSolicitado, double pParcela)
            {
                if (Fluxo != null)
                    throw new ArgumentException("A taxa não pode ser calculada a partir de um fluxo de parcelas informado.");
                double lo = 0, hi = TaxaMaximaMensal;
                // At rate 0 the instalment is smallest. If even that exceeds the target by more
                // than half a cent, no non-negative rate fits.
                if (ParcelaPara(pSolicitado, lo) > pParcela + 0.005)
                    throw new ArgumentException("O valor da parcela é insuficiente para amortizar o valor financiado.");
                if (ParcelaPara(pSolicitado, hi) < pParcela - 0.005)
                    throw new ArgumentException("O valor da parcela implica taxa acima do limite calculável.");
                for (int it = 0; it < 200 && hi - lo > 1e-13; it++)
                {
                    double mid = (lo + hi) / 2.0;
                    // The instalment grows with the rate, so an instalment below the target moves
                    // the lower bound up. The search stops after 200 steps or when the bounds are
                    // 1e-13 apart.
                    if (ParcelaPara(pSolicitado, mid) < pParcela) lo = mid; else hi = mid;
                }
                return (lo + hi) / 2.0;
            }
        }
    }
}
