/*
 * Writes and reads logs of API calls, outbound requests and responses, and received webhooks, and
 * keeps the per-endpoint log-level rules, all through stored procedures fed by positional object
 * arrays. Inserts that produce an identifier return it from the last array element, and that
 * identifier ties later calls together. IncluirLogRequest yields the ID that IncluirLogResponse
 * takes, and IncluirLogWebHook yields the ID used by LogWebHookAlterarNroProposta and
 * ConsultarLogWebHookIDRequisicao. The rule methods replace stored rules by deleting and then
 * re-inserting, and PreencherRegraApi turns rows into rule objects.
 */
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

using AcessoTabelasJD = IXTEREN.Dados.AcessoTabelas;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherLogAPI : DispatcherBaseJD
    {
        #region Constantes

        private const string PROC_LOGAPI_INCLUIR = "IXTEREN_SP_LOGAPI_INCLUIR";

        private const string PROC_LOGAPIEXT_REQUEST_INCLUIR = "IXTEREN_SP_LOGAPIEXT_REQUEST_INCLUIR";
        private const string PROC_LOGAPIEXT_RESPONSE_INCLUIR = "IXTEREN_SP_LOGAPIEXT_RESPONSE_INCLUIR";
        private const string PROC_LOGAPIEXT_CONSULTAR = "IXTEREN_SP_LOGAPIEXT_CONSULTAR_V2";
        private const string PROC_LOGWEBHOOK_INCLUIR = "IXTEREN_SP_LOG_WEBHOOK_INCLUIR_V2";
        private const string PROC_LOGWEBHOOK_ALTERAR_NRPROP = "IXTEREN_SP_LOG_WEBHOOK_ALTERAR_NRPROP";
        private const string PROC_LOGWEBHOOK_CONSULTAR_NRPROP = "IXTEREN_SP_LOG_WEBHOOK_CONSULTAR_NRPROP_V3";
        private const string PROC_LOGWEBHOOK_CONSULTAR_IDREQ = "IXTEREN_SP_LOG_WEBHOOK_CONSULTAR_IDREQ";

        private const string PROC_LOGAPIEXT_REQUEST_GERAR_ID = "IXTEREN_SP_LOGAPIEXT_GERAR_ID_V1";
        private const string PROC_LOGAPIEXT_REQUEST_ATUALIZAR = "IXTEREN_SP_LOGAPIEXT_REQUEST_ATUALIZAR_V2";

        private const string PROC_PARAMETROS_LOG_CONSULTAR = "IXTEREN_SP_PARAMETROS_LOG_CONSULTAR_V5";
        private const string PROC_PARAMETROS_LOG_EXCLUIR = "IXTEREN_SP_PARAMETROS_LOG_EXCLUIR_V2";
        private const string PROC_PARAMETROS_LOG_INCLUIR = "IXTEREN_SP_PARAMETROS_LOG_INCLUIR_V2";

        private const string PROC_LOGAPIEXT_CONSULTAR_REQUEST_ID = "IXTEREN_SP_LOGAPIEXT_CONSULTAR_REQUEST_ID_V1";
        private const string PROC_LOGAPIEXT_CONSULTAR_RESPONSE_ID = "IXTEREN_SP_LOGAPIEXT_CONSULTAR_RESPONSE_ID_V1";

        #endregion

        public void IncluirLogAPI(int pNumeroProposta, Padrao.Tipos.MetodosAPI pMetodoAPI, string pLoginUsuario, string pOrigem, string pXML)
        {
            object[] lParms = new object[] { pNumeroProposta,
                                             /*@METODOAPI*/0,
                                             /*@LOGIN   */pLoginUsuario,
                                             /*@DATA    */DateTime.Now,
                                             /*@XML     */pXML};
            AcessoTabelasJD.ExecutarRequisicao(PROC_LOGAPI_INCLUIR, ref lParms);
        }

        /// <summary>
        /// The request is stamped with the local clock at logging time. The caller must keep the
        /// returned ID and pass it to IncluirLogResponse so the response row is linked to this
        /// request.
        /// </summary>
        public int IncluirLogRequest(int pNumeroProposta, string pEndPoint, string pMethod, string pLoginUsuario, string pBody)
        {

            object[] lParms = new object[] { /*@NRPROP*/pNumeroProposta,
                                             /*@ENDPOINT*/pEndPoint,
                                             /*@METODO*/pMethod,
                                             /*@DTREQUEST*/DateTime.Now,
                                             /*@USUMSGENVIADA*/pLoginUsuario,
                                             /*@BODY*/pBody,
                                             /*@IDREQ*/0 };
            AcessoTabelasJD.ExecutarRequisicao(PROC_LOGAPIEXT_REQUEST_INCLUIR, ref lParms);
            return Convert.ToInt32(lParms[lParms.Length - 1]);
        }

        public void IncluirLogResponse(Int32 pIdRequisicao, Int32 pStatusCode, String pBody)
        {
            // The response time is taken when this method runs, so calling it after other work
            // records that later moment rather than the moment the response arrived.
            object[] lParms = new object[] { /*@IDREQ*/pIdRequisicao,
                                             /*@DTRET*/DateTime.Now,
                                             /*@STATUS*/pStatusCode ,
                                             /*@BODY*/pBody};
            AcessoTabelasJD.ExecutarRequisicao(PROC_LOGAPIEXT_RESPONSE_INCLUIR, ref lParms);
        }

        public int IncluirLogWebHook(Int32 pNumeroProposta, string pEndPoint, String pBody)
        {
            // Same output-slot pattern as IncluirLogRequest. The proposal number stored here can
            // be replaced later through LogWebHookAlterarNroProposta using the returned ID.
            object[] lParms = new object[] { /*@NRPROP*/pNumeroProposta,
                                             /*@ENDPOINT*/pEndPoint,
                                             /*@DTREQUEST*/DateTime.Now,
                                             /*@BODY*/pBody,
                                             /*@IDREQ*/ 0 };
            AcessoTabelasJD.ExecutarRequisicao(PROC_LOGWEBHOOK_INCLUIR, ref lParms);
            return Convert.ToInt32(lParms[lParms.Length - 1]);
        }

        public void LogWebHookAlterarNroProposta(int pIDRequisicao, int pNumeroProposta)
        {
            // This overload takes parallel arrays of names, values, types and directions, which
            // must share the same length and order. Both parameters are input-only Int32 values,
            // so nothing is read back.
            string[] lNames = new string[] { "@IDREQ", "@NRPROP" };
            object[] lValues = new object[] { pIDRequisicao, pNumeroProposta };
            DbType[] lTypes = new DbType[] { DbType.Int32, DbType.Int32 };
            ParameterDirection[] lDirections = new ParameterDirection[] { ParameterDirection.Input, ParameterDirection.Input };
            this.AcessoTabelasJD.ExecutarRequisicao(PROC_LOGWEBHOOK_ALTERAR_NRPROP, lNames, ref lValues, lTypes, lDirections);
        }

        public DataSet ConsultarLogApiExterna(DateTime pDataInicio, DateTime pDataFinal, string pEndPoint, int pNumeroProposta)
        {
            // A null endpoint is sent as an empty string, so the procedure never receives null for
            // it; the other filters pass through unchanged.
            object[] lParms = new object[] { /*@DTINICIO*/pDataInicio ,
                                             /*@DTFINAL*/pDataFinal,
                                             /*@ENDPOINT*/pEndPoint ?? String.Empty,
                                             /*@NRPROP*/pNumeroProposta};
            return AcessoTabelasJD.ObterRegistros(PROC_LOGAPIEXT_CONSULTAR, ref lParms);
        }

        /// <summary>
        /// Returns the raw DataSet for the proposal, webhook type and key, without mapping.
        /// </summary>
        public DataSet ConsultarLogWebHookProposta(Int32 pNumeroProposta, String pTipoWebHook, String pKey)
        {
            object[] lParms = new object[] { /*@NRPROP*/pNumeroProposta ,
                                             /*@TIPO*/pTipoWebHook,
                                             /*@KEY*/pKey};
            return AcessoTabelasJD.ObterRegistros(PROC_LOGWEBHOOK_CONSULTAR_NRPROP, ref lParms);
        }

        public LogWebHook ConsultarLogWebHookIDRequisicao(Int32 pIDRequisicao)
        {
            object[] lParms = new object[] { /*@IDREQ*/pIDRequisicao };
            // Only the first row is mapped, and null comes back when the table has no rows.
            DataSet lDataSet = AcessoTabelasJD.ObterRegistros(PROC_LOGWEBHOOK_CONSULTAR_IDREQ, ref lParms);
            LogWebHook lLogWebHook = null;

            // Fazendo consulta com baseado no ID da requisição de entrada, o mesmo IdGerado no logRequest 
            if (lDataSet.Tables[0].Rows.Count > 0)
            {
                var linha = lDataSet.Tables[0].Rows[0];

                // A database null in LWIDREQ, LWNRPROP or LWDTRET makes the Convert call throw;
                // the text columns become empty strings instead.
                lLogWebHook = new LogWebHook()
                {
                    IDRequisicao = Convert.ToInt32(linha["LWIDREQ"]),
                    NumeroProposta = Convert.ToInt32(linha["LWNRPROP"]),
                    EndPoint = Convert.ToString(linha["LWENDPOINT"]),
                    DataRequisicao = Convert.ToDateTime(linha["LWDTRET"]),
                    Body = Convert.ToString(linha["LWBODY"])
                };

            }

            return lLogWebHook;
        }

        public Int32 GerarIDRequest()
        {
            object[] lParms = new object[] {};
            // Here the ID is the value ExecutarRequisicao itself returns, not an element read back
            // from the array, which is empty.
            return AcessoTabelasJD.ExecutarRequisicao(PROC_LOGAPIEXT_REQUEST_GERAR_ID, ref lParms);
        }

        public String RetornaConfiguracoesDatabase()
        {
            // Returns the procedure name held in the constant; no database call is made.
            return PROC_LOGAPIEXT_REQUEST_ATUALIZAR;
        }

        /// <summary>
        /// Atualiza a lista de configurações de registro de log
        /// </summary>
        public void AtualizarRegrasPorAPIGroup(IEnumerable<IRegraLogApi> pRegrasLogApi)
        {
            // Pegar cada API de cada Regra
            var lGruposApi = pRegrasLogApi.Select(r => r.Endpoint.Split('.')[0]).Distinct().ToList();
            // Example: endpoints "A.x", "A.y" and "B" give groups "A" and "B". "A" is cleared once
            // and its two rules re-inserted, then "B" likewise. Groups absent from pRegrasLogApi
            // keep their stored rules, and a null Endpoint throws. The input is enumerated once
            // for grouping and again for each group, so it should not change between enumerations.
            foreach (string APIClass in lGruposApi)
            {
                //APAGA TODOS COM A MESMA API.
                object[] lParmsDel = new object[] { APIClass };
                // The delete for a group precedes its inserts; swapping them would let the delete
                // reach rows just inserted.
                AcessoTabelasJD.ExecutarRequisicao(PROC_PARAMETROS_LOG_EXCLUIR, ref lParmsDel);

                foreach (var lRegra in pRegrasLogApi.Where(r => r.Endpoint.Split('.')[0] == APIClass))
                {
                    //INSERE O  NOVO REGISTRO.
                    object[] lParmsAdd = new object[] { lRegra.Nivel, lRegra.Endpoint };
                    AcessoTabelasJD.ExecutarRequisicao(PROC_PARAMETROS_LOG_INCLUIR, ref lParmsAdd);
                }
            }
        }

        public void AtualizarRegras(IEnumerable<IRegraLogApi> pRegrasLogApi)
        {
            //APAGA TODOS
            object[] lParms = new object[] { String.Empty, };
            // Unlike the per-group version, a single delete call with String.Empty as its value
            // runs once before every rule is inserted.
            AcessoTabelasJD.ExecutarRequisicao(PROC_PARAMETROS_LOG_EXCLUIR, ref lParms);

            foreach (var lRegra in pRegrasLogApi)
            {
                //INSERE O  NOVO REGISTRO.
                object[] lParmsAdd = new object[] { lRegra.Nivel, lRegra.Endpoint };
                AcessoTabelasJD.ExecutarRequisicao(PROC_PARAMETROS_LOG_INCLUIR, ref lParmsAdd);
            }
        }

        public List<IRegraLogApi> ConsultarRegras()
        {

            object[] lParms = new object[] { "" };
            // Calls the same procedure as ConsultarRegra, but with an empty name.
            DataSet lDataSet = AcessoTabelasJD.ObterRegistros(PROC_PARAMETROS_LOG_CONSULTAR, ref lParms);

            // Null is returned only if the DataSet or its Tables collection is null; a table
            // without rows gives an empty list.
            if (lDataSet == null || lDataSet.Tables == null)
                return null;

            List<IRegraLogApi> lRegras = new List<IRegraLogApi>();

            foreach (DataRow retorno in lDataSet.Tables[0].Rows)
            {
                lRegras.Add(PreencherRegraApi(retorno));
            }

            return lRegras;
        }

        public string ConsultarLogApiExternaRequest(int pId)
        {
            object[] lParms = new object[] { pId };
            var lDataSet = AcessoTabelasJD.ObterRegistros(PROC_LOGAPIEXT_CONSULTAR_REQUEST_ID, ref lParms);
            // Only LABODY of the first row is returned. With no rows the result is an empty
            // string, which callers cannot tell apart from an empty stored body.
            if (lDataSet.Tables[0].Rows.Count > 0)
            {
                return Convert.ToString(lDataSet.Tables[0].Rows[0]["LABODY"]);
            }
            return string.Empty;
        }

        /// <summary>
        /// Same as the request lookup, but through the response procedure, and it also reads the
        /// LABODY column.
        /// </summary>
        public string ConsultarLogApiExternaResponse(int pId)
        {
            object[] lParms = new object[] { pId };
            var lDataSet = AcessoTabelasJD.ObterRegistros(PROC_LOGAPIEXT_CONSULTAR_RESPONSE_ID, ref lParms);
            if (lDataSet.Tables[0].Rows.Count > 0)
            {
                return Convert.ToString(lDataSet.Tables[0].Rows[0]["LABODY"]);
            }
            return string.Empty;
        }


        /// <summary>
        /// Returns the first matching rule, or null when the DataSet or its Tables is null or there
        /// are no rows.
        /// </summary>
        internal IRegraLogApi ConsultarRegra(String nomeRegra)
        {

            object[] lParms = new object[] { nomeRegra };
            DataSet lDataSet = AcessoTabelasJD.ObterRegistros(PROC_PARAMETROS_LOG_CONSULTAR, ref lParms);

            if (lDataSet == null || lDataSet.Tables == null)
                return null;

            if (lDataSet.Tables[0].Rows.Count > 0)
                return PreencherRegraApi(lDataSet.Tables[0].Rows[0]);

            return null;
        }

        #region Funções de Conversão

        /// <summary>
        /// dr["API"].ToString() yields an empty string for a database null, whereas a null NIVEL
        /// makes Convert.ToInt32 throw.
        /// </summary>
        internal IRegraLogApi PreencherRegraApi(DataRow dr)
        {
            return new Padrao.Log.RegraLogApi()
            {
                Endpoint = dr["API"].ToString(),
                Nivel = Convert.ToInt32(dr["NIVEL"])
            };
        }

        #endregion Funções de Conversão
    }
}
