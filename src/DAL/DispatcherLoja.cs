using IXTEREN.Consig.DML;
using IXTEREN.Util;
using System;
using System.Data;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Data access for stores (lojas); parameter arrays are positional and must match each
    /// procedure's order, and trailing output slots are read back after the call.
    /// </summary>
    internal class DispatcherLoja : DispatcherBaseJD
    {
        #region Constantes

        private const string PROC_LOJA_CONSULTA_CODIGO = "IXTEREN_SP_LOJACONSULTA_CODIGO_V1";
        private const string PROC_LOJA_CONSULTA_DESCRICAO = "IXTEREN_SP_LOJACONSULTA_DESCRICAO_V1";
        private const string PROC_LOJA_CONSULTA_CNPJ = "IXTEREN_SP_LOJACONSULTA_CNPJ_V1";
        private const string PROC_LOJA_CONSULTA_RETENCAO_PROPRIA = "IXTEREN_SP_LOJACONSULTA_RETENCAO_PROPRIA_V1";
        private const string PROC_LOJA_CONSULTA_USUARIO = "IXTEREN_SP_LOJACONSULTA_USUARIO_V1";
        private const string PROC_LOJA_CONSULTA_PRODUTOS_OPERADOR = "IXTEREN_SP_LOJACONSULTA_PRODUTOS_OPERADOR_V1";
        private const string PROC_LOJA_CONSULTA_PRODUTOS_USUARIO = "IXTEREN_SP_LOJACONSULTA_PRODUTOS_USUARIO_V1";
        private const string PROC_LOJA_INCLUIR = "IXTEREN_SP_LOJAINCLUIR_V1";
        private const string PROC_LOJA_ALTERAR = "IXTEREN_SP_LOJAALTERAR_V1";
        private const string PROC_LOJA_ALTERARSTATUS = "IXTEREN_SP_LOJA_ALTERARSTATUS_V1";
        private const string PROC_LOJA_CONSULTA_PAGINADA_USUARIO = "IXTEREN_SP_LOJACONSULTA_PAG_USUARIO_V1";
        private const string PROC_LOJA_DATASET_CSV = "IXTEREN_SP_LOJA_DATASET_CSV_V1";

        #endregion

        public DispatcherLoja()
        {
        }

        #region Consultas

        /// <summary>
        /// Consulta a Loja por código. Null when no store has the code; only the first row is
        /// mapped.
        /// </summary>
        /// <param name="pCodigoLoja">Código da loja</param>
        public Loja ConsultarLoja_Codigo(int pCodigoLoja)
        {
            Loja lLoja = null;
            object[] lParms = new object[] { pCodigoLoja };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_LOJA_CONSULTA_CODIGO, ref lParms);
            if (lRetorno.Tables.Count > 0 && lRetorno.Tables[0].Rows.Count > 0)
            {
                lLoja = PreencherDataSetLoja(lRetorno.Tables[0].Rows[0]);
            }
            return lLoja;
        }

        /// <summary>
        /// Consulta a descrição da Loja por código.
        /// </summary>
        /// <param name="pCodigoLoja">Código da loja</param>
        public string ConsultarDescricaoLoja(int pCodigoLoja)
        {
            // The second value is an 80-space string that reserves room for the description the
            // procedure writes back into the last slot.
            object[] lParms = new object[] { pCodigoLoja, string.Empty.PadLeft(80, ' ') };
            AcessoTabelasJD.ObterRegistros(PROC_LOJA_CONSULTA_DESCRICAO, ref lParms);
            return Convert.ToString(lParms[lParms.Length - 1]);
        }

        /// <summary>
        /// Busca as Lojas pelo CNPJ. Null, not an empty list, when nothing matches.
        /// </summary>
        /// <param name="pCNPJ">CNPJ da loja</param>
        public Lojas ConsultarLoja_CNPJ(string pCNPJ)
        {
            object[] lParms = new object[] { pCNPJ };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_LOJA_CONSULTA_CNPJ, ref lParms);
            return PreencherListaLojas(lRetorno);
        }

        /// <summary>
        /// Lojas da promotora cujo tipo de retenção é próprio. Null when there is none.
        /// </summary>
        /// <param name="pCodigoPromotora">Código da promotora</param>
        public Lojas ConsultarLojasRetencaoPropria(int pCodigoPromotora)
        {
            // The retention type is sent as its stored code, the same one written on insert.
            object[] lParms = new object[] { pCodigoPromotora, TiposConsig.ConverterTipoRetencaoLoja(TiposConsig.TipoRetencaoLoja.Propria) };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_LOJA_CONSULTA_RETENCAO_PROPRIA, ref lParms);
            return PreencherListaLojas(lRetorno);
        }

        /// <summary>
        /// Busca as Lojas que o usuário tem acesso.
        /// </summary>
        /// <param name="pCodigoOperador">Código do operador da loja</param>
        /// <param name="pLoginUsuario">Login do Usuário.</param>
        /// <param name="pSituacao">Situação da loja</param>
        public Lojas ConsultarLoja_Usuario(int pCodigoOperador, string pLoginUsuario, TiposConsig.TipoSituacao pSituacao)
        {
            object[] lParms = new object[] { pCodigoOperador, pLoginUsuario, TiposConsig.ConverterTipoSituacao(pSituacao) };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_LOJA_CONSULTA_USUARIO, ref lParms);
            return PreencherListaLojas(lRetorno);
        }

        /// <summary>
        /// Lojas do operador que possuem produtos vinculados, dentro do acesso do usuário.
        /// </summary>
        public Lojas ConsultarLojaProdutos_Operador(int pCodigoOperador, string pLoginUsuario)
        {
            object[] lParms = new object[] { pCodigoOperador, pLoginUsuario };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_LOJA_CONSULTA_PRODUTOS_OPERADOR, ref lParms);
            return PreencherListaLojas(lRetorno);
        }

        /// <summary>
        /// Lojas com produtos vinculados que o usuário acessa, filtradas pela promotora.
        /// </summary>
        public Lojas ConsultarLojaProdutos_Usuario(string pLoginUsuario, int pCodigoPromotora)
        {
            object[] lParms = new object[] { pLoginUsuario, pCodigoPromotora };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_LOJA_CONSULTA_PRODUTOS_USUARIO, ref lParms);
            return PreencherListaLojas(lRetorno);
        }

        #endregion

        #region Operações no Banco

        /// <summary>
        /// Realiza a inclusão da Loja
        /// </summary>
        /// <param name="pLoja">Loja a ser incluída.</param>
        /// <returns>Código da Loja gerado na inclusão</returns>
        public int IncluirLoja(Loja pLoja)
        {
            // A new store is always created active ("S"). Flags go as "S"/"N"; the final 0
            // receives the generated code.
            object[] lParms = new object[]
            {
                /*@LOCODOPE     */pLoja.OperadorLoja.Codigo,
                /*@LONOMELOJA   */pLoja.NomeLoja,
                /*@LOTPPESSOA   */TiposConsig.ConverterTipoPessoa(pLoja.TipoPessoa),
                /*@LOCNPJ       */pLoja.CNPJ,
                /*@LOPORTE      */pLoja.Porte,
                /*@LOSITCAD     */pLoja.SituacaoCadastral,
                /*@LOOBS        */pLoja.Observacao,
                /*@LOCEPCOM     */pLoja.EnderecoComercial.CEP,
                /*@LOENDCOM     */pLoja.EnderecoComercial.Logradouro,
                /*@LONRENDCOM   */pLoja.EnderecoComercial.Numero,
                /*@LOCMPLTOCOM  */pLoja.EnderecoComercial.Complemento,
                /*@LOBAICOM     */pLoja.EnderecoComercial.Bairro,
                /*@LOCIDCOM     */pLoja.EnderecoComercial.Cidade,
                /*@LOUFCOM      */pLoja.EnderecoComercial.UF,
                /*@LODDDCOM     */pLoja.TelefoneComercial.DDD,
                /*@LOFONECOM    */pLoja.TelefoneComercial.NumeroTelefone,
                /*@LODDDCEL     */pLoja.TelefoneCelular.DDD,
                /*@LOFONECEL    */pLoja.TelefoneCelular.NumeroTelefone,
                /*@LOEMAIL      */pLoja.Email,
                /*@LOATIVO      */"S",
                /*@LONOMEBENEF  */pLoja.NomeBeneficiario,
                /*@LOCGCBENEF   */pLoja.CGCBeneficiario,
                /*@LONRBCO      */pLoja.NumeroBanco,
                /*@LONRAGE      */pLoja.NumeroAgencia,
                /*@LOAGEDV      */pLoja.NumeroDVAgencia,
                /*@LONRCONTA    */pLoja.NumeroConta,
                /*@LOCONTADV    */pLoja.NumeroDVConta,
                /*@LOSCORE      */pLoja.PossuiAcessoScore ? "S" : "N",
                /*@LOCODPLANO   */pLoja.CodigoPlano,
                /*@LOBALCAO     */pLoja.LojaBalcao ? "S" : "N",
                /*@LOBLOQNP     */pLoja.BloqueiaNaoPerturbe ? "S" : "N",
                /*@LOTPRET      */TiposConsig.ConverterTipoRetencaoLoja(pLoja.TipoRetencao),
                /*@LOCODLOJARET */pLoja.CodigoLojaRetencao,
                /*@LOCRECI      */pLoja.CRECI,
                /*@LOUSUCAD     */pLoja.DadosCadastro.UsuarioInclusao,
                /*@CODINCLUIDO  */0
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_LOJA_INCLUIR, ref lParms);
            // Returns the generated code written back into the last parameter.
            return Convert.ToInt32(lParms[lParms.Length - 1]);
        }

        /// <summary>
        /// Realiza a alteração da Loja. Person type and CNPJ are not part of the array, so an
        /// update never changes them; the situation is changed only through AlterarStatus.
        /// </summary>
        /// <param name="pLoja">Loja a ser alterada.</param>
        public void AlterarLoja(Loja pLoja)
        {
            object[] lParms = new object[]
            {
                /*@LOCODLOJA    */pLoja.Codigo,
                /*@LOCODOPE     */pLoja.OperadorLoja.Codigo,
                /*@LONOMELOJA   */pLoja.NomeLoja,
                /*@LOPORTE      */pLoja.Porte,
                /*@LOSITCAD     */pLoja.SituacaoCadastral,
                /*@LOOBS        */pLoja.Observacao,
                /*@LOCEPCOM     */pLoja.EnderecoComercial.CEP,
                /*@LOENDCOM     */pLoja.EnderecoComercial.Logradouro,
                /*@LONRENDCOM   */pLoja.EnderecoComercial.Numero,
                /*@LOCMPLTOCOM  */pLoja.EnderecoComercial.Complemento,
                /*@LOBAICOM     */pLoja.EnderecoComercial.Bairro,
                /*@LOCIDCOM     */pLoja.EnderecoComercial.Cidade,
                /*@LOUFCOM      */pLoja.EnderecoComercial.UF,
                /*@LODDDCOM     */pLoja.TelefoneComercial.DDD,
                /*@LOFONECOM    */pLoja.TelefoneComercial.NumeroTelefone,
                /*@LODDDCEL     */pLoja.TelefoneCelular.DDD,
                /*@LOFONECEL    */pLoja.TelefoneCelular.NumeroTelefone,
                /*@LOEMAIL      */pLoja.Email,
                /*@LONOMEBENEF  */pLoja.NomeBeneficiario,
                /*@LOCGCBENEF   */pLoja.CGCBeneficiario,
                /*@LONRBCO      */pLoja.NumeroBanco,
                /*@LONRAGE      */pLoja.NumeroAgencia,
                /*@LOAGEDV      */pLoja.NumeroDVAgencia,
                /*@LONRCONTA    */pLoja.NumeroConta,
                /*@LOCONTADV    */pLoja.NumeroDVConta,
                /*@LOSCORE      */pLoja.PossuiAcessoScore ? "S" : "N",
                /*@LOCODPLANO   */pLoja.CodigoPlano,
                /*@LOBALCAO     */pLoja.LojaBalcao ? "S" : "N",
                /*@LOBLOQNP     */pLoja.BloqueiaNaoPerturbe ? "S" : "N",
                /*@LOTPRET      */TiposConsig.ConverterTipoRetencaoLoja(pLoja.TipoRetencao),
                /*@LOCODLOJARET */pLoja.CodigoLojaRetencao,
                /*@LOCRECI      */pLoja.CRECI,
                /*@LOUSUALT     */pLoja.DadosCadastro.UsuarioAlteracao
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_LOJA_ALTERAR, ref lParms);
        }

        /// <summary>
        /// Alterar o status da Loja.
        /// </summary>
        /// <param name="pCodigoLoja">Código da Loja a ser alterada.</param>
        /// <param name="pStatus">Status da Loja.</param>
        public void AlterarStatus(int pCodigoLoja, TiposConsig.TipoSituacao pStatus)
        {
            object[] lParms = new object[]
            {
                /*@LOCODLOJA    */pCodigoLoja,
                /*@LOATIVO      */TiposConsig.ConverterTipoSituacao(pStatus)
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_LOJA_ALTERARSTATUS, ref lParms);
        }

        #endregion

        #region Paginação

        /// <summary>
        /// Shares its procedure with ConsultarLoja_QtdListaPaginada; the "N" flag asks for the
        /// rows of one page starting at pStartRow with up to pMaxRows. Returns null when the page
        /// is empty.
        /// </summary>
        public Lojas ConsultarLoja_ListaPaginada(string pLoginUsuario, int pCodigo, string pCpfCnpj, string pFiltroNome, string pFiltroCidade, string pCodigoMatriz, string pCodigoPromotora, string pCodigoGerente, string pCodigoOperador, string pStatus, int pStartRow, int pMaxRows)
        {
            object[] lParms = new object[] { pLoginUsuario, pCodigo, pCpfCnpj, pFiltroNome, pFiltroCidade,
                                             pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pCodigoOperador,
                                             pStatus, "N", pStartRow, pMaxRows, 0 };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_LOJA_CONSULTA_PAGINADA_USUARIO, ref lParms);
            return PreencherListaLojas(lRetorno);
        }

        public int ConsultarLoja_QtdListaPaginada(string pLoginUsuario, int pCodigo, string pCpfCnpj, string pFiltroNome, string pFiltroCidade, string pCodigoMatriz, string pCodigoPromotora, string pCodigoGerente, string pCodigoOperador, string pStatus)
        {
            // Same parameters with the flag set to "S" and paging values zeroed, so the procedure
            // returns only the total in the last slot.
            object[] lParms = new object[] { pLoginUsuario, pCodigo, pCpfCnpj, pFiltroNome, pFiltroCidade,
                                             pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pCodigoOperador,
                                             pStatus, "S", 0, 0, 0 };
            AcessoTabelasJD.ExecutarRequisicao(PROC_LOJA_CONSULTA_PAGINADA_USUARIO, ref lParms);
            return Convert.ToInt32(lParms[lParms.Length - 1]);
        }

        #endregion

        /// <summary>
        /// Monta o dataset do CSV de acordo com o login
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            // Returns the raw DataSet so the caller builds the CSV from whatever columns the
            // procedure yields for this login.
            object[] lParms = new object[] { pLoginUsuario };
            return AcessoTabelasJD.ObterRegistros(PROC_LOJA_DATASET_CSV, ref lParms);
        }

        #region Funções privadas de Conversão

        /// <summary>
        /// Null, not an empty list, when the first table has no rows.
        /// </summary>
        private Lojas PreencherListaLojas(DataSet pRetorno)
        {
            Lojas lLojas = null;
            if (pRetorno.Tables.Count > 0 && pRetorno.Tables[0].Rows.Count > 0)
            {
                lLojas = new Lojas();
                foreach (DataRow dr in pRetorno.Tables[0].Rows)
                {
                    lLojas.Add(PreencherDataSetLoja(dr));
                }
            }
            return lLojas;
        }

        /// <summary>
        /// Codes are padded to six characters by StrZ. Convert.ToDateTime on the registration
        /// and change dates throws if either column is DBNull.
        /// </summary>
        private Loja PreencherDataSetLoja(DataRow dr)
        {
            Loja lLoja = new Loja();
            lLoja.OperadorLoja.Codigo = Caracter.StrZ(Convert.ToString(dr["LOCODOPE"]), 6);
            lLoja.Codigo = Caracter.StrZ(Convert.ToString(dr["LOCODLOJA"]), 6);
            lLoja.NomeLoja = Convert.ToString(dr["LONOMELOJA"]);
            lLoja.TipoPessoa = TiposConsig.ConverterTipoPessoa(Convert.ToString(dr["LOTPPESSOA"]));
            lLoja.CNPJ = Convert.ToString(dr["LOCNPJ"]);
            lLoja.Porte = Convert.ToString(dr["LOPORTE"]);
            lLoja.SituacaoCadastral = Convert.ToString(dr["LOSITCAD"]);
            lLoja.Observacao = Convert.ToString(dr["LOOBS"]);
            lLoja.EnderecoComercial.TipoEndereco = TiposConsig.TipoEndereco.Comercial;
            lLoja.EnderecoComercial.CEP = Convert.ToString(dr["LOCEPCOM"]);
            lLoja.EnderecoComercial.Logradouro = Convert.ToString(dr["LOENDCOM"]);
            lLoja.EnderecoComercial.Numero = Convert.ToString(dr["LONRENDCOM"]);
            lLoja.EnderecoComercial.Complemento = Convert.ToString(dr["LOCMPLTOCOM"]);
            lLoja.EnderecoComercial.Bairro = Convert.ToString(dr["LOBAICOM"]);
            lLoja.EnderecoComercial.Cidade = Convert.ToString(dr["LOCIDCOM"]);
            lLoja.EnderecoComercial.UF = Convert.ToString(dr["LOUFCOM"]);
            lLoja.TelefoneComercial.DDD = Convert.ToString(dr["LODDDCOM"]);
            lLoja.TelefoneComercial.NumeroTelefone = Convert.ToString(dr["LOFONECOM"]);
            lLoja.TelefoneCelular.DDD = Convert.ToString(dr["LODDDCEL"]);
            lLoja.TelefoneCelular.NumeroTelefone = Convert.ToString(dr["LOFONECEL"]);
            lLoja.Email = Convert.ToString(dr["LOEMAIL"]);
            // Active only when the column equals Constantes.CondicaoSim exactly.
            lLoja.Ativo = Convert.ToString(dr["LOATIVO"]) == Constantes.CondicaoSim;
            lLoja.NomeBeneficiario = Convert.ToString(dr["LONOMEBENEF"]);
            lLoja.CGCBeneficiario = Convert.ToString(dr["LOCGCBENEF"]);
            lLoja.NumeroBanco = Convert.ToString(dr["LONRBCO"]);
            lLoja.NumeroAgencia = Convert.ToString(dr["LONRAGE"]);
            lLoja.NumeroDVAgencia = Convert.ToString(dr["LOAGEDV"]);
            lLoja.NumeroConta = Convert.ToString(dr["LONRCONTA"]);
            lLoja.NumeroDVConta = Convert.ToString(dr["LOCONTADV"]);
            lLoja.PossuiAcessoScore = Convert.ToString(dr["LOSCORE"]) == Constantes.CondicaoSim;
            lLoja.CodigoPlano = Convert.ToInt32(dr["LOCODPLANO"]);
            lLoja.LojaBalcao = Convert.ToString(dr["LOBALCAO"]) == Constantes.CondicaoSim;
            lLoja.BloqueiaNaoPerturbe = Convert.ToString(dr["LOBLOQNP"]) == Constantes.CondicaoSim;
            lLoja.TipoRetencao = TiposConsig.ConverterTipoRetencaoLoja(Convert.ToString(dr["LOTPRET"]));
            lLoja.CodigoLojaRetencao = Convert.ToInt32(dr["LOCODLOJARET"]);
            lLoja.CRECI = Convert.ToInt32(dr["LOCRECI"]);
            lLoja.DadosCadastro.DataDeCadastro = Convert.ToDateTime(dr["LODTCAD"]);
            lLoja.DadosCadastro.UsuarioInclusao = Convert.ToString(dr["LOUSUCAD"]);
            lLoja.DadosCadastro.DataDeAlteracao = Convert.ToDateTime(dr["LODTALT"]);
            lLoja.DadosCadastro.UsuarioAlteracao = Convert.ToString(dr["LOUSUALT"]);
            return lLoja;
        }

        #endregion
    }
}
