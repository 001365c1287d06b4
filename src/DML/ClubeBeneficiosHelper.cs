/*
 * Extension method deciding whether a ClubeBeneficios is shown to a user: the feature flag must be
 * on, then internal users qualify and external users qualify only when ExibirParaUsuarioExterno
 * equals Constantes.CondicaoSim.
 */
using IXTEREN.Acesso.DML;
using IXTEREN.Util;

namespace IXTEREN.Consig.DML
{
    public static class ClubeBeneficiosHelper
    {
        public static bool ClubeBeneficiosVisivelUsuario(this ClubeBeneficios pClubeBeneficios, Usuario usuario)
        {
            // The feature check comes first, so when it is false the user and club fields are
            // never read; any other access type yields false.
            return (Funcionalidades.ClubeBeneficiosVisivel() && ((pClubeBeneficios.ExibirParaUsuarioExterno.Equals(Constantes.CondicaoSim) &&
                                                                  usuario.TipoAcessoUsuario == TiposAcesso.TipoAcessoUsuario.Externo) ||
                                                                 usuario.TipoAcessoUsuario == TiposAcesso.TipoAcessoUsuario.Interno));
        }
    }
}
