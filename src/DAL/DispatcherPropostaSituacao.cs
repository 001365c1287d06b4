/*
 * Returns the DataSet from the proposal-situation procedure for the given pCodigoEsteira and
 * NumeroAtividade unchanged, leaving all row handling to the caller.
 */
using IXTEREN.Consig.BLL;
using IXTEREN.Util;
using IXTEREN.Consig.DML;
using System.Data;
using IXTEREN.Acesso;

namespace IXTEREN.Consig.DAL
{
    class DispatcherPropostaSituacao : DispatcherBaseJD
    {
        private const string PROC_PROPOSTA_SITUACAO_CONSULTAR = "IXTEREN_SP_PROPOSTA_SITUACAO_CONSULTAR_V2";
       
        public DataSet ConsultarPropostasParadasNaSituacao(int pCodigoEsteira, int NumeroAtividade)
        {
            // Arguments go by position.
            object[] valores = { pCodigoEsteira, NumeroAtividade };

            return AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_SITUACAO_CONSULTAR, ref valores);
        }
    }
}
