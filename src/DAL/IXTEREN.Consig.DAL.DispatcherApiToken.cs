/*
 * Saves and reads API tokens, keyed by system, through two stored procedures run by the
 * AcessoTabelasJD helper. IncluirToken sends the token fields with the current local time stamped
 * in. ConsultarToken maps the first returned row into an APIToken, or returns null when nothing
 * comes back. The two methods share no state other than the procedure name constants.
 */
using IXTEREN.Consig.DML;
using System;
using System.Data;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherApiToken : DispatcherBaseJD, IDspApiToken
    {
        #region CONSTANTES

        private const string PROC_API_TOKEN_INCLUIR = "IXTEREN_SP_API_TOKEN_INCLUIR_V3";
        private const string PROC_API_TOKEN_CONSULTAR = "IXTEREN_SP_API_TOKEN_CONSULTAR";

        #endregion

        #region METODOS

        public void IncluirToken(string pSistema, string pTokenType, int pExpiresIn, string pAccessToken, string pRefreshToken, string pLoginUsuario)
        {
            // The procedure takes its parameters by position, so this order must match its
            // parameter list. DateTime.Now sits between the refresh token and the login, so the
            // stored timestamp is the server's local time, not UTC.
            object[] lParametros = new object[]
               {
                   pSistema,
                    pTokenType,
                    pExpiresIn,
                    pAccessToken,
                    pRefreshToken,
                   DateTime.Now,
                   pLoginUsuario
               };

            AcessoTabelasJD.ExecutarRequisicao(PROC_API_TOKEN_INCLUIR, ref lParametros);
        }

        public APIToken ConsultarToken(string pSistema)
        {
            object[] lParametros = new object[]
               {
                   pSistema,
               };

            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_API_TOKEN_CONSULTAR, ref lParametros);

            APIToken lAPIToken = null;
            // A null DataSet or an empty first table leaves the result null. When several rows
            // come back, only row 0 is mapped and the rest are ignored.
            if (dsRetorno != null && dsRetorno.Tables[0].Rows.Count > 0)
            {
                lAPIToken = new APIToken();
                // Convert.ToInt32 and Convert.ToDateTime throw on a DBNull column value, while
                // Convert.ToString turns DBNull into an empty string.
                lAPIToken.IDToken = Convert.ToInt32(dsRetorno.Tables[0].Rows[0]["ATID"]);
                lAPIToken.Sistema = Convert.ToString(dsRetorno.Tables[0].Rows[0]["ATSISTEMA"]);
                lAPIToken.token_type = Convert.ToString(dsRetorno.Tables[0].Rows[0]["ATTKTYPE"]);
                lAPIToken.expires_in = Convert.ToInt32(dsRetorno.Tables[0].Rows[0]["ATVALIDADE"]);
                lAPIToken.access_token = Convert.ToString(dsRetorno.Tables[0].Rows[0]["ATACCESSTK"]);
                lAPIToken.refresh_token = Convert.ToString(dsRetorno.Tables[0].Rows[0]["ATREFRESHTK"]);
                lAPIToken.DataHoraCadastro = Convert.ToDateTime(dsRetorno.Tables[0].Rows[0]["ATDTCAD"]);
            }

            return lAPIToken;
        }

        #endregion
    }
}
