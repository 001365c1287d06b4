/*
 * Builds the dashboard for one user login and reference date from a single stored procedure that
 * returns two result tables. The first table fills PropostasCadastradas with a count and a value
 * per proposal situation. The second fills PropostasCadastradas2 with a count and a percentage per
 * situation.
 */
using IXTEREN.Util.DAL;
using System;
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherDashboard : DispatcherBaseJD
    {
        #region Procedures

        private const string PROC_DASHBOARD = "IXTEREN_SP_DASHBOARD_V1";
        #endregion

        #region Métodos Públicos
        public DML.DashBoard ObterDashBoard(string pLoginUsuario, DateTime pDataReferencia)
        {
            object[] parametros = new object[]
            {
                pLoginUsuario,
                pDataReferencia,
            };

            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_DASHBOARD, ref parametros);

            DML.DashBoard pDashboard = new DML.DashBoard();

            // Both lists are created before the loops, so empty tables yield empty lists rather
            // than null.
            pDashboard.PropostasCadastradas = new List<DML.DashBoard_PropostasCadastradas>();
            pDashboard.PropostasCadastradas2 = new List<DML.DashBoard_PropostasCadastradas>();

            foreach (DataRow linha in dsRetorno.Tables[0].Rows)
            {
                pDashboard.PropostasCadastradas.Add(new DML.DashBoard_PropostasCadastradas()
                {
                    SituacaoProposta = DML.TiposConsig.ConverterDescricaoTipoSituacaoProposta(DML.TiposConsig.ConverterTipoSituacaoProposta(Convert.ToString(linha["SITPROP"]))),
                    Quantidade = Convert.ToInt32(linha["QTDPROP"]),
                    Valor = Convert.ToDouble(linha["VLRFIN"])
                });
            }

            // The second loop reads Tables[1], so the procedure must return at least two tables or
            // this indexing throws.
            foreach (DataRow linha in dsRetorno.Tables[1].Rows)
            {
                pDashboard.PropostasCadastradas2.Add(new DML.DashBoard_PropostasCadastradas()
                {
                    SituacaoProposta = DML.TiposConsig.ConverterDescricaoTipoSituacaoProposta(DML.TiposConsig.ConverterTipoSituacaoProposta(Convert.ToString(linha["SITPROP"]))),
                    Quantidade = Convert.ToInt32(linha["QTDPROP"]),
                    Percentual = Convert.ToDouble(linha["PERCENTUAL"])
                });
            }

            return pDashboard;
        }
        #endregion
    }
}
