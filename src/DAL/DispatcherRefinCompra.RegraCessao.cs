/*
 * Maps one refinance/purchase assignment rule row into a RegraCessaoRefinCompra, converting each
 * RG* column to its property type and building a display label for the FIDC that includes the FIDC
 * description when the row carries it.
 */
using System;
using System.Data;
using IXTEREN.Consig.DML;
using IXTEREN.Util.DAL;

namespace IXTEREN.Consig.DAL
{
    internal partial class DispatcherRefinCompra
    {
        /// <summary>
        /// Preenche uma regra de cessão de refin/compra com o retorno de PROC_REGRA_CESSAO_REFIN_COMPRA_CONSULTAR
        /// </summary>
        public RegraCessaoRefinCompra PreencherDataSetRegraCessaoRefinCompra(DataRow dr)
        {
            // The label includes the description only when the row has an FDDESCRICAO column. For
            // example, code 12 with description "Alpha" gives "12 - Alpha", and without the column
            // the label is just "12". A DBNull in any of the numeric RG* columns makes Convert
            // throw InvalidCastException.
            return new RegraCessaoRefinCompra()
            {
                Codigo = Convert.ToInt32(dr["RGCODIGO"]),
                CodigoFidc = Convert.ToInt32(dr["RGCODFIDC"]),
                CodigoEmpregador = Convert.ToInt32(dr["RGCODEMPR"]),
                QtdParcelasPagasDe = Convert.ToInt32(dr["RGQTDPARCPAGDE"]),
                QtdParcelasPagasAte = Convert.ToInt32(dr["RGQTDPARCPAGATE"]),
                PercentualAumentoParcela = Convert.ToDouble(dr["RGPERCAUMPARC"]),
                CodigoDescricaoFidc = dr.ExisteCampo("FDDESCRICAO") ? Convert.ToString(dr["RGCODFIDC"]) + " - " + dr.FieldToString("FDDESCRICAO") : Convert.ToString(dr["RGCODFIDC"])
            };
        }
    }
}
