/*
 * Stores and reads back the Caixa records (requests, processing status and per-protocol context
 * cache) through stored procedures. Each public method packs its arguments into a positional
 * object array whose order must match the procedure's parameters. It then hands that array to
 * AcessoTabelasJD, using ExecutarRequisicao for writes and ObterRegistros for reads. Reads map
 * each row of the first result table through one of the private Preencher methods, which read
 * fixed column names. The query methods return null, not an empty collection, when nothing comes
 * back, so callers must check for null.
 */
using IXTEREN.Acesso;
using IXTEREN.Consig.DML;
using IXTEREN.Util.Extensoes;
using System;
using System.Data;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Classe para acesso a procedures do banco de dados referente ao Caixa de Importação
    /// </summary>
    internal class DispatcherCaixa : DispatcherBaseJD
    {
        #region Nome de Stored Procedures (.SP)
        /// <summary>
        /// Procedure para Incluir os dados da <see cref="CaixaRequisicao"/>
        /// </summary>
        private const string PROC_CAIXA_REQUISICAO_INCLUIR = "IXTEREN_SP_CAIXA_REQUISICAO_INCLUIR_V2";
        /// <summary>
        /// Procedure para Consultar os dados da <see cref="CaixaRequisicao"/>
        /// </summary>
        private const string PROC_CAIXA_REQUISICAO_CONSULTAR = "IXTEREN_SP_CAIXA_REQUISICAO_BUSCAR_V2";
        /// <summary>
        /// Procedure para Incluir os dados da <see cref="CaixaProcessamento"/>
        /// </summary>
        private const string PROC_CAIXA_PROCESSAMENTO_INCLUIR = "IXTEREN_SP_CAIXA_PROCESSAMENTO_INCLUIR_V2";
        /// <summary>
        /// Procedure para Alterar os dados da <see cref="CaixaProcessamento"/>
        /// </summary>
        private const string PROC_CAIXA_PROCESSAMENTO_ALTERAR = "IXTEREN_SP_CAIXA_PROCESSAMENTO_ATUALIZAR_V2";
        /// <summary>
        /// Procedure para Consultar os dados da <see cref="CaixaProcessamento"/>
        /// </summary>
        private const string PROC_CAIXA_PROCESSAMENTO_CONSULTAR = "IXTEREN_SP_CAIXA_PROCESSAMENTO_BUSCAR_V2";
        /// <summary>
        /// Procedure para Incluir os dados da <see cref="CaixaProtocolo"/>
        /// </summary>
        private const string PROC_CAIXA_PROTOCOLO_INCLUIR = "IXTEREN_SP_CAIXA_PROTOCOLO_INCLUIR_V1";
        /// <summary>
        /// Procedure para Consultar os dados da <see cref="CaixaProtocolo"/>
        /// </summary>
        private const string IXTEREN_SP_CAIXA_PROTOCOLO_CONSULTAR = "IXTEREN_SP_CAIXA_PROTOCOLO_CACHE_BUSCAR_V1";
        /// <summary>
        /// Procedure para Excluir os dados da <see cref="CaixaProtocolo"/>
        /// </summary>
        private const string PROC_CAIXA_PROTOCOLO_EXCLUIR = "IXTEREN_SP_CAIXA_PROTOCOLO_EXCLUIR_V1";
        #endregion

        #region [REQUISICAO] Incluir / Consultar
        /// <summary>
        /// Incluir uma Requisiçao
        /// </summary>
        public long IncluirRequisicao(CaixaRequisicao pRequisicao)
        {
            // Element order is the procedure's parameter order, so inserting or reordering a field
            // here shifts every later value into the wrong parameter. TipoRequisicao is sent as
            // its underlying int, the same number PreencherDataSetRequisicao casts back from
            // CRTIPOREQUISICAO.
            Object[] args = {
                pRequisicao.IdProtocolo,
                pRequisicao.CpfCliente,
                pRequisicao.CodigoPromotora,
                pRequisicao.CodigoEmpregador,
                pRequisicao.IdProposta,
                pRequisicao.Ade,
                (int)pRequisicao.TipoRequisicao,
                pRequisicao.StatusRequisicao,
                pRequisicao.JsonRetorno
            };

            // args is passed by ref, but this method does not read anything from it after the
            // call.
            AcessoTabelasJD.ExecutarRequisicao(
                PROC_CAIXA_REQUISICAO_INCLUIR,
                ref args);

            // The id returned is the one the caller already set on pRequisicao, not a value read
            // back from args, so IdProtocolo must be assigned before calling.
            return pRequisicao.IdProtocolo;
        }
        /// <summary>
        /// Incluir o Cache do Contexto
        /// </summary>
        public long IncluirCacheContexto(CaixaProtocolo pProtocolo)
        {
            // Three values go in procedure order: the protocol id, the client CPF and the cache
            // text that ConsultarProtocolos can later filter on.
            Object[] args = {
                pProtocolo.IdProtocolo,
                pProtocolo.CpfCliente,
                pProtocolo.CacheContexto
            };

            AcessoTabelasJD.ExecutarRequisicao(
                PROC_CAIXA_PROTOCOLO_INCLUIR,
                ref args);

            // As in IncluirRequisicao, the result is the caller's own IdProtocolo echoed back.
            return pProtocolo.IdProtocolo;
        }
        /// <summary>
        /// Excluir o Cache do Contexto
        /// </summary>
        /// <param name="pCacheContexto"></param>
        public void ExcluirCacheContexto(string pCacheContexto)
        {
            // Only the cache text is sent, so this delete is keyed by that string and not by
            // protocol id.
            Object[] args = {
                pCacheContexto
            };

            AcessoTabelasJD.ExecutarRequisicao(
                PROC_CAIXA_PROTOCOLO_EXCLUIR,
                ref args);
        }
        /// <summary>
        /// Consulta o cache do contexto
        /// </summary>
        public CaixaProtocolos ConsultarProtocolos(string pCacheContexto = null)
        {
            // pCacheContexto defaults to null and is passed unchanged as the single procedure
            // argument.
            Object[] args = { pCacheContexto };

            DataSet registros = AcessoTabelasJD.ObterRegistros(
                IXTEREN_SP_CAIXA_PROTOCOLO_CONSULTAR,
                ref args);

            // Stays null unless the first table has at least one row, so an empty result and a
            // result with no table both yield null.
            CaixaProtocolos lista = null;
            if (registros.Tables.Count > 0 &&
                registros.Tables[0].Rows.Count > 0)
            {
                lista = new CaixaProtocolos();
                foreach (DataRow dr in registros.Tables[0].Rows)
                {
                    // Each row is mapped by PreencherDataSetProtocolo.
                    lista.Add(PreencherDataSetProtocolo(dr));
                }
            }

            return lista;
        }
        /// <summary>
        /// Consultar dados das Requisições
        /// </summary>
        public CaixaRequisicoes ConsultarRequisicao(Int64? pIdProtocolo = null, string pCpfCliente = null, TipoRequisicao? pTipoRequisicao = null)
        {
            // Any filter may be null. The (int?) cast keeps a missing TipoRequisicao as null
            // instead of 0, while a set value goes as its int, for example an enum member with
            // value 2 is sent as 2.
            Object[] args = new object[] {
                pIdProtocolo,
                pCpfCliente,
                (int?)pTipoRequisicao,
            };

            DataSet registros = AcessoTabelasJD.ObterRegistros(
                PROC_CAIXA_REQUISICAO_CONSULTAR,
                ref args);

            // Follows the same null-on-empty rule as ConsultarProtocolos.
            CaixaRequisicoes lista = null;
            if (registros.Tables.Count > 0 &&
                registros.Tables[0].Rows.Count > 0)
            {
                lista = new CaixaRequisicoes();
                foreach (DataRow dr in registros.Tables[0].Rows)
                {
                    lista.Add(PreencherDataSetRequisicao(dr));
                }
            }
            return lista;
        }
        #endregion

        #region [PROCESSAMENTO] Incluir / Alterar / Consultar
        /// <summary>
        /// Incluir um processamento
        /// </summary>
        public void IncluirProcessamento(CaixaProcessamento pProcessamento)
        {
            // Five values go in procedure order, and StatusProcessamento is converted to its int
            // value, which PreencherDataSetProcessamento casts back on read.
            Object[] args =
            {
                pProcessamento.IdProtocolo,
                pProcessamento.StatusInicial,
                pProcessamento.StatusAtual,
                (int)pProcessamento.StatusProcessamento,
                pProcessamento.JsonRetorno,
            };

            AcessoTabelasJD.ExecutarRequisicao(
                PROC_CAIXA_PROCESSAMENTO_INCLUIR,
                ref args);
        }
        /// <summary>
        /// Alterar um processamento
        /// </summary>
        public void AlterarProcessamento(CaixaProcessamento pProcessamento)
        {
            // StatusInicial is left out, so this call has no way to change the value given at
            // inclusion; only the current status, processing status and JSON are sent with the id.
            Object[] args =
            {
                pProcessamento.IdProtocolo,
                pProcessamento.StatusAtual,
                (int)pProcessamento.StatusProcessamento,
                pProcessamento.JsonRetorno,
            };

            AcessoTabelasJD.ExecutarRequisicao(
                PROC_CAIXA_PROCESSAMENTO_ALTERAR,
                ref args);
        }
        /// <summary>
        /// Consultar dados do Processamento
        /// </summary>
        public CaixaProcessamentos ConsultarProcessamento(Int64? pIdProtocolo = null)
        {
            // A null pIdProtocolo is passed as is to the procedure.
            Object[] args = new object[] { pIdProtocolo };

            DataSet registros = AcessoTabelasJD.ObterRegistros(
                PROC_CAIXA_PROCESSAMENTO_CONSULTAR,
                ref args);

            // Null when the first table is missing or empty, matching the other Consultar methods.
            CaixaProcessamentos lista = null;
            if (registros.Tables.Count > 0 &&
                registros.Tables[0].Rows.Count > 0)
            {
                lista = new CaixaProcessamentos();
                foreach (DataRow dr in registros.Tables[0].Rows)
                {
                    lista.Add(PreencherDataSetProcessamento(dr));
                }
            }
            return lista;
        }
        #endregion

        #region Metodos privados (Preencher dados)
        /// <summary>
        /// Preenche um DataSet de Requisicoes
        /// </summary>
        private CaixaRequisicao PreencherDataSetRequisicao(DataRow dr)
        {
            // Only CRNRPROPOSTA is checked for DBNull, which it maps to 0. A DBNull in the other
            // Int32, Int64 or DateTime columns makes Convert throw InvalidCastException, while
            // string columns come back as empty strings.
            return new CaixaRequisicao
            {
                IdProtocolo = Convert.ToInt64(dr["CRIDPROTOCOLO"]),
                CpfCliente = Convert.ToString(dr["CRCPFCLIENTE"]),
                CodigoPromotora = Convert.ToInt32(dr["CRCODPROM"]),
                CodigoEmpregador = Convert.ToInt32(dr["CRCODEMPR"]),
                IdProposta = (dr["CRNRPROPOSTA"] == DBNull.Value ? 0 : Convert.ToInt32(dr["CRNRPROPOSTA"])),
                Ade = Convert.ToString(dr["CRADE"]),
                TipoRequisicao = (TipoRequisicao)Convert.ToInt32(dr["CRTIPOREQUISICAO"]),
                StatusRequisicao = Convert.ToString(dr["CRSTATUSREQUISICAO"]),
                DataRequisicao = Convert.ToDateTime(dr["CRDATAREQUISICAO"]),
                JsonRetorno = Convert.ToString(dr["CRJSONRETORNO"])
            };
        }
        /// <summary>
        /// Preencher um DataSet de Processamento
        /// </summary>
        private CaixaProcessamento PreencherDataSetProcessamento(DataRow dr)
        {
            // The int in CPSTATUSPROCESSAMENTO is cast directly to the enum, so a number with no
            // matching member is kept as is rather than rejected. A DBNull in the id, status or
            // date columns throws.
            return new CaixaProcessamento
            {
                IdProtocolo = Convert.ToInt64(dr["CPIDPROTOCOLO"]),
                StatusInicial = Convert.ToString(dr["CPSTATUSINICIAL"]),
                StatusAtual = Convert.ToString(dr["CPSTATUSATUAL"]),
                StatusProcessamento = (StatusProcessamento)Convert.ToInt32(dr["CPSTATUSPROCESSAMENTO"]),
                DataProcessamento = Convert.ToDateTime(dr["CPDATAPROCESSAMENTO"]),
                JsonRetorno = Convert.ToString(dr["CPJSONRETORNO"])
            };
        }
        /// <summary>
        /// Preencher dados do Protocolo
        /// </summary>
        private CaixaProtocolo PreencherDataSetProtocolo(DataRow dr)
        {
            // Maps the three values written by IncluirCacheContexto. There is no DBNull check, so
            // a null id throws while null text becomes an empty string.
            return new CaixaProtocolo
            {
                IdProtocolo = Convert.ToInt64(dr["CPIDPROTOCOLO"]),
                CpfCliente = Convert.ToString(dr["CPCPFCLIENTE"]),
                CacheContexto = Convert.ToString(dr["CPCACHECONTEXTO"])
            };
        }
        #endregion
    }
}
