/*
 * Parses and evaluates text interval specifications for eligibility criteria, and maps them to and
 * from a form-oriented view model. A specification is one or more pieces separated by ';'. Each
 * piece is a single number or "min-max", with an optional leading '[' or '(' and trailing ']' or
 * ')' marking closed or open ends. A blank or unparseable side means unbounded and is held
 * internally as int.MinValue or int.MaxValue. ObterLimites is the one parser behind matching in
 * AtendeAoFiltro, the readable descriptions, the upper margin limit, the term pairs and the view
 * model's converting constructor, while Validar gates TryToCriterio before it assembles
 * specification text from the form fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using IXTEREN.Util;
using System.Globalization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Representa a especificação de critério na regra de elegibilidade
    /// </summary>
    [Serializable]
    public class RegraElegibilidadeCriterio
    {
        /// <summary>
        /// Backing field for IntervaloMargem; it is null until the setter first runs and never null
        /// afterwards.
        /// </summary>
        private string _intervaloMargem;

        /// <summary>
        /// Código de critério
        /// </summary>
        public int CodCriterio { get; set; }

        /// <summary>
        /// Regra de elegibilidade
        /// </summary>
        public RegraElegibilidade RegraElegibilidade { get; set; }

        /// <summary>
        /// Especificação do intervalo do valor de capital social
        /// </summary>
        public string IntervaloCapitalSocial { get; set; }
        
        /// <summary>
        /// Especificação do intervalo do valor da margem
        /// </summary>
        public string IntervaloMargem
        {
            get
            {
                return _intervaloMargem;
            }
            // Blank input is stored as an empty string. Otherwise only the first and last
            // characters of the whole text are checked, so "100-500" and "[100-500]" are accepted
            // while "(100-500]" or "100-500)" throw ArgumentException.
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    _intervaloMargem = string.Empty;
                    return;
                }

                if (value[0] == '(' || value[value.Length -1 ] == ')')
                {
                    throw new ArgumentException($"Intervalos abertos não são permitidos na especificação da margem", nameof(IntervaloMargem));
                }

                _intervaloMargem = value;
            }
        }

        /// <summary>
        /// Especificação do intervalo do tempo de vínculo
        /// </summary>
        public string IntervaloVinculoMeses { get; set; }

        /// <summary>
        /// Intervalo de prazo
        /// </summary>
        public string IntervalosPrazos { get; set; }

        /// <summary>
        /// Descrição do intervalo de capital social
        /// </summary>
        public string DescricaoCapitalSocial
        {
            get
            { 
                // The type argument only chooses formatting: double goes through
                // Converter.FormataMonetario, int prints a whole number.
                return ObterDescricaoIntervalo<double>(IntervaloCapitalSocial);
            }
        }

        /// <summary>
        /// Descrição do intervalo da margem
        /// </summary>
        public string DescricaoMargem
        {
            get
            {
                return ObterDescricaoIntervalo<double>(IntervaloMargem);
            }
        }

        /// <summary>
        /// Descrição do intervalo do tempo de vínculo
        /// </summary>
        public string DescricaoVinculoMeses
        {
            get
            {
                // Month counts take the int path of DescreverValor, so fractional bounds are
                // printed as whole numbers.
                return ObterDescricaoIntervalo<int>(IntervaloVinculoMeses);
            }
        }

        /// <summary>
        /// Builds a Portuguese phrase from the bounds: empty when both sides are unbounded, the
        /// bare value when the bounds coincide, "Até" when only an upper bound exists, "A partir
        /// de" when only a lower bound exists, and "Entre ... e ..." otherwise. For example,
        /// "[10-20)" read as int gives "Entre 10 (inclusive) e 20", and "-500" gives "Até 500
        /// (inclusive)" because an end without a bracket counts as closed.
        /// </summary>
        private string ObterDescricaoIntervalo<T>(string specIntervalo)
        {
            if (string.IsNullOrWhiteSpace(specIntervalo) )
                return string.Empty;

            var limites = ObterLimites(specIntervalo.AsSpan());
            
            // int.MinValue and int.MaxValue are the sentinels ObterLimites uses for a blank or
            // unparseable side, so both present, as in "-", leaves nothing to describe.
            if ( limites.minValue <= int.MinValue && limites.maxValue >= int.MaxValue)
            {
                return string.Empty;
            }

            // Bounds closer than 0.01 are treated as one value and shown without "(inclusive)",
            // e.g. "5" or "5-5" both describe as just 5.
            if (Math.Abs(limites.maxValue - limites.minValue) < 0.01)
                return DescreverValor<T>(limites.minValue, false);

            if (limites.minValue <= int.MinValue)
                return $"Até {DescreverValor<T>(limites.maxValue, limites.maxInclusivo)}";
            
            if (limites.maxValue >= int.MaxValue)
                return $"A partir de {DescreverValor<T>(limites.minValue, limites.minInclusivo)}";

            return $"Entre {DescreverValor<T>(limites.minValue, limites.minInclusivo)} e {DescreverValor<T>(limites.maxValue, limites.maxInclusivo)}";
        }

        private string DescreverValor<T>(double valor, bool fechado)
        {
            var strValor = string.Empty;
            if ( typeof(T).Equals(typeof(double)))
            {
                strValor = Converter.FormataMonetario(valor);
            } else
            {
                // Convert.ChangeType to int rounds to the nearest whole number, with ties going to
                // the even one, instead of truncating.
                strValor = Convert.ChangeType(valor, typeof(int)).ToString();
            }


            return strValor + (fechado ? $" (inclusive)" : string.Empty);
        }

        /// <summary>
        /// Obtém o limite superior do intervalo da margem
        /// </summary>
        public double? LimiteSuperiorMargem
        {
            get
            {
                // Blank returns null, in line with blank specifications accepting any value in
                // AtendeAoFiltro.
                if (string.IsNullOrWhiteSpace(this.IntervaloMargem))
                {
                    return null;
                }

                // Each ';' piece is parsed on its own and the largest upper bound is returned,
                // e.g. "100-500;800-1000" gives 1000. A piece with no upper bound, such as "800-",
                // contributes int.MaxValue, and a single value counts as its own upper bound.
                return ObterIntervalos(this.IntervaloMargem)
                                            .Select(intervalo => ObterLimites(intervalo.AsSpan()).maxValue)
                                            .Max();
            }
        }

        /// <summary>
        /// Obtém a lista de tuplas de pares de limítes de cada intervalo de prazo
        /// </summary>
        public IEnumerable<Tuple<int,int>> ParesIntervalosPrazos
        {
            get
            {
                var listPares = new List<Tuple<int,int>>();

                // Without a term specification, the result is one catch-all pair (0,
                // int.MaxValue).
                if (string.IsNullOrWhiteSpace(IntervalosPrazos))
                {
                    listPares.Add(Tuple.Create(0, int.MaxValue));
                    return listPares;
                }

                foreach (var intervalo in ObterIntervalos(this.IntervalosPrazos))
                {
                    var limites = ObterLimites(intervalo.AsSpan());
                    // Bounds are cast to int, which truncates decimals, and open/closed flags are
                    // dropped. So "6-12;24" gives (6,12) and (24,24), "(6-12)" also gives (6,12),
                    // and "36-" gives (36, int.MaxValue).
                    listPares.Add(Tuple.Create((int)limites.minValue, (int)limites.maxValue));
                }


                return listPares;
            }            
        }

        /// <summary>
        /// Avalia se o filtro se enquadra na regra
        /// </summary>
        /// <param name="filtro">Filtro a ser avaliado</param>
        /// <returns></returns>
        public bool AtendeAoFiltro( RegraElegibilidadeFiltro filtro)
        {
            // The result starts as a match and each filter value that is present can only narrow
            // it. Absent values (null, or a null Prazos) are skipped, a blank specification on the
            // criterion accepts any value, and the atende guard in each condition stops further
            // checks once one fails.
            var atende = true;

            if (atende && filtro.CapitalSocial.HasValue)
            {
                atende &= ValorEstaNoIntervalo(filtro.CapitalSocial.Value, IntervaloCapitalSocial);
            }

            if (atende && filtro.ValorMargem.HasValue)
            {
                atende &= ValorEstaNoIntervalo(filtro.ValorMargem.Value, IntervaloMargem);
            }

            if (atende && filtro.VinculoEmpregaticioMeses.HasValue)
            {
                atende &= ValorEstaNoIntervalo(filtro.VinculoEmpregaticioMeses.Value, IntervaloVinculoMeses);
            }

            // Every requested term must fall in some term interval: with "6-12;24", Prazos {12,
            // 24} matches but {12, 18} does not. An empty Prazos array leaves the result
            // unchanged.
            if ( atende
                && !string.IsNullOrWhiteSpace(IntervalosPrazos)
                && filtro.Prazos != null
                )

            {
                foreach (var prazo in filtro.Prazos)
                {
                    atende &= ValorEstaNoIntervalo(prazo, IntervalosPrazos);    
                }
            }

            return atende;
        }

        /// <summary>
        /// Splits on ';' and drops only zero-length pieces, so "6-12;;24;" gives two pieces and
        /// "6-12; " keeps " " as a piece. Text with no pieces at all, such as ";", throws
        /// ArgumentException. Every caller in this file checks for blank text first.
        /// </summary>
        internal static string[] ObterIntervalos(string strIntervalos)
        {
            var intervalos = strIntervalos.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            if (intervalos.Length == 0)
            {
                throw new ArgumentException($"Não há intervalos no argumento", nameof(strIntervalos));
            }

            return intervalos;
        }

        private static bool ValorEstaNoIntervalo(double valor, string strIntervalos)
        {
            // A blank specification puts no restriction on the value.
            if (string.IsNullOrWhiteSpace(strIntervalos))
            {
                return true;
            }
                
            var intervalos = ObterIntervalos(strIntervalos);

            if (intervalos.Length == 0)
            {
                return true;
            }

            foreach (var intervalo in intervalos)
            {
                // Trimming here lets a piece like " (10-20)" expose its bracket to ObterLimites.
                // The first piece that contains the value ends the search, so the result is true
                // when any piece matches.
                if (AvaliarValorIntervalo(valor, intervalo.AsSpan().Trim()))
                    return true;
            }

            return false;
        }

        private static bool AvaliarValorIntervalo(double valorPesquisado, ReadOnlySpan<char> span)
        {
            var minInclusivo = true;
            var maxInclusivo = true;

            (double minValue, bool minInclusivo, double maxValue, bool maxInclusivo) limites = ObterLimites(span);
            // When both bounds are equal the flags are ignored by the check below, so "[5-5)"
            // still matches 5.
            minInclusivo = limites.minInclusivo;
            maxInclusivo = limites.maxInclusivo;

            // avaliação de igualdade estrita
            if (limites.minValue == limites.maxValue)
                return limites.minValue == valorPesquisado;

            // Open ends use strict comparison: for "(10-20]", 10 fails, 10.5 and 20 pass, and
            // 20.01 fails.
            var avaliarMin = minInclusivo ? valorPesquisado >= limites.minValue : valorPesquisado > limites.minValue;
            var avaliarMax = maxInclusivo ? valorPesquisado <= limites.maxValue : valorPesquisado < limites.maxValue;


            return avaliarMin && avaliarMax;
        } 

        /// <summary>
        /// Parses one piece into bounds and open/closed flags. A leading '(' or trailing ')' marks
        /// an open end, while '[' or ']' or no bracket marks a closed one. Numbers are read with
        /// the invariant culture, so '.' is the decimal separator and ',' groups thousands. The
        /// piece must not be empty, because its first character is read.
        /// </summary>
        private static (double minValue, bool minInclusivo, double maxValue, bool maxInclusivo) ObterLimites(ReadOnlySpan<char> span)
        {
            var minInclusive = true;
            var maxInclusive = true;

            //tem open bracket no começo
            if (span[0] == '(')
            {
                minInclusive = false; ;
                span = span.Slice(1);
            } else if (span[0] == '[')
            {
                minInclusive = true;
                span = span.Slice(1);
            }

            //tem close bracket no final
            if (span[span.Length - 1] == ')')
            {
                maxInclusive = false;
                span = span.Slice(0, span.Length - 1);
            } else if (span[span.Length - 1] == ']')
            {
                maxInclusive = true;
                span = span.Slice(0, span.Length - 1);
            }
            
            span.Trim();

            var hyphenIndex = span.IndexOf('-');
            // Without a hyphen the piece is one value with both ends closed, whatever brackets it
            // had, and double.Parse throws FormatException if the text is not a number.
            if (hyphenIndex < 0)
            {
                var valorUnico = double.Parse(span.ToString(), CultureInfo.InvariantCulture);
                return (valorUnico, true, valorUnico, true);
            }

            var strMinValue = span.Slice(0, hyphenIndex).Trim();
            var strMaxValue = span.Slice(hyphenIndex + 1).Trim();
            // A side that is empty or not a number becomes unbounded: "10-" gives (10,
            // int.MaxValue) and "-500" gives (int.MinValue, 500). Because the first '-' is the
            // separator, "-5" reads as up to 5, not as minus five.
            if (!double.TryParse(strMinValue.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out double minValue))
            {
                minValue = int.MinValue;
            }

            if (!double.TryParse(strMaxValue.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out double maxValue))
            {
                maxValue = int.MaxValue;
            }

            return (minValue, minInclusive, maxValue, maxInclusive);
        }

        /// <summary>
        /// Returns the bounds as invariant-culture text for the view model, with an unbounded side
        /// turned into an empty string. For example, "-500" gives ("", true, "500", true) and "7.5"
        /// gives ("7.5", true, "7.5", true). The comparisons blank out only values at or past the
        /// sentinels.
        /// </summary>
        internal static (string minValue, bool minInclusivo, string maxValue, bool maxInclusivo) ObterLimitesTexto(ReadOnlySpan<char> span)
        {            
            var limites = ObterLimites(span);

            return (limites.minValue < int.MinValue + 1 ? string.Empty : limites.minValue.ToString(CultureInfo.InvariantCulture),
                    limites.minInclusivo,
                    limites.maxValue > int.MaxValue - 1 ? string.Empty : limites.maxValue.ToString(CultureInfo.InvariantCulture),
                    limites.maxInclusivo);
        }

        /// <summary>
        /// Converte este objeto a uma string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Builds JSON-like text in which null intervals print as null and others are quoted,
            // e.g. { CodCriterio: 3, IntervaloCapitalSocial: null, IntervaloMargem: "10-20", ...
            // }. RegraElegibilidade is not included.
            var retorno = $"{{ {nameof(CodCriterio)}: {CodCriterio}, ";

            retorno += IntervaloCapitalSocial != null ? $"IntervaloCapitalSocial: \"{IntervaloCapitalSocial}\"" : $"IntervaloCapitalSocial: null";
            retorno += IntervaloMargem != null ? $", IntervaloMargem: \"{IntervaloMargem}\"" : $", IntervaloMargem: null";
            retorno += IntervaloVinculoMeses != null ? $", IntervaloVinculoMeses: \"{IntervaloVinculoMeses}\"" : $", IntervaloVinculoMeses: null";
            retorno += IntervalosPrazos != null ? $", IntervalosPrazos: \"{IntervalosPrazos}\"" : $", IntervalosPrazos: null";
            retorno += " }";
            return retorno;
        }

        /// <summary>
        /// Avalia se este objeto é igual ao objeto dado pelo parâmetro
        /// </summary>
        /// <param name="obj">Objeto a ser avaliado</param>
        /// <returns>Igualdade de objetos</returns>
        public override bool Equals(object obj)
        {
            // Only the four interval texts take part, compared ordinally and ignoring case, so
            // criteria with different CodCriterio or RegraElegibilidade but the same intervals are
            // equal. The texts are compared literally, so "10-20" and "[10-20]" differ.
            if (!(obj is RegraElegibilidadeCriterio outro))
            {
                return false;
            }
            return string.Equals(IntervaloCapitalSocial, outro.IntervaloCapitalSocial, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(IntervaloMargem, outro.IntervaloMargem, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(IntervaloVinculoMeses, outro.IntervaloVinculoMeses, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(IntervalosPrazos, outro.IntervalosPrazos, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Retorna o código de hashing desse objeto
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Combines the same four texts as Equals with multiply-and-add. Overflow wraps around
            // in the default unchecked context, and a null text contributes 0 through
            // EqualityComparer<string>.Default.
            var hashCode = 1691668909;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(IntervaloCapitalSocial);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(IntervaloMargem);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(IntervaloVinculoMeses);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(IntervalosPrazos);
            return hashCode;
        }
    }

    /// <summary>
    /// Define os valores do filtro que realiza a busca na regra de elegibilidade
    /// </summary>
    public class RegraElegibilidadeFiltro
    {
        /// <summary>
        /// Valor do Capital Social do empregador
        /// </summary>
        public double? CapitalSocial { get; set; }

        /// <summary>
        /// Valor do tempo de vínculo do empregado
        /// </summary>
        public int? VinculoEmpregaticioMeses { get; set; }

        /// <summary>
        /// Valor da margem da operação
        /// </summary>
        public double? ValorMargem { get; set; }

        /// <summary>
        /// Prazos da consignatária
        /// </summary>
        public int[] Prazos { get; set; }

        /// <summary>
        /// Retorna uma string representando o objeto
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Null values print as null and terms as a bracketed list, e.g. "CapitalSocial: null,
            // VinculoEmpregaticioMeses: 24, ValorMargem: null, Prazos: [12, 24]". Numbers are
            // formatted with the current culture.
            var strPrazos = (this.Prazos != null ? $"[{string.Join(", ", this.Prazos)}]" : "null");

            return $"CapitalSocial: {CapitalSocial?.ToString() ?? "null"}"
                        + $", VinculoEmpregaticioMeses: {VinculoEmpregaticioMeses?.ToString() ?? "null"}"
                        + $", ValorMargem: {ValorMargem?.ToString() ?? "null"}"
                        + $", Prazos: {strPrazos}";
        }
    }

    /// <summary>
    /// Representa a especificação de critério na regra de elegibilidade adotada na view
    /// </summary>
    public class RegraElegibilidadeCriterioViewModel
    {
        /// <summary>
        /// Tipo de valor capital social
        /// </summary>
        public string tipoValorCapitalSocial { get; set; }

        /// <summary>
        /// Valor mínimo do capital social
        /// </summary>
        public string minCapitalSocial { get; set; }

        /// <summary>
        /// Valor máximo do capital social
        /// </summary>
        public string maxCapitalSocial { get; set; }

        /// <summary>
        /// Tipo do valor da margem
        /// </summary>
        public string tipoValorMargem { get; set; }

        /// <summary>
        /// Valor mínimo da margem
        /// </summary>
        public string minMargem { get; set; }

        /// <summary>
        /// Valor máximo da margem
        /// </summary>
        public string maxMargem { get; set; }

        /// <summary>
        /// Tipo do valor do tempo de vínculo
        /// </summary>
        public string tipoValorVinculoMeses { get; set; }

        /// <summary>
        /// Valor mínimo do tempo de vínculo
        /// </summary>
        public string minVinculoMeses { get; set; }

        /// <summary>
        /// Valor máximo do tempo de vínculo
        /// </summary>
        public string maxVinculoMeses { get; set; }

        /// <summary>
        /// Intervalo de prazos
        /// </summary>
        public string intervalosPrazos { get; set; }


        /// <summary>
        /// Valida o conteúdo da view model
        /// </summary>
        /// <returns></returns>
        public List<string> Validar()
        {
            // Collects every problem as a message rather than stopping at the first one, so an
            // empty list means the form is valid; TryToCriterio relies on this.
            var retorno = new List<string>();

            // A form with every value field blank is rejected; the tipoValor fields are not
            // considered here.
            if ((new string[] { minCapitalSocial, maxCapitalSocial, minMargem, maxMargem, minVinculoMeses, maxVinculoMeses, intervalosPrazos })
                    .All(valor => string.IsNullOrWhiteSpace(valor)))
            {
                retorno.Add("Ao menos um dos campos precisa conter um valor");
            }

            decimal numDecimal;

            int vinculo_minValue = 0;
            int vinculo_maxValue = 0;

            // These type checks parse with the invariant culture, the same format used by the
            // min/max comparisons below.
            if ( !string.IsNullOrWhiteSpace(minCapitalSocial))
            {
                if (!decimal.TryParse(minCapitalSocial, NumberStyles.Number, CultureInfo.InvariantCulture, out numDecimal))
                {
                    retorno.Add("Tipo de dados incorreto no Valor Mínimo de Capital Social");
                }
            }

            if (!string.IsNullOrWhiteSpace(maxCapitalSocial))
            {
                if (!decimal.TryParse(maxCapitalSocial, NumberStyles.Number, CultureInfo.InvariantCulture, out numDecimal))
                {
                    retorno.Add("Tipo de dados incorreto no Valor Máximo de Capital Social");
                }
            }

            if (!string.IsNullOrWhiteSpace(minMargem))
            {
                if (!decimal.TryParse(minMargem, NumberStyles.Number, CultureInfo.InvariantCulture, out numDecimal))
                {
                    retorno.Add("Tipo de dados incorreto no Valor Mínimo de Margem");
                }
            }

            if (!string.IsNullOrWhiteSpace(maxMargem))
            {
                if (!decimal.TryParse(maxMargem, NumberStyles.Number, CultureInfo.InvariantCulture, out numDecimal))
                {
                    retorno.Add("Tipo de dados incorreto no Valor Máximo de Margem");
                }
            }

            if (!string.IsNullOrWhiteSpace(minVinculoMeses))
            {

                // This type check uses int.TryParse with the current culture, while the order
                // comparison below reads the same text with the invariant culture.
                if (!int.TryParse(minVinculoMeses, out vinculo_minValue))
                {
                    retorno.Add("Tipo de dados incorreto no Valor Mínimo de Tempo de Vínculo");
                }
            }

            if (!string.IsNullOrWhiteSpace(maxVinculoMeses))
            {
                if (!int.TryParse(maxVinculoMeses, out vinculo_maxValue))
                {
                    retorno.Add("Tipo de dados incorreto no Valor Máximo de Tempo de Vínculo");
                }
            }

            // Order checks run only when both sides parse, so a badly typed value yields only its
            // type error. Equal bounds, e.g. min 100 and max 100, are allowed.
            if ( !string.IsNullOrWhiteSpace(minCapitalSocial) && !string.IsNullOrWhiteSpace(maxCapitalSocial))
            {
                if (decimal.TryParse(minCapitalSocial, NumberStyles.Number, CultureInfo.InvariantCulture, out var minValue)
                    && decimal.TryParse(maxCapitalSocial, NumberStyles.Number, CultureInfo.InvariantCulture, out var maxValue)
                    && maxValue < minValue)
                {
                    retorno.Add("Capital Social Máximo não pode ser inferior ao Mínimo");
                }
            }

            if (!string.IsNullOrWhiteSpace(minMargem) && !string.IsNullOrWhiteSpace(maxMargem))
            {
                if (decimal.TryParse(minMargem, NumberStyles.Number, CultureInfo.InvariantCulture, out var minValue)
                    && decimal.TryParse(maxMargem, NumberStyles.Number, CultureInfo.InvariantCulture, out var maxValue)
                    && maxValue < minValue)
                {
                    retorno.Add("Margem Máxima não pode ser inferior à Mínima");
                }
            }

            if (!string.IsNullOrWhiteSpace(minVinculoMeses) && !string.IsNullOrWhiteSpace(maxVinculoMeses))
            {
                if (int.TryParse(minVinculoMeses, NumberStyles.Integer, CultureInfo.InvariantCulture, out vinculo_minValue)
                    && int.TryParse(maxVinculoMeses, NumberStyles.Integer, CultureInfo.InvariantCulture, out vinculo_maxValue)
                    && vinculo_maxValue < vinculo_minValue)
                {
                    retorno.Add("Tempo de Vínculo Máximo não pode ser inferior ao Mínimo");
                }
            }

            if ( !string.IsNullOrWhiteSpace(this.intervalosPrazos))
            {
                // The character class rejects anything other than whitespace, digits, '-' and ';',
                // so brackets and decimal points cannot appear in term intervals.
                if (Regex.IsMatch(intervalosPrazos, @"[^\s\d-;]"))
                {
                    retorno.Add("Intervalo de prazos está num formato inválido");
                }
                else
                {
                    // Only plain spaces are removed before splitting; each remaining piece is then
                    // checked by counting its hyphens.
                    var intervalos = intervalosPrazos.Replace(" ", string.Empty).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var intervalo in intervalos)
                    {
                        // More than one hyphen in a piece, as in "1-2-3", is rejected.
                        var qtdHifens = intervalo.Count(c => c == '-');
                        if ( qtdHifens > 1 )
                        {
                            retorno.Add("Intervalo de prazos está num formato inválido");
                            break;
                        }
                        else if (qtdHifens == 1 )
                        {
                            // With one hyphen the bounds are compared only when both parse. So
                            // "12-6" is rejected, while "-12" and "6-" pass because their empty
                            // side fails to parse. The loop stops at the first bad piece, so each
                            // message appears at most once.
                            var arrIntervalo = intervalo.Split('-');
                            if (int.TryParse(arrIntervalo[1], out int maxValue) && int.TryParse(arrIntervalo[0], out int minValue) && maxValue < minValue)
                            {
                                retorno.Add("Fim de um intervalo de prazos não pode ser inferior ao início");
                                break;
                            }
                        }
                    }
                }
            }


            return retorno;
        }

        /// <summary>
        /// Inicializa um objeto de RegraElegibilidadeCriterioViewModel
        /// </summary>
        public RegraElegibilidadeCriterioViewModel()
        {

        }

        /// <summary>
        /// Inicializa um objeto de RegraElegibilidadeCriterioViewModel a partir de um conteúdo de RegraElegibilidadeCriterio
        /// </summary>
        public RegraElegibilidadeCriterioViewModel(RegraElegibilidadeCriterio criterio)
        {
            // Each interval is split into form fields. When the two bound texts are equal the type
            // is "valor" and only the minimum is filled; otherwise it is "intervalo" and both are
            // filled. For example, "100" gives valor with min "100", and "-500" gives intervalo
            // with min "" and max "500". Open/closed flags are not carried over.
            if (!string.IsNullOrWhiteSpace(criterio.IntervaloCapitalSocial))
            {
                var spec = RegraElegibilidadeCriterio.ObterLimitesTexto(criterio.IntervaloCapitalSocial.AsSpan());
                tipoValorCapitalSocial = spec.minValue.Equals(spec.maxValue) ? "valor" : "intervalo";
                minCapitalSocial = spec.minValue;
                maxCapitalSocial = "intervalo".Equals(tipoValorCapitalSocial) ? spec.maxValue : string.Empty;
            }

            if (!string.IsNullOrWhiteSpace(criterio.IntervaloMargem))
            {
                var spec = RegraElegibilidadeCriterio.ObterLimitesTexto(criterio.IntervaloMargem.AsSpan());
                tipoValorMargem = spec.minValue.Equals(spec.maxValue) ? "valor" : "intervalo";
                minMargem = spec.minValue;
                maxMargem = "intervalo".Equals(tipoValorMargem) ? spec.maxValue : string.Empty;
            }

            if (!string.IsNullOrWhiteSpace(criterio.IntervaloVinculoMeses))
            {
                var spec = RegraElegibilidadeCriterio.ObterLimitesTexto(criterio.IntervaloVinculoMeses.AsSpan());
                tipoValorVinculoMeses = spec.minValue.Equals(spec.maxValue) ? "valor" : "intervalo";
                minVinculoMeses = spec.minValue;
                maxVinculoMeses = "intervalo".Equals(tipoValorVinculoMeses) ? spec.maxValue : string.Empty;
            }

            // Term intervals are copied as text without parsing.
            this.intervalosPrazos = criterio.IntervalosPrazos;
        }

        /// <summary>
        /// Converte este conteúdo a um critério
        /// </summary>
        /// <param name="criterio"></param>
        /// <param name="erros"></param>
        /// <returns></returns>
        public bool TryToCriterio(out RegraElegibilidadeCriterio criterio, out List<string> erros)
        {
            // criterio stays null whenever validation reports errors.
            criterio = null;
            erros = Validar();

            if (erros.Count > 0)
                return false;

            // Any tipoValor other than "valor", including null, joins min and max with '-'. With
            // both blank this gives "-", which ObterLimites reads as unbounded on both ends, so
            // that dimension then accepts any value in the int range.
            criterio = new RegraElegibilidadeCriterio();
            if ("valor".Equals(this.tipoValorCapitalSocial))
            {
                criterio.IntervaloCapitalSocial = this.minCapitalSocial;
            } else
            {
                criterio.IntervaloCapitalSocial = $"{this.minCapitalSocial}-{this.maxCapitalSocial}";
            }

            if ("valor".Equals(this.tipoValorMargem))
            {
                criterio.IntervaloMargem = this.minMargem;
            }
            else
            {
                criterio.IntervaloMargem = $"{this.minMargem}-{this.maxMargem}";
            }
            
            if ("valor".Equals(this.tipoValorVinculoMeses))
            {
                criterio.IntervaloVinculoMeses = this.minVinculoMeses;
            }
            else
            {
                criterio.IntervaloVinculoMeses = $"{this.minVinculoMeses}-{this.maxVinculoMeses}";
            }

            // The term text is assigned as entered; the space removal in Validar only affected its
            // own checks.
            criterio.IntervalosPrazos = intervalosPrazos;

            return true;
        }
    }
}
