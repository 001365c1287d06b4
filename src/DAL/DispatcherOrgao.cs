/*
 * Stores and looks up Orgao records through stored procedures: parameters go into an object array
 * in procedure order, and ObterRegistros or ExecutarRequisicao runs it. Every array first passes
 * through TratarValoresNulos, and the array it returns is the one sent. Multi-row lookups fill an
 * EmpregadorOrgaos collection and single lookups take the first row; both give null when nothing
 * matches, and PreencherDataSetOrgao maps the rows.
 */
using IXTEREN.Consig.DML;
using IXTEREN.Util;
using System;
using System.Data;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherOrgao : DispatcherBaseJD
    {
        private const String PROC_ORGAO_INCLUIR = "IXTEREN_SP_ORGAO_INCLUIR";
        private const String PROC_ORGAO_ALTERAR = "IXTEREN_SP_ORGAO_ALTERAR_V2";
        private const String PROC_ORGAO_CNPJ_ALTERAR = "IXTEREN_SP_ORGAO_CNPJ_ALTERAR_V1";
        private const String PROC_ORGAO_CONSULTA = "IXTEREN_SP_ORGAO_CONSULTA_V2";
        private const String PROC_ORGAO_CONSULTA_DESCRICAO = "IXTEREN_SP_ORGAO_CONSULTA_DESCRICAO";
        private const String PROC_ORGAO_CONSULTA_CODAVERB = "IXTEREN_SP_ORGAO_CONSULTA_CODAVERB_V3";
        private const String PROC_ORGAO_CONSULTA_CODEXT = "IXTEREN_SP_ORGAO_CONSULTA_CODEXT_V4";
        private const String PROC_ORGAO_CONSULTA_CODEXTRET = "IXTEREN_SP_ORGAO_CONSULTA_CODEXT_RET_V2";
        private const String PROC_ORGAO_ALTERARSTATUS = "IXTEREN_SP_ORGAO_ALTERAR_V2STATUS";
        private const String PROC_ORGAO_CONSULTA_EMPREGADOR = "IXTEREN_SP_ORGAO_CONSULTA_EMPREGADOR_V3";

        #region Public

        /// <summary>
        /// Consulta a descrição pelo código do órgão.
        /// </summary>
        /// <returns>Retorna a string da descrição do órgão.</returns>
        public String ConsultarDescricaoOrgao(int pCodigoOrgao)
        {

            // The second slot starts as 80 spaces and is read back after the call as the
            // description.
            object[] lDados = new object[2] {   pCodigoOrgao,
                                                String.Empty.PadLeft(80, ' ')
            };
            // The returned array replaces lDados, so both the call and the later read of the last
            // slot use what TratarValoresNulos hands back.
            lDados = TratarValoresNulos(lDados);

            AcessoTabelasJD.ObterRegistros(PROC_ORGAO_CONSULTA_DESCRICAO, ref lDados);

            return Convert.ToString(lDados[lDados.Length - 1]);
        }

        public int IncluirOrgao(EmpregadorOrgao pOrgao)
        {

            // The seven slots are in procedure order, and the final 0 is a placeholder from which
            // the new Orgao code is read after the call.
            object[] lDados = new object[7]
            {
                pOrgao.CodigoEmpregador,       // Codigo do Empregador
                pOrgao.NomeOrgao,              // Nome do Orgao
                pOrgao.CodigoExterno,          // Código Externo Cadastral
                pOrgao.CodigoAverbacao,         // Código Externo de averbação
                pOrgao.CodigoExternoRetencao,   // Código de Retenção externo
                pOrgao.CNPJ,                    // CNPJ do Orgao
                0
            };
            lDados = TratarValoresNulos(lDados);

            AcessoTabelasJD.ExecutarRequisicao(PROC_ORGAO_INCLUIR, ref lDados);

            // Convert.ToInt32 throws if the last slot comes back as DBNull.
            return Convert.ToInt32(lDados[lDados.Length - 1]);
        }

        public void AlterarOrgao(EmpregadorOrgao pOrgao)
        {

            // The six slots start with the Orgao's own code instead of the employer's. The CNPJ is
            // sent here too, while AlterarCNPJ changes only the CNPJ for a given code.
            object[] lDados = new object[6]{
                pOrgao.Codigo,                  // Codigo do Orgao
                pOrgao.NomeOrgao,              // Nome do Orgao
                pOrgao.CodigoExterno,          // Código Externo
                pOrgao.CodigoAverbacao,         // Código Externo averbação
                pOrgao.CodigoExternoRetencao,   // Codigo de Retenção Externo
                pOrgao.CNPJ                    // CNPJ do Orgao                
            };
            lDados = TratarValoresNulos(lDados);

            AcessoTabelasJD.ExecutarRequisicao(PROC_ORGAO_ALTERAR, ref lDados);

        }

        public void AlterarCNPJ(int pCodigoOrgao, String pCNPJ)
        {
            object[] lDados = new object[2]{
                pCodigoOrgao,                  // Codigo do Orgao              
                pCNPJ                    // CNPJ do Orgao                
            };
            lDados = TratarValoresNulos(lDados);

            AcessoTabelasJD.ExecutarRequisicao(PROC_ORGAO_CNPJ_ALTERAR, ref lDados);
        }

        /// <summary>
        /// Lists an employer's Orgaos in the given situation, converted by ConverterTipoSituacao,
        /// and returns null when there is no table or no row.
        /// </summary>
        public EmpregadorOrgaos ConsultarOrgao_ListaEmpregador(int pCodigoEmpregador, TiposConsig.TipoSituacao pTipoSituacao)
        {
            EmpregadorOrgaos lColObjRetorno = null;


            object[] lDados = new object[2]{pCodigoEmpregador,
                                            TiposConsig.ConverterTipoSituacao(pTipoSituacao)};
            lDados = TratarValoresNulos(lDados);

            DataSet lDataSet = AcessoTabelasJD.ObterRegistros(PROC_ORGAO_CONSULTA_EMPREGADOR, ref lDados);

            if (lDataSet.Tables.Count > 0 && lDataSet.Tables[0].Rows.Count > 0)
            {
                lColObjRetorno = new EmpregadorOrgaos();
                foreach (DataRow lRow in lDataSet.Tables[0].Rows)
                {
                    lColObjRetorno.Add(PreencherDataSetOrgao(lRow));
                }
            }

            return lColObjRetorno;
        }

        public EmpregadorOrgao ConsultarOrgao(int pCodigoOrgao)
        {
            object[] lDados = new object[1] { pCodigoOrgao};
            lDados = TratarValoresNulos(lDados);

            DataSet lDataSet = AcessoTabelasJD.ObterRegistros(PROC_ORGAO_CONSULTA, ref lDados);

            EmpregadorOrgao lObjRetorno = null;
            // Tables[0] is indexed without checking Tables.Count, so this needs the result to
            // contain at least one table; only the first row is mapped.
            if (lDataSet.Tables[0].Rows.Count > 0)
            {
                lObjRetorno = PreencherDataSetOrgao(lDataSet.Tables[0].Rows[0]);
            }

            return lObjRetorno;
        }

        /// <summary>
        /// The external code is looked up within one employer and may match several rows, all of
        /// which are collected.
        /// </summary>
        public EmpregadorOrgaos ConsultarOrgao_CodigoExterno(int pCodigoEmpregador, String pCodigoExterno)
        {
            object[] lDados = new object[2]{pCodigoEmpregador,
                                            pCodigoExterno};
            lDados = TratarValoresNulos(lDados);

            DataSet lDataSet = AcessoTabelasJD.ObterRegistros(PROC_ORGAO_CONSULTA_CODEXT, ref lDados);

            EmpregadorOrgaos lObjRetorno = null;
            if (lDataSet.Tables.Count > 0 && lDataSet.Tables[0].Rows.Count > 0)
            {
                lObjRetorno = new EmpregadorOrgaos();

                foreach (DataRow lRow in lDataSet.Tables[0].Rows)
                {
                    lObjRetorno.Add(PreencherDataSetOrgao(lRow));
                }
            }

            return lObjRetorno;
        }

        /// <summary>
        /// Unlike the employer-scoped lookups, this sends only the retention code, and only the
        /// first matching row is used.
        /// </summary>
        public EmpregadorOrgao ConsultarOrgao_CodigoExternoRetencao(String pCodigoExternoRetencao)
        {
            object[] lDados = new object[1]{pCodigoExternoRetencao};
            lDados = TratarValoresNulos(lDados);

            DataSet lDataSet = AcessoTabelasJD.ObterRegistros(PROC_ORGAO_CONSULTA_CODEXTRET, ref lDados);

            EmpregadorOrgao lObjRetorno = null;
            // Like ConsultarOrgao, this indexes Tables[0] directly and needs at least one table in
            // the result.
            if (lDataSet.Tables[0].Rows.Count > 0)
            {
                lObjRetorno = PreencherDataSetOrgao(lDataSet.Tables[0].Rows[0]);
            }

            return lObjRetorno;
        }

        /// <summary>
        /// Looks up by averbação code within an employer and returns every matching row, or null
        /// when none match.
        /// </summary>
        public EmpregadorOrgaos ConsultarOrgaoCodAverb(int pCodigoEmpregador, String pCodigoAverbacao)
        {
            EmpregadorOrgaos lObjRetorno = null;


            object[] lDados = new object[2]{pCodigoEmpregador,
                                            pCodigoAverbacao};
            lDados = TratarValoresNulos(lDados);

            DataSet lDataSet = AcessoTabelasJD.ObterRegistros(PROC_ORGAO_CONSULTA_CODAVERB, ref lDados);

            if (lDataSet.Tables.Count > 0 && lDataSet.Tables[0].Rows.Count > 0)
            {
                lObjRetorno = new EmpregadorOrgaos();

                foreach (DataRow lRow in lDataSet.Tables[0].Rows)
                {
                    lObjRetorno.Add(PreencherDataSetOrgao(lRow));
                }
            }
            return lObjRetorno;
        }

        /// <summary>
        /// Changes only the active status, converted through ConverterTipoSituacao, using its own
        /// procedure.
        /// </summary>
        public void AlterarStatus(int pCodigoOrgao, TiposConsig.TipoSituacao pStatus)
        {

            object[] lDados = new object[2]{pCodigoOrgao,
                                            TiposConsig.ConverterTipoSituacao(pStatus)};
            lDados = TratarValoresNulos(lDados);

            AcessoTabelasJD.ExecutarRequisicao(PROC_ORGAO_ALTERARSTATUS, ref lDados);
        }
        #endregion

        #region Preenchimento de Objetos

        /// <summary>
        /// Retornar Objeto Orgao preenchido a partir dos dados gravados em um DataRow
        /// </summary>
        /// <param name="dr">DataRow para ser preenchido</param>
        /// <returns>Orgao preenchido</returns>
        private EmpregadorOrgao PreencherDataSetOrgao(DataRow dr)
        {
            // Codigo is a string formatted by StrZ(6), while CodigoEmpregador stays an int. Ativo
            // is true only on an exact match with CondicaoSim, and a null ORCODEMPR or ORDTCAD
            // makes its conversion throw.
            EmpregadorOrgao lObjetoRetorno = new EmpregadorOrgao()
            {
                Codigo = Convert.ToString(dr["ORCODORG"]).StrZ(6),
                CodigoEmpregador = Convert.ToInt32(dr["ORCODEMPR"]),
                NomeOrgao = Convert.ToString(dr["ORNOMEORG"]),
                Ativo = Convert.ToString(dr["ORATIVO"]) == IXTEREN.Util.Constantes.CondicaoSim,
                DataCadastro = Convert.ToDateTime(dr["ORDTCAD"]),
                CodigoExterno = Convert.ToString(dr["ORCODEXT"]),
                CodigoAverbacao = Convert.ToString(dr["ORCODAVERB"]),
                CodigoExternoRetencao = Convert.ToString(dr["ORCODEXTRET"]),
                CNPJ = Convert.ToString(dr["ORCNPJ"]),
            };

            return lObjetoRetorno;
        }

        #endregion
    }
}
