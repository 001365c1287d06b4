/*
 * Persists and reads margin lookups made against a margin processor, implementing
 * IGestoraMargemRepository over four stored procedures. Enum values travel as their descriptions,
 * using ToDescription on the way in and GetEnumValueFromDescription on the way out, so both sides
 * must agree on the description text. The insert returns the new id from the last element of its
 * parameter array. Both lookups go through ExecutarConsultaGestoraMargem, which yields at most one
 * record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Util.Tipos;
using IXTEREN.Consig.DML;
using IXTEREN.Util.DAL;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Padrao.Modelos;

namespace IXTEREN.Consig.DAL.Dispatchers
{
    internal class DispatcherGestoraMargem : DispatcherBaseJD, IGestoraMargemRepository
    {
        #region Constantes

        /// <summary>
        /// Stored Procedure que inclui uma consulta de margem na Gestora
        /// </summary>
        private const string PROC_GESTORA_MARGEM_INCLUIR = "IXTEREN_SP_GESTORA_MARGEM_INCLUIR_V2";

        /// <summary>
        /// Stored Procedure que consulta margens por CPF e matrícula
        /// </summary>
        private const string PROC_GESTORA_MARGEM_CONSULTAR_CPF = "IXTEREN_SP_GESTORA_MARGEM_CONSULTAR_CPF_V2";

        /// <summary>
        /// Stored Procedure que consulta margens para o webhook
        /// </summary>
        private const string PROC_GESTORA_MARGEM_CONSULTAR_WEBHOOK = "IXTEREN_SP_GESTORA_MARGEM_CONSULTAR_WEBHOOK_V2";

        /// <summary>
        /// Stored Procedure que altera margem e status pelo webhook
        /// </summary>
        private const string PROC_GESTORA_MARGEM_ALTERAR_WEBHOOK = "IXTEREN_SP_GESTORA_MARGEM_ALTERAR_WEBHOOK_V2";

        #endregion Constantes

        public int IncluirGestoraMargem(string pLoginUsuario,
                                        string pIP,
                                        string pCPF,
                                        string pServMatri,
                                        ProcessadoraMargem pGestora,
                                        TipoServicoGestora pTipoServico,
                                        float pMargem,
                                        string pTipoMargem,
                                        int pCodigoPromotora,
                                        int pCodEmpr,
                                        int pStatusErro,
                                        bool pStatusReq,
                                        string pStatusMargem)
        {
            // DateTime.Now is sent as the request date; processor and service type go as their
            // descriptions, as they are stored and read back; the trailing 0 is an output slot that
            // receives the new record id.
            object[] paramValues = { DateTime.Now, pLoginUsuario, pIP, pCPF, pServMatri, pGestora.ToDescription(), pTipoServico.ToDescription(), pMargem, pTipoMargem, pCodigoPromotora, pCodEmpr, pStatusErro, pStatusReq, pStatusMargem, 0 };
            this.AcessoTabelasJD.ExecutarRequisicao(PROC_GESTORA_MARGEM_INCLUIR, ref paramValues);
            // ExecutarRequisicao takes the array by ref, so this reads whatever the data layer
            // left in it. An empty array yields 0.
            if (paramValues.Length == 0)
            {
                return 0;
            }
            // With the fifteen values sent, the id is read from index 14, the slot that held 0 on
            // the way in.
            int indexChave = paramValues.Length - 1;
            return Convert.ToInt32(paramValues[indexChave]);
        }

        public IEnumerable<IGestoraMargem> ConsultaGestoraMargem(string pCPF, string pServMatri, ProcessadoraMargem pGestora, TipoServicoGestora pTipoServico, int pCodEmpr, string pTipoMargem)
        {
            #region [Busca consulta]

            // The filter values are CPF, registration, processor description, employer code and
            // margin type, in this positional order.
            object[] paramValues = { pCPF, pServMatri, pGestora.ToDescription(), pCodEmpr, pTipoMargem };

            return ExecutarConsultaGestoraMargem(PROC_GESTORA_MARGEM_CONSULTAR_CPF, paramValues);
            #endregion [Busca consulta]
        }

        public void AlterarValorMargemStatus(int pCodigoGestorMargem, float pMargem, string pStatus)
        {
            // Updates one record by id with the new margin and status text, and does not check the
            // return code.
            object[] paramValues = { pCodigoGestorMargem, pMargem, pStatus };

            this.AcessoTabelasJD.ExecutarRequisicao(PROC_GESTORA_MARGEM_ALTERAR_WEBHOOK, ref paramValues);
        }

        public IEnumerable<IGestoraMargem> ConsultaGestoraMargemWebhook(string pCPF, string pServMatri)
        {
            #region [Busca consulta]

            // Looks up by CPF and registration only, with no processor or employer filter.
            object[] paramValues = { pCPF, pServMatri };
            return ExecutarConsultaGestoraMargem(PROC_GESTORA_MARGEM_CONSULTAR_WEBHOOK, paramValues);

            #endregion [Busca consulta]
        }

        // UTIL
        private List<BaseGestoraMargem> ExecutarConsultaGestoraMargem(string storedProcedure, object[] param)
        {
            List<BaseGestoraMargem> gestoraMargems = new List<BaseGestoraMargem>();
            // Reads Tables[0] directly. The loop maps only the first row and then stops, so the
            // list holds zero or one record, and the procedure decides which row comes first.
            var Ds = this.AcessoTabelasJD.ObterRegistros(storedProcedure, ref param);
            foreach (DataRow dr in Ds.Tables[0].Rows)
            {
                #region [Preenche Objeto Gestora Margem]
                gestoraMargems.Add(PreencheObjetoGestoraMargem(dr));
                #endregion [Preenche Objeto Gestora Margem]
                break;
            }
            return gestoraMargems;
        }

        private BaseGestoraMargem PreencheObjetoGestoraMargem(DataRow dr)
        {
            // Every column except GMSTATUSMARGEM is required and converted directly, so a missing
            // column, or a NULL in a numeric, boolean or date column, throws. Margem is stored
            // from a float and read back as a double. When GMSTATUSMARGEM is absent the status is
            // LIBERADA. When it is present, its text goes through GetEnumFromDefaultValue with
            // default(TipoStatusMargem) as the argument.
            return new BaseGestoraMargem()
            {
                Id = Convert.ToInt32(dr["GMID"]),
                LoginUsuario = Convert.ToString(dr["GMLOGIN"]),
                IP = Convert.ToString(dr["GMIP"]),
                CPF = Convert.ToString(dr["GMSERVCPF"]),
                ServMatri = Convert.ToString(dr["GMSERVMATRI"]),
                Gestora = Convert.ToString(dr["GMGESTORA"]).GetEnumValueFromDescription<ProcessadoraMargem>(),
                TipoServico = Convert.ToString(dr["GMTIPOSERVICO"]).GetEnumValueFromDescription<TipoServicoGestora>(),
                Margem = Convert.ToDouble(dr["GMMARGEM"]),
                TipoMargem = Convert.ToString(dr["GMTIPOMARGEM"]),
                CodEmpr = Convert.ToInt32(dr["GMCODEMPR"]),
                CodigoPromotora = Convert.ToInt32(dr["GMCODPROM"]),
                CodigoRetornoAPI = Convert.ToInt32(dr["GMIDERRO"]),
                StatusRequest = Convert.ToBoolean(dr["GMSTATUSREQ"]),
                DataConsulta = Convert.ToDateTime(dr["GMDTREQ"]),
                StatusMargem = dr.ExisteCampo("GMSTATUSMARGEM") ? dr.FieldToString("GMSTATUSMARGEM").GetEnumFromDefaultValue<TipoStatusMargem>(default(TipoStatusMargem)) : TipoStatusMargem.LIBERADA
            };
        }
    }
}
