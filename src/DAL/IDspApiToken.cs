/*
 * Stores and reads API tokens per system: IncluirToken saves one token set, and ConsultarToken
 * looks one up by system name.
 */
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.DAL
{
    public interface IDspApiToken
    {
        void IncluirToken(
            string pSistema,
            string pTokenType,
            int pExpiresIn,
            string pAccessToken,
            string pRefreshToken,
            string pLoginUsuario);

        APIToken ConsultarToken(string sistema);
    }
}
