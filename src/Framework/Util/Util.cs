/*
 * Helpers for text, CPF/CNPJ numbers, money, dates and business days. Caracter cleans strings and
 * feeds CpfCNPJ, which formats and validates using only the digits of its input. StringExtensions
 * exposes Caracter and Converter as extension methods. The Caracter helpers treat null text as
 * empty. Date parsing calls Trim on its input, so null throws there.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace IXTEREN.Util
{
    /// <summary>Text clean-up helpers.</summary>
    public static class Caracter
    {
        /// <summary>Only the digits of the text; null gives an empty string.</summary>
        public static string OnlyNr(string pTexto) => new string((pTexto ?? string.Empty).Where(char.IsDigit).ToArray());

        /// <summary>Left-pads with zeros to the given width.</summary>
        public static string StrZ(string pTexto, int pTamanho) => (pTexto ?? string.Empty).Trim().PadLeft(pTamanho, '0');

        /// <summary>Drops accents and every character outside printable ASCII.</summary>
        public static string ManterCaracteresASCII(string pTexto)
            => new string(SemAcentos(pTexto).Where(c => c >= 32 && c < 127).ToArray());

        /// <summary>Drops accents and keeps letters, digits and spaces.</summary>
        public static string RemoverCaracteresEspeciais(string pTexto)
            => new string(SemAcentos(pTexto).Where(c => char.IsLetterOrDigit(c) || c == ' ').ToArray());

        /// <summary>
        /// Same result as RemoverCaracteresEspeciais: "São-Paulo!" becomes "SaoPaulo", because the
        /// accent is stripped and the hyphen and exclamation mark are dropped.
        /// </summary>
        public static string RetiraCharEspecial(string pTexto) => RemoverCaracteresEspeciais(pTexto);

        private static string SemAcentos(string pTexto)
        {
            // FormD splits an accented letter into its base letter plus a combining mark, so "ç"
            // becomes "c" plus a mark that the loop drops.
            var normalizado = (pTexto ?? string.Empty).Normalize(NormalizationForm.FormD);
            var sb = new StringBuilder();
            foreach (char c in normalizado)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    sb.Append(c);
            }
            // FormC recombines any sequences that remain after the marks are removed.
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }
    }

    public static class Constantes
    {
        public const string CondicaoSim = "S";

        public const string CondicaoNao = "N";

        /// <summary>The date that stands for "no date".</summary>
        public static readonly DateTime DataIndeterminada = new DateTime(2079, 6, 6);
    }

    public static class CpfCNPJ
    {
        public enum TipoCPFCNPJ
        {
            CPF,
            CNPJ,
            /// <summary>
            /// Aliases of CPF, so the CPF comparisons in the methods below also accept these names.
            /// </summary>
            TpCPF = CPF,
            PessoaFisica = CPF
        }

        /// <summary>Formats the digits as 000.000.000-00 or 00.000.000/0000-00.</summary>
        public static string FormataCpfCNPJ(string pNumero, TipoCPFCNPJ pTipo)
        {
            string nr = Caracter.OnlyNr(pNumero);
            if (pTipo == TipoCPFCNPJ.CPF)
            {
                // The 0 placeholders in the mask restore leading zeros anyway, so 1234567890
                // prints as 012.345.678-90. The padding makes input with no digits become
                // 00000000000, which converts to 0 instead of Convert.ToUInt64 failing on an empty
                // string.
                nr = nr.PadLeft(11, '0');
                return Convert.ToUInt64(nr).ToString(@"000\.000\.000\-00");
            }
            nr = nr.PadLeft(14, '0');
            return Convert.ToUInt64(nr).ToString(@"00\.000\.000\/0000\-00");
        }

        /// <summary>Checks the length and both check digits.</summary>
        public static bool ValidaCpfCNPJ(TipoCPFCNPJ pTipo, string pNumero)
        {
            string nr = Caracter.OnlyNr(pNumero);
            int tamanho = pTipo == TipoCPFCNPJ.CPF ? 11 : 14;
            // Rejects a wrong length and numbers made of one repeated digit. 11111111111 would
            // otherwise pass, since both of its check digits compute as 1.
            if (nr.Length != tamanho || nr.Distinct().Count() == 1)
                return false;

            // CPF weights run 10..2 over nine digits. CNPJ weights run 5..2 and then 9..2 over
            // twelve. The second set is one longer, so it also covers the first check digit.
            int[] pesos1 = pTipo == TipoCPFCNPJ.CPF ? new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 } : new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] pesos2 = pTipo == TipoCPFCNPJ.CPF ? new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 } : new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            return Digito(nr, pesos1) == nr[tamanho - 2] - '0' && Digito(nr, pesos2) == nr[tamanho - 1] - '0';
        }

        private static int Digito(string pNumero, int[] pPesos)
        {
            int soma = 0;
            for (int i = 0; i < pPesos.Length; i++)
                soma += (pNumero[i] - '0') * pPesos[i];
            // Example: a sum of 295 leaves 295 % 11 = 9, giving 11 - 9 = 2. Remainders 0 and 1
            // give 0.
            int resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }
    }

    public static class Converter
    {
        /// <summary>
        /// A fixed culture makes N2 always group with '.' and use ',' for decimals, whatever the
        /// machine's culture.
        /// </summary>
        private static readonly CultureInfo PtBr = new CultureInfo("pt-BR");

        /// <summary>Money as Brazilian text, e.g. 1.234,50.</summary>
        public static string FormataMonetario(double pValor) => pValor.ToString("N2", PtBr);

        public static string NullToStringUpper(string pTexto) => (pTexto ?? string.Empty).ToUpper();

        /// <summary>Reads dd/MM/yyyy (or an ISO date) into a DateTime.</summary>
        public static DateTime StringToDatetimeISO(string pData)
            => DateTime.ParseExact(pData.Trim(), new[] { "dd/MM/yyyy", "dd/MM/yyyy HH:mm:ss", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss" },
                                   CultureInfo.InvariantCulture, DateTimeStyles.None);
    }

    public static class StringExtensions
    {
        public static string StrZ(this string pTexto, int pTamanho) => Caracter.StrZ(pTexto, pTamanho);

        public static string OnlyNr(this string pTexto) => Caracter.OnlyNr(pTexto);

        public static string NullToString(this string pTexto) => pTexto ?? string.Empty;

        public static DateTime StringToDatetimeISO(this string pData) => Converter.StringToDatetimeISO(pData);
    }

    public static class DateTimeExtensions
    {
        /// <summary>
        /// DaysInMonth gives 29 for February in a leap year. Hour, minute and second are kept, and
        /// milliseconds become zero.
        /// </summary>
        public static DateTime UltimoDiaDoMes(this DateTime pData)
            => new DateTime(pData.Year, pData.Month, DateTime.DaysInMonth(pData.Year, pData.Month), pData.Hour, pData.Minute, pData.Second);

        /// <summary>Adds business days, skipping Saturdays and Sundays.</summary>
        public static DateTime SomaDiasUteis(this DateTime pData, int pDias)
        {
            DateTime data = pData;
            // A negative count walks backwards. Zero returns the date unchanged, even when it
            // falls on a weekend.
            int passo = pDias < 0 ? -1 : 1;
            // i counts only the weekdays reached. From a Friday, adding 1 steps over Saturday and
            // Sunday without counting them and lands on Monday.
            for (int i = 0; i < Math.Abs(pDias);)
            {
                data = data.AddDays(passo);
                if (data.DayOfWeek != DayOfWeek.Saturday && data.DayOfWeek != DayOfWeek.Sunday)
                    i++;
            }
            return data;
        }
    }
}
