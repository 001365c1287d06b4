/*
 * Serves the proposal-situation query by passing the esteira code and activity number to a new
 * data-layer dispatcher and returning its DataSet.
 */
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Consig.DAL;


namespace IXTEREN.Consig.BLL
{
    public class BoPropostaSituacao : IPropostaSituacaoService
    {
        public BoPropostaSituacao()
        {
        }
        public System.Data.DataSet ConsultarPropostasParadasNaSituacao(int pCodigoEsteira, int NumeroAtividade)
        {
            // A new dispatcher is built on every call, so this class keeps no state between
            // queries.
            var bGlobal = new DispatcherPropostaSituacao();
            return bGlobal.ConsultarPropostasParadasNaSituacao(pCodigoEsteira, NumeroAtividade);
        }
    }
}
