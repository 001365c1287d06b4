/*
 * Reads and writes QiTech-related records through stored procedures: margin queries, a table of
 * error rules with cache settings, rebate rules with their detail lines, and credit analyses. Each
 * public method builds a fresh object array in the parameter order of one procedure, runs it
 * through AcessoTabelasJD, and then either reads a value the call wrote back into the last slot of
 * that array or maps the returned DataRows into model objects. Two calling styles are used:
 * positional arrays only, or named parameters with parallel type and direction arrays. The only
 * state is the environment name held by the base class, which the second constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Consig.DML;
using Newtonsoft.Json;
using IXTEREN.Util;
using IXTEREN.Util.DAL;
using IXTEREN.Util.Tipos;
using IXTEREN.Padrao.DML;
using IXTEREN.Padrao.DML.Tipos;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Holds no fields of its own beyond the constant procedure names below, so the arrays built
    /// inside each method are not shared between calls.
    /// </summary>
    internal class DispatcherQiTech : DispatcherBaseJD
    {
        /// <summary>
        /// Stored procedures for margin queries and the error map. Positional calls bind by array
        /// index, so any change to a procedure's parameter list must be matched in the array that
        /// feeds it.
        /// </summary>
        const string PROC_CONSULTA_MARGEM_INCLUIR = "IXTEREN_SP_QI_CONSULTA_MARGEM_INCLUIR_V5";
        const string PROC_CONSULTA_MARGEM_EXPURGAR = "IXTEREN_SP_QI_CONSULTA_MARGEM_EXPURGAR_V1";
        const string PROC_CONSULTA_MARGEM_INCLUIR_RESPOSTA = "IXTEREN_SP_QI_CONSULTA_MARGEM_INCLUIR_RESPOSTA_V2";
        const string PROC_CONSULTA_MARGEM_KEY = "IXTEREN_SP_QI_CONSULTA_MARGEM_KEY_V9";
        const string PROC_CONSULTA_MARGEM_CPF = "IXTEREN_SP_QI_CONSULTA_MARGEM_CPF_V12";
        const string PROC_CONSULTA_MARGEM_USUARIO = "IXTEREN_SP_QI_CONSULTA_MARGEM_USUARIO_LISTA_PAG_V12";
        const string PROC_CONSULTA_MARGEM_ATUALIZAR = "IXTEREN_SP_QI_CONSULTA_MARGEM_ATUALIZAR_V3";
        const string PROC_CONSULTA_MARGEM_ATUALIZAR_STATUS = "IXTEREN_SP_QI_CONSULTA_MARGEM_ATUALIZAR_STATUS_V2";
        const string PROC_CONSULTA_MARGEM_ATUALIZAR_ID = "IXTEREN_SP_QI_CONSULTA_MARGEM_ATUALIZAR_ID_V4";
        const string PROC_CONSULTA_MARGEM_ATUALIZAR_ID_MAPA_ERRO = "IXTEREN_SP_QI_CONSULTA_MARGEM_ATUALIZAR_ID_MAPA_ERRO_V2";
        const string PROC_CONSULTA_MARGEM_ATUALIZAR_PROPOSTA = "IXTEREN_SP_QI_CONSULTA_MARGEM_ATUALIZAR_PROPOSTA_V3";
        const string PROC_CONSULTA_MAPA_ERROS = "IXTEREN_SP_QI_CONSULTA_MAPA_ERROS_V2";
        const string PROC_ATUALIZA_MAPA_ERROS = "IXTEREN_SP_QI_ATUALIZA_MAPA_ERROS_V3";

        /// <summary>
        /// Procedures for rebate headers and their detail lines, plus the two link checks used by
        /// the Existe methods.
        /// </summary>
        const string PROC_REBATES_CONSULTAR = "IXTEREN_SP_QI_REBATES_CONSULTAR_V4";
        const string PROC_REBATES_EXISTETABFINVINCULADA = "IXTEREN_SP_QI_REBATES_EXISTETABFINVINCULADA";
        const string PROC_REBATES_EXISTEREGRADISTRIBCESSAOVINCULADA = "IXTEREN_SP_QI_REBATES_EXISTEREGRADISTRIBCESSAOVINCULADA";
        const string PROC_REBATES_LISTA = "IXTEREN_SP_QI_REBATES_LISTA_V2";
        const string PROC_REBATES_ATUALIZAR_NOME = "IXTEREN_SP_QI_REBATES_ATUALIZAR_NOME";
        const string PROC_REBATES_ATUALIZAR_STATUS = "IXTEREN_SP_QI_REBATES_ATUALIZAR_STATUS";
        const string PROC_REBATES_INCLUIR = "IXTEREN_SP_QI_REBATES_INCLUIR";
        const string PROC_REBATES_DETALHES_EXCLUIR = "IXTEREN_SP_QI_REBATES_DETALHES_EXCLUIR_V2";
        const string PROC_REBATES_DETALHES_INCLUIR = "IXTEREN_SP_QI_REBATES_DETALHES_INCLUIR_V2";

        /// <summary>
        /// Procedures for credit analysis records. Every call to these passes its array through
        /// TratarValoresNulos first.
        /// </summary>
        const string PROC_ANALISECREDITO_INCLUIR = "IXTEREN_CONSIG_ANLCREQI_INCLUIR_V1";
        const string PROC_ANALISECREDITO_FINALIZAR = "IXTEREN_CONSIG_ANLCREQI_FINALIZAR_V1";
        const string PROC_ANALISECREDITO_CONSULTAR = "IXTEREN_CONSIG_ANLCREQI_CONSULTAR_V1";
        const string PROC_ANALISECREDITO_CONSULTAR_LISTA = "IXTEREN_CONSIG_ANLCREQI_CONSULTAR_LISTA_V1";

        public DispatcherQiTech() { }

        /// <summary>
        /// Stores the environment name on the inherited NomeAmbiente property. The parameterless
        /// constructor leaves that property to the base class.
        /// </summary>
        public DispatcherQiTech(string pNomeAmbiente)
        {
            this.NomeAmbiente = pNomeAmbiente;
        }

        /// <summary>
        /// Inserts a margin query stamped with local DateTime.Now. The trailing 0 only reserves a
        /// slot. Because the array is passed by ref, the call writes the procedure's result back
        /// into it, and the method returns that last slot as an int. For example, with eight slots
        /// it reads parametros[7].
        /// </summary>
        public int IncluirConsultaMargem(string pLoginUsuario, string pCPF, string pOrigem, string pBalanceKey, int pCodigoPromotora, int pIDMapaErro)
        {
            var parametros = new object[] {
                pLoginUsuario,
                DateTime.Now,
                pCPF,
                pOrigem,
                pBalanceKey,
                pCodigoPromotora,
                pIDMapaErro,
                0
            };
            // This runs before the read below, so the read sees the value written back rather than
            // the 0 placeholder.
            AcessoTabelasJD.ExecutarRequisicao(PROC_CONSULTA_MARGEM_INCLUIR, ref parametros);
            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

        /// <summary>
        /// Works like IncluirConsultaMargem but also stores the raw response JSON and a status,
        /// converted to its default string form by ToDefaultValue. The new value is again read from
        /// the tenth and last slot.
        /// </summary>
        public int IncluirConsultaMargemComResposta(string pLoginUsuario, string pCPF, string pOrigem, string pBalanceKey, int pCodigoPromotora, int pIDMapaErro, string pJSON, TiposConsig.StatusConsultaMargemQiTech pStatusConsulta)
        {
            var parametros = new object[] {
                pLoginUsuario,
                DateTime.Now,
                pCPF,
                pOrigem,
                pBalanceKey,
                pCodigoPromotora,
                pIDMapaErro,
                pStatusConsulta.ToDefaultValue(),
                pJSON,
                0
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CONSULTA_MARGEM_INCLUIR_RESPOSTA, ref parametros);
            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

        /// <summary>
        /// Uses the named overload. The names, values, DbTypes and directions arrays are parallel:
        /// index i in each describes the same parameter, so all four must stay the same length and
        /// in the same order.
        /// </summary>
        public void ExpurgarConsultaMargem(DateTime pDataLimite)
        {
            var nomesParametros = new string[] {
                "@DATALIMITE"
            };
            var parametros = new object[] {
                pDataLimite
            };
            var tiposParametros = new DbType[] {
                DbType.DateTime
            };
            var sensesParametros = new ParameterDirection[] {
                ParameterDirection.Input
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CONSULTA_MARGEM_EXPURGAR, nomesParametros, ref parametros, tiposParametros, sensesParametros);
        }

        /// <summary>
        /// Finds the row by balance key rather than by ID. It sets the response time to local now,
        /// the status and the response JSON, all as input-only parameters. The status goes out as a
        /// string.
        /// </summary>
        public void AtualizarConsultaMargem(string pBalanceKey, string pJSON, TiposConsig.StatusConsultaMargemQiTech pStatusConsulta)
        {
            var nomesParametros = new string[] {
                "@DATAEHORA",
                "@BLCKEY",
                "@STATUS",
                "@RESPONSE"
            };
            var parametros = new object[] {
                DateTime.Now,
                pBalanceKey,
                pStatusConsulta.ToDefaultValue(),
                pJSON
            };
            var tiposParametros = new DbType[] {
                DbType.DateTime,
                DbType.String,
                DbType.String,
                DbType.String
            };
            var sensesParametros = new ParameterDirection[] {
                ParameterDirection.Input,
                ParameterDirection.Input,
                ParameterDirection.Input,
                ParameterDirection.Input
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CONSULTA_MARGEM_ATUALIZAR, nomesParametros, ref parametros, tiposParametros, sensesParametros);
        }

        /// <summary>
        /// Changes only the status of the query with the given ID. Timestamps and response are left
        /// to whatever the procedure does.
        /// </summary>
        public void AtualizarStatusConsultaMargem(int pID, TiposConsig.StatusConsultaMargemQiTech pStatusConsulta)
        {
            var nomesParametros = new string[] {
                "@ID",
                "@STATUS"
            };
            var parametros = new object[] {
                pID,
                pStatusConsulta.ToDefaultValue()
            };
            var tiposParametros = new DbType[] {
                DbType.Int32,
                DbType.String
            };
            var sensesParametros = new ParameterDirection[] {
                ParameterDirection.Input,
                ParameterDirection.Input
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CONSULTA_MARGEM_ATUALIZAR_STATUS, nomesParametros, ref parametros, tiposParametros, sensesParametros);
        }

        /// <summary>
        /// Records the proposal number against a margin query ID using two Int32 input parameters.
        /// </summary>
        public void AtualizarConsultaMargemProposta(int pIDConsulta, int pNrProp)
        {
            var nomesParametros = new string[] {
                "@ID",
                "@NRPROP"
            };
            var parametros = new object[] {
                pIDConsulta,
                pNrProp
            };
            var tiposParametros = new DbType[] {
                DbType.Int32,
                DbType.Int32
            };
            var sensesParametros = new ParameterDirection[] {
                ParameterDirection.Input,
                ParameterDirection.Input
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CONSULTA_MARGEM_ATUALIZAR_PROPOSTA, nomesParametros, ref parametros, tiposParametros, sensesParametros);
        }

        /// <summary>
        /// Stores a response JSON and a local timestamp by ID. Unlike AtualizarConsultaMargem, it
        /// sends no status.
        /// </summary>
        public void AtualizarConsultaMargemID(int pID, string pJSON)
        {
            var nomesParametros = new string[] {
                "@DATAEHORA",
                "@ID",
                "@RESPONSE"
            };
            var parametros = new object[] {
                DateTime.Now,
                pID,
                pJSON
            };
            var tiposParametros = new DbType[] {
                DbType.DateTime,
                DbType.Int32,
                DbType.String
            };
            var sensesParametros = new ParameterDirection[] {
                ParameterDirection.Input,
                ParameterDirection.Input,
                ParameterDirection.Input
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CONSULTA_MARGEM_ATUALIZAR_ID, nomesParametros, ref parametros, tiposParametros, sensesParametros);
        }

        /// <summary>
        /// Positional call: ID first, error map ID second, matching the procedure's parameter
        /// order.
        /// </summary>
        public void AtualizarConsultaMargemIDMapaErro(int pID, int pIDMapaErro)
        {
            var parametros = new object[] {
                pID,
                pIDMapaErro
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CONSULTA_MARGEM_ATUALIZAR_ID_MAPA_ERRO, ref parametros);
        }

        /// <summary>
        /// Returns null when the procedure yields no rows. When it yields several, only the first
        /// is mapped. The response JSON is not deserialized here.
        /// </summary>
        public QiTechConsultaMargem QiTechConsultarMargem(string pBalanceKey)
        {
            QiTechConsultaMargem consulta = null;
            var parametros = new object[] {
                pBalanceKey
            };
            var result = AcessoTabelasJD.ObterRegistros(PROC_CONSULTA_MARGEM_KEY, ref parametros);
            if (result.Tables[0].Rows.Count > 0)
            {
                var dr = result.Tables[0].Rows[0];
                consulta = this.PreencheObjetoConsultaMargem(dr, false);
            }
            return consulta;
        }

        /// <summary>
        /// Returns one page of queries for the given filters, with response deserialization enabled
        /// for each row. This passes "N" in the sixth slot, while
        /// ConsultarMargemUsuario_QtdeListaPaginada calls the same procedure with "S". Rows are
        /// read from the first result table. An empty table gives an empty list, not null.
        /// </summary>
        public List<QiTechConsultaMargem> ConsultarMargemUsuario_ListaPaginada(string pUsuario, DateTime pDataConsulta, TiposConsig.StatusConsultaMargemQiTech pStatusConsulta, string pCPF, string pOrigem, int pStartRow, int pMaxRows)
        {
            var consultas = new List<QiTechConsultaMargem>();
            var parametros = new object[] {
                pUsuario,
                pDataConsulta,
                pStatusConsulta.ToDefaultValue(),
                pCPF,
                pOrigem,
                "N",
                pStartRow,
                pMaxRows,
                0
            };
            var result = AcessoTabelasJD.ObterRegistros(PROC_CONSULTA_MARGEM_USUARIO, ref parametros);
            foreach (DataRow dr in result.Tables[0].Rows)
            {
                consultas.Add(this.PreencheObjetoConsultaMargem(dr, true));
            }
            return consultas;
        }

        /// <summary>
        /// Shares the list procedure with ConsultarMargemUsuario_ListaPaginada, but passes "S" and
        /// zero paging values. It reads the total from the last array slot after the call instead
        /// of reading rows, so the filter arguments should match those given to the list call.
        /// </summary>
        public int ConsultarMargemUsuario_QtdeListaPaginada(string pUsuario, DateTime pDataConsulta, TiposConsig.StatusConsultaMargemQiTech pStatusConsulta, string pCPF, string pOrigem)
        {
            var parametros = new object[] {
                pUsuario,
                pDataConsulta,
                pStatusConsulta.ToDefaultValue(),
                pCPF,
                pOrigem,
                "S",
                0,
                0,
                0
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CONSULTA_MARGEM_USUARIO, ref parametros);
            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

        /// <summary>
        /// Keeps only rows whose status is non-blank and not Excluido. For example, three rows with
        /// statuses blank, Excluido and another value yield a one-item list. Responses are not
        /// deserialized.
        /// </summary>
        public List<QiTechConsultaMargem> QiTechConsultarMargemCPF(string pCPF, string pOrigem)
        {
            var consultas = new List<QiTechConsultaMargem>();
            var parametros = new object[] {
                pCPF,
                pOrigem
            };
            var result = AcessoTabelasJD.ObterRegistros(PROC_CONSULTA_MARGEM_CPF, ref parametros);
            foreach (DataRow dr in result.Tables[0].Rows)
            {
                // Blank statuses are rejected before the enum conversion, so the conversion only
                // sees non-blank text.
                var statusConsulta = dr.FieldToString("QISTATUS");
                if (!string.IsNullOrWhiteSpace(statusConsulta) &&
                    statusConsulta.GetEnumValueFromDefaultValue<TiposConsig.StatusConsultaMargemQiTech>() != TiposConsig.StatusConsultaMargemQiTech.Excluido)
                {
                    consultas.Add(this.PreencheObjetoConsultaMargem(dr));
                }
            }
            return consultas;
        }

        /// <summary>
        /// Maps one row to a QiTechConsultaMargem. It is shared by three procedures whose result
        /// sets differ, which is why some columns are checked for existence before they are read.
        /// </summary>
        private QiTechConsultaMargem PreencheObjetoConsultaMargem(DataRow dr, bool deserializarResposta = false)
        {
            // Nullable columns fall back to defaults: the response date becomes
            // Constantes.DataIndeterminada, and the promoter code and error map ID become 0.
            // Convert.ToString turns DBNull into an empty string, so a null response becomes "".
            var consultaMargem = new QiTechConsultaMargem
            {
                ID = Convert.ToInt32(dr["QIID"]),
                DataRequisicao = Convert.ToDateTime(dr["QIDTREQ"]),
                CPF = Convert.ToString(dr["QICPF"]),
                Origem = Convert.ToString(dr["QIORIGEM"]),
                Balance_Key = Convert.ToString(dr["QIBLCKEY"]),
                DataResposta = dr["QIDTRESPONSE"] != DBNull.Value ? Convert.ToDateTime(dr["QIDTRESPONSE"]) : Constantes.DataIndeterminada,
                JSONResposta = Convert.ToString(dr["QIRESPONSE"]),
                CodigoPromotora = dr["QICODPROM"] != DBNull.Value ? Convert.ToInt32(dr["QICODPROM"]) : 0,
                NomePromotora = dr["QIPROMOTORA"] != DBNull.Value ? Convert.ToString(dr["QIPROMOTORA"]) : string.Empty,
                IDMapaErro = dr["QIIDERRO"] != DBNull.Value ? Convert.ToInt32(dr["QIIDERRO"]) : 0,
                StatusConsulta = Convert.ToString(dr["QISTATUS"]).GetEnumValueFromDefaultValue<TiposConsig.StatusConsultaMargemQiTech>()
            };
            // The response is parsed only when all three hold: the JSON is non-blank,
            // deserialization was requested, and the origin is exactly "FGTS". In every other case
            // Resposta is left unset, for example a non-FGTS row or any row from
            // QiTechConsultarMargem.
            if (!string.IsNullOrWhiteSpace(consultaMargem.JSONResposta) & deserializarResposta &&
                consultaMargem.Origem == "FGTS")
            {
                consultaMargem.Resposta = JsonConvert.DeserializeObject<QiTechResponseConsultaSaldoFGTS>(consultaMargem.JSONResposta);
            }
            // QILOGIN exists only in some result sets. Without this check, indexing a missing
            // column would throw.
            if (dr.ExisteCampo("QILOGIN"))
            {
                consultaMargem.Login = Convert.ToString(dr["QILOGIN"]);    
            }
            // Needs both checks: the column may be absent from the result set, or present but
            // null. In either case NumeroProposta keeps its default.
            if (dr.ExisteCampo("QINRPROP") && dr["QINRPROP"] != DBNull.Value)
            {
                consultaMargem.NumeroProposta = Convert.ToInt32(dr["QINRPROP"]);
            }
            return consultaMargem;
        }

        /// <summary>
        /// Loads every error map row into a new QiTechMapaErrosCache. It calls no parameters and
        /// reads only the first table.
        /// </summary>
        public QiTechMapaErrosCache QiTechConsultarMapaErros()
        {
            var parametros = new object[] { };
            var result = AcessoTabelasJD.ObterRegistros(PROC_CONSULTA_MAPA_ERROS, ref parametros);
            var cacheMapaErros = new QiTechMapaErrosCache();
            foreach (DataRow dr in result.Tables[0].Rows)
            {
                // EFHABILITACACHE is stored as a number and read as a flag. For example, 1 gives
                // true, while 0 or any negative value gives false. The days value stays a string,
                // while minutes are read as a double.
                var erro = new QiTechMapaErroCache
                {
                    ID = Convert.ToInt32(dr["EFID"]),
                    Erro = Convert.ToString(dr["EFERRO"]),
                    Descricao = Convert.ToString(dr["EFDESCRICAO"]),
                    HabilitaCache = Convert.ToInt32(dr["EFHABILITACACHE"]) > 0,
                    CacheDias = Convert.ToString(dr["EFCACHE"]),
                    CacheMinutos = Convert.ToDouble(dr["EFMINUTOS"])
                };
                cacheMapaErros.Add(erro);
            }
            return cacheMapaErros;
        }

        /// <summary>
        /// Writes one error map row by ID. The flag is turned back into 1 or 0, so true round-trips
        /// through QiTechConsultarMapaErros as 1 &gt; 0, which is true.
        /// </summary>
        public void QiTechAtualizarMapaErros(int pID, string pErro, string pDescricao, bool pHabilitaCache, string pCacheDias, double pCacheMinutos)
        {
            var parametros = new object[] {
                pID,
                pErro,
                pDescricao,
                pHabilitaCache?1:0,
                pCacheDias,
                pCacheMinutos
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_ATUALIZA_MAPA_ERROS, ref parametros);
        }

       /// <summary>
       /// Every filter is always sent, including the defaults: status Nenhum as its default value,
       /// ID 0 and an empty name. How those defaults filter is up to the procedure.
       /// </summary>
       public List<QiTechRebate> QiTechListaRebates(TiposConsig.QiTechRebateStatus pStatus = TiposConsig.QiTechRebateStatus.Nenhum, int pId = 0, string pNomeRebate = "")
        {
            List<QiTechRebate> listaRebates = new List<QiTechRebate>();
            var parametros = new object[]{
                pId,
                pNomeRebate,
                pStatus.ToDefaultValue()
            };

            var result = AcessoTabelasJD.ObterRegistros(PROC_REBATES_LISTA, ref parametros);

            foreach (DataRow dr in result.Tables[0].Rows)
            {
                listaRebates.Add(new QiTechRebate() {
                    IDRebate = Convert.ToInt32(dr["QRIDREB"]),
                    NomeRebate = Convert.ToString(dr["QRNOMEREB"]),
                    Status = Convert.ToString(dr["QRSTATUS"]).GetEnumValueFromDefaultValue<TiposConsig.QiTechRebateStatus>()
                });
            }

            return listaRebates;
        }

        /// <summary>
        /// The procedure returns the header columns repeated on each row alongside optional detail
        /// columns. The result is null when there are no rows. Otherwise it is one rebate with one
        /// detail per row whose QDNRSEQ is not null. For example, three rows where one has a null
        /// QDNRSEQ yield a rebate with two details.
        /// </summary>
        public QiTechRebate QiTechConsultarRebate(int pIDRebate)
        {
            QiTechRebate rebateRetorno = null;
            var parametros = new object[]
            {
                pIDRebate
            };

            var result = AcessoTabelasJD.ObterRegistros(PROC_REBATES_CONSULTAR, ref parametros);

            for (int i = 0; i < result.Tables[0].Rows.Count; i++)
            {
                // Only the first row builds the header and an empty detail list. Later rows are
                // assumed to carry the same header values and are not checked.
                if (i == 0)
                {
                    rebateRetorno = new QiTechRebate();
                    rebateRetorno.IDRebate = Convert.ToInt32(result.Tables[0].Rows[i]["QRIDREB"]);
                    rebateRetorno.NomeRebate = Convert.ToString(result.Tables[0].Rows[i]["QRNOMEREB"]);
                    rebateRetorno.Status = Convert.ToString(result.Tables[0].Rows[i]["QRSTATUS"]).GetEnumValueFromDefaultValue<TiposConsig.QiTechRebateStatus>();
                    rebateRetorno.RegraDetalhes = new List<QiTechRebateDetalhes>();
                }
                // A single row with a null sequence still produces the header, so a rebate with no
                // details comes back with an empty RegraDetalhes list.
                if (result.Tables[0].Rows[i]["QDNRSEQ"] != DBNull.Value)
                {
                    rebateRetorno.RegraDetalhes.Add(new QiTechRebateDetalhes()
                    {
                        NumeroSequencial = Convert.ToInt32(result.Tables[0].Rows[i]["QDNRSEQ"]),
                        AmountType = Convert.ToString(result.Tables[0].Rows[i]["QDAMOUNTTYPE"]).GetEnumValueFromDefaultValue<TiposConsig.QiTechRebateAmountType>(),
                        FeeType = Convert.ToString(result.Tables[0].Rows[i]["QDFEETYPE"]).GetEnumValueFromDefaultValue<TiposConsig.QiTechRebateFeeType>(),
                        Amount = Convert.ToDouble(result.Tables[0].Rows[i]["QDAMOUNT"]),
                        Destinatario = Convert.ToString(result.Tables[0].Rows[i]["QDACCOUNT"]).GetEnumValueFromDefaultValue<TiposConsig.QiTechRebateDestination>(),
                        ValorMinimoProposta = Convert.ToDouble(result.Tables[0].Rows[i]["QDVLRPROPMIN"]),
                        ValorMaximoProposta = Convert.ToDouble(result.Tables[0].Rows[i]["QDVLRPROPMAX"]),
                        DestinatarioNome = Convert.ToString(result.Tables[0].Rows[i]["QDDESTNOME"]),
                        DestinatarioCNPJ = Convert.ToString(result.Tables[0].Rows[i]["QDDESTCNPJ"]),
                        DestinatarioBanco = Convert.ToString(result.Tables[0].Rows[i]["QDDESTBANCO"]),
                        DestinatarioAgencia = Convert.ToString(result.Tables[0].Rows[i]["QDDESTAGENCIA"]),
                        DestinatarioConta = Convert.ToString(result.Tables[0].Rows[i]["QDDESTCONTA"]),
                        DestinatarioContaDV = Convert.ToString(result.Tables[0].Rows[i]["QDDESTDVCONTA"])
                    });
                }
            }

            return rebateRetorno;
        }

        /// <summary>
        /// Sends one detail line for the rebate to the detail-insert procedure. The array puts
        /// FeeType before AmountType, which is the reverse of the order the reader maps them in, so
        /// this order must follow the procedure's parameter list and not the model.
        /// </summary>
        public void AtualizarRebate(int pIdRebate, QiTechRebateDetalhes pRebateDetalhes)
        {
            var parametros = new object[] { 
                pIdRebate,
                pRebateDetalhes.FeeType.ToDefaultValue(),
                pRebateDetalhes.AmountType.ToDefaultValue(),
                pRebateDetalhes.Amount,
                pRebateDetalhes.Destinatario.ToDefaultValue(),
                pRebateDetalhes.ValorMinimoProposta,
                pRebateDetalhes.ValorMaximoProposta,
                pRebateDetalhes.DestinatarioNome,
                pRebateDetalhes.DestinatarioCNPJ,
                pRebateDetalhes.DestinatarioBanco,
                pRebateDetalhes.DestinatarioAgencia,
                pRebateDetalhes.DestinatarioConta,
                pRebateDetalhes.DestinatarioContaDV
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_REBATES_DETALHES_INCLUIR, ref parametros);
        }

        public void AtualizarNomeRebate(int pIdRebate, string pNomeRebate)
        {
            var parametros = new object[]
            {
                pIdRebate,
                pNomeRebate
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_REBATES_ATUALIZAR_NOME, ref parametros);
        }

        public void AtualizarStatusRebate(int pIdRebate, TiposConsig.QiTechRebateStatus pStatus)
        {
            var parametros = new object[]
            {
                pIdRebate,
                pStatus.ToDefaultValue()
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_REBATES_ATUALIZAR_STATUS, ref parametros);
        }

        /// <summary>
        /// Inserts a rebate by name and returns the value the procedure writes into the trailing
        /// slot. That value is the ID the other rebate methods take.
        /// </summary>
        public int IncluirRebate(string pNomeRebate)
        {
            var parametros = new object[]{
                pNomeRebate,
                0
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_REBATES_INCLUIR, ref parametros);

            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

        /// <summary>
        /// Passes the acting user and local now along with the rebate ID. The procedure receives
        /// these positionally in that order.
        /// </summary>
        public void ExcluirRebateDetalhes(int pIdRebate, string pUsuario)
        {
             var parametros = new object[]
             {
                pIdRebate,
                pUsuario,
                DateTime.Now
             };

            AcessoTabelasJD.ExecutarRequisicao(PROC_REBATES_DETALHES_EXCLUIR, ref parametros); 
        }

       /// <summary>
       /// True only when the result is non-null, has at least one table, and the first table has at
       /// least one row. A missing or empty result gives false, never an exception.
       /// </summary>
       public bool ExisteRebateVinculadoATabFin(int pIdRebate)
        {
            var parametros = new object[]{
                pIdRebate
            };

            var result = AcessoTabelasJD.ObterRegistros(PROC_REBATES_EXISTETABFINVINCULADA, ref parametros);

            return result != null && result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0 ? true : false;
        }

        /// <summary>
        /// Applies the same rule as ExisteRebateVinculadoATabFin, against the cession distribution
        /// rule link.
        /// </summary>
        public bool ExisteRebateVinculadoARegraDistribuicaoCessao(int pIdRebate)
        {
            var parametros = new object[]{
                pIdRebate
            };

            var result = AcessoTabelasJD.ObterRegistros(PROC_REBATES_EXISTEREGRADISTRIBCESSAOVINCULADA, ref parametros);

            return result != null && result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0 ? true : false;
        }
        
        /// <summary>
        /// The model's values are nulls-handled inside ConverterModelEmParamsAnaliseDeCredito and
        /// then passed through TratarValoresNulos again before the call. The records the call
        /// returns are discarded.
        /// </summary>
        public void IncluirAnaliseDeCredito(AnaliseDeCreditoQiTech pModel)
        {
            var parametros = this.ConverterModelEmParamsAnaliseDeCredito(pModel);
            parametros = TratarValoresNulos(parametros);
            AcessoTabelasJD.ObterRegistros(PROC_ANALISECREDITO_INCLUIR, ref parametros);
        }

        /// <summary>
        /// Uses ObterRegistros even though nothing returned is read. The document number and
        /// reference date locate the analysis.
        /// </summary>
        public void FinalizarAnaliseDeCredito(string pNrDocumento, DateTime pDataReferencia)
        {
            var parametros = new object[]{
                pNrDocumento,
                pDataReferencia
            };
            parametros = TratarValoresNulos(parametros);
            AcessoTabelasJD.ObterRegistros(PROC_ANALISECREDITO_FINALIZAR, ref parametros);
        }

        /// <summary>
        /// Returns null unless ValidaConteudoDataSet accepts table 0. Only the first row is mapped
        /// even when more come back.
        /// </summary>
        public AnaliseDeCreditoQiTech ConsultarAnaliseDeCredito(string pNrDocumento, DateTime pDataReferencia)
        {
            AnaliseDeCreditoQiTech decisao = null;
            var parametros = new object[]{
                pNrDocumento,
                pDataReferencia
            };
            parametros = TratarValoresNulos(parametros);
            var resultado = AcessoTabelasJD.ObterRegistros(PROC_ANALISECREDITO_CONSULTAR, ref parametros);
            if (ValidaConteudoDataSet(resultado, 0))
            {
                decisao = this.ConverterDataRowEmAnaliseDeCredito(resultado.Tables[0].Rows[0]);
            }
            return decisao;
        }

        /// <summary>
        /// Unlike the margin and rebate lists, this returns null instead of an empty list when
        /// ValidaConteudoDataSet rejects table 0, so callers must check for null.
        /// </summary>
        public List<AnaliseDeCreditoQiTech> ConsultarAnaliseDeCreditoLista(string pNrDocumento)
        {
            List<AnaliseDeCreditoQiTech> decisao = null;
            var parametros = new object[]{
                pNrDocumento
            };
            parametros = TratarValoresNulos(parametros);
            var resultado = AcessoTabelasJD.ObterRegistros(PROC_ANALISECREDITO_CONSULTAR_LISTA, ref parametros);
            if (ValidaConteudoDataSet(resultado, 0))
            {
                decisao = new List<AnaliseDeCreditoQiTech>();
                foreach (DataRow dr in resultado.Tables[0].Rows)
                {
                    decisao.Add(this.ConverterDataRowEmAnaliseDeCredito(dr));
                }
            }
            return decisao;
        }

        /// <summary>
        /// The order here must match the insert procedure: person type, CPF/CNPJ, query date, query
        /// ID, decision, reason, validity date and movement date. The person type goes through
        /// TiposConsig.ConverterTipoPessoa before being sent.
        /// </summary>
        private object[] ConverterModelEmParamsAnaliseDeCredito(AnaliseDeCreditoQiTech pModel)
        {
            return TratarValoresNulos(new object[]{
                    TiposConsig.ConverterTipoPessoa(pModel.TipoPessoa),
                    pModel.CpfCnpj,
                    pModel.DataConsulta,
                    pModel.IdConsulta,
                    pModel.Decisao,
                    pModel.Motivo,
                    pModel.DataValidadeConsulta,
                    pModel.DataMovimentacao
            });
        }

        /// <summary>
        /// Each column is read only if the row has it. A missing column gives TipoPessoa.Invalido,
        /// an empty string, or a fixed fallback date. The date literal has equal day and month
        /// parts, so Convert.ToDateTime gives the same day whether the current culture puts the day
        /// or the month first.
        /// </summary>
        private AnaliseDeCreditoQiTech ConverterDataRowEmAnaliseDeCredito(DataRow pLinha)
        {
            return new AnaliseDeCreditoQiTech()
            {
                TipoPessoa = pLinha.ExisteCampo("ACTPFJ") ? TiposConsig.ConverterTipoPessoa(pLinha.FieldToString("ACTPFJ")) : TipoPessoa.Invalido,
                CpfCnpj = pLinha.ExisteCampo("ACNRCPFCNPJ") ? pLinha.FieldToString("ACNRCPFCNPJ") : string.Empty,
                DataConsulta = pLinha.ExisteCampo("ACDTCONSULTA") ? pLinha.FieldToDateTime("ACDTCONSULTA") : Convert.ToDateTime("02/02/2079"),
                IdConsulta = pLinha.ExisteCampo("ACIDCONSULTA") ? pLinha.FieldToString("ACIDCONSULTA") : string.Empty,
                Decisao = pLinha.ExisteCampo("ACDECISAO") ? pLinha.FieldToString("ACDECISAO") : string.Empty,
                Motivo = pLinha.ExisteCampo("ACMOTIVO") ? pLinha.FieldToString("ACMOTIVO") : string.Empty,
                DataValidadeConsulta = pLinha.ExisteCampo("ACDTVALIDCNS") ? pLinha.FieldToDateTime("ACDTVALIDCNS") : Convert.ToDateTime("02/02/2079"),
                DataMovimentacao = pLinha.ExisteCampo("ACDTMOV") ? pLinha.FieldToDateTime("ACDTMOV") : Convert.ToDateTime("02/02/2079"),
            };
        }
    }
}
