/*
 * Holds an eligibility rule and owns its criteria. Criteria enter through AddCriterio, which
 * points each criterion back at the rule, and are exposed read-only. ApenasCriteriosQueAtendem
 * builds a filtered shallow copy, PrazoMaximo takes the largest second element over all criteria's
 * term pairs, and ToString renders the rule with its criteria.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Classe que representa a Regra de Elegibiliade utilizada pelo Motor de Crédito da Simulação.
    /// </summary>
    [Serializable]
    public class RegraElegibilidade
    {
        public int CodRegraElegibilidade { get; set; }

        public string Nome { get; set; }

        public int CodMotorCredito { get; set; }

        public string NumeroCessao { get; set; }

        /// <summary>
        /// The backing list is created with the object, so Criterios is never null.
        /// </summary>
        private List<RegraElegibilidadeCriterio> _criterios = new List<RegraElegibilidadeCriterio>();
        public IReadOnlyList<RegraElegibilidadeCriterio> Criterios { get { return _criterios; } }
        public void AddCriterio(RegraElegibilidadeCriterio criterio)
        {
            criterio.RegraElegibilidade = this;
            _criterios.Add(criterio);
        }
        public void AddCriterios(IEnumerable<RegraElegibilidadeCriterio> criterios)
        {
            foreach(var c in criterios)
            {
                AddCriterio(c);
            }
        }
        /// <summary>
        /// Replaces the item at index i directly, without setting its RegraElegibilidade as
        /// AddCriterio does. An index outside 0..Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetCriterio(RegraElegibilidadeCriterio criterio, int i)
        {
            _criterios[i] = criterio;
        }
        /// <summary>
        /// RemoveAt shifts later criteria down by one, so any index a caller holds changes after
        /// the call.
        /// </summary>
        public void ExcluirCriterio(int i)
        {
            _criterios.RemoveAt(i);
        }

        /// <summary>
        /// Detalhe: Retorna uma cópia da Regra contendo apenas os Critérios que atendem ao Filtro, e retorna null se não houver critérios.
        /// </summary>
        public RegraElegibilidade ApenasCriteriosQueAtendem(RegraElegibilidadeFiltro filtro)
        {
            // Where is lazy and is enumerated twice, by Count() and by AddRange, so AtendeAoFiltro
            // runs twice per criterion whenever there is a match.
            var critqueatendem = _criterios.Where(c => c.AtendeAoFiltro(filtro));
            if(critqueatendem.Count()==0)
            {
                // When no criterion matches, the result is null rather than an empty rule, so
                // callers must test for null.
                return null;
            }
            else
            {
                // The copy shares the criterion instances, which keep their back reference to
                // the original rule.
                RegraElegibilidade r = new RegraElegibilidade() { CodRegraElegibilidade=CodRegraElegibilidade, Nome=Nome, CodMotorCredito=CodMotorCredito, NumeroCessao=NumeroCessao };
                r._criterios.AddRange(critqueatendem);
                return r;
            }
        }

        public int PrazoMaximo
        {
            get
            {
                // Flattens every criterion's ParesIntervalosPrazos and returns the largest Item2;
                // for example, pairs (1,24) and (25,84) give 84. With no criteria, or no pairs,
                // Max on the empty sequence throws InvalidOperationException.
                return Criterios
                    .SelectMany(criterio => criterio.ParesIntervalosPrazos)
                    .Max(intervalo => intervalo.Item2);
            }
        }

        public override string ToString()
        {
            // Criterios is never null here, so an empty rule prints "[]", and each criterion is
            // rendered by its own ToString.
            var strcri = (Criterios!=null && Criterios.Count>0) ? "[" + string.Join(", ", Criterios.Select(c => c.ToString())) + "]" : "[]";
            // Nome and NumeroCessao are quoted when set and printed as null otherwise, for example
            // Nome: "Padrão", NumeroCessao: null.
            return $"CodRegraElegibilidade: {CodRegraElegibilidade}, " +
                   $"Nome: {(Nome != null ? "\"" + Nome + "\"" : "null")}, " +
                   $"CodMotorCredito: {CodMotorCredito}, " +
                   $"NumeroCessao: {(NumeroCessao != null ? "\"" + NumeroCessao + "\"" : "null")}, " +
                   $"Criterios: {strcri}";

        }
    }
}
