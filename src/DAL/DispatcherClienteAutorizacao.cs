using System;
using System.Data;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util.Tipos;
using IXTEREN.Util.DML;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Reads and writes customer consent records only through stored procedures, passing positional
    /// parameter arrays.
    /// </summary>
    internal class DispatcherClienteAutorizacao : DispatcherBaseJD
    {
        #region Constantes privadas

        private const string PROC_CLIENTE_AUTORIZACAO_CONSULTAR = "IXTEREN_SP_CLIENTE_AUTORIZACAO_CONSULTAR_V4";
        private const string PROC_CLIENTE_AUTORIZACAO_CONSULTAR_TOKEN = "IXTEREN_SP_CLIENTE_AUTORIZACAO_CONSULTAR_TOKEN_V2";
        private const string PROC_CLIENTE_AUTORIZACAO_INCLUIR = "IXTEREN_SP_CLIENTE_AUTORIZACAO_INCLUIR_V3";
        private const string PROC_CLIENTE_AUTORIZACAO_RESPONSE_INCLUIR = "IXTEREN_SP_CLIENTE_AUTORIZACAO_RESPONSE_INCLUIR";

        #endregion

        #region Construtores Públicos
        /// <summary>
        /// Construtor da classe DispatcherClienteAutorizacao
        /// </summary>
        public DispatcherClienteAutorizacao() { }

        #endregion

        #region Métodos Públicos
        /// <summary>
        /// Método para realizar a busca dos dados cadastrados na tabela IXTEREN_TAB_CLIENTE_AUTORIZACAO
        /// </summary>
        /// <param name="pCPF">CPF do cliente</param>
        /// <param name="pLayoutConsig">Tipo de autorização</param>
        /// <returns>Retorna as informações cadastradas de acordo com o CPF e o layout de autorização</returns>
        public ClienteAutorizacoes ConsultarAutorizacao(string pCPF, LayoutConsignacao pLayoutConsig)
        {
            // Stays null when no rows match, so callers get null rather than an empty collection.
            ClienteAutorizacoes lstClienteAutorizacoes = null;

            object[] vParams = { pCPF, pLayoutConsig.ToDefaultValue() };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_CLIENTE_AUTORIZACAO_CONSULTAR, ref vParams);

            // This assumes the procedure always returns at least one result set.
            if (ds.Tables[0].Rows.Count > 0)
            {
                lstClienteAutorizacoes = new ClienteAutorizacoes();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lstClienteAutorizacoes.Add(PreencherDataSetClienteAutorizacao(dr));
                }
            }

            return lstClienteAutorizacoes;
        }

        /// <summary>
        /// Método para realizar a busca dos dados cadastrados na tabela IXTEREN_TAB_CLIENTE_AUTORIZACAO
        /// </summary>
        /// <param name="pToken">Token do registro</param>
        /// <returns>Retorna as informações cadastradas de acordo com o token do registro</returns>
        public ClienteAutorizacao ConsultarAutorizacao(string pToken)
        {
            // Stays null when the token has no matching row.
            ClienteAutorizacao oClienteAutorizacao = null;

            object[] vParams = { pToken };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_CLIENTE_AUTORIZACAO_CONSULTAR_TOKEN, ref vParams);

            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // If several rows match the token, each one overwrites the previous, so the
                    // last row returned wins.
                    oClienteAutorizacao = PreencherDataSetClienteAutorizacao(dr);
                }
            }

            return oClienteAutorizacao;
        }

        /// <summary>
        /// Método para realizar a inserção dos dados recebidos na tabela "IXTEREN_TAB_CLIENTE_AUTORIZACAO"
        /// </summary>
        public int IncluirAutorizacao(LayoutConsignacao pLayoutConsig, string pCPF, string pNomeCliente, DateTime pDataNascimento, string pCPFRepresentanteLegal,
                                      string pEmail, string pDDD, string pCelular, string pToken, DateTime pDataCadastro, DateTime pDataExpiracao,
                                      string pLogin)
        {
            // Values are matched to the procedure by position, so keep this order. The trailing 0
            // is the slot read back below and must stay last.
            object[] vParams = { pLayoutConsig.ToDefaultValue(), pCPF, pNomeCliente, pDataNascimento, pCPFRepresentanteLegal,
                                 pEmail, pDDD, pCelular, pToken, pDataCadastro, pDataExpiracao, pLogin, 0 };

            AcessoTabelasJD.ExecutarRequisicao(PROC_CLIENTE_AUTORIZACAO_INCLUIR, ref vParams);

            // The procedure call is expected to write the new record's ID back into the last array
            // slot through the ref parameter. That value is returned here and is the pID that
            // IncluirAutorizacaoResponse expects.
            return Convert.ToInt32(vParams[vParams.Length - 1]);
        }

        /// <summary>
        /// Método para realizar a inserção dos dados do response 
        /// </summary>
        /// <param name="pID">ID da tabela de autorizações</param>
        /// <param name="pJSON">JSON da resposta</param>
        public void IncluirAutorizacaoResponse(int pID, string pJSON)
        {
            object[] vParams = { pID, pJSON };

            AcessoTabelasJD.ExecutarRequisicao(PROC_CLIENTE_AUTORIZACAO_RESPONSE_INCLUIR, ref vParams);
        }

        #endregion

        #region Métodos Privados

        #region DataSet Request
        /// <summary>
        /// Método preenche "ClienteAutorizacao" com os dados contidos no DataRow
        /// </summary>
        /// <param name="dr">DataRow de clientes</param>
        /// <returns>Retorna um objeto "ClienteAutorizacao"</returns>
        private ClienteAutorizacao PreencherDataSetClienteAutorizacao(DataRow dr)
        {
            // Convert.ToString turns DBNull into an empty string, so a consent with no stored
            // response gets an empty JSONResponse. Convert.ToInt32 and Convert.ToDateTime throw on
            // DBNull, so those columns must be non-null.
            return new ClienteAutorizacao
            {
                ID = Convert.ToInt32(dr["CAID"]),
                LayoutAutorizacao = (LayoutConsignacao)EnumUtil.GetEnumByDefaultValue(Convert.ToString(dr["CATIPOAUTORIZ"]), typeof(LayoutConsignacao)),
                CPF = Convert.ToString(dr["CACPF"]),
                NomeCliente = Convert.ToString(dr["CANOMECLI"]),
                DataNascimento = Convert.ToDateTime(dr["CADTNASC"]),
                CPFRepresentanteLegal = Convert.ToString(dr["CAREPRLEGAL"]),
                Email = Convert.ToString(dr["CAEMAIL"]),
                DDD = Convert.ToString(dr["CADDD"]),
                Celular = Convert.ToString(dr["CACELULAR"]),
                Token = Convert.ToString(dr["CATOKEN"]),
                DataCadastro = Convert.ToDateTime(dr["CADTCAD"]),
                DataExpiracao = Convert.ToDateTime(dr["CADTEXP"]),
                JSONResponse = Convert.ToString(dr["CRJSON"])
            };
        }
        #endregion

        #endregion
    }
}
