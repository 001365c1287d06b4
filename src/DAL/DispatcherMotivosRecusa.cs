using System;
using System.Data;
using IXTEREN.Consig.DML;
using IXTEREN.Util;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Data access for refusal/pending reasons (motivos de recusa); parameter arrays are
    /// positional and must match each procedure's order.
    /// </summary>
    internal class DispatcherMotivosRecusa : DispatcherBaseJD
    {
        #region Constantes

        private const string PROC_MOTIVO_RECUSA_CONSULTAR = "IXTEREN_SP_MOTIVO_RECUSA_CONSULTAR_V1";
        private const string PROC_MOTIVO_RECUSA_INCLUIR = "IXTEREN_SP_MOTIVO_RECUSA_INCLUIR_V1";
        private const string PROC_MOTIVO_RECUSA_ALTERAR = "IXTEREN_SP_MOTIVO_RECUSA_ALTERAR_V1";
        private const string PROC_MOTIVO_RECUSA_ALTERARSTATUS = "IXTEREN_SP_MOTIVO_RECUSA_ALTERARSTATUS_V1";

        #endregion

        public DispatcherMotivosRecusa()
        {
        }

        /// <summary>
        /// Lista os motivos do tipo e da situação informados. Never returns null: with no rows the
        /// result is an empty collection.
        /// </summary>
        public MotivosRecusa ObterMotivosRecusa(TiposConsig.TipoMotivo pTipoMotivo, TiposConsig.TipoSituacao pTipoSituacao)
        {
            MotivosRecusa lMotivos = new MotivosRecusa();

            // Both filters go as their stored codes; TipoSituacao.Todos is sent as "T".
            object[] lParms = new object[] { TiposConsig.ConverterTipoMotivo(pTipoMotivo), TiposConsig.ConverterTipoSituacao(pTipoSituacao) };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_MOTIVO_RECUSA_CONSULTAR, ref lParms);
            if (lRetorno.Tables.Count > 0 && lRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in lRetorno.Tables[0].Rows)
                {
                    lMotivos.Add(PreencherDataSetMotivoRecusa(dr));
                }
            }
            return lMotivos;
        }

        /// <summary>
        /// Inclui um motivo; a new reason is always created active.
        /// </summary>
        public void IncluirMotivo(TiposConsig.TipoMotivo pTipoMotivo, string pDescricao)
        {
            object[] lParms = new object[]
            {
                /*@MRTPMOTI     */TiposConsig.ConverterTipoMotivo(pTipoMotivo),
                /*@MRDESCRICAO  */pDescricao,
                /*@MRATIVO      */TiposConsig.ConverterTipoSituacao(TiposConsig.TipoSituacao.Ativo)
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MOTIVO_RECUSA_INCLUIR, ref lParms);
        }

        /// <summary>
        /// Altera somente a descrição do motivo.
        /// </summary>
        public void AlterarMotivo(int pCodigoMotivo, string pDescricao)
        {
            object[] lParms = new object[]
            {
                /*@MRCODMOTI    */pCodigoMotivo,
                /*@MRDESCRICAO  */pDescricao
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MOTIVO_RECUSA_ALTERAR, ref lParms);
        }

        public void AlterarStatus(int pCodigoMotivo, TiposConsig.TipoSituacao pStatus)
        {
            object[] lParms = new object[]
            {
                /*@MRCODMOTI    */pCodigoMotivo,
                /*@MRATIVO      */TiposConsig.ConverterTipoSituacao(pStatus)
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MOTIVO_RECUSA_ALTERARSTATUS, ref lParms);
        }

        #region Funções privadas de Conversão

        private MotivoRecusa PreencherDataSetMotivoRecusa(DataRow dr)
        {
            return new MotivoRecusa()
            {
                CodigoMotivo = Convert.ToInt32(dr["MRCODMOTI"]),
                DescricaoMotivo = Convert.ToString(dr["MRDESCRICAO"]),
                TipoMotivo = TiposConsig.ConverterTipoMotivo(Convert.ToString(dr["MRTPMOTI"])),
                // Active only when the column equals Constantes.CondicaoSim exactly.
                Ativo = Convert.ToString(dr["MRATIVO"]) == Constantes.CondicaoSim
            };
        }

        #endregion
    }
}
