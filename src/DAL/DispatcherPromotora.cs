/*
 * Maps promoter records between stored procedures and Promotora objects. Each public method packs
 * its arguments into an object array in the procedure's parameter order. It then calls
 * AcessoTabelasJD.ObterRegistros for result sets or ExecutarRequisicao for commands; where the
 * procedure writes a value back, the method reads it from the last array slot after the call.
 * Lookups that return Promotora objects pass every row through PreencherDataSetPromotora, the one
 * mapper they share. Include and update flatten the e-mail list into a semicolon-joined string,
 * and the mapper splits it back.
 */
using System;
using System.Data;
using System.Linq;
using IXTEREN.Consig.DML;
using IXTEREN.Util;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Util.DAL;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Declares no fields of its own, only the procedure-name constants below, so each method
    /// builds its parameters from scratch and calls are independent of one another.
    /// </summary>
    internal class DispatcherPromotora : DispatcherBaseJD, IExtrairDadosCSV
    {
        /// <summary>
        /// Stored procedure names, one per operation. Each method's object array must list values
        /// in the exact order and count that its procedure expects, so changing a name here to
        /// another version means checking that array too.
        /// </summary>
        private const string PROC_PROMOTORA_CONSULTA_DESCRICAO      = "IXTEREN_SP_PROMOTORACONSULTA_DESCRICAO";
        private const string PROC_PROMOTORA_CONSULTA_CODIGO         = "IXTEREN_SP_PROMOTORACONSULTA_CODIGO_V6";
        private const string PROC_PROMOTORA_CONSULTA_CODEXT         = "IXTEREN_SP_PROMOTORACONSULTA_CODEXT_V6";
        private const string PROC_PROMOTORA_CONSULTA_CODEXTRET      = "IXTEREN_SP_PROMOTORACONSULTA_CODEXTRET_V6";
        private const string PROC_PROMOTORA_CONSULTA_CNPJ           = "IXTEREN_SP_PROMOTORACONSULTA_CNPJ_V7";
        private const string PROC_PROMOTORA_CONSULTA_USUARIO        = "IXTEREN_SP_PROMOTORACONSULTA_USUARIO_V6";
        private const string PROC_PROMOTORA_CONSULTA_LOJA           = "IXTEREN_SP_PROMOTORACONSULTA_LOJA_V7";
        private const string PROC_PROMOTORA_CONSULTA_LISTA          = "IXTEREN_SP_PROMOTORACONSULTA_LISTA_V5";
        private const string PROC_PROMOTORA_INCLUIR                 = "IXTEREN_SP_PROMOTORA_INCLUIR_V7";
        private const string PROC_PROMOTORA_ALTERAR                 = "IXTEREN_SP_PROMOTORA_ALTERAR_V8";
        private const string PROC_PROMOTORA_ALTERARSTATUS           = "IXTEREN_SP_PROMOTORA_ALTERARSTATUS";
        private const string PROC_PROMOTORA_CONSULTA_PAGINADA_USUARIO = "IXTEREN_SP_PROMOTORACONSULTA_PAG_USUARIO_V6";
        private const string PROC_PROMOTORA_DATASET_CSV             = "IXTEREN_SP_PROMOTORA_DATASET_CSV_V3";
        private const string PROC_PROMOTORA_CONSULTA_COMBOBOX       = "IXTEREN_SP_PROMOTORACONSULTA_COMBOBOX_V3";
             
        #region --- Secao Public ---
        public DispatcherPromotora() : base()
        { 
        }

        #region    Métodos de Consulta
        /// <summary>
        /// Retorna uma determinada promotora, buscada pelo seu código
        /// </summary>
        /// <param name="pCodigoPromotora"></param>
        public Promotora ConsultarPromotora_Codigo(Int32 pCodigoPromotora)
        {
            // Stays null when the procedure returns no table or an empty first table. If several
            // rows come back, only the first one is mapped.
            Promotora oPromo = null;
            object[] parametros = { pCodigoPromotora };
            DataSet dsPromotora = AcessoTabelasJD.ObterRegistros(PROC_PROMOTORA_CONSULTA_CODIGO, ref parametros);
            if (dsPromotora.Tables.Count > 0)
            {
                if (dsPromotora.Tables[0].Rows.Count > 0)
                {
                    oPromo = this.PreencherDataSetPromotora(dsPromotora.Tables[0].Rows[0]);
                }
            }
            return oPromo;
        }

        public string ConsultarDescricaoPromotora(int pCodigoPromotora)
        {
            // The last slot starts as an 80-space string. After the call its value is read back as
            // the description, so the code must stay the first element and the placeholder the
            // last.
            object[] parametros = { pCodigoPromotora, "".PadLeft(80, ' ') };
            AcessoTabelasJD.ObterRegistros(PROC_PROMOTORA_CONSULTA_DESCRICAO, ref parametros);

            // Reads the procedure's result from the final slot of the array passed by ref; no
            // result set is used.
            return Convert.ToString(parametros[parametros.Length - 1]);
        }
        /// <summary>
        /// Retorna uma determinada promotora, buscada pelo seu código externo
        /// </summary>
        /// <param name="pCodigoExterno"></param>
        public Promotora ConsultarPromotora_CodigoExterno(String pCodigoExterno)
        {
            // Follows the same first-row-or-null rule as ConsultarPromotora_Codigo, keyed by the
            // external code string instead of the numeric code.
            Promotora oPromo = null;
            object[] parametros = { pCodigoExterno };
            DataSet dsPromotora = AcessoTabelasJD.ObterRegistros(PROC_PROMOTORA_CONSULTA_CODEXT, ref parametros);
            if (dsPromotora.Tables.Count > 0)
            {
                if (dsPromotora.Tables[0].Rows.Count > 0)
                {
                    oPromo = this.PreencherDataSetPromotora(dsPromotora.Tables[0].Rows[0]);
                }
            }
            return oPromo;
        }

        /// <summary>
        /// Retorna uma determinada promotora, buscada pelo seu código de retenção
        /// </summary>
        /// <param name="pCodigoExternoRetencao"></param>
        public Promotora ConsultarPromotora_CodigoExternoRetencao(String pCodigoExternoRetencao)
        {
            // Follows the same first-row-or-null rule, keyed by the retention external code.
            Promotora oPromo = null;
            object[] parametros = { pCodigoExternoRetencao };
            DataSet dsPromotora = AcessoTabelasJD.ObterRegistros(PROC_PROMOTORA_CONSULTA_CODEXTRET, ref parametros);
            if (dsPromotora.Tables.Count > 0)
            {
                if (dsPromotora.Tables[0].Rows.Count > 0)
                {
                    oPromo = this.PreencherDataSetPromotora(dsPromotora.Tables[0].Rows[0]);
                }
            }
            return oPromo;
        }
        
        /// <summary>
        /// Retorna uma determinada promotora, buscada pelo seu CNPJ
        /// </summary>
        /// <param name="pCNPJ"></param>
        public Promotoras ConsultarPromotora_CNPJ(String pCNPJ)
        {
            // Returns null rather than an empty Promotoras when nothing matches. When several
            // promoters share the CNPJ, all rows are mapped in the order the procedure returns
            // them.
            Promotoras lstPromotoras = null;
            object[] parametros = { pCNPJ };
            DataSet dsPromotora = AcessoTabelasJD.ObterRegistros(PROC_PROMOTORA_CONSULTA_CNPJ, ref parametros);
            if (dsPromotora.Tables.Count > 0)
            {
                if (dsPromotora.Tables[0].Rows.Count > 0)
                {
                    lstPromotoras = new Promotoras();
                    foreach (DataRow dr in dsPromotora.Tables[0].Rows)
                    {
                        lstPromotoras.Add(this.PreencherDataSetPromotora(dr));
                    }
                }
            }
            return lstPromotoras;
        }

        /// <summary>
        /// Retorna uma determinada promotora, buscada pelo seu Codigo
        /// </summary>
        /// <param name="pCodigoMatriz"></param>
        public Promotoras ConsultarPromotora_Usuario(Int32 pCodigoMatriz, String pLoginUsuario,TiposConsig.TipoSituacao pSituacao)
        {
            Promotoras lstPromotoras = null;
            // The situation enum is translated by TiposConsig.ConverterTipoSituacao before it is
            // sent. The three values must keep this order: matrix code, login, situation.
            object[] parametros = {pCodigoMatriz, pLoginUsuario, TiposConsig.ConverterTipoSituacao(pSituacao)};
            DataSet dsPromotora = AcessoTabelasJD.ObterRegistros(PROC_PROMOTORA_CONSULTA_USUARIO, ref parametros);
            if (dsPromotora.Tables.Count > 0)
            {
                if(dsPromotora.Tables[0].Rows.Count >0)
                {
                    lstPromotoras = new Promotoras();                    
                    foreach (DataRow dr in dsPromotora.Tables[0].Rows)
                    {
                        lstPromotoras.Add(this.PreencherDataSetPromotora(dr));
                    }
                }
            }
            // Callers must null-check, because no matching row yields null instead of an empty
            // list.
            return lstPromotoras;
        } 
        
        /// <summary>
        /// Retorna uma determinada promotora, buscada pelo seu Codigo da Loja
        /// </summary>
        /// <param name="pCodigoLoja"></param>
        public Promotora ConsultarPromotora_Loja(Int32 pCodigoLoja)
        {
            // Only the first row is mapped if the store code matches more than one promoter; no
            // match gives null.
            Promotora oPromo = null;
            object[] parametros = { pCodigoLoja };
            DataSet dsPromotora = AcessoTabelasJD.ObterRegistros(PROC_PROMOTORA_CONSULTA_LOJA, ref parametros);
            if (dsPromotora.Tables.Count > 0)
            {
                if (dsPromotora.Tables[0].Rows.Count > 0)
                {
                    oPromo = this.PreencherDataSetPromotora(dsPromotora.Tables[0].Rows[0]);
                }
            }
            return oPromo;
        }

        #endregion --- Fim Métodos de Consulta ---
        
        #region Operações no Banco
        /// <summary>
        /// Insere uma determinada promotora no banco de dados, e já retorna o código da promotora incluída
        /// </summary>
        /// <param name="pPromo"></param>
        public int IncluirPromotora(Promotora pPromo)
        {
            // Joins non-blank addresses, each followed by a semicolon. For example, ["a@x", " ",
            // "b@y"] becomes "a@x;b@y;", and an all-blank or empty list sends an empty string.
            string lstEmail = string.Empty;

            if (pPromo.Email.Count > 0)
            {
                foreach (string email in pPromo.Email)
                {
                    if (!string.IsNullOrWhiteSpace(email))
                    {
                        lstEmail += email + ";";
                    }
                }
            }
            // The order must match the include procedure exactly. Booleans go as "S" or "N", the
            // creating user comes from DadosCadastro.UsuarioInclusao, and the trailing 0 is the
            // slot that receives the new promoter code.
            object[] parametros = {pPromo.MatrizPromotora.Codigo,
                                    pPromo.NomePromotora,
                                    pPromo.CNPJ,
                                    pPromo.EnderecoComercial.CEP,
                                    pPromo.EnderecoComercial.Logradouro,
                                    pPromo.EnderecoComercial.Numero,
                                    pPromo.EnderecoComercial.Complemento,
                                    pPromo.EnderecoComercial.Bairro,
                                    pPromo.EnderecoComercial.Cidade,
                                    pPromo.EnderecoComercial.UF,
                                    pPromo.TelefoneComercial.DDD,
                                    pPromo.TelefoneComercial.NumeroTelefone,
                                    pPromo.TelefoneCelular.DDD,
                                    pPromo.TelefoneCelular.NumeroTelefone,
                                    lstEmail,
                                    pPromo.CodigoPlano,
                                    pPromo.ValorMeta,
                                    pPromo.CodigoExterno,
                                    pPromo.CodigoBancoRetencao,
                                    pPromo.PromotoraRetencao ? "S" : "N",
                                    pPromo.CodigoPVRetencao,
                                    pPromo.PromotoraSubstabelecido ? "S" : "N",
                                    pPromo.NumeroBanco,
                                    pPromo.NumeroAgencia,
                                    pPromo.NumeroConta,
                                    pPromo.DVConta,
                                    pPromo.DadosCadastro.UsuarioInclusao,
                                    pPromo.GerenteResponsavel,
                                    pPromo.UrlWebHook,
                                    pPromo.ApiKeyWebHook,
                                    pPromo.UrlWebHook2,
                                    pPromo.ApiKeyWebHook2,
                                    pPromo.CodigoPromotoraBaseVinculos,
                                    0
                                   };
            AcessoTabelasJD.ExecutarRequisicao(PROC_PROMOTORA_INCLUIR, ref parametros);
            // Returns the value the procedure left in the final slot, converted to int, as the
            // code of the inserted promoter.
            return Convert.ToInt32(parametros[parametros.Length - 1]);
            
        }
       
        /// <summary>
        /// Altera uma determinada promotora no banco de dados
        /// </summary>
        /// <param name="pPromo"></param>
        public void AlterarPromotora(Promotora pPromo)
        {
            // Uses the same semicolon join as IncluirPromotora, so blank entries are dropped
            // before saving.
            string lstEmail = string.Empty;

            if (pPromo.Email.Count > 0)
            {
                foreach (string email in pPromo.Email)
                {
                    if (!string.IsNullOrWhiteSpace(email))
                    {
                        lstEmail += email + ";";
                    }
                }
            }
            // Codigo comes first and identifies the row to change. Unlike the include array, CNPJ
            // and CodigoPlano are not sent, so this method cannot change them. The user recorded
            // is UsuarioAlteracao, and there is no output slot.
            object[] parametros = { pPromo.Codigo,
                                    pPromo.MatrizPromotora.Codigo,
                                    pPromo.NomePromotora,
                                    pPromo.EnderecoComercial.CEP,
                                    pPromo.EnderecoComercial.Logradouro,
                                    pPromo.EnderecoComercial.Numero,
                                    pPromo.EnderecoComercial.Complemento,
                                    pPromo.EnderecoComercial.Bairro,
                                    pPromo.EnderecoComercial.Cidade,
                                    pPromo.EnderecoComercial.UF,
                                    pPromo.TelefoneComercial.DDD,
                                    pPromo.TelefoneComercial.NumeroTelefone,
                                    pPromo.TelefoneCelular.DDD,
                                    pPromo.TelefoneCelular.NumeroTelefone,
                                    lstEmail,
                                    pPromo.ValorMeta,
                                    pPromo.CodigoExterno,
                                    pPromo.CodigoBancoRetencao,
                                    pPromo.PromotoraRetencao ? "S" : "N",
                                    pPromo.CodigoPVRetencao,
                                    pPromo.PromotoraSubstabelecido ? "S" : "N",
                                    pPromo.NumeroBanco,
                                    pPromo.NumeroAgencia,
                                    pPromo.NumeroConta,
                                    pPromo.DVConta,
                                    pPromo.DadosCadastro.UsuarioAlteracao,
                                    pPromo.GerenteResponsavel,
                                    pPromo.UrlWebHook,
                                    pPromo.ApiKeyWebHook,
                                    pPromo.UrlWebHook2,
                                    pPromo.ApiKeyWebHook2,
                                    pPromo.CodigoPromotoraBaseVinculos
                                  };        
            AcessoTabelasJD.ExecutarRequisicao(PROC_PROMOTORA_ALTERAR, ref parametros);
        }

        /// <summary>
        /// Altera o status de uma promotora no banco de dados
        /// </summary>
        /// <param name="pCodigoPromotora"></param>
        /// <param name="pStatus"></param>
        public void AlterarStatus(Int32 pCodigoPromotora, TiposConsig.TipoSituacao pStatus)
        {
            // Sends only the code and the converted situation value. All other promoter fields are
            // left to the procedure.
            object[] parametros = { pCodigoPromotora, TiposConsig.ConverterTipoSituacao(pStatus) };
            AcessoTabelasJD.ExecutarRequisicao(PROC_PROMOTORA_ALTERARSTATUS, ref parametros);
        }
        #endregion --- Fim Operações no Banco ---

        #region METODOS_PAGINACAO
        /// <summary>
        /// Retorna uma lista paginada de uma determinada promotora, buscada pelo seu Codigo
        /// </summary>
        /// <param name="pCodigoMatriz"></param>
        public Promotoras ConsultarPromotora_ListaPaginada(String pLoginUsuario, Int32 pCodigo, String pFiltroNome, String pCodigoMatriz, String pStatus, Int32 pStartRow, Int32 pMaxRows)
        {
            Promotoras lstPromotoras = null;

            // The "N" flag asks the shared paged procedure for rows, from pStartRow up to pMaxRows
            // of them. The trailing 0 is the slot the count variant reads back and is ignored
            // here.
            object[] parametros = { pLoginUsuario, pCodigo, pFiltroNome, pCodigoMatriz, pStatus, "N", pStartRow, pMaxRows, 0 };
            // Each returned row goes through the full mapper, so the paged procedure must supply
            // every column that PreencherDataSetPromotora reads without an ExisteCampo guard.
            DataSet dsPromotora = AcessoTabelasJD.ObterRegistros(PROC_PROMOTORA_CONSULTA_PAGINADA_USUARIO, ref parametros);
            if (dsPromotora.Tables.Count > 0)
            {
                if (dsPromotora.Tables[0].Rows.Count > 0)
                {
                    lstPromotoras = new Promotoras();
                    foreach (DataRow dr in dsPromotora.Tables[0].Rows)
                    {
                        lstPromotoras.Add(this.PreencherDataSetPromotora(dr));
                    }
                }
            }
            return lstPromotoras;
        }

        /// <summary>
        /// Retorna a qtd de registros de uma paginação, buscada pelo codigo do usuario
        /// </summary>
        /// <param name="pCodigoMatriz"></param>
        public Int32 ConsultarPromotora_QtdListaPaginada(String pLoginUsuario, Int32 pCodigo, String pFiltroNome, String pCodigoMatriz, String pStatus)
        {
            // Calls the same procedure with the "S" flag and zero paging values. Given the same
            // login, code, name, matrix and status filters as the list call, it returns the total
            // row count a pager needs, taken from the last slot.
            object[] parametros = { pLoginUsuario, pCodigo, pFiltroNome, pCodigoMatriz, pStatus, "S", 0, 0, 0 };
            AcessoTabelasJD.ExecutarRequisicao(PROC_PROMOTORA_CONSULTA_PAGINADA_USUARIO, ref parametros);
            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

        #endregion --- Fim Paginação ---

        #endregion --- Fim Secao Public ---
        
        #region --- Secao Private ---
        /// <summary>
        /// Popula a promotora com o Datarow passado
        /// </summary>
        /// <param name="dr"></param>
        private Promotora PreencherDataSetPromotora(DataRow dr)
        {
            Promotora oPromo = new Promotora();
            oPromo.MatrizPromotora.Codigo = Caracter.StrZ(Convert.ToString(dr["PRCODMAT"]), 6);
            oPromo.Codigo = Caracter.StrZ(Convert.ToString(dr["PRCODPROM"]),6); 
            oPromo.NomePromotora = Convert.ToString(dr["PRNOMEPROM"]);
            oPromo.CNPJ = Convert.ToString(dr["PRCNPJ"]);
            // The address type is always set to commercial here, whatever the row holds.
            oPromo.EnderecoComercial.TipoEndereco = TiposConsig.TipoEndereco.Comercial;
            oPromo.EnderecoComercial.CEP = Convert.ToString(dr["PRCEPCOM"]);
            oPromo.EnderecoComercial.Logradouro = Convert.ToString(dr["PRENDCOM"]);
            oPromo.EnderecoComercial.Numero = Convert.ToString(dr["PRNRENDCOM"]);
            oPromo.EnderecoComercial.Complemento = Convert.ToString(dr["PRCMPLTOCOM"]);
            oPromo.EnderecoComercial.Bairro = Convert.ToString(dr["PRBAICOM"]);
            oPromo.EnderecoComercial.Cidade = Convert.ToString(dr["PRCIDCOM"]);
            oPromo.EnderecoComercial.UF = Convert.ToString(dr["PRUFCOM"]);
            oPromo.TelefoneComercial.DDD = Convert.ToString(dr["PRDDDCOM"]);
            oPromo.TelefoneComercial.NumeroTelefone = Convert.ToString(dr["PRFONECOM"]);
            oPromo.TelefoneCelular.DDD = Convert.ToString(dr["PRDDDCEL"]);
            oPromo.TelefoneCelular.NumeroTelefone = Convert.ToString(dr["PRFONECEL"]);
            // Splitting the stored string keeps empty pieces. For example, "a@x;b@y;" yields three
            // entries with the last one empty, and the next include or update skips it again
            // because blank entries are not joined.
            String[] email = Convert.ToString(dr["PREMAIL"]).Split(';');
            oPromo.Email = email.ToList();
            // Ativo is true only when the column equals Constantes.CondicaoSim; any other value,
            // including an empty one, gives false.
            oPromo.Ativo = Convert.ToString(dr["PRATIVO"]) == Constantes.CondicaoSim;
            oPromo.CodigoPlano = Convert.ToInt32(dr["PRCODPLANO"]);
            oPromo.ValorMeta = Convert.ToDouble(dr["PRVLRMETA"]);
            oPromo.CodigoExterno = Convert.ToString(dr["PRCODEXT"]);
            // These columns are optional in the result set. When ExisteCampo reports one absent,
            // the property gets "", false or 0 instead of throwing.
            oPromo.CodigoBancoRetencao = dr.ExisteCampo("PRCODEXTRET") ? dr.FieldToString("PRCODEXTRET") : "";
            oPromo.PromotoraRetencao = dr.ExisteCampo("PRRETENCAO") ? dr.FieldToString("PRRETENCAO") == Constantes.CondicaoSim : false;
            oPromo.CodigoPVRetencao = dr.ExisteCampo("PRCODPVRET") ? dr.FieldToInt("PRCODPVRET") : 0; 
            oPromo.PromotoraSubstabelecido = dr.ExisteCampo("PRSUBSTABELECIDO") ? dr.FieldToString("PRSUBSTABELECIDO") == Constantes.CondicaoSim : false;
            oPromo.NumeroBanco = dr.ExisteCampo("PRNRBCO") ? dr.FieldToString("PRNRBCO") : "";
            oPromo.NumeroAgencia = dr.ExisteCampo("PRNRAGE") ? dr.FieldToString("PRNRAGE") : "";
            oPromo.NumeroConta = dr.ExisteCampo("PRNRCONTA") ? dr.FieldToString("PRNRCONTA") : "";
            oPromo.DVConta = dr.ExisteCampo("PRCONTADV") ? dr.FieldToString("PRCONTADV") : "";
            oPromo.GerenteResponsavel = dr.ExisteCampo("PRGERENTERESP") ? dr.FieldToString("PRGERENTERESP") : "";
            // The webhook and key columns are read without a guard, so every procedure feeding
            // this mapper must return them.
            oPromo.UrlWebHook = Convert.ToString(dr["PRURLWEBHOOK"]);
            oPromo.ApiKeyWebHook = Convert.ToString(dr["PRAPIKEY"]);
            oPromo.UrlWebHook2 = Convert.ToString(dr["PRURLWEBHOOK2"]);
            oPromo.ApiKeyWebHook2 = Convert.ToString(dr["PRAPIKEY2"]);
            oPromo.CodigoPromotoraBaseVinculos = dr.ExisteCampo("PRCODPROMVINC") ? dr.FieldToInt("PRCODPROMVINC") : 0;
            // The creation and change dates go through Convert.ToDateTime, so a DBNull in PRDTCAD
            // or PRDTALT throws.
            oPromo.DadosCadastro.DataDeCadastro = Convert.ToDateTime(dr["PRDTCAD"]);
            oPromo.DadosCadastro.UsuarioInclusao = Convert.ToString(dr["PRUSUCAD"]);
            oPromo.DadosCadastro.DataDeAlteracao = Convert.ToDateTime(dr["PRDTALT"]);
            oPromo.DadosCadastro.UsuarioAlteracao = Convert.ToString(dr["PRUSUALT"]);
            return oPromo;
        }

        public IXTEREN.Util.DML.CmssPromotoras ConsultarListaPromotoras()
        {
            // Unlike the other list lookups, this one always returns a list, empty when no rows
            // come back, never null.
            IXTEREN.Util.DML.CmssPromotoras lstPromotoras = new IXTEREN.Util.DML.CmssPromotoras();
            
            // The only argument is the active situation, so only active promoters are listed.
            object[] parametros = {TiposConsig.ConverterTipoSituacao(TiposConsig.TipoSituacao.Ativo) };
            DataSet dsPromotora = AcessoTabelasJD.ObterRegistros(PROC_PROMOTORA_CONSULTA_LISTA, ref parametros);
            if (dsPromotora.Tables.Count > 0)
            {
                if (dsPromotora.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dsPromotora.Tables[0].Rows)
                    {
                        // Builds a light CmssPromotora with just code, name and CNPJ, without the
                        // full mapper. PRCODPROM is converted straight to int here.
                        lstPromotoras.Add(new IXTEREN.Util.DML.CmssPromotora
                                          {
                                              CodigoPromotora = Convert.ToInt32(dr["PRCODPROM"])
                                             ,NomePromotora = Convert.ToString(dr["PRNOMEPROM"])
                                             ,CNPJ = Convert.ToString(dr["PRCNPJ"]) 
                                          });
                    }
                }
            }
            return lstPromotoras;
        }

        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            // Returns the procedure's DataSet as it comes, with no table or row checks and no
            // mapping, filtered only by the user's login.
            object[] parametros = { pLoginUsuario };
            return AcessoTabelasJD.ObterRegistros(PROC_PROMOTORA_DATASET_CSV, ref parametros);
        }

        /// <summary>
        /// Retorna uma lista de promotora para combobox pelo codigo matriz passado como parâmetro
        /// </summary>
        /// <param name="pCodigoMatriz"></param>
        /// <param name="pSituacao"></param>
        public Promotoras ConsultarPromotora_ComboBox(Int32 pCodigoMatriz, TiposConsig.TipoSituacao pSituacao)
        {
            // Unlike ConsultarListaPromotoras, this returns null when no rows match. It fills full
            // Promotora objects through the shared mapper, so the combobox procedure must return
            // every unguarded column.
            Promotoras lstPromotoras = null;
            object[] parametros = { pCodigoMatriz, TiposConsig.ConverterTipoSituacao(pSituacao) };
            DataSet dsPromotora = AcessoTabelasJD.ObterRegistros(PROC_PROMOTORA_CONSULTA_COMBOBOX, ref parametros);
            if (dsPromotora.Tables.Count > 0)
            {
                if (dsPromotora.Tables[0].Rows.Count > 0)
                {
                    lstPromotoras = new Promotoras();
                    foreach (DataRow dr in dsPromotora.Tables[0].Rows)
                    {
                        lstPromotoras.Add(this.PreencherDataSetPromotora(dr));
                    }
                }
            }
            return lstPromotoras;
        }
        #endregion --- Fim Secao Private ---
    }
}
