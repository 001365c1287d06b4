using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Regras de equivalência entre filtros de Detalhamento Esteira
    /// reaproveitadas em mais de um ponto (busca por Nome e avisos de Salvar/Save As).
    /// </summary>
    public static class FiltroEsteiraEquivalencia
    {
        /// <summary>
        /// Chave auxiliar presente em toda a coleção de Filtros do operador.
        /// Não representa a seleção de filtros em si e deve ser ignorada na comparação.
        /// </summary>
        private const string ChaveIgnorada = "total_registros";

        /// <summary>
        /// Chaves cujo valor é composto das opções marcadas no Check List,
        /// separadas por ";". A ordem das seleções não pode influenciar a comparação.
        /// </summary>
        private static readonly string[] ChavesLista =
        {
            "atividades",
            "esteira_atividade",
            "situacao",
            "fase",
            "empregador"
        };

        /// <summary>
        /// Indica se dois títulos de filtro são o mesmo, desprezando
        /// diferenças de caixa e espaços nas bordas.
        /// </summary>
        public static bool MesmoTitulo(string tituloA, string tituloB)
        {
            // Null titles count as empty, so a null title and "  " are the same title.
            return string.Equals(
                (tituloA ?? string.Empty).Trim(),
                (tituloB ?? string.Empty).Trim(),
                StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Indica se duas seleções de filtros são equivalentes. A seleção é o conjunto
        /// de opções escolhidas: a ordem das chaves, a ordem dos itens de uma lista e os
        /// itens vazios não definem seleções diferentes, e a chave interna
        /// <c>total_registros</c> não participa da seleção do operador.
        /// </summary>
        public static bool MesmaSelecao(string jsonFiltrosA, string jsonFiltrosB)
        {
            // Invalid or empty JSON yields an empty selection, so two invalid inputs compare as
            // equal.
            var selecaoA = Normalizar(Parse(jsonFiltrosA));
            var selecaoB = Normalizar(Parse(jsonFiltrosB));

            // The counts are compared after normalization, so blank keys and total_registros do
            // not affect them.
            if (selecaoA.Count != selecaoB.Count)
            {
                return false;
            }

            foreach (var item in selecaoA)
            {
                // Keys match without regard to case; values must match exactly, after list items
                // have been sorted.
                if (!selecaoB.TryGetValue(item.Key, out var valorB) || !string.Equals(item.Value, valorB, StringComparison.Ordinal))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Procura o primeiro filtro com o mesmo título, desprezando o filtro em edição.
        /// </summary>
        public static Filtro EncontrarMesmoTitulo(IEnumerable<Filtro> pFiltros, string pTitulo, int pCodigoIgnorar = 0)
        {
            // A blank title never matches anything.
            if (pFiltros == null || string.IsNullOrWhiteSpace(pTitulo))
            {
                return null;
            }

            // Code 0 marks an unsaved filter and is always skipped; pCodigoIgnorar excludes the
            // filter currently being edited.
            return pFiltros.FirstOrDefault(f =>
                f != null
                && f.Codigo != 0
                && f.Codigo != pCodigoIgnorar
                && MesmoTitulo(f.Titulo, pTitulo));
        }

        /// <summary>
        /// Procura o primeiro filtro com a mesma seleção, desprezando o filtro em edição.
        /// </summary>
        public static Filtro EncontrarMesmaSelecao(IEnumerable<Filtro> pFiltros, string pJsonFiltros, int pCodigoIgnorar = 0)
        {
            if (pFiltros == null)
            {
                return null;
            }

            // A null pJsonFiltros is parsed as empty, so it matches a saved filter whose selection
            // is empty.
            return pFiltros.FirstOrDefault(f =>
                f != null
                && f.Codigo != 0
                && f.Codigo != pCodigoIgnorar
                && MesmaSelecao(f.Filtros, pJsonFiltros));
        }

        /// <summary>
        /// Flattens the JSON into key/value strings with case-insensitive keys. If two keys differ
        /// only in case, the later one wins.
        /// </summary>
        private static Dictionary<string, string> Parse(string pJsonFiltros)
        {
            var resultado = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            if (string.IsNullOrWhiteSpace(pJsonFiltros))
            {
                return resultado;
            }

            try
            {
                var bruto = JsonConvert.DeserializeObject<Dictionary<string, object>>(pJsonFiltros);

                if (bruto == null)
                {
                    return resultado;
                }

                foreach (var item in bruto)
                {
                    // Nested objects or arrays are converted to their string form, not flattened.
                    resultado[item.Key] = item.Value == null
                        ? string.Empty
                        : Convert.ToString(item.Value);
                }
            }
            catch (JsonException)
            {
                // JSON inválido não pode derrubar o processo: trata como seleção vazia.
                return resultado;
            }

            return resultado;
        }

        /// <summary>
        /// Drops total_registros and empty values, so {"fase":"0"} and {} compare as equal.
        /// </summary>
        private static Dictionary<string, string> Normalizar(Dictionary<string, string> pOrigem)
        {
            var resultado = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            if (pOrigem == null)
            {
                return resultado;
            }

            foreach (var item in pOrigem)
            {
                if (string.Equals(item.Key, ChaveIgnorada, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var valorNormalizado = NormalizarValor(item.Key, item.Value);

                // Itens salvos como vazios, "0" ou em branco significam que nada dessa
                // opção foi marcado e são tratados como ausentes.
                if (string.IsNullOrEmpty(valorNormalizado))
                {
                    continue;
                }

                resultado[item.Key] = valorNormalizado;
            }

            return resultado;
        }

        private static string NormalizarValor(string pChave, string pValor)
        {
            if (string.IsNullOrWhiteSpace(pValor))
            {
                return string.Empty;
            }

            pValor = pValor.Trim();

            // For list keys, "b;a;;0" normalizes to "a;b". The sort ignores case, but the later
            // value comparison is ordinal, so "A" and "a" still differ.
            if (ChavesLista.Any(c => string.Equals(c, pChave, StringComparison.OrdinalIgnoreCase)))
            {
                var itens = pValor
                    .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => p.Trim())
                    .Where(p => p.Length > 0 && p != "0")
                    .OrderBy(p => p, StringComparer.OrdinalIgnoreCase);

                // A list holding only "0" or empty items becomes empty and is therefore dropped as
                // a key.
                return string.Join(";", itens);
            }

            // Chave única: "0" significa que nada foi marcado.
            if (pValor == "0")
            {
                return string.Empty;
            }

            return pValor;
        }
    }
}
