/*
 * Stores and reads the disbursement rows of a proposal through four stored procedures. Queries
 * fetch every row of the proposal and map them with ConverterDataSetEmDesembolso; the
 * date-filtered overload and ExisteDesembolso then filter that list in memory. Insert and update
 * share ConverterModelEmParams and pass its result through TratarValoresNulos, so nulls reach the
 * database as DBNull.
 */
using System.Collections.Generic;
using System.Data;

using IXTEREN.Consig.DML;
using IXTEREN.Util.DAL;

using System;
using System.Linq;

namespace IXTEREN.Consig.DAL.Dispatchers.Desembolso
{
    public class DispatcherDesembolso : DispatcherBaseJD
    {
        #region Constantes

        /// <summary>
        /// Stored Procedure que consulta os Desembolsos de uma proposta
        /// </summary>
        private const string PROC_DESEMBOLSO_CONSULTAR = "IXTEREN_SP_Desembolso_Consultar_V5";

        /// <summary>
        /// Stored Procedure que inclui um Desembolso
        /// </summary>
        private const string PROC_DESEMBOLSO_INCLUIR = "IXTEREN_SP_Desembolso_Incluir_V5";

        /// <summary>
        /// Stored Procedure que altera um Desembolso
        /// </summary>
        private const string PROC_DESEMBOLSO_ALTERAR = "IXTEREN_SP_Desembolso_Alterar_V4";

        /// <summary>
        /// Stored Procedure que exclui um Desembolso
        /// </summary>
        private const string PROC_DESEMBOLSO_EXCLUIR = "IXTEREN_SP_Desembolso_Excluir_V1";


        #endregion Constantes

        /// <summary>
        /// Runs the full proposal query and filters it locally. The result is true when any row
        /// matches the base date and, when one is given, the release date.
        /// </summary>
        public Boolean ExisteDesembolso(int pNrProp, DateTime pDataBase, DateTime? pDataLiberacao = null)
        {
            return this.ConsultarDesembolso(pNrProp, pDataBase, pDataLiberacao).Count > 0;
        }

        public List<IXTEREN.Consig.DML.Desembolso> ConsultarDesembolso(int pNrProp)
        {
            #region [Consultar Desembolso]

            object[] paramValues = { pNrProp };

            // The proposal number is the only parameter, so this returns every disbursement of the
            // proposal whatever its dates.
            var dB = this.AcessoTabelasJD.ObterRegistros(PROC_DESEMBOLSO_CONSULTAR, ref paramValues);

            return ConverterDataSetEmDesembolso(dB);
            #endregion [Consultar Desembolso]
        }

        public List<IXTEREN.Consig.DML.Desembolso> ConsultarDesembolso(int pNrProp, DateTime pDataBase, DateTime? pDataLiberacao = null)
        {
            // Compares calendar dates only, so a row stamped 14:30 matches a pDataBase at midnight
            // of the same day. A null pDataLiberacao turns off the second filter rather than
            // matching rows without a release date.
            return this.ConsultarDesembolso(pNrProp).Where(desembolso => desembolso.DataBase.Date == pDataBase.Date)
                                                    .Where(desembolso => !pDataLiberacao.HasValue || desembolso.DataLiberacao.Date == pDataLiberacao.Value.Date)
                                                    .ToList();
        }

        public void IncluirDesembolso(IXTEREN.Consig.DML.Desembolso pDados)
        {
            #region [Incluir Desembolso]

            // Insert and update send the same fourteen values in the same order, so both
            // procedures see identical parameter positions.
            object[] paramValues = ConverterModelEmParams(pDados);

            paramValues = TratarValoresNulos(paramValues);
            this.AcessoTabelasJD.ExecutarRequisicao(PROC_DESEMBOLSO_INCLUIR, ref paramValues);

            #endregion [Incluir Desembolso]
        }

        public void AlterarDesembolso(IXTEREN.Consig.DML.Desembolso pDados)
        {
            #region [Alterar Desembolso]

            object[] paramValues = ConverterModelEmParams(pDados);

            paramValues = TratarValoresNulos(paramValues);
            this.AcessoTabelasJD.ExecutarRequisicao(PROC_DESEMBOLSO_ALTERAR, ref paramValues);

            #endregion [Alterar Desembolso]
        }

        public void ExcluiDesembolso(int pNrProp, DateTime pDataBase, DateTime? pDataLiberacao = null)
        {
            #region [Excluir Desembolso]

            // The release date is optional. A null pDataLiberacao boxes to a null reference, which
            // TratarValoresNulos sends as DBNull.
            object[] paramValues = { pNrProp, pDataBase, pDataLiberacao };

            paramValues = TratarValoresNulos(paramValues);
            this.AcessoTabelasJD.ExecutarRequisicao(PROC_DESEMBOLSO_EXCLUIR, ref paramValues);

            #endregion [Excluir Desembolso]
        }

