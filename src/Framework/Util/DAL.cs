/*
 * Extension methods that read typed values from a DataRow by column name. A missing column or
 * DBNull gives the type's empty value: an empty string, 0 or DateTime.MinValue. Valor does that
 * check once for every typed reader. TemRegistros checks that the first table of a DataSet has at
 * least one row.
 */
using System;
using System.Data;

namespace IXTEREN.Util.DAL
{
    /// <summary>Row readers: a missing column or a NULL gives the type's empty value.</summary>
    public static class DataRowExtensions
    {
        public static bool ExisteCampo(this DataRow pLinha, string pCampo) => pLinha.Table.Columns.Contains(pCampo);

        public static string FieldToString(this DataRow pLinha, string pCampo)
            => Valor(pLinha, pCampo) is object v ? Convert.ToString(v) : string.Empty;

        /// <summary>
        /// A present value that is not numeric, such as "abc", still reaches Convert and throws
        /// FormatException.
        /// </summary>
        public static int FieldToInt(this DataRow pLinha, string pCampo)
            => Valor(pLinha, pCampo) is object v ? Convert.ToInt32(v) : 0;

        public static double FieldToDouble(this DataRow pLinha, string pCampo)
            => Valor(pLinha, pCampo) is object v ? Convert.ToDouble(v) : 0;

        public static DateTime FieldToDateTime(this DataRow pLinha, string pCampo)
            => Valor(pLinha, pCampo) is object v ? Convert.ToDateTime(v) : DateTime.MinValue;

        public static bool TemRegistros(this DataSet pDados)
            => pDados != null && pDados.Tables.Count > 0 && pDados.Tables[0].Rows.Count > 0;

        private static object Valor(DataRow pLinha, string pCampo)
            => pLinha.ExisteCampo(pCampo) && pLinha[pCampo] != DBNull.Value ? pLinha[pCampo] : null;
    }
}
