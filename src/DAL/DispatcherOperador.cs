/*
 * Loads and saves operator records through stored procedures, mapping each result row to an
 * Operador. Each method packs its parameters into an object array in the order the procedure
 * expects, then calls AcessoTabelasJD.ObterRegistros for row sets or ExecutarRequisicao for writes
 * and counts, and reads any output value from the array's last slot afterwards. Query methods map
 * rows of the first table through PreencherDataSetOperador and return null, not an empty
 * collection, when nothing comes back. AlterarOperador first reads the stored operator so that an
 * update keeps its current status, and the paginated list and its count share one procedure told
 * apart by a flag.
 */
using IXTEREN.Consig.DML;
using IXTEREN.Util;
using System;
using System.Data;
using System.Linq;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherOperador : DispatcherBaseJD
    {
        private const String PROC_OPERADOR_CONSULTA_CODIGO = "IXTEREN_SP_OPERADORCONSULTA_CODIGO_V3";
        private const String PROC_OPERADOR_CONSULTA_DESCRICAO = "IXTEREN_SP_OPERADORCONSULTA_DESCRICAO";
        private const String PROC_OPERADOR_CONSULTA_CPF = "IXTEREN_SP_OPERADORCONSULTA_CPF_V3";
        private const String PROC_OPERADOR_CONSULTA_USUARIO = "IXTEREN_SP_OPERADORCONSULTA_USUARIO_V3";
        private const String PROC_OPERADOR_INCLUIR = "IXTEREN_SP_OPERADORINCLUIR_V2";
        private const String PROC_OPERADOR_ALTERAR = "IXTEREN_SP_OPERADORALTERAR_V2";
        private const String PROC_OPERADOR_ALTERARSTATUS = "IXTEREN_SP_OPERADOR_ALTERARSTATUS";
        private const String PROC_OPERADOR_CONSULTA_PAGINADA_USUARIO = "IXTEREN_SP_OPERADORCONSULTA_PAG_USUARIO_V3";
        private const String PROC_OPERADOR_DATASET_CSV = "IXTEREN_SP_OPERADOR_DATASET_CSV_V2";

        #region Construtor

        public DispatcherOperador()
        {

        }

        #endregion

        #region Public

        /// <summary>
        /// Returns the operator built from the first row of the first table, or null when there is
        /// no table or no row.
        /// </summary>
        public Operador ConsultarOperador_Codigo(int pCodigoOperador)
        {
            Operador lObjRetorno = null;


            object[] lDados = new object[1] { pCodigoOperador };
            DataSet lDataSet = AcessoTabelasJD.ObterRegistros(PROC_OPERADOR_CONSULTA_CODIGO, ref lDados);

            if (lDataSet.Tables.Count > 0 && lDataSet.Tables[0].Rows.Count > 0)
            {
                lObjRetorno = PreencherDataSetOperador(lDataSet.Tables[0].Rows[0]);
            }

            return lObjRetorno;
        }

        public String ConsultarDescricaoOperador(int pCodigoOperador)
        {

            // The second slot starts as 80 spaces and is read back after the call as the
            // description, so whatever the call leaves in that slot is returned, converted to a
            // string.
            object[] lDados = new object[2] { pCodigoOperador, String.Empty.PadLeft(80, ' ') };
            AcessoTabelasJD.ObterRegistros(PROC_OPERADOR_CONSULTA_DESCRICAO, ref lDados);

            return Convert.ToString(lDados[lDados.Length - 1]);
        }

        /// <summary>
        /// A CPF query may return several rows, and each one is mapped into the Operadores
        /// collection; with no rows the result is null.
        /// </summary>
        public Operadores ConsultarOperador_CPF(String pCPF)
        {
            Operadores lColObjRetorno = null;


            object[] lDados = new object[1] { pCPF };
            DataSet lDataSet = AcessoTabelasJD.ObterRegistros(PROC_OPERADOR_CONSULTA_CPF, ref lDados);

            if (lDataSet.Tables.Count > 0 && lDataSet.Tables[0].Rows.Count > 0)
            {
                lColObjRetorno = new Operadores();
                foreach (DataRow lRow in lDataSet.Tables[0].Rows)
                {
                    lColObjRetorno.Add(PreencherDataSetOperador(lRow));
                }
            }

            return lColObjRetorno;
        }

        /// <summary>
        /// Consultar Cadastro de Operador por Usuario pelo Codigo do Gerente, Login do Usuario e Situação
        /// </summary>
        /// <param name="pCodigoGerente">Código</param>
        /// <returns>Retorna lista de operadores</returns>
        public Operadores ConsultarOperador_Usuario(int pCodigoGerente, string pLoginUsuario,
                                                    TiposConsig.TipoSituacao pSituacao)
        {
            Operadores lColObjRetorno = null;


            // The situation goes through ConverterTipoSituacao, so the procedure receives the
            // converted value rather than the enum itself.
            object[] lDados = new object[3] { pCodigoGerente, pLoginUsuario, TiposConsig.ConverterTipoSituacao(pSituacao) };
            DataSet lDataSet = AcessoTabelasJD.ObterRegistros(PROC_OPERADOR_CONSULTA_USUARIO, ref lDados);

            if (lDataSet.Tables.Count > 0 && lDataSet.Tables[0].Rows.Count > 0)
            {
                lColObjRetorno = new Operadores();
                foreach (DataRow lRow in lDataSet.Tables[0].Rows)
                {
                    lColObjRetorno.Add(PreencherDataSetOperador(lRow));
                }
            }

            return lColObjRetorno;
        }

        /// <summary>
        /// Inserts a new operator and returns the code read back from the last parameter slot.
        /// </summary>
        public int IncluirOperador(Operador pOpe)
        {

            // Emails are joined into one string, each followed by a semicolon, and blank entries
            // are skipped: ["a@x", " ", "b@y"] gives "a@x;b@y;", and an empty list gives an empty
            // string. Email must not be null because its Count is read.
            String lEmail = String.Empty;
            if (pOpe.Email.Count > 0)
            {
                foreach (String lValor in pOpe.Email)
                {
                    if (!String.IsNullOrWhiteSpace(lValor))
                    {
                        lEmail += lValor + ";";
                    }
                }
            }

            int lCodigoGerado = 0;
            // The 21 slots follow the procedure's parameter order. "S" makes the new operator
            // active, and the final 0 is a placeholder for the generated code. GerenteOperador,
            // EnderecoComercial, TelefoneComercial, TelefoneCelular and DadosCadastro must be
            // non-null, or building the array throws.
            var lObjetoDados = new object[21] {
                pOpe.GerenteOperador.Codigo,                    // Codigo Gerente
                pOpe.NomeOperador,                              // Nome do Operador
                pOpe.CPF,                                       // CPF do Operador
                pOpe.NumeroCertificacao,                        // Numero de Certificacao
                pOpe.DataVencimentoCertificado,                 // Data Vencimento
                pOpe.EnderecoComercial.CEP,                     // CEP comercial
                pOpe.EnderecoComercial.Logradouro,              // Logradouro comercial
                pOpe.EnderecoComercial.Numero,                  // Numero comercial
                pOpe.EnderecoComercial.Complemento,             // Complemento Comercial
                pOpe.EnderecoComercial.Bairro,                  // Bairro Comercial
                pOpe.EnderecoComercial.Cidade,                  // Cidade Comercial
                pOpe.EnderecoComercial.UF,                      // UF Comercial
                pOpe.TelefoneComercial.DDD,                     // DDD Comercial
                pOpe.TelefoneComercial.NumeroTelefone,          // Telefone Comercial
                pOpe.TelefoneCelular.DDD,                       // DDD Celular
                pOpe.TelefoneCelular.NumeroTelefone,            // Telefone Celular
                lEmail,                                         // Email Operador
                "S",
                pOpe.CodigoBanco,
                pOpe.DadosCadastro.UsuarioInclusao,
                0                                               // Código inserido do operador gerado na tabela 
            };


            AcessoTabelasJD.ExecutarRequisicao(PROC_OPERADOR_INCLUIR, ref lObjetoDados);

            // The generated code is taken from the last slot after the call; if that slot holds
            // DBNull, Convert.ToInt32 throws.
            lCodigoGerado = Convert.ToInt32(lObjetoDados[lObjetoDados.Length - 1]);

            return lCodigoGerado;
        }

        /// <summary>
        /// Updates an operator's details, building the email text the same way IncluirOperador
        /// does.
        /// </summary>
        public void AlterarOperador(Operador pOpe)
        {

            String lEmail = String.Empty;
            if (pOpe.Email.Count > 0)
            {
                foreach (String lValor in pOpe.Email)
                {
                    if (!String.IsNullOrWhiteSpace(lValor))
                    {
                        lEmail += lValor + ";";
                    }
                }
            }

            // Codigo is a string, possibly zero-padded like "000123", which converts to 123 for
            // the lookup. This extra database read happens on every update.
            Operador lOperadorAtual = ConsultarOperador_Codigo(Convert.ToInt32(pOpe.Codigo));
            // When the operator is not found, the update sends the yes value, so a missing record
            // is treated as active; otherwise the stored Ativo flag picks yes or no.
            String lAtivo = lOperadorAtual == null || lOperadorAtual.Ativo ? IXTEREN.Util.Constantes.CondicaoSim : IXTEREN.Util.Constantes.CondicaoNao;

            // CPF is not part of this array, so an update never changes it, and slot 18 carries
            // the operator's currently stored status, so an update keeps it.
            var lObjetoDados = new object[20] { pOpe.Codigo,                            //1
                                                pOpe.GerenteOperador.Codigo,            //2
                                                pOpe.NomeOperador,                      //3
                                                pOpe.NumeroCertificacao,                //4
                                                pOpe.DataVencimentoCertificado,         //5   
                                                pOpe.EnderecoComercial.CEP,             //6
                                                pOpe.EnderecoComercial.Logradouro,      //7
                                                pOpe.EnderecoComercial.Numero,          //8
                                                pOpe.EnderecoComercial.Complemento,     //9
                                                pOpe.EnderecoComercial.Bairro,          //10
                                                pOpe.EnderecoComercial.Cidade,          //11
                                                pOpe.EnderecoComercial.UF,              //12
                                                pOpe.TelefoneComercial.DDD,             //13
                                                pOpe.TelefoneComercial.NumeroTelefone,  //14
                                                pOpe.TelefoneCelular.DDD,               //15
                                                pOpe.TelefoneCelular.NumeroTelefone,    //16
                                                lEmail,                                 //17
                                                lAtivo,                                 //18
                                                pOpe.CodigoBanco,
                                                pOpe.DadosCadastro.UsuarioAlteracao
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_OPERADOR_ALTERAR, ref lObjetoDados);


        }

        /// <summary>
        /// Changes only the status, through its own procedure; AlterarOperador never changes the
        /// status, because it sends the stored value back.
        /// </summary>
        public void AlterarStatus(int pCodigoOperador, TiposConsig.TipoSituacao pStatus)
        {


            var lObjetoDados = new object[2] { pCodigoOperador,
                                               TiposConsig.ConverterTipoSituacao(pStatus)};

            AcessoTabelasJD.ExecutarRequisicao(PROC_OPERADOR_ALTERARSTATUS, ref lObjetoDados);
        }

        /// <summary>
        /// Listar Cadastro de Operador por Usuario pelo Codigo do Gerente, Login do Usuario e Situação
        /// </summary>
        /// <param name="pCodigoGerente">Código</param>
        /// <returns>Retorna lista de operadores</returns>
        public Operadores ConsultarOperador_ListaPaginada(string pLoginUsuario, int pCodigo, String pCpf, String pFiltroNome, String pFiltroCidade, String pCodigoMatriz, String pCodigoPromotora, String pCodigoGerente, String pStatus, int pStartRow, int pMaxRows)
        {
            Operadores lColObjRetorno = null;


            // Slot 10 is "N" here, with pStartRow and pMaxRows selecting the page, while
            // ConsultarOperador_QtdListaPaginada sends "S" to the same procedure and reads a
            // count. The last slot is an output placeholder, and with no rows the method returns
            // null.
            object[] lDados = new object[13] { pLoginUsuario, pCodigo, pCpf, pFiltroNome, pFiltroCidade,
                                               pCodigoMatriz, pCodigoPromotora, pCodigoGerente,
                                               pStatus, "N", pStartRow, pMaxRows, 0 };

            DataSet lDataSet = AcessoTabelasJD.ObterRegistros(PROC_OPERADOR_CONSULTA_PAGINADA_USUARIO, ref lDados);

            if (lDataSet.Tables.Count > 0 && lDataSet.Tables[0].Rows.Count > 0)
            {
                lColObjRetorno = new Operadores();
                foreach (DataRow lRow in lDataSet.Tables[0].Rows)
                {
                    lColObjRetorno.Add(PreencherDataSetOperador(lRow));
                }
            }

            return lColObjRetorno;
        }

        /// <summary>
        /// Counts the operators the paginated list would match, taking the same filters so that the
        /// count and the pages agree.
        /// </summary>
        public int ConsultarOperador_QtdListaPaginada(string pLoginUsuario, int pCodigo, String pCpf, String pFiltroNome, String pFiltroCidade, String pCodigoMatriz, String pCodigoPromotora, String pCodigoGerente, String pStatus)
        {
            // The paging slots are 0 because only the total in the last slot is read, and the call
            // uses ExecutarRequisicao because only that output value is needed.
            object[] lDados = new object[13] { pLoginUsuario, pCodigo, pCpf, pFiltroNome, pFiltroCidade,
                                               pCodigoMatriz, pCodigoPromotora, pCodigoGerente,
                                               pStatus, "S", 0, 0, 0 };

            AcessoTabelasJD.ExecutarRequisicao(PROC_OPERADOR_CONSULTA_PAGINADA_USUARIO, ref lDados);

            return Convert.ToInt32(lDados[lDados.Length - 1]);
        }


        #endregion

        #region Preenchimento de Objetos

        /// <summary>
        /// Retornar Objeto Operador preenchido a partir dos dados gravados em um DataRow
        /// </summary>
        /// <param name="dr">DataRow para ser preenchido</param>
        /// <returns>Operador preenchido</returns>
        private Operador PreencherDataSetOperador(DataRow dr)
        {
            // Nested members such as GerenteOperador.PromotoraGerente and EnderecoComercial are
            // assigned into directly, so a new Operador must already hold those objects. Manager,
            // promoter and operator codes are stored as strings formatted by StrZ(6).
            Operador lObjRetorno = new Operador();
            lObjRetorno.GerenteOperador.Codigo = Convert.ToString(dr["OPCODGER"]).StrZ(6);
            lObjRetorno.GerenteOperador.PromotoraGerente.Codigo = Convert.ToString(dr["GECODPROM"]).StrZ(6);
            lObjRetorno.Codigo = Convert.ToString(dr["OPCODOPE"]).StrZ(6);
            lObjRetorno.NomeOperador = Convert.ToString(dr["OPNOMEOPE"]);
            lObjRetorno.CPF = Convert.ToString(dr["OPCPF"]);
            lObjRetorno.NumeroCertificacao = Convert.ToString(dr["OPNROCERT"]);
            // Convert.ToDateTime throws on a null column, so OPDTEXPCERT, OPDTCAD and OPDTALT must
            // hold values for every row mapped here.
            lObjRetorno.DataVencimentoCertificado = Convert.ToDateTime(dr["OPDTEXPCERT"]);
            lObjRetorno.EnderecoComercial.CEP = Convert.ToString(dr["OPCEPCOM"]);
            lObjRetorno.EnderecoComercial.Logradouro = Convert.ToString(dr["OPENDCOM"]);
            lObjRetorno.EnderecoComercial.Numero = Convert.ToString(dr["OPNRENDCOM"]);
            lObjRetorno.EnderecoComercial.Complemento = Convert.ToString(dr["OPCMPLTOCOM"]);
            lObjRetorno.EnderecoComercial.Bairro = Convert.ToString(dr["OPBAICOM"]);
            lObjRetorno.EnderecoComercial.Cidade = Convert.ToString(dr["OPCIDCOM"]);
            lObjRetorno.EnderecoComercial.UF = Convert.ToString(dr["OPUFCOM"]);
            lObjRetorno.TelefoneComercial.DDD = Convert.ToString(dr["OPDDDCOM"]);
            lObjRetorno.TelefoneComercial.NumeroTelefone = Convert.ToString(dr["OPFONECOM"]);
            lObjRetorno.TelefoneCelular.DDD = Convert.ToString(dr["OPDDDCEL"]);
            lObjRetorno.TelefoneCelular.NumeroTelefone = Convert.ToString(dr["OPFONECEL"]);
            // Splitting reverses the join used on save: "a@x;b@y;" becomes ["a@x", "b@y", ""], and
            // the whitespace check skips the trailing empty entry again when the operator is
            // saved.
            String[] lEmail = Convert.ToString(dr["OPEMAIL"]).Split(';');
            lObjRetorno.Email = lEmail.ToList<String>();
            // The operator is active only when OPATIVO equals CondicaoSim exactly, because the
            // comparison is case-sensitive.
            lObjRetorno.Ativo = Convert.ToString(dr["OPATIVO"]) == IXTEREN.Util.Constantes.CondicaoSim;
            lObjRetorno.CodigoBanco = Convert.ToString(dr["OPCODEXT"]);
            lObjRetorno.DadosCadastro.DataDeCadastro = Convert.ToDateTime(dr["OPDTCAD"]);
            lObjRetorno.DadosCadastro.UsuarioInclusao = Convert.ToString(dr["OPUSUCAD"]);
            lObjRetorno.DadosCadastro.DataDeAlteracao = Convert.ToDateTime(dr["OPDTALT"]);
            lObjRetorno.DadosCadastro.UsuarioAlteracao = Convert.ToString(dr["OPUSUALT"]);

            return lObjRetorno;
        }

        #endregion

        /// <summary>
        /// Returns the procedure's raw DataSet for the given login without mapping rows, leaving
        /// its columns to the caller.
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            object[] lDados = new object[] {  pLoginUsuario };

            return AcessoTabelasJD.ObterRegistros(PROC_OPERADOR_DATASET_CSV, ref lDados);
        }
    }
}
