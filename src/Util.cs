/*
 * Small helpers: whole-year age from a birth date, enum conversion by member name, and the
 * connection string for one data-access entry.
 */
using IXTEREN.Dados;
using System;

namespace IXTEREN.Consig
{
    public static class Util
    {
        public static int CalcularIdadeCliente(DateTime pDataNascimento)
        {
            return pDataNascimento.ToYearsFromNow();
        }

        /// <summary>
        /// Counts whole years to the local current date, subtracting one if this year's birthday is
        /// still ahead. For example, someone born in June, checked in May 24 years later, gets 24,
        /// then 23. A 29 February birth date maps to 28 February in other years.
        /// </summary>
        public static int ToYearsFromNow(this DateTime fromDate)
        {
            int anos = DateTime.Now.Year - fromDate.Year;

            if (DateTime.Now.Date < fromDate.Date.AddYears(anos))
            {
                anos--;
            }

            return anos;
        }

        /// <summary>
        /// Matches by member name, not numeric value. An undefined or combined value prints as
        /// digits, which is not a name, so it throws.
        /// </summary>
        public static TTarget ConverterEnum<TSource, TTarget>(TSource source)
        {
            if (!typeof(TSource).IsEnum || !typeof(TTarget).IsEnum)
            {
                throw new ArgumentException("Os tipos devem ser enums.");
            }

            string nome = source.ToString();

            if (!Enum.IsDefined(typeof(TTarget), nome))
            {
                throw new InvalidOperationException("'" + nome + "' não é um valor válido em " + typeof(TTarget).Name + ".");
            }

            return (TTarget)Enum.Parse(typeof(TTarget), nome);
        }

        internal static string ObterStringConexao()
        {
            return ((IDadosParaLogin)FactoryDados.CreateDALDados("BPOACECONSIG")).StringConexao();
        }
    }
}
