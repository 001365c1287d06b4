/*
 * Thin pass-through to DAL.DispatcherNaoPerturbe. One method records a do-not-disturb phone
 * lookup, and the other returns a DataSet report of such lookups filtered by promoter, date range
 * and query type.
 */
using System;
using System.Data;

namespace IXTEREN.Consig.BLL
{
    public class BoLogNaoPerturbe
    {
        public void IncluirLogConsultaNaoPerturbe(string pTelefone, string pOrigem, string pDDD, string pCPF, string pTipoConsulta, string pLogin, int pCodigoPromotora)
        {
            DAL.DispatcherNaoPerturbe dsp = new DAL.DispatcherNaoPerturbe();
            dsp.IncluirLogConsultaNaoPerturbe(pTelefone, pOrigem, pDDD, pCPF, pTipoConsulta, pLogin, pCodigoPromotora);
        }

        /// <summary>
        /// The dates and query type are forwarded unchanged, so range inclusiveness is decided by
        /// the dispatcher.
        /// </summary>
        public DataSet ConsultarRelatorioDeConsultas(int pCodigoPromotora, DateTime pDataIni, DateTime pDataFim, string pTipoConsulta)
        {
            DAL.DispatcherNaoPerturbe dsp = new DAL.DispatcherNaoPerturbe();

            return dsp.ConsultarRelatorioDeConsultas(pCodigoPromotora, pDataIni, pDataFim, pTipoConsulta);
        }
    }
}
