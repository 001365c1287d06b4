/*
 * Looks up, pages through, creates and updates manager records through stored procedures, each
 * called with a positional object array whose order must match the procedure's parameters. Every
 * lookup that returns rows maps them through PreencherDataSetGerente. The list lookups return null
 * rather than an empty collection when nothing is found. Output values (the new code, the
 * description and the paginated total) are read back from the last element of the ref array after
 * the call. The paginated list and its count share one procedure and differ only by a flag, so
 * both must be called with identical filters to agree.
 */
using IXTEREN.Consig.DML;
using IXTEREN.Util;
using System;
using System.Data;

using AcessoTabelasJD = IXTEREN.Dados.AcessoTabelas;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherGerente : DispatcherBaseJD
    {
        #region Constantes

        /// <summary>
        /// PROC_GERENTE_CONSULTA_PAGINADA_USUARIO serves both the page query and the count query.
        /// </summary>
        private const string PROC_GERENTE_CONSULTA_CODIGO = "IXTEREN_SP_GERENTECONSULTA_CODIGO";
        private const string PROC_GERENTE_CONSULTA_DESCRICAO = "IXTEREN_SP_GERENTECONSULTA_DESCRICAO";
        private const string PROC_GERENTE_CONSULTA_CPF = "IXTEREN_SP_GERENTECONSULTA_CPF_V2";
        private const string PROC_GERENTE_CONSULTA_USUARIO = "IXTEREN_SP_GERENTECONSULTA_USUARIO";
        private const string PROC_GERENTE_INCLUIR = "IXTEREN_SP_GERENTEINCLUIR_V2";
        private const string PROC_GERENTE_ALTERAR = "IXTEREN_SP_GERENTEALTERAR";
        private const string PROC_GERENTE_ALTERARSTATUS = "IXTEREN_SP_GERENTE_ALTERARSTATUS";
        private const string PROC_GERENTE_CONSULTA_PAGINADA_USUARIO = "IXTEREN_SP_GERENTECONSULTA_PAG_USUARIO";
        private const string PROC_GERENTE_DATASET_CSV = "IXTEREN_SP_GERENTE_DATASET_CSV_V1";

        #endregion

        public DispatcherGerente()
        {            
        }

        /// <summary>
        /// Consulta informações da Gerente por código.
        /// </summary>
        /// <param name="pCodigoGerente">Código da gerente</param>
        public DML.Gerente ConsultarGerente_Codigo(int pCodigoGerente)
        {
            // Only the first row is mapped; any further rows for the same code are ignored, and
            // null comes back when there are none.
            DML.Gerente lGer = null;
            object[] lParms = new object[] { pCodigoGerente };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_GERENTE_CONSULTA_CODIGO, ref lParms);
            if (lRetorno.Tables.Count > 0 && lRetorno.Tables[0].Rows.Count > 0)
            {
                lGer = PreencherDataSetGerente(lRetorno.Tables[0].Rows[0]);
            }
            return lGer;
        }

        /// <summary>
        /// Consulta a descrição do Gerente por código.
        /// </summary>
        /// <param name="pCodigoGerente">Código da gerente</param>
        public string ConsultarDescricaoGerente(int pCodigoGerente)
        {
            string lDescGerente;
            // The last slot is filled with a string of 80 spaces before the call, and whatever
            // that slot holds afterwards is returned. The DataSet produced by the call is not
            // used.
            object[] lParms = new object[] { pCodigoGerente, string.Empty.PadLeft(80, ' ') };
            AcessoTabelasJD.ObterRegistros(PROC_GERENTE_CONSULTA_DESCRICAO, ref lParms);
            lDescGerente = Convert.ToString(lParms[lParms.Length - 1]);
            return lDescGerente;
        }

        /// <summary>
        /// Busca a Gerente pelo CPF.
        /// </summary>
        /// <param name="pCPF">CPF da Gerente.</param>
        /// <returns>Lista com as Gerente encontrados.</returns>
        public DML.Gerentes ConsultarGerente_CPF(string pCPF)
        {
            // Null, not an empty collection, is returned when no row matches, so callers must
            // null-check before iterating. Several rows are possible for one CPF.
            DML.Gerentes lGers = null;
            object[] lParms = new object[] { pCPF };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_GERENTE_CONSULTA_CPF, ref lParms);
            if (lRetorno.Tables.Count > 0 && lRetorno.Tables[0].Rows.Count > 0)
            {
                lGers = new DML.Gerentes();
                foreach (DataRow dr in lRetorno.Tables[0].Rows)
                {
                    lGers.Add(PreencherDataSetGerente(dr));
                }
            }
            return lGers;
        }

        /// <summary>
        /// Busca Gerente que o usuário tem acesso.
        /// </summary>
        /// <param name="pCodigoPromotora">Código da Promotora da Gerente</param>        
        /// <param name="pLoginUsuario">Login do Usuário.</param>        
        /// <param name="pSituacao">Situação do Gerente</param>
        /// <returns>Lista das gerentes encontradas.</returns>
        public DML.Gerentes ConsultarGerente_Usuario(int pCodigoPromotora, string pLoginUsuario, DML.TiposConsig.TipoSituacao pSituacao)
        {
            DML.Gerentes lGer = null;
            // The situation enum goes through DML.TiposConsig.ConverterTipoSituacao, the same
            // conversion AlterarStatus uses, so the procedure receives the converted value rather
            // than the enum itself.
            object[] lParms = new object[] { pCodigoPromotora, pLoginUsuario, DML.TiposConsig.ConverterTipoSituacao(pSituacao) };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_GERENTE_CONSULTA_USUARIO, ref lParms);
            if (lRetorno.Tables.Count > 0 && lRetorno.Tables[0].Rows.Count > 0)
            {
                lGer = new DML.Gerentes();
                foreach (DataRow dr in lRetorno.Tables[0].Rows)
                {
                    lGer.Add(PreencherDataSetGerente(dr));
                }
            }
            return lGer;
        }

        /// <summary>
        /// Realiza a inclusão da Gerente
        /// </summary>
        /// <param name="pGer">Gerente a ser incluída.</param>
        /// <returns>Identificar da Gerente gerado na inclusão</returns>
        public int IncluirGerente(DML.Gerente pGer)
        {
            // The inline comments name the procedure parameter each position feeds, but only the
            // order binds them, so a new field must sit in the same position as in the procedure.
            // A new manager is always sent as active ("S"). PromotoraGerente, EnderecoComercial,
            // TelefoneComercial, TelefoneCelular and DadosCadastro must be non-null, or building
            // the array throws.
            object[] lParms = new object[]
            {
                /*@GECODPROM	*/pGer.PromotoraGerente.Codigo,
                /*@GENOMEGER	*/pGer.NomeGerente,
                /*@GECPF	    */pGer.CPF,
                /*@GEATIVO	    */"S",
                /*@GENROCERT	*/pGer.NumeroCertificacao,
                /*@GECEPCOM,    */pGer.EnderecoComercial.CEP,
                /*@GEENDCOM	    */pGer.EnderecoComercial.Logradouro,
                /*@GENRENDCOM	*/pGer.EnderecoComercial.Numero,
                /*@GECMPLTOCOM	*/pGer.EnderecoComercial.Complemento,
                /*@GEBAICOM	    */pGer.EnderecoComercial.Bairro,
                /*@GECIDCOM	    */pGer.EnderecoComercial.Cidade,
                /*@GEUFCOM	    */pGer.EnderecoComercial.UF,
                /*@GEDDDCOM	    */pGer.TelefoneComercial.DDD,
                /*@GEFONECOM    */pGer.TelefoneComercial.NumeroTelefone,
                /*@GEDDDCEL	    */pGer.TelefoneCelular.DDD,
                /*@GEFONECEL    */pGer.TelefoneCelular.NumeroTelefone,
                /*@GEEMAIL	    */pGer.Email,
                /*@GEUSUCAD     */pGer.DadosCadastro.UsuarioInclusao,
                /*@CODINCLUIDO	*/0
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_GERENTE_INCLUIR, ref lParms);
            // The final 0 is a placeholder; the generated code is read back from that slot.
            return Convert.ToInt32(lParms[lParms.Length - 1]);
        }

        /// <summary>
        /// Realiza a alteração da Gerente
        /// </summary>
        /// <param name="pGer">Gerente a ser alterada.</param>
        public void AlterarGerente(DML.Gerente pGer)
        {
            // Same fields as the insert, but led by the manager code, without CPF, and with the
            // altering user instead of the creating one, so the CPF cannot be changed here.
            // GEATIVO is sent as "S" whatever pGer.Ativo holds; the situation is changed through
            // AlterarStatus.
            object[] lParms = new object[]
            {
                /*@GECODGER*/   pGer.Codigo,
                /*@GECODPROM*/  pGer.PromotoraGerente.Codigo,
                /*@GENOMEGER*/  pGer.NomeGerente,
                /*@GEATIVO*/    "S",
                /*@GENROCERT*/  pGer.NumeroCertificacao,
                /*@GECEPCOM,    */pGer.EnderecoComercial.CEP,
                /*@GEENDCOM*/   pGer.EnderecoComercial.Logradouro,
                /*@GENRENDCOM*/ pGer.EnderecoComercial.Numero,
                /*@GECMPLTOCOM*/pGer.EnderecoComercial.Complemento,
                /*@GEBAICOM*/   pGer.EnderecoComercial.Bairro,
                /*@GECIDCOM*/   pGer.EnderecoComercial.Cidade,
                /*@GEUFCOM*/    pGer.EnderecoComercial.UF,
                /*@GEDDDCOM*/   pGer.TelefoneComercial.DDD,
                /*@GEFONECOM*/  pGer.TelefoneComercial.NumeroTelefone,
                /*@GEDDDCEL*/   pGer.TelefoneCelular.DDD,
                /*@GEFONECEL*/  pGer.TelefoneCelular.NumeroTelefone,
                /*@GEEMAIL*/    pGer.Email,
                /*@GEUSUALT*/   pGer.DadosCadastro.UsuarioAlteracao
        };
            AcessoTabelasJD.ExecutarRequisicao(PROC_GERENTE_ALTERAR, ref lParms);
        }

        /// <summary>
        /// Alterar o status da Gerente.
        /// </summary>
        /// <param name="pCodigoGerente">Código da Gerente a ser alterado.</param>
        /// <param name="pStatus">Status do Gerente a ser alterado.</param>
        public void AlterarStatus(int pCodigoGerente, DML.TiposConsig.TipoSituacao pStatus)
        {
            // Sends only the code and the converted situation, so the status can change without
            // building a whole Gerente.
            object[] lParms= new object[]
            {
                /*@GECODGER	*/pCodigoGerente,
                /*@GEATIVO    */DML.TiposConsig.ConverterTipoSituacao(pStatus)
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_GERENTE_ALTERARSTATUS, ref lParms);
        }

        public DML.Gerentes ConsultarGerente_ListaPaginada(string pLoginUsuario, int pCodigo, string pFiltroNome, string pFiltroCidade, int pCodigoMatriz, int pCodigoPromotora, string pStatus, int pStartRow, int pMaxRows)
        {
            DML.Gerentes lGers = null;
            // The eighth value is "N" here and "S" in ConsultarGerente_QtdListaPaginada. This call
            // reads rows from the DataSet, with pStartRow and pMaxRows passed for the page, while
            // the trailing 0 fills the slot the count call reads. Returns null for an empty page.
            object[] lParms = new object[] { pLoginUsuario, pCodigo, pFiltroNome, pFiltroCidade, pCodigoMatriz, pCodigoPromotora, pStatus, "N", pStartRow, pMaxRows, 0  };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_GERENTE_CONSULTA_PAGINADA_USUARIO, ref lParms);
            if (lRetorno.Tables.Count > 0 && lRetorno.Tables[0].Rows.Count > 0)
            {
                lGers = new DML.Gerentes();
                foreach (DataRow dr in lRetorno.Tables[0].Rows)
                {
                    lGers.Add(PreencherDataSetGerente(dr));
                }
            }
            return lGers;
        }

        public int ConsultarGerente_QtdListaPaginada(string pLoginUsuario, int pCodigo, string pFiltroNome, string pFiltroCidade, int pCodigoMatriz, int pCodigoPromotora, string pStatus)
        {
            // Same filters as the page query, with the flag "S" and start row and page size as 0;
            // the total is taken from the last slot. A pager must pass identical filter values to
            // both methods. Example: a total of 45 with pMaxRows 10 gives five pages.
            object[] lParms = new object[] { pLoginUsuario, pCodigo, pFiltroNome, pFiltroCidade, pCodigoMatriz, pCodigoPromotora, pStatus, "S", 0, 0, 0 };
            AcessoTabelasJD.ExecutarRequisicao(PROC_GERENTE_CONSULTA_PAGINADA_USUARIO, ref lParms);
            return Convert.ToInt32(lParms[lParms.Length - 1]);
        }

        #region Funções privadas de Conversão
        private DML.Gerente PreencherDataSetGerente(DataRow dr)
        {
            // Initializers written without new (PromotoraGerente, EnderecoComercial,
            // TelefoneComercial, TelefoneCelular, DadosCadastro) set properties on objects the
            // Gerente must already hold, so a null one makes the mapping throw. Both codes pass
            // through Caracter.StrZ with 6. Ativo is true only when GEATIVO equals
            // Constantes.CondicaoSim. A database null in GEDTCAD or GEDTALT makes
            // Convert.ToDateTime throw.
            DML.Gerente lGer = new DML.Gerente()
            {
                PromotoraGerente = { Codigo = Caracter.StrZ(Convert.ToString(dr["GECODPROM"]), 6) },
                Codigo = Caracter.StrZ(Convert.ToString(dr["GECODGER"]), 6),
                NomeGerente = Convert.ToString(dr["GENOMEGER"]),
                CPF = Convert.ToString(dr["GECPF"]),
                NumeroCertificacao = Convert.ToString(dr["GENROCERT"]),
                EnderecoComercial = 
                    {
                        CEP = Convert.ToString(dr["GECEPCOM"]),
                        Logradouro = Convert.ToString(dr["GEENDCOM"]),
                        Numero = Convert.ToString(dr["GENRENDCOM"]),
                        Complemento = Convert.ToString(dr["GECMPLTOCOM"]),
                        Bairro = Convert.ToString(dr["GEBAICOM"]),
                        Cidade = Convert.ToString(dr["GECIDCOM"]),
                        UF = Convert.ToString(dr["GEUFCOM"])
                    },
                    TelefoneComercial =
                    {
                        DDD = Convert.ToString(dr["GEDDDCOM"]),
                        NumeroTelefone = Convert.ToString(dr["GEFONECOM"])
                    },
                    TelefoneCelular =
                    {
                        DDD = Convert.ToString(dr["GEDDDCEL"]),
                        NumeroTelefone = Convert.ToString(dr["GEFONECEL"])
                    },
                Email = Convert.ToString(dr["GEEMAIL"]),
                Ativo = Convert.ToString(dr["GEATIVO"]) == Constantes.CondicaoSim,
                DadosCadastro =
                {
                    DataDeCadastro = Convert.ToDateTime(dr["GEDTCAD"]),
                    UsuarioInclusao = Convert.ToString(dr["GEUSUCAD"]),
                    DataDeAlteracao = Convert.ToDateTime(dr["GEDTALT"]),
                    UsuarioAlteracao = Convert.ToString(dr["GEUSUALT"])
                }
            };
            return lGer;
        }
        #endregion

        /// <summary>
        /// Monta o dataset do CSV de acordo com o login
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            // Returns the procedure's DataSet with no mapping, so callers get its columns exactly
            // as the procedure yields them.
            object[] lParms = new object[] { pLoginUsuario };
            return AcessoTabelasJD.ObterRegistros(PROC_GERENTE_DATASET_CSV, ref lParms);
        }

    }
}