        private static object[] ConverterModelEmParams(IXTEREN.Consig.DML.Desembolso pModel)
        {
            // The array carries no parameter names, so this order is what the procedures receive
            // by position. The base and release dates are cut to their date part, and the two due
            // dates pass through DataSqlOuNulo.
            object[] paramValues = { pModel.NumeroProposta,
                                     pModel.DataBase.Date,
                                     pModel.DataLiberacao.Date,
                                     pModel.ValorEmprestimo,
                                     pModel.ValorTAC,
                                     pModel.ValorIOF,
                                     pModel.ValorLiberado,
                                     pModel.ValorParcela,
                                     pModel.TaxaCETAM,
                                     pModel.TaxaCETAA,
                                     pModel.ValorClubeBeneficios,
                                     pModel.KeyDesembolso,
                                     DataSqlOuNulo(pModel.DataPrimeiroVencimento),
                                     DataSqlOuNulo(pModel.DataUltimoVencimento)};
            return paramValues;
        }

        private static object DataSqlOuNulo(DateTime data)
        {
            // Dates below SqlDateTime.MinValue, the smallest a SQL Server datetime can hold,
            // become DBNull. DateTime.MinValue, which ConverterDataSetEmDesembolso assigns when a
            // due-date column is absent, is one such date.
            return data >= System.Data.SqlTypes.SqlDateTime.MinValue.Value ? data : (object)DBNull.Value;
        }

        private static List<IXTEREN.Consig.DML.Desembolso> ConverterDataSetEmDesembolso(DataSet ds)
        {
            List<IXTEREN.Consig.DML.Desembolso> modelLista = new List<IXTEREN.Consig.DML.Desembolso>();

            // Returns an empty list for a null DataSet, for no tables, or for no rows in the first
            // table.
            if (DispatcherBaseJD.ValidaConteudoDataSet(ds))
            {
                foreach (DataRow dataRow in ds.Tables[0].Rows)
                {
                    IXTEREN.Consig.DML.Desembolso model = new IXTEREN.Consig.DML.Desembolso();

                    // Each column is read only if it is present; otherwise the field gets 0,
                    // DateTime.MinValue or the double default. KeyDesembolso is not read from the
                    // row and keeps whatever the new model holds.
                    model.NumeroProposta = dataRow.ExisteCampo("DDNRPROP") ? dataRow.FieldToInt("DDNRPROP") : 0;
                    model.DataBase = dataRow.ExisteCampo("DDDTBASE") ? dataRow.FieldToDateTime("DDDTBASE") : DateTime.MinValue;
                    model.DataLiberacao = dataRow.ExisteCampo("DDDTLIB") ? dataRow.FieldToDateTime("DDDTLIB") : DateTime.MinValue;
                    model.ValorEmprestimo = dataRow.ExisteCampo("DDVLREMPRESTIMO") ? dataRow.FieldToDouble("DDVLREMPRESTIMO") : default;
                    model.ValorTAC = dataRow.ExisteCampo("DDVLRTAC") ? dataRow.FieldToDouble("DDVLRTAC") : default;
                    model.ValorIOF = dataRow.ExisteCampo("DDVLRIOF") ? dataRow.FieldToDouble("DDVLRIOF") : default;
                    model.ValorLiberado = dataRow.ExisteCampo("DDVLRLIB") ? dataRow.FieldToDouble("DDVLRLIB") : default;
                    model.ValorParcela = dataRow.ExisteCampo("DDVLRPARC") ? dataRow.FieldToDouble("DDVLRPARC") : default;
                    model.TaxaCETAM = dataRow.ExisteCampo("DDVLRCETAM") ? dataRow.FieldToDouble("DDVLRCETAM") : default;
                    model.TaxaCETAA = dataRow.ExisteCampo("DDVLRCETAA") ? dataRow.FieldToDouble("DDVLRCETAA") : default;
                    model.ValorClubeBeneficios = dataRow.ExisteCampo("DDVLRCLUBE") ? dataRow.FieldToDouble("DDVLRCLUBE") : default;
                    model.DataPrimeiroVencimento = dataRow.ExisteCampo("DDPRIMVCTO") ? dataRow.FieldToDateTime("DDPRIMVCTO") : DateTime.MinValue;
                    model.DataUltimoVencimento = dataRow.ExisteCampo("DDULTVCTO") ? dataRow.FieldToDateTime("DDULTVCTO") : DateTime.MinValue;

                    modelLista.Add(model);
                }
            }
            return modelLista;
        }
    }
}
