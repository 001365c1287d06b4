/*
 * Business wrapper for refusal reasons: each method creates its own DispatcherMotivosRecusa and
 * forwards its arguments, keeping no state between calls.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.BLL
{
    public class BoMotivosRecusa
    {
        /// <summary>
        /// Both the reason type and the situation are passed through, so the list returned is what
        /// the dispatcher selects for that combination.
        /// </summary>
        public MotivosRecusa ObterMotivosRecusa(TipoMotivo pTipoMotivo, TipoSituacao pTipoSituacao)
        {
            DispatcherMotivosRecusa _dispatcherMotivos = new DispatcherMotivosRecusa();

            return _dispatcherMotivos.ObterMotivosRecusa(pTipoMotivo, pTipoSituacao);
        }

        public void IncluirMotivo(TipoMotivo pTipoMotivo, string pDescricao)
        {
            DispatcherMotivosRecusa _dispatcherMotivos = new DispatcherMotivosRecusa();

            _dispatcherMotivos.IncluirMotivo(pTipoMotivo, pDescricao);
        }

        /// <summary>
        /// Only the description can change; the reason type given to IncluirMotivo is not part of
        /// the update.
        /// </summary>
        public void AlterarMotivo(int pCodigoMotivo, string pDescricao)
        {
            DispatcherMotivosRecusa _dispatcherMotivos = new DispatcherMotivosRecusa();

            _dispatcherMotivos.AlterarMotivo(pCodigoMotivo, pDescricao);
        }

        public void AlterarStatus(int pCodigoMotivo, TipoSituacao pStatus)
        {
            DispatcherMotivosRecusa _dispatcherMotivos = new DispatcherMotivosRecusa();

            _dispatcherMotivos.AlterarStatus(pCodigoMotivo, pStatus);
        }
    }
}
