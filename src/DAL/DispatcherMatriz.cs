using IXTEREN.Consig.DML;
using IXTEREN.Util;
using IXTEREN.Util.DAL;
using System;
using System.Data;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Data access for head offices (matrizes); parameter arrays are positional and must match
    /// each procedure's order, and trailing output slots are read back after the call.
    /// </summary>
    internal class DispatcherMatriz : DispatcherBaseJD, IDspMatriz
    {
        #region Constantes

        private const string PROC_MATRIZ_CONSULTA_CODIGO = "IXTEREN_SP_MATRIZCONSULTA_CODIGO_V1";
        private const string PROC_MATRIZ_CONSULTA_DESCRICAO = "IXTEREN_SP_MATRIZCONSULTA_DESCRICAO_V1";
        private const string PROC_MATRIZ_CONSULTA_OPERADOR = "IXTEREN_SP_MATRIZCONSULTA_OPERADOR_V1";
        private const string PROC_MATRIZ_CONSULTA_PROMOTORA = "IXTEREN_SP_MATRIZCONSULTA_PROMOTORA_V1";
        private const string PROC_MATRIZ_CONSULTA_CNPJ = "IXTEREN_SP_MATRIZCONSULTA_CNPJ_V1";
        private const string PROC_MATRIZ_CONSULTA_USUARIO = "IXTEREN_SP_MATRIZCONSULTA_USUARIO_V1";
        private const string PROC_MATRIZ_INCLUIR = "IXTEREN_SP_MATRIZINCLUIR_V1";
        private const string PROC_MATRIZ_ALTERAR = "IXTEREN_SP_MATRIZALTERAR_V1";
        private const string PROC_MATRIZ_ALTERARSTATUS = "IXTEREN_SP_MATRIZ_ALTERARSTATUS_V1";
        private const string PROC_MATRIZ_CONSULTA_PAGINADA_USUARIO = "IXTEREN_SP_MATRIZCONSULTA_PAG_USUARIO_V1";
        private const string PROC_MATRIZ_DATASET_CSV = "IXTEREN_SP_MATRIZ_DATASET_CSV_V1";

        #endregion

        public DispatcherMatriz()
        {
        }

        #region Consultas

        /// <summary>
        /// Consulta a Matriz por código. Null when no head office has the code; only the first
        /// row is mapped.
        /// </summary>
        /// <param name="pCodigoMatriz">Código da matriz</param>
        public Matriz ConsultarMatriz_Codigo(int pCodigoMatriz)
        {
            object[] lParms = new object[] { pCodigoMatriz };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_MATRIZ_CONSULTA_CODIGO, ref lParms);
            return PreencherMatriz(lRetorno);
        }

        /// <summary>
        /// Consulta a descrição da Matriz por código.
        /// </summary>
        /// <param name="pCodigoMatriz">Código da matriz</param>
        public string ConsultarDescricaoMatriz(int pCodigoMatriz)
        {
            // The second value is an 80-space string that reserves room for the description the
            // procedure writes back into the last slot.
            object[] lParms = new object[] { pCodigoMatriz, string.Empty.PadLeft(80, ' ') };
            AcessoTabelasJD.ObterRegistros(PROC_MATRIZ_CONSULTA_DESCRICAO, ref lParms);
            return Convert.ToString(lParms[lParms.Length - 1]);
        }

        /// <summary>
        /// Matriz à qual o operador pertence (operador → gerente → promotora → matriz). Null
        /// when not found.
        /// </summary>
        /// <param name="pCodigoOperador">Código do operador</param>
        public Matriz ConsultarMatriz_Operador(int pCodigoOperador)
        {
            object[] lParms = new object[] { pCodigoOperador };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_MATRIZ_CONSULTA_OPERADOR, ref lParms);
            return PreencherMatriz(lRetorno);
        }

        /// <summary>
        /// Matriz da promotora. Null when not found.
        /// </summary>
        /// <param name="pCodigoPromotora">Código da promotora</param>
        public Matriz ConsultarMatriz_Promotora(int pCodigoPromotora)
        {
            object[] lParms = new object[] { pCodigoPromotora };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_MATRIZ_CONSULTA_PROMOTORA, ref lParms);
            return PreencherMatriz(lRetorno);
        }

        /// <summary>
        /// Busca as Matrizes pelo CNPJ. Null, not an empty list, when nothing matches.
        /// </summary>
        /// <param name="pCNPJ">CNPJ da matriz</param>
        public Matrizes ConsultarMatriz_CNPJ(string pCNPJ)
        {
            object[] lParms = new object[] { pCNPJ };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_MATRIZ_CONSULTA_CNPJ, ref lParms);
            return PreencherListaMatrizes(lRetorno);
        }

        /// <summary>
        /// Busca as Matrizes que o usuário tem acesso, na situação informada.
        /// </summary>
        /// <param name="pLoginUsuario">Login do Usuário.</param>
        /// <param name="pSituacao">Situação da matriz</param>
        public Matrizes ConsultarMatriz_Usuario(string pLoginUsuario, TiposConsig.TipoSituacao pSituacao)
        {
            object[] lParms = new object[] { pLoginUsuario, TiposConsig.ConverterTipoSituacao(pSituacao) };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_MATRIZ_CONSULTA_USUARIO, ref lParms);
            return PreencherListaMatrizes(lRetorno);
        }

        #endregion

        #region Operações no Banco

        /// <summary>
        /// Realiza a inclusão da Matriz
        /// </summary>
        /// <param name="pMatriz">Matriz a ser incluída.</param>
        /// <returns>Código da Matriz gerado na inclusão</returns>
        public int IncluirMatriz(Matriz pMatriz)
        {
            // A new head office is always created active ("S"); the final 0 receives the
            // generated code.
            object[] lParms = new object[]
            {
                /*@MANOMEMAT        */pMatriz.NomeMatriz,
                /*@MACNPJ           */pMatriz.CNPJ,
                /*@MACEPCOM         */pMatriz.EnderecoComercial.CEP,
                /*@MAENDCOM         */pMatriz.EnderecoComercial.Logradouro,
                /*@MANRENDCOM       */pMatriz.EnderecoComercial.Numero,
                /*@MACMPLTOCOM      */pMatriz.EnderecoComercial.Complemento,
                /*@MABAICOM         */pMatriz.EnderecoComercial.Bairro,
                /*@MACIDCOM         */pMatriz.EnderecoComercial.Cidade,
                /*@MAUFCOM          */pMatriz.EnderecoComercial.UF,
                /*@MADDDCOM         */pMatriz.TelefoneComercial.DDD,
                /*@MAFONECOM        */pMatriz.TelefoneComercial.NumeroTelefone,
                /*@MADDDCEL         */pMatriz.TelefoneCelular.DDD,
                /*@MAFONECEL        */pMatriz.TelefoneCelular.NumeroTelefone,
                /*@MAEMAIL          */pMatriz.Email,
                /*@MAATIVO          */"S",
                /*@MASEPPRODLOJA    */pMatriz.SeparaProdutosPorLoja ? "S" : "N",
                /*@MANRBCO          */pMatriz.NumeroBanco,
                /*@MANRAGE          */pMatriz.NumeroAgencia,
                /*@MANRCONTA        */pMatriz.NumeroConta,
                /*@MACONTADV        */pMatriz.DVConta,
                /*@MAJ17USER        */pMatriz.J17Usuario,
                /*@MAJ17SENHA       */pMatriz.J17Senha,
                /*@MAJ17IDCOMP      */pMatriz.J17IDCompany,
                /*@MAUSUCAD         */pMatriz.DadosCadastro.UsuarioInclusao,
                /*@CODINCLUIDO      */0
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MATRIZ_INCLUIR, ref lParms);
            // Returns the generated code written back into the last parameter.
            return Convert.ToInt32(lParms[lParms.Length - 1]);
        }

        /// <summary>
        /// Realiza a alteração da Matriz. CNPJ is not part of the array, so an update never
        /// changes it; the situation is changed only through AlterarStatus.
        /// </summary>
        /// <param name="pMatriz">Matriz a ser alterada.</param>
        public void AlterarMatriz(Matriz pMatriz)
        {
            object[] lParms = new object[]
            {
                /*@MACODMAT         */pMatriz.Codigo,
                /*@MANOMEMAT        */pMatriz.NomeMatriz,
                /*@MACEPCOM         */pMatriz.EnderecoComercial.CEP,
                /*@MAENDCOM         */pMatriz.EnderecoComercial.Logradouro,
                /*@MANRENDCOM       */pMatriz.EnderecoComercial.Numero,
                /*@MACMPLTOCOM      */pMatriz.EnderecoComercial.Complemento,
                /*@MABAICOM         */pMatriz.EnderecoComercial.Bairro,
                /*@MACIDCOM         */pMatriz.EnderecoComercial.Cidade,
                /*@MAUFCOM          */pMatriz.EnderecoComercial.UF,
                /*@MADDDCOM         */pMatriz.TelefoneComercial.DDD,
                /*@MAFONECOM        */pMatriz.TelefoneComercial.NumeroTelefone,
                /*@MADDDCEL         */pMatriz.TelefoneCelular.DDD,
                /*@MAFONECEL        */pMatriz.TelefoneCelular.NumeroTelefone,
                /*@MAEMAIL          */pMatriz.Email,
                /*@MASEPPRODLOJA    */pMatriz.SeparaProdutosPorLoja ? "S" : "N",
                /*@MANRBCO          */pMatriz.NumeroBanco,
                /*@MANRAGE          */pMatriz.NumeroAgencia,
                /*@MANRCONTA        */pMatriz.NumeroConta,
                /*@MACONTADV        */pMatriz.DVConta,
                /*@MAJ17USER        */pMatriz.J17Usuario,
                /*@MAJ17SENHA       */pMatriz.J17Senha,
                /*@MAJ17IDCOMP      */pMatriz.J17IDCompany,
                /*@MAUSUALT         */pMatriz.DadosCadastro.UsuarioAlteracao
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MATRIZ_ALTERAR, ref lParms);
        }

        /// <summary>
        /// Alterar o status da Matriz.
        /// </summary>
        /// <param name="pCodigoMatriz">Código da Matriz a ser alterada.</param>
        /// <param name="pStatus">Status da Matriz.</param>
        public void AlterarStatus(int pCodigoMatriz, TiposConsig.TipoSituacao pStatus)
        {
            object[] lParms = new object[]
            {
                /*@MACODMAT     */pCodigoMatriz,
                /*@MAATIVO      */TiposConsig.ConverterTipoSituacao(pStatus)
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MATRIZ_ALTERARSTATUS, ref lParms);
        }

        #endregion

        #region Paginação

        /// <summary>
        /// Shares its procedure with ConsultarMatriz_QtdListaPaginada; the "N" flag asks for the
        /// rows of one page starting at pStartRow with up to pMaxRows. Returns null when the page
        /// is empty.
        /// </summary>
        public Matrizes ConsultarMatriz_ListaPaginada(string pLoginUsuario, int pCodigo, string pFiltroNome, string pFiltroCidade, int pStartRow, int pMaxRows)
        {
            object[] lParms = new object[] { pLoginUsuario, pCodigo, pFiltroNome, pFiltroCidade, "N", pStartRow, pMaxRows, 0 };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_MATRIZ_CONSULTA_PAGINADA_USUARIO, ref lParms);
            return PreencherListaMatrizes(lRetorno);
        }

        public int ConsultarMatriz_QtdListaPaginada(string pLoginUsuario, int pCodigo, string pFiltroNome, string pFiltroCidade)
        {
            // Same parameters with the flag set to "S" and paging values zeroed, so the procedure
            // returns only the total in the last slot.
            object[] lParms = new object[] { pLoginUsuario, pCodigo, pFiltroNome, pFiltroCidade, "S", 0, 0, 0 };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MATRIZ_CONSULTA_PAGINADA_USUARIO, ref lParms);
            return Convert.ToInt32(lParms[lParms.Length - 1]);
        }

        #endregion

        /// <summary>
        /// Monta o dataset do CSV de acordo com o login. BoMatriz drops the MAJ17USER and
        /// MAJ17IDCOMP columns for every client but Quarelio, so the procedure returns them.
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            object[] lParms = new object[] { pLoginUsuario };
            return AcessoTabelasJD.ObterRegistros(PROC_MATRIZ_DATASET_CSV, ref lParms);
        }

        #region Funções privadas de Conversão

        /// <summary>
        /// Null when the first table has no rows; only the first row is mapped.
        /// </summary>
        private Matriz PreencherMatriz(DataSet pRetorno)
        {
            Matriz lMatriz = null;
            if (pRetorno.Tables.Count > 0 && pRetorno.Tables[0].Rows.Count > 0)
            {
                lMatriz = PreencherDataSetMatriz(pRetorno.Tables[0].Rows[0]);
            }
            return lMatriz;
        }

        /// <summary>
        /// Null, not an empty list, when the first table has no rows.
        /// </summary>
        private Matrizes PreencherListaMatrizes(DataSet pRetorno)
        {
            Matrizes lMatrizes = null;
            if (pRetorno.Tables.Count > 0 && pRetorno.Tables[0].Rows.Count > 0)
            {
                lMatrizes = new Matrizes();
                foreach (DataRow dr in pRetorno.Tables[0].Rows)
                {
                    lMatrizes.Add(PreencherDataSetMatriz(dr));
                }
            }
            return lMatrizes;
        }

        /// <summary>
        /// The code is padded to six characters by StrZ. Convert.ToDateTime on the registration
        /// and change dates throws if either column is DBNull.
        /// </summary>
        private Matriz PreencherDataSetMatriz(DataRow dr)
        {
            Matriz lMatriz = new Matriz();
            lMatriz.Codigo = Caracter.StrZ(Convert.ToString(dr["MACODMAT"]), 6);
            lMatriz.NomeMatriz = Convert.ToString(dr["MANOMEMAT"]);
            lMatriz.CNPJ = Convert.ToString(dr["MACNPJ"]);
            lMatriz.EnderecoComercial.TipoEndereco = TiposConsig.TipoEndereco.Comercial;
            lMatriz.EnderecoComercial.CEP = Convert.ToString(dr["MACEPCOM"]);
            lMatriz.EnderecoComercial.Logradouro = Convert.ToString(dr["MAENDCOM"]);
            lMatriz.EnderecoComercial.Numero = Convert.ToString(dr["MANRENDCOM"]);
            lMatriz.EnderecoComercial.Complemento = Convert.ToString(dr["MACMPLTOCOM"]);
            lMatriz.EnderecoComercial.Bairro = Convert.ToString(dr["MABAICOM"]);
            lMatriz.EnderecoComercial.Cidade = Convert.ToString(dr["MACIDCOM"]);
            lMatriz.EnderecoComercial.UF = Convert.ToString(dr["MAUFCOM"]);
            lMatriz.TelefoneComercial.DDD = Convert.ToString(dr["MADDDCOM"]);
            lMatriz.TelefoneComercial.NumeroTelefone = Convert.ToString(dr["MAFONECOM"]);
            lMatriz.TelefoneCelular.DDD = Convert.ToString(dr["MADDDCEL"]);
            lMatriz.TelefoneCelular.NumeroTelefone = Convert.ToString(dr["MAFONECEL"]);
            lMatriz.Email = Convert.ToString(dr["MAEMAIL"]);
            // Active only when the column equals Constantes.CondicaoSim exactly.
            lMatriz.Ativo = Convert.ToString(dr["MAATIVO"]) == Constantes.CondicaoSim;
            lMatriz.SeparaProdutosPorLoja = Convert.ToString(dr["MASEPPRODLOJA"]) == Constantes.CondicaoSim;
            // Campaigns are not maintained here; the flag is read only when the procedure
            // returns it.
            lMatriz.PossuiCampanhas = dr.ExisteCampo("MACAMPANHA") && dr.FieldToString("MACAMPANHA") == Constantes.CondicaoSim;
            lMatriz.NumeroBanco = Convert.ToString(dr["MANRBCO"]);
            lMatriz.NumeroAgencia = Convert.ToString(dr["MANRAGE"]);
            lMatriz.NumeroConta = Convert.ToString(dr["MANRCONTA"]);
            lMatriz.DVConta = Convert.ToString(dr["MACONTADV"]);
            lMatriz.J17Usuario = Convert.ToString(dr["MAJ17USER"]);
            lMatriz.J17Senha = Convert.ToString(dr["MAJ17SENHA"]);
            lMatriz.J17IDCompany = Convert.ToString(dr["MAJ17IDCOMP"]);
            lMatriz.DadosCadastro.DataDeCadastro = Convert.ToDateTime(dr["MADTCAD"]);
            lMatriz.DadosCadastro.UsuarioInclusao = Convert.ToString(dr["MAUSUCAD"]);
            lMatriz.DadosCadastro.DataDeAlteracao = Convert.ToDateTime(dr["MADTALT"]);
            lMatriz.DadosCadastro.UsuarioAlteracao = Convert.ToString(dr["MAUSUALT"]);
            return lMatriz;
        }

        #endregion
    }
}
