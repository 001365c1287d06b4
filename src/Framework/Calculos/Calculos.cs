using System;
using IXTEREN.Util;

namespace IXTEREN.Calculos
{
    /// <summary>Date arithmetic of the calculation engine.</summary>
    public static class Datas
    {
        /// <summary>
        /// Months between pData1 and pData2 (negative when pData2 is earlier).
        /// pMesesCompletos true: only whole months (15/01 to 14/03 is 1, to 15/03 is 2; 31/01 to 28/02 is 1);
        /// false: difference of the calendar months, days ignored (31/01 to 01/02 is 1).
        /// </summary>
        public static int Dt_Meses(DateTime pData1, DateTime pData2, bool pMesesCompletos)
        {
            if (pData2 < pData1)
                return -Dt_Meses(pData2, pData1, pMesesCompletos);

            DateTime inicio = pData1.Date;
            DateTime fim = pData2.Date;
            int meses = (fim.Year - inicio.Year) * 12 + (fim.Month - inicio.Month);
            if (pMesesCompletos && meses > 0 && inicio.AddMonths(meses) > fim)
                meses--;
            return meses;
        }
    }

    /// <summary>Interest helpers of the calculation engine.</summary>
    public static class Juros
    {
        /// <summary>The interest base named by a modality ("CL", a number, or the enum itself); unknown or empty gives CL.</summary>
        public static ClBaseClcJr ConverterBaseClcJr(string pBaseCalculoJuros)
        {
            ClBaseClcJr resultado;
            if (!string.IsNullOrWhiteSpace(pBaseCalculoJuros)
                && Enum.TryParse(pBaseCalculoJuros.Trim(), true, out resultado)
                && Enum.IsDefined(typeof(ClBaseClcJr), resultado))
                return resultado;
            return ClBaseClcJr.CL;
        }

        /// <summary>Same as the string overload for any other representation (enum, number).</summary>
        public static ClBaseClcJr ConverterBaseClcJr(object pBaseCalculoJuros)
        {
            if (pBaseCalculoJuros == null)
                return ClBaseClcJr.CL;
            if (pBaseCalculoJuros is ClBaseClcJr)
                return (ClBaseClcJr)pBaseCalculoJuros;
            if (pBaseCalculoJuros is Enum)
                return ConverterBaseClcJr(pBaseCalculoJuros.ToString());
            return ConverterBaseClcJr(Convert.ToString(pBaseCalculoJuros, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
