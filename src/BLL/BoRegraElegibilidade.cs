/*
 * Decides which eligibility rules, and which criteria inside them, apply to a client's length of
 * employment, share capital, margin and term, and uses them to filter allowed terms, trim
 * financing tables and cap the margin. Rules are read through DispatcherRegraElegibilidade on each
 * query, with a new dispatcher per call, so no state is kept between calls apart from the static
 * logger. Filtering runs in stages: the public overloads build a RegraElegibilidadeFiltro,
 * FiltrarRegrasElegibilidadeAplicaveis keeps each rule reduced to its matching criteria, and
 * callers then flatten those criteria into term intervals or a maximum margin limit.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXTEREN.Consig.BLL
{
    public class BoRegraElegibilidade
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        public List<RegraElegibilidadeCriterio> ConsultarCriterios(int pCodigoRegra)
        {
            // A missing rule or a null criteria collection both give an empty list, so callers
            // never get null from this method.
            RegraElegibilidade regra = ConsultarRegraElegibilidade(pCodigoRegra);
            return regra?.Criterios?.ToList() ?? new List<RegraElegibilidadeCriterio>();
        }

        public List<RegraElegibilidade> ConsultarRegrasElegibilidade()
        {
            DispatcherRegraElegibilidade oDispatcher = new DispatcherRegraElegibilidade();
            return oDispatcher.ConsultarRegrasElegibilidade();
        }

        public RegraElegibilidade ConsultarRegraElegibilidade(int pCodigoRegra)
        {
            DispatcherRegraElegibilidade oDispatcher = new DispatcherRegraElegibilidade();
            // The dispatcher returns a list even when asked for one code; only its first element
            // is used, and an empty or null list gives null.
            var regras = oDispatcher.ConsultarRegrasElegibilidade(pCodigoRegra);
            if (regras != null && regras.Count > 0)
            {
                return regras[0];
            }
            else
            {
                return null;
            }
        }

        public List<TabFinRegraElegibilidade> ConsultarRegrasLista()
        {
            var regrasTabFin = new List<TabFinRegraElegibilidade>();
            // Projects each rule to its code and name only, in the order the dispatcher returned
            // them.
            foreach (var regra in ConsultarRegrasElegibilidade())
            {
                regrasTabFin.Add(new TabFinRegraElegibilidade
                {
                    CodRegra = regra.CodRegraElegibilidade,
                    NomeRegra = regra.Nome
                });
            }
            return regrasTabFin;
        }

        public static int CalcularMesesCompletos(DateTime inicio, DateTime fim)
        {
            // Counts whole calendar months and takes one off when the end day has not yet reached
            // the start day. Example: 31 Jan to 30 Mar gives 2, then drops to 1. An end date
            // before the start gives a negative count.
            int monthDifference = (fim.Year - inicio.Year) * 12 + fim.Month - inicio.Month;

            if (fim.Day < inicio.Day)
            {
                monthDifference--;
            }

            return monthDifference;
        }

        public IEnumerable<Tuple<int, int>> ObterIntervalosDePrazosPermitidos(DateTime? pDataAdmissao, double? pCapitalSocial)
        {
            // The applicable rules are loaded once, when this method is called, with margin and
            // term left null, so only employment months and share capital narrow the criteria. The
            // flattening and Distinct stay deferred and run again on each enumeration. Distinct
            // works because tuples compare by value.
            return ObterRegrasAplicaveis(pDataAdmissao, pCapitalSocial, null)
                .SelectMany(regra => regra.Criterios)
                .Select(criterio => criterio.ParesIntervalosPrazos)
                .SelectMany(pares => pares)
                .Distinct();
        }

        public static bool PrazoEstaNosIntervalos(int prazo, IEnumerable<Tuple<int, int>> intervalos)
        {
            foreach (var intervalo in intervalos)
            {
                var prazoMin = intervalo.Item1;
                var prazoMax = intervalo.Item2;
                // Both ends are inclusive: with the pair (12, 24), terms 12 and 24 pass and 25
                // fails. With an empty sequence every term fails.
                if (prazoMin <= prazo && prazoMax >= prazo)
                {
                    return true;
                }
            }
            return false;
        }

        public IEnumerable<int> FiltrarPrazosPermitidos(IEnumerable<int> prazos, DateTime? pDataAdmissao, double? pCapitalSocial)
        {
            var intervalosDePrazosPermitidos = ObterIntervalosDePrazosPermitidos(pDataAdmissao, pCapitalSocial);

            // The interval query is enumerated again for each term tested. If no rule applies, no
            // term is returned.
            return prazos.Where(p => PrazoEstaNosIntervalos(p, intervalosDePrazosPermitidos));
        }

        public void FiltrarTabelasFinanciamentoPorPrazoPermitido(TabelasFinanciamento tabFin, DateTime? pDataAdmissao, double? pCapitalSocial, double? pValorMargem)
        {
            var intervalosDePrazosPermitidos = ObterIntervalosDePrazosPermitidos(pDataAdmissao, pCapitalSocial);

            // Changes the table collection in place. Any table whose term lies outside every
            // allowed interval is removed, so an empty interval set removes all of them.
            tabFin.RemoveAll(tab => !PrazoEstaNosIntervalos(tab.Prazo,intervalosDePrazosPermitidos));
        }

        public double CalcularValorMargemDisponivel(double valorMargem, Empregador empregador)
        {
            // A zero or negative margin is returned unchanged, without applying the percentage or
            // the employer's limits.
            if (valorMargem <= 0)
            {
                return valorMargem;
            }

            // The employer's percentage is applied and the result is rounded to two decimals
            // before it is compared with the limits.
            double valorMargemPermitido = Math.Round(valorMargem * (empregador.PercentualMargem / 100), 2);

            // A limit of zero or less turns its check off. The minimum check comes first and
            // throws. Example: a computed 350.00 with a minimum of 400 throws, while with no
            // minimum and a maximum of 300 it returns 300.
            if (empregador.ValorMinimoParcela > 0 && valorMargemPermitido < empregador.ValorMinimoParcela)
            {
                throw new Exception(string.Format(System.Globalization.CultureInfo.InvariantCulture, "O valor da margem disponível ({0}) é menor que o valor mínimo de parcela ({1}) definido para o empregador {2}.", valorMargemPermitido, empregador.ValorMinimoParcela, empregador.Codigo));
            }
            else if (empregador.ValorMaximoParcela > 0 && valorMargemPermitido > empregador.ValorMaximoParcela)
            {
                valorMargemPermitido = empregador.ValorMaximoParcela;
            }

            return valorMargemPermitido;
        }

        //Retorna a margem ajustada, recebida como parâmetro, caso alguma regra de elegibilidade seja atendida.
        //Caso alguma regra seja atendida e a margem ajustada seja diferente da margem recebida como parâmetro, 
        //o seguinte out-param será setado como TRUE, afim de indicar que houve um ajuste de margem.
        public double? ObterMargemAjustada(double? pMargemConsignado, DateTime? pDataAdmissao, double? pCapitalSocial, out bool houveAjuste)
        {
            // Passes a null term, so criteria are not filtered by term.
            return ObterMargemAjustada(pMargemConsignado, pDataAdmissao, pCapitalSocial, null, out houveAjuste);
        }

        public double? ObterMargemAjustada(double? pMargemConsignado, DateTime? pDataAdmissao, double? pCapitalSocial, int? pPrazo, out bool houveAjuste)
        {
            // Margin is passed as null to the rule search, so the input margin never excludes a
            // criterion; it is only compared with the limit afterwards.
            houveAjuste = false;

            // Max over nullable values skips nulls and gives null when no criterion applies or
            // none has an upper limit.
            var margemMaximaDentroDeCriteriosQueAtendem = ObterRegrasAplicaveis(pDataAdmissao, pCapitalSocial, null, pPrazo)
                                                                .SelectMany(regra => regra.Criterios)
                                                                .Max(criterio => criterio.LimiteSuperiorMargem);

            // Regras de elegibilidade com os filtros não encontrados
            double? margemAjustada = null;

            // With no limit found, the input margin is returned as it is and no adjustment is
            // reported.
            if (margemMaximaDentroDeCriteriosQueAtendem == null)
                margemAjustada = pMargemConsignado;
            
            // Margem atende algum critério da regra
            if (pMargemConsignado != null && margemMaximaDentroDeCriteriosQueAtendem != null)
            {
                // The smaller of margin and limit wins. Example: margin 800 with limit 500 gives
                // 500 and houveAjuste true, while margin 300 gives 300 and false. A null margin
                // with a limit present returns null.
                margemAjustada = Math.Min((double)margemMaximaDentroDeCriteriosQueAtendem, (double)pMargemConsignado);
                // A gap of more than 0.005, half a cent, counts as an adjustment, so rounding
                // noise does not.
                houveAjuste = (Math.Abs((double)margemAjustada - (double)pMargemConsignado) > 0.005);
            }
            return margemAjustada;
        }

        public IEnumerable<RegraElegibilidade> ObterRegrasAplicaveis(DateTime? pDataAdmissao, double? pCapitalSocial, double? pValorMargem)
        {
            // Term is left null, so criteria are not filtered by term.
            return ObterRegrasAplicaveis(pDataAdmissao, pCapitalSocial, pValorMargem, null);
        }

        public IEnumerable<RegraElegibilidade> ObterRegrasAplicaveis(Proposta pProposta)
        {
            BoCliente oBoCliente = new BoCliente();
            // The admission date and share capital come from the client's company data, while the
            // proposal supplies the instalment value as the margin and its term.
            Cliente oCliente = oBoCliente.ConsultarCliente_Codigo(pProposta.CodigoCliente);

            return ObterRegrasAplicaveis(oCliente.DadosCliente.DadosEmpresa.DataAdmissao, oCliente.DadosCliente.DadosEmpresa.CapitalSocial, pProposta.ValorParcela, pProposta.Prazo);
        }

        //Retorna as regras de elegibilidade que contém critérios que atende aos filtros passados como parâmetro.
        public IEnumerable<RegraElegibilidade> ObterRegrasAplicaveis(DateTime? pDataAdmissao, double? pCapitalSocial, double? pValorMargem, int? pPrazo)
        {
            // Months are counted up to the current clock time, so the same admission date can give
            // a different result on a later day.
            int? vinculoEmpregaticioMeses = pDataAdmissao == null
                                                ? (int?)null
                                                : CalcularMesesCompletos((DateTime)pDataAdmissao, DateTime.Now);

            var filtro = new RegraElegibilidadeFiltro
            {
                VinculoEmpregaticioMeses = vinculoEmpregaticioMeses,
                CapitalSocial = pCapitalSocial,
                ValorMargem = pValorMargem,
                Prazos = pPrazo == null ? null : new int[] { (int)pPrazo }
            };

            return ObterRegrasAplicaveis(filtro);
        }

        public IEnumerable<RegraElegibilidade> ObterRegrasAplicaveis(RegraElegibilidadeFiltro filtro)
        {
            // Every call reloads all rules through the dispatcher before filtering.
            var regras = FiltrarRegrasElegibilidadeAplicaveis(this.ConsultarRegrasElegibilidade(), filtro);

            // The check skips building the joined rule text when debug logging is off, and it
            // relies on each rule's ToString.
            if (Log.IsDebugEnabled)
            {
                Log.Debug("As regras aplicaveis ao filtro {0} são: {1}",
                    filtro.ToString(),
                    string.Join("; ", regras));
            }

            return regras;
        }

        //Filtra todas as regras, mantendo somente os critérios que atendem aos filtros passados como parâmetro.
        //Caso alguma regra não tenha nenhum critério que atende aos filtros, a mesma é descartada.
        public IEnumerable<RegraElegibilidade> ConsultarRegrasElegibilidadeAplicaveis(RegraElegibilidadeFiltro filtro)
        {
            // Same as the filter overload of ObterRegrasAplicaveis, but with no debug log.
            return FiltrarRegrasElegibilidadeAplicaveis(ConsultarRegrasElegibilidade(), filtro);
        }

        public static IEnumerable<RegraElegibilidade> FiltrarRegrasElegibilidadeAplicaveis(List<RegraElegibilidade> regrasElegibilidade, RegraElegibilidadeFiltro filtro)
        {
            var regrasNaoExcluidas = new List<RegraElegibilidade>();
            foreach (var regra in regrasElegibilidade)
            {
                // ApenasCriteriosQueAtendem returns null for a rule with no matching criteria, and
                // only non-null results are kept.
                var regraNaoExcluida = regra.ApenasCriteriosQueAtendem(filtro);

                if (regraNaoExcluida != null)
                {
                    regrasNaoExcluidas.Add(regraNaoExcluida);
                }
            }

            // A new list is returned in the input order, so callers can enumerate it more than
            // once without another query.
            return regrasNaoExcluidas;
        }
        //Filtra os critérios de uma regra, mantendo somente os que atendem aos filtros passados como parâmetro
        public static IEnumerable<RegraElegibilidadeCriterio> FiltrarCriteriosElegibilidadeAplicaveis(IEnumerable<RegraElegibilidadeCriterio> criteriosElegibilidade, RegraElegibilidadeFiltro filtro)
        {
            List<RegraElegibilidadeCriterio> criteriosNaoExcluidos = new List<RegraElegibilidadeCriterio>();
            foreach (var criterio in criteriosElegibilidade)
            {
                // Each criterion decides alone whether it matches through AtendeAoFiltro. Input
                // order is kept.
                if (criterio.AtendeAoFiltro(filtro))
                {
                    criteriosNaoExcluidos.Add(criterio);
                }
            }
            return criteriosNaoExcluidos;
        }

        public static bool RegraSeAplica(RegraElegibilidade pRegra, double? pCapitalSocial, double pValorMargem, DateTime? pDataAdmissao, int pPrazoSelecionado)
        {
            // Builds the same kind of filter as ObterRegrasAplicaveis, but the margin and one term
            // are always set here.
            int? vinculoEmpregaticioMeses = pDataAdmissao == null
                                                ? (int?)null
                                                : CalcularMesesCompletos((DateTime)pDataAdmissao, DateTime.Now);

            var filtro = new RegraElegibilidadeFiltro()
            {
                CapitalSocial = pCapitalSocial,
                ValorMargem = pValorMargem,
                VinculoEmpregaticioMeses = vinculoEmpregaticioMeses,
                Prazos = new int[] { pPrazoSelecionado }
            };

            // True when at least one of the rule's criteria matches. The whole matching list is
            // built before it is counted.
            return FiltrarCriteriosElegibilidadeAplicaveis(pRegra.Criterios, filtro).Count() > 0;
        }

        internal void AtualizarRegra(RegraElegibilidade pRegraElegibilidade)
        {
            DispatcherRegraElegibilidade Dispatcher = new DispatcherRegraElegibilidade();
            // Saving is done entirely by the dispatcher; nothing is validated here.
            Dispatcher.AtualizarRegra(pRegraElegibilidade);
        }

        internal void IncluirRegra(RegraElegibilidade pRegraElegibilidade)
        {
            DispatcherRegraElegibilidade Dispatcher = new DispatcherRegraElegibilidade();
            // Inserting is done entirely by the dispatcher; nothing is validated here.
            Dispatcher.IncluirRegra(pRegraElegibilidade);
        }

        public List<RegraElegibilidade> ConsultarRegras_IDTabela(int pIdTabela)
        {
            DispatcherRegraElegibilidade Dispatcher = new DispatcherRegraElegibilidade();
            // Returns the dispatcher's list unfiltered by any eligibility criteria.
            return Dispatcher.ConsultarRegras_IDTabela(pIdTabela);
        }

        public List<RegraElegibilidade> ConsultarRegrasPorCodMotor(int pCodMotorCredito)
        {
            DispatcherRegraElegibilidade Dispatcher = new DispatcherRegraElegibilidade();
            // Returns the dispatcher's rules for the engine code, with no eligibility filtering.
            return Dispatcher.ConsultarRegrasPorCodMotor( pCodMotorCredito);
        }
    }
}
