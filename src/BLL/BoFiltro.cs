/*
 * Passes filter queries and changes for a user and filter type straight to DispatcherFiltro. It
 * creates a new dispatcher for each call and adds no validation of its own.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Exceptions;

namespace IXTEREN.Consig.BLL
{
    public class BoFiltro
    {
        public Filtros ConsultarFiltro(int pCodigoUsuario, TiposConsig.TipoFiltro pTipoFiltro)
        {
            DispatcherFiltro dbFiltro = new DispatcherFiltro();
            // The result is returned exactly as the dispatcher gives it.
            return dbFiltro.ConsultarFiltro(pCodigoUsuario, pTipoFiltro);
        }

        public void IncluirFiltro(Filtro pFiltro)
        {
            DispatcherFiltro dbFiltro = new DispatcherFiltro();
            dbFiltro.IncluirFiltro(pFiltro);
        }

        public void ExcluirFiltro(Filtro pFiltro)
        {
            DispatcherFiltro dbFiltro = new DispatcherFiltro();
            dbFiltro.ExcluirFiltro(pFiltro);
        }

        public void AlterarFiltro(Filtro pFiltro)
        {
            DispatcherFiltro dbFiltro = new DispatcherFiltro();
            dbFiltro.AlterarFiltro(pFiltro);
        }
    }
}
