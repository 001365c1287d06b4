/*
 * Records each do-not-disturb lookup and reads back a report of those lookups for a promoter
 * within a date range, both through stored procedures fed by positional object arrays.
 */
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Interfaces;
using System;
using System.Data;
using System.Data.Common;

using AcessoTabelasJD = IXTEREN.Dados.AcessoTabelas;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherNaoPerturbe : DispatcherBaseJD
    {
        #region Constantes

        private const string PROC_LOGNAOPERTURBE_INCLUIR = "IXTEREN_SP_LOGNAOPERTURBE_INCLUIR";
        private const string PROC_LOGNAOPERTURBE_RELATORIO_CONSULTA = "IXTEREN_SP_NAOPERTURBE_RELATORIO_CONSULTA";
                
        #endregion

        public void IncluirLogConsultaNaoPerturbe(string pTelefone, string pOrigem, string pDDD, string pCPF, string pTipoConsulta, string pLogin, int pCodigoPromotora)
        {
            // The timestamp comes from the local clock when the log is written, and the order of
            // values must match the procedure's parameters.
            object[] lParms = new object[] { pTelefone,
                                             /*@ORIGEM*/pOrigem,
                                             /*@DDD*/pDDD,
                                             /*@CPF*/pCPF,
                                             /*@TIPO*/pTipoConsulta,
                                             /*@LOGIN*/pLogin,
                                             /*@CODPROM*/pCodigoPromotora,
                                             /*@DATA*/DateTime.Now };
            AcessoTabelasJD.ExecutarRequisicao(PROC_LOGNAOPERTURBE_INCLUIR, ref lParms);
        }

        public DataSet ConsultarRelatorioDeConsultas(int pCodigoPromotora, DateTime pDataIni, DateTime pDataFim, string pTipoConsulta)
        {
            object[] lParms = new object[] { pCodigoPromotora,
                                             /*@DATAINI*/pDataIni,
                                             /*@DATAFIM*/pDataFim,
                                             /*@TIPOCONSULTA*/pTipoConsulta };
            // Returns the procedure's DataSet as is, so callers read its columns directly; the
            // type filter is passed through unchanged.
            return AcessoTabelasJD.ObterRegistros(PROC_LOGNAOPERTURBE_RELATORIO_CONSULTA, ref lParms);
        }                        
    }
}
