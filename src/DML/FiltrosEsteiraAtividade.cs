/*
 * Converts a list of lane and activity pairs to and from the text form
 * "esteira:atividade;esteira:atividade", and can also build the list from the legacy form of one
 * lane code plus a ';'-separated activity list. Serializar writes only valid pairs, sorted by lane
 * and then by activity. Desserializar and DesserializarLegado skip any piece that does not parse
 * and do not stop on it. Both parse numbers through TentarConverter. Blank input gives an empty
 * list, never null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Colecao de filtros de esteira e atividade operacional.
    /// </summary>
    [System.Serializable]
    public class FiltrosEsteiraAtividade : List<FiltroEsteiraAtividade>
    {
        // ====================================================================
        #region Constantes

        /// <summary>
        /// Caractere separador de codigo da esteira e numero da atividade.
        /// </summary>
        public const char SEPARADOR_PAR = ':';

        /// <summary>
        /// Caractere separador entre pares de filtros.
        /// </summary>
        public const char SEPARADOR_LISTA = ';';

        #endregion

        // ====================================================================
        #region Construtores

        /// <summary>
        /// Construtor padrao vazio.
        /// </summary>
        public FiltrosEsteiraAtividade() { }

        /// <summary>
        /// Construtor a partir de uma lista existente.
        /// </summary>
        public FiltrosEsteiraAtividade(List<FiltroEsteiraAtividade> pList)
            : base(pList)
        {
        }

        #endregion

        // ====================================================================
        #region Métodos

        /// <summary>
        /// Serializa os filtros em string no formato 'CodigoEsteira:NumeroAtividade;CodigoEsteira:NumeroAtividade'.
        /// </summary>
        public string Serializar()
        {
            // Null entries and pairs with a non-positive value are dropped, and sorting makes the
            // text independent of list order. For example, (5,2), (3,7) and (0,1) give "3:7;5:2".
            // Duplicates are kept, and an empty list gives an empty string.
            return string.Join(SEPARADOR_LISTA.ToString(),
                this.Where(f => f != null && f.Valido)
                    .OrderBy(f => f.CodigoEsteira)
                    .ThenBy(f => f.NumeroAtividade)
                    .Select(f => f.CodigoEsteira.ToString(CultureInfo.InvariantCulture) + SEPARADOR_PAR.ToString() + f.NumeroAtividade.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Desserializa a string no formato 'CodigoEsteira:NumeroAtividade;CodigoEsteira:NumeroAtividade'.
        /// </summary>
        public static FiltrosEsteiraAtividade Desserializar(string pValor)
        {
            // The result is created first, so every early exit returns an empty list and never
            // null.
            FiltrosEsteiraAtividade retorno = new FiltrosEsteiraAtividade();

            if (string.IsNullOrWhiteSpace(pValor))
            {
                return retorno;
            }

            // Empty segments survive the split. For example, "3:7;;5:2" yields an empty middle
            // piece, which has no separator and is skipped below.
            string[] lPares = pValor.Split(new char[] { SEPARADOR_LISTA });
            foreach (string lParTexto in lPares)
            {
                int lIndiceSeparador = lParTexto.IndexOf(SEPARADOR_PAR);
                // A value of -1 means there is no ':', and 0 means the lane code is empty, as in
                // ":4". Both cases skip the piece.
                if (lIndiceSeparador <= 0)
                {
                    continue;
                }

                // Only the first ':' splits the piece, so "3:7:1" leaves "7:1" as the activity,
                // which fails conversion and drops the pair. Values are not checked for being
                // positive here, so "0:4" is added with Valido false.
                if (TentarConverter(lParTexto.Substring(0, lIndiceSeparador), out int lCodigoEsteira)
                    && TentarConverter(lParTexto.Substring(lIndiceSeparador + 1), out int lNumeroAtividade))
                {
                    retorno.Add(new FiltroEsteiraAtividade()
                    {
                        CodigoEsteira = lCodigoEsteira,
                        NumeroAtividade = lNumeroAtividade
                    });
                }
            }

            return retorno;
        }

        /// <summary>
        /// Desserializa o formato legado com esteira unica e lista de atividades separadas por ';'.
        /// </summary>
        public static FiltrosEsteiraAtividade DesserializarLegado(string pCodigoEsteira, string pAtividades)
        {
            FiltrosEsteiraAtividade retorno = new FiltrosEsteiraAtividade();

            // The lane code must convert and be positive, otherwise the activities are ignored.
            // For example, "0" gives an empty list.
            if (!TentarConverter(pCodigoEsteira, out int lCodigoEsteira) || lCodigoEsteira <= 0)
            {
                return retorno;
            }

            if (string.IsNullOrWhiteSpace(pAtividades))
            {
                return retorno;
            }

            string[] lAtividades = pAtividades.Split(new char[] { SEPARADOR_LISTA });
            foreach (string lAtividadeTexto in lAtividades)
            {
                // Each activity is converted on its own, and bad items are skipped. For example,
                // lane "12" with "1;x;0" gives (12,1) and (12,0), since zero is not rejected here.
                if (TentarConverter(lAtividadeTexto, out int lNumeroAtividade))
                {
                    retorno.Add(new FiltroEsteiraAtividade()
                    {
                        CodigoEsteira = lCodigoEsteira,
                        NumeroAtividade = lNumeroAtividade
                    });
                }
            }

            return retorno;
        }

        /// <summary>
        /// Trims the text, requires only digits after that, and parses with NumberStyles.None, so
        /// signs, spaces inside the number and group separators fail. A digit string too large for
        /// int, such as "99999999999", passes the digit check but fails TryParse and returns false.
        /// </summary>
        private static bool TentarConverter(string pTexto, out int pValor)
        {
            // Setting the value first means callers see 0 on every false path.
            pValor = 0;
            if (string.IsNullOrWhiteSpace(pTexto))
            {
                return false;
            }

            string lTexto = pTexto.Trim();
            if (lTexto.StartsWith("-", StringComparison.Ordinal))
            {
                lTexto = lTexto.Substring(1);
            }

            // A text of just "-" is empty at this point and is rejected. char.IsDigit also accepts
            // non-ASCII decimal digits, which then fail int.TryParse.
            if (lTexto.Length == 0 || !lTexto.All(char.IsDigit))
            {
                return false;
            }

            return int.TryParse(lTexto, NumberStyles.None, CultureInfo.InvariantCulture, out pValor);
        }

        #endregion
    }
}
