/*
 * Reads and writes esteira records and their activities (AtividadeEsteira) by calling stored
 * procedures through AcessoTabelasJD. Each method builds a positional object array and passes it
 * by ref. Reads go to ObterRegistros, writes go to ExecutarRequisicao. For reads, each row of the
 * first returned table is turned into an object by one of two private mappers. Where a number
 * comes back, such as a new esteira code or a paged count, it is read from the array's last slot
 * after the call. The object-returning reads give null, not an empty collection, when no row comes
 * back, so callers must test for null.
 */
using System;
using System.Data;
using IXTEREN.Util.DAL;
using IXTEREN.Util.Tipos;
using IXTEREN.Util.DML;
using IXTEREN.Modelos.QITech.Api;
using IXTEREN.Consig.DAL;
using IXTEREN.Acesso.DAL;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherEsteira : DispatcherBaseJD
    {
        #region CONSTANTES
        /// <summary>
        /// The arrays built below carry no parameter names, so each one is matched to its procedure
        /// by position only. Pointing a constant at a different procedure version requires its
        /// array to follow that procedure's parameter order.
        /// </summary>
        private const string PROC_ESTEIRA_CONSULTA = "IXTEREN_SP_ESTEIRA_CONSULTAR_V6";
        private const string PROC_ESTEIRA_PROPOSTA_CONSULTA = "IXTEREN_SP_ESTEIRA_PROPOSTA_CONSULTAR_V11";
        private const string PROC_ESTEIRA_MODELO_INCLUIR = "IXTEREN_SP_ESTEIRA_MODELO_INCLUIR";
        private const string PROC_ESTEIRA_MODELO_ALTERAR = "IXTEREN_SP_ESTEIRA_MODELO_ALTERAR";
        /// <summary>
        /// One procedure serves both the page query and the count query. The flag in the third
        /// array slot picks the mode: "N" for ConsultarEsteira_ListaPaginada and "S" for
        /// ConsultarEsteira_QtdListaPaginada.
        /// </summary>
        private const string PROC_ESTEIRA_MODELO_LISTA_PAGINADA = "IXTEREN_SP_ESTEIRA_MODELO_LISTA_PAG";
        private const string PROC_ESTEIRA_MODELO_CONSULTAR = "IXTEREN_SP_ESTEIRA_MODELO_CONSULTAR";
        private const string PROC_ESTEIRA_MODELO_CONSULTAR_LISTA = "IXTEREN_SP_ESTEIRA_MODELO_CONSULTAR_LISTA";
        private const string PROC_ESTEIRA_MODELO2_CONSULTAR_LISTA_V2 = "IXTEREN_SP_ESTEIRA_MODELO2_CONSULTAR_LISTA_V2";
        private const string PROC_ESTEIRA_EXCLUIR = "IXTEREN_SP_ESTEIRA_EXCLUIR_V4";
        private const string PROC_ESTEIRA_INCLUIR = "IXTEREN_SP_ESTEIRA_INCLUIR_V7";
        private const string PROC_ESTEIRA_DATASET_CSV = "IXTEREN_SP_ESTEIRA_DATASET_CSV_V2";
        #endregion
        

      
        /// <summary>
        /// Consulta as informações da esteira de processos por código
        /// </summary>
        /// <param name="pCodigoEsteira">Código da esteira</param>
        /// <returns>Retorna uma objeto do tipo esteira com os dados consultados</returns>
        public Esteira ConsultarEsteira(int pCodigoEsteira)
        {
            // The esteira code is the only value sent.
            object[] conteudo = 
            {
                 pCodigoEsteira
			};

            // The ref array could be written back by the call, but this method ignores it and
            // reads only the first table.
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_ESTEIRA_MODELO_CONSULTAR, ref conteudo);

            Esteira esteira = null;

            // Both counts are checked, so a DataSet with no table and a table with no rows both
            // give null instead of throwing.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                esteira = new Esteira();

                // Only the first row is mapped; any further rows returned for the same code are
                // ignored.
                DataRow dr = ds.Tables[0].Rows[0];

                esteira = PreencherDataSetEsteira(dr);
            }

            return esteira;
        }

        /// <summary>
        /// Consulta a lista das esteiras cadastradas
        /// </summary>
        /// <returns>Retorna uma lista de esteiras cadastradas no sistema</returns>
        public Esteiras ConsultarListaEsteiras()
        {

            // The array is empty because this procedure is called with no parameters; every row it
            // returns is mapped.
            object[] conteudo = 
            {
			};

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_ESTEIRA_MODELO_CONSULTAR_LISTA, ref conteudo);

            Esteiras esteiras = null;

            // An empty result gives null rather than an empty Esteiras, so callers must handle
            // null as well as an empty list.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                esteiras = new Esteiras();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {                            
                    esteiras.Add(PreencherDataSetEsteira( dr ));
                }
            }

            return esteiras;
        }

        /// <summary>
        /// Consulta a lista das esteiras da promotora
        /// </summary>
        /// <param name="pCodigoPromotora">Código da promotora</param>
        /// <returns>Retorna uma lista de esteiras cadastradas no sistema</returns>
        public Esteiras ConsultarListaEsteiras(int pCodigoPromotora)
        {
            // Same mapping as the parameterless overload, but the V2 list procedure is given the
            // promotora code.
            object[] conteudo = 
            {
                 pCodigoPromotora
			};

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_ESTEIRA_MODELO2_CONSULTAR_LISTA_V2, ref conteudo);

            Esteiras esteiras = null;

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                esteiras = new Esteiras();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    esteiras.Add(PreencherDataSetEsteira(dr));
                }
            }

            return esteiras;
        }

        /// <summary>
        /// Efetua a inclusão da Esteira de processos
        /// </summary>
        /// <param name="pEsteira">Objeto do tipo esteira</param>
		public int IncluirEsteira(Esteira pEsteira)
        {
            // The trailing 0 is the output slot. After the call the new esteira code is read from
            // the last element, so it must stay last if values are added.
            object[] conteudo = 
            {
                        pEsteira.NomeEsteira,
                        0
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_ESTEIRA_MODELO_INCLUIR, ref conteudo);

            // Convert.ToInt32 accepts whatever numeric object the call left there. If the slot was
            // not written back, the placeholder 0 is returned.
            return Convert.ToInt32(conteudo[conteudo.Length - 1]);  

        }

        /// <summary>
        /// Efetua a alteração da Esteira de processos
        /// </summary>
        /// <param name="pEsteira">Objeto do tipo esteira</param>
		public void AlterarEsteira(Esteira pEsteira)
        {
            // Only the code and the name are sent; the activities are not touched by this call,
            // and nothing is read back.
            object[] conteudo = 
            {
                        pEsteira.CodigoEsteira,
                        pEsteira.NomeEsteira
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_ESTEIRA_MODELO_ALTERAR, ref conteudo);

        }

       
        /// <summary>
        /// Efetua a exclusão das atividades da Esteira de processos
        /// </summary>
        /// <param name="pCodigoEsteira">Código da esteira</param>
        /// <param name="pLoginUsuario">Login do usuário</param>
        public void ExcluirAtividadesEsteira(int pCodigoEsteira, string pLoginUsuario)
        {
            // DateTime.Now is the local clock at call time, sent as the third value after the
            // login. One call covers every activity of the esteira, since no activity number is
            // sent.
            object[] conteudo = 
            {
                   pCodigoEsteira,
                   pLoginUsuario,
                   DateTime.Now
            };


            AcessoTabelasJD.ExecutarRequisicao(PROC_ESTEIRA_EXCLUIR, ref conteudo);
        }

        /// <summary>
        /// Efetua a inclusão de uma atividade da Esteira de processos
        /// </summary>
        /// <param name="pCodigoEsteira">Código da esteira</param>
        /// <param name="pAtividadeEsteira">Atividade da esteira</param>
        public void IncluirAtividadeEsteira(int pCodigoEsteira, AtividadeEsteira pAtividadeEsteira)
        {
            // Flags use two encodings. ValidaFase, ValidaAlcada, PermiteAprovacaoConsecutiva and
            // OcultaUsuarioExterno become "S"/"N", while PermiteRetornoFluxo and
            // PermiteProcessamentoEmLote go as they are. The process goes through
            // TiposConsig.ConverterProcessoEsteira and the three actions through ToDefaultValue. A
            // null HoraMaximaAprovacao is sent as "23:59". PreencherDataSetAtividadeEsteira
            // reverses each of these conversions, so changing one side means changing the other.
            object[] conteudo = 
            {
                   pCodigoEsteira,
                   pAtividadeEsteira.NumeroAtividade,
                   pAtividadeEsteira.DescricaoAtividade,
                   pAtividadeEsteira.NumeroFase,
                   pAtividadeEsteira.AtividadeAPR,
                   pAtividadeEsteira.AtividadeAPRF,
                   pAtividadeEsteira.AtividadeREP,
                   pAtividadeEsteira.AtividadePEN,
                   pAtividadeEsteira.SituacaoAPR ,
                   pAtividadeEsteira.SituacaoREP ,
                   pAtividadeEsteira.SituacaoPEN ,
                   TiposConsig.ConverterProcessoEsteira(pAtividadeEsteira.ProcessoEsteira),
                   pAtividadeEsteira.AcaoProcessoEsteira.ToDefaultValue(),
                   pAtividadeEsteira.ValidaFase ? "S" : "N",
                   pAtividadeEsteira.ValidaAlcada ? "S" : "N",
                   pAtividadeEsteira.ScriptAprovacao,
                   pAtividadeEsteira.PermiteRetornoFluxo,
                   pAtividadeEsteira.AcaoRepProcessoEsteira.ToDefaultValue(),
                   pAtividadeEsteira.AcaoPenProcessoEsteira.ToDefaultValue(),
                   pAtividadeEsteira.PermiteProcessamentoEmLote,
                   pAtividadeEsteira.PermiteAprovacaoConsecutiva ? "S" : "N",
                   pAtividadeEsteira.HoraMaximaAprovacao ?? "23:59",
                   pAtividadeEsteira.DescricaoVisualizacaoExterna,
                   pAtividadeEsteira.OcultaUsuarioExterno ? "S" : "N"
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_ESTEIRA_INCLUIR, ref conteudo);
        }

        #region ConsultarLista
        /// <summary>
        /// Consulta a lista de uma busca especifica
        /// </summary>
        /// <param name="pStartRow">Registro inicial</param>
        /// <param name="pMaxRows">Qtd maxima de registro a ser retornado</param>
        /// <returns></returns>
        public Esteiras ConsultarEsteira_ListaPaginada(int pCodigoEsteira, string pNomeEsteira, int pStartRow, int pMaxRows)
        {
            Esteiras esteiras = null;
            // The "N" flag asks the shared procedure for rows. pCodigoEsteira and pNomeEsteira are
            // sent as filters, and pStartRow and pMaxRows pass through unchanged: a start of 20
            // with a maximum of 10 is sent as 20 and 10, with no checking here. The trailing 0 is
            // not read back.
            object[] conteudo = 
            {                         
                        pCodigoEsteira,
                        pNomeEsteira,
                        "N",
                        pStartRow,
                        pMaxRows,
                        0
            };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_ESTEIRA_MODELO_LISTA_PAGINADA, ref conteudo);

            // No rows gives null, so a page past the end reaches the caller as null rather than as
            // an empty list.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                esteiras = new Esteiras();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {                
                     esteiras.Add(PreencherDataSetEsteira( dr));                    
                }
            }

            return esteiras;
        }

        /// <summary>
        /// Consulta a quantidade na lista de uma busca especifica
        /// </summary>
        /// <returns></returns>
        public int ConsultarEsteira_QtdListaPaginada(int pCodigoEsteira, string pNomeEsteira)
        {

            // Count mode uses the "S" flag with both paging values at zero. The total is expected
            // back in the last slot.
            object[] conteudo = 
            {
                        pCodigoEsteira,
                        pNomeEsteira,
                        "S",
                        0,
                        0,
                        0
            };
            // ExecutarRequisicao is used instead of ObterRegistros because only the written-back
            // count is needed, not any rows.
            AcessoTabelasJD.ExecutarRequisicao(PROC_ESTEIRA_MODELO_LISTA_PAGINADA, ref conteudo);

            // If the call leaves the slot unchanged, the result is the placeholder 0, which looks
            // the same as an empty search.
            return Convert.ToInt32(conteudo[conteudo.Length - 1]);  

        }
        #endregion

        #region PreencherDataSetEsteira
        /// <summary>
        /// Preenche a lista de esteiras
        /// </summary>
        /// <param name="dr">Registro retornado do a procedure</param>
        /// <returns>Retorna uma esteira preenchido com o respectivo registro</returns>
        private Esteira  PreencherDataSetEsteira(System.Data.DataRow dr)
        {
            // Only EMCODEST and EMNOMEEST are read. Every result passed here must have both
            // columns, or the DataRow indexer throws ArgumentException. A DBNull code makes
            // Convert.ToInt32 throw, while a DBNull name becomes an empty string.
            return new Esteira()
            {
                CodigoEsteira = Convert.ToInt32(dr["EMCODEST"]),
                NomeEsteira = Convert.ToString(dr["EMNOMEEST"])
            };
        }
        #endregion       

        #region (Esteira)  ConsultarAtividadesEsteira
        /// <summary>
        /// Consulta as atividades da esteira dentro de uma lista de objetos
        /// </summary>
        /// <param name="pCodigoEsteira">Código da esteira</param>
        /// <returns>Lista de atividades encontradas</returns>
        public AtividadesEsteira ConsultarAtividadesEsteira(int pCodigoEsteira)
        {
            AtividadesEsteira lstAtividadeEsteira = null;

            // The 0 in the activity slot is sent for the whole-list read.
            // ConsultarAtividadeEsteira sends a real activity number to the same procedure and
            // keeps only the first row.
            object[] conteudo =
            {
                    pCodigoEsteira,
                    0
            };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_ESTEIRA_CONSULTA, ref conteudo);

            if ( ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                lstAtividadeEsteira = new AtividadesEsteira();

                foreach ( DataRow dr in ds.Tables[0].Rows)
                {
                    lstAtividadeEsteira.Add(PreencherDataSetAtividadeEsteira(dr));
                }
            }

            return lstAtividadeEsteira;
        }

        /// <summary>
        /// Reads the activity returned for a proposal number by the proposal procedure. Only the
        /// first row is mapped, and the result is null when nothing comes back.
        /// </summary>
        public AtividadeEsteira ConsultarAtividadeEsteiraProposta(int pNumeroProposta)
        {
            AtividadeEsteira atividadeEsteira = null;

            object[] conteudo =
            {
                    pNumeroProposta
            };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_ESTEIRA_PROPOSTA_CONSULTA, ref conteudo);

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                atividadeEsteira = PreencherDataSetAtividadeEsteira(ds.Tables[0].Rows[0]);                    
            }

            return atividadeEsteira;
        }
        #endregion

        /// <summary>
        /// Same procedure as ConsultarAtividadesEsteira, but given a specific activity number. It
        /// returns the first row's activity, or null when no row comes back.
        /// </summary>
        public AtividadeEsteira ConsultarAtividadeEsteira(int pCodigoEsteira, int pNumeroAtividade)
        {
            AtividadeEsteira atividadeEsteira = null;

            object[] conteudo =
            {
                    pCodigoEsteira,
                    pNumeroAtividade
            };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_ESTEIRA_CONSULTA, ref conteudo);

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                atividadeEsteira = PreencherDataSetAtividadeEsteira(ds.Tables[0].Rows[0]);                    
            }

            return atividadeEsteira;
        }
      
        #region PreencherDataSetAtividadeEsteira
        /// <summary>
        /// Preenche a atividade da esteira
        /// </summary>
        /// <param name="pDR">Registro retornado do a procedure</param>
        /// <returns>Retorna uma atividade preenchida com o respectivo registro</returns>
        private AtividadeEsteira PreencherDataSetAtividadeEsteira(DataRow pDR)
        {
            // All three activity reads share this mapper. Columns read directly must exist in each
            // result set, or the indexer throws. Columns guarded by ExisteCampo fall back to a
            // default instead, so results without them still map.
            AtividadeEsteira atividadeEsteira = new AtividadeEsteira();

                atividadeEsteira.CodigoEsteira = Convert.ToInt32(pDR["ETCODEST"]);
                atividadeEsteira.NumeroAtividade = Convert.ToInt32(pDR["ETNRATIV"]);
                atividadeEsteira.DescricaoAtividade = Convert.ToString(pDR["ETDESCRICAO"]);
                // An absent ETDESCRICAOEXT gives string.Empty, not null.
                atividadeEsteira.DescricaoVisualizacaoExterna = IXTEREN.Util.DAL.DataRowExtensions.ExisteCampo(pDR, "ETDESCRICAOEXT") ? Convert.ToString(pDR["ETDESCRICAOEXT"]) : string.Empty;
                // False when the column is absent or when CampoVerdadeiro rejects its value; the
                // && skips the read when the column is absent.
                atividadeEsteira.OcultaUsuarioExterno = IXTEREN.Util.DAL.DataRowExtensions.ExisteCampo(pDR, "ETOCULTAEXT") && CampoVerdadeiro(pDR["ETOCULTAEXT"]);
                atividadeEsteira.NumeroFase = Convert.ToInt32(pDR["ETFASE"]);
                // ConverterProcessoEsteira turns the stored string back into the process type
                // written by IncluirAtividadeEsteira.
                atividadeEsteira.ProcessoEsteira = TiposConsig.ConverterProcessoEsteira(Convert.ToString(pDR["ETPROCESSO"]));
                // The three action columns hold the strings written through ToDefaultValue on
                // insert. EnumUtil.GetEnumByDefaultValue maps each string back, and the cast
                // relies on the result being a TipoAcaoProcessoEsteira.
                atividadeEsteira.AcaoProcessoEsteira = (TipoAcaoProcessoEsteira)IXTEREN.Util.DML.EnumUtil.GetEnumByDefaultValue(Convert.ToString(pDR["ETTPACAO"]), typeof(TipoAcaoProcessoEsteira));
                atividadeEsteira.AtividadeAPR = Convert.ToInt32( pDR["ETNRAPR"] );
                atividadeEsteira.AtividadeAPRF = Convert.ToInt32(pDR["ETNRAPRF"]);
                atividadeEsteira.SituacaoAPR   = Convert.ToString( pDR["ETSITAPR"] );
                atividadeEsteira.AcaoRepProcessoEsteira = (TipoAcaoProcessoEsteira)IXTEREN.Util.DML.EnumUtil.GetEnumByDefaultValue(Convert.ToString(pDR["ETTPACAOREP"]), typeof(TipoAcaoProcessoEsteira));
                atividadeEsteira.AtividadeREP  = Convert.ToInt32(pDR["ETNRREP"]);
                atividadeEsteira.SituacaoREP   = Convert.ToString(pDR["ETSITREP"]);
                atividadeEsteira.AcaoPenProcessoEsteira = (TipoAcaoProcessoEsteira)IXTEREN.Util.DML.EnumUtil.GetEnumByDefaultValue(Convert.ToString(pDR["ETTPACAOPEN"]), typeof(TipoAcaoProcessoEsteira));
                // ETNRPEN is read as a string, while the APR and REP activity numbers are read as
                // integers.
                atividadeEsteira.AtividadePEN  = Convert.ToString(pDR["ETNRPEN"]);
                atividadeEsteira.SituacaoPEN   = Convert.ToString(pDR["ETSITPEN"]);
                // Only an exact "S" gives true; "s", "1", "True" or DBNull give false.
                // OcultaUsuarioExterno instead goes through CampoVerdadeiro, which accepts more
                // forms.
                atividadeEsteira.ValidaFase    = Convert.ToString(pDR["ETCNSFASE"]) == "S" ? true : false;
                atividadeEsteira.ValidaAlcada  = Convert.ToString(pDR["ETCNSALC"]) == "S" ? true : false;
                // Same exact-"S" rule as ValidaFase, except that an absent ETAPRCNS column gives
                // false instead of throwing.
                atividadeEsteira.PermiteAprovacaoConsecutiva = IXTEREN.Util.DAL.DataRowExtensions.ExisteCampo(pDR, "ETAPRCNS") && Convert.ToString(pDR["ETAPRCNS"]) == "S";
                atividadeEsteira.ScriptAprovacao  = Convert.ToString(pDR["ETSCRIPTAPR"]);
                // These two columns go through Convert.ToBoolean, so they must hold a bit or a
                // "True"/"False" string. A DBNull or an "S" makes the conversion throw.
                atividadeEsteira.PermiteRetornoFluxo = Convert.ToBoolean(pDR["ETRETFLUXO"]);
                atividadeEsteira.PermiteProcessamentoEmLote = Convert.ToBoolean(pDR["ETPROCESSAEMLOTE"]);
                // An absent column gives "23:59", the same default IncluirAtividadeEsteira sends
                // for a null HoraMaximaAprovacao. A present DBNull becomes an empty string
                // instead.
                atividadeEsteira.HoraMaximaAprovacao = IXTEREN.Util.DAL.DataRowExtensions.ExisteCampo(pDR, "ETMAXHORAAPROVACAO") ? Convert.ToString(pDR["ETMAXHORAAPROVACAO"]) : "23:59";

                // CodigoUsuario is only set when the result carries PSUSUCAD; otherwise it keeps
                // the value AtividadeEsteira was created with.
                if (IXTEREN.Util.DAL.DataRowExtensions.ExisteCampo(pDR, "PSUSUCAD"))
                {    
                        atividadeEsteira.CodigoUsuario = Convert.ToInt32(pDR["PSUSUCAD"]);                
                }

            return atividadeEsteira;
        }
        #endregion

        #region GetDataSetToCSV
        /// <summary>
        /// Obtém os registros das esteiras para exportação em CSV
        /// </summary>
        /// <param name="pLoginUsuario">Login do usuário</param>
        /// <returns>Retorna os registro</returns>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            // The DataSet is returned as the procedure gives it, with no mapping, so its tables
            // and columns are whatever the CSV procedure produces for this login.
            object[] conteudo = 
            {
                 pLoginUsuario
			};

            return AcessoTabelasJD.ObterRegistros(PROC_ESTEIRA_DATASET_CSV, ref conteudo);
        }
        #endregion

        /// <summary>
        /// Treats "S", "1", or "True" in any letter case as true: "true" passes, while "s", "0" and
        /// "N" do not. Convert.ToString turns null and DBNull into an empty string, which gives
        /// false.
        /// </summary>
        private static bool CampoVerdadeiro(object valor)
        {
            var texto = Convert.ToString(valor);
            return texto == "S" || texto == "1" || string.Equals(texto, "True", StringComparison.OrdinalIgnoreCase);
        }
	}
}
