/*
 * Data access for financing tables, which runs named stored procedures through AcessoTabelasJD and
 * maps their result rows to TabFin and its child items. Reads call ObterRegistros and pass each
 * DataRow to the private Preencher helpers. Writes call ExecutarRequisicao with a positional
 * object array whose order must match the procedure's parameters. Inclusion and row counting also
 * read a result from the array's last slot after the call. Each child collection (rates, products,
 * promoters, benefit clubes, special links, eligibility rules) has its own include and exclude
 * procedures, and the class also supplies the CSV export dataset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.DAL;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Util.DAL;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Procedures para gerenciamento de transação - DAL.
    /// </summary>
    internal class DispatcherTabFin : DispatcherBaseJD, IExtrairDadosCSV
    {
        #region Parametros...
        /// <summary>
        /// Each public method below runs exactly one of these procedures, so changing a procedure's
        /// parameter list means changing the matching object array in the same order and count.
        /// </summary>
        private const string PROC_TABFIN_LISTA_PAGINADA = "IXTEREN_SP_TABFIN_LISTA_PAG_V8";
        private const string PROC_TABFIN_LISTA_TABSFIN = "IXTEREN_SP_TABFIN_LISTA_SEMFILTRO_V7";
        private const string PROC_TABFIN_CONSULTAR_CODIGO = "IXTEREN_SP_TABFIN_CONSULTAR_CODIGO_V10";
        private const string PROC_TABFIN_CONSULTAR_ID = "IXTEREN_SP_TABFIN_CONSULTAR_ID_V16";
        private const string PROC_TABFIN_INCLUIR = "IXTEREN_SP_TABFIN_INCLUIR_V9";
        private const string PROC_TABFIN_ALTERAR_STATUS = "IXTEREN_SP_TABFIN_ALTERAR_STATUS_V2";

        private const string PROC_TABFIN_TAXAS_EXCLUIR = "IXTEREN_SP_TABFIN_TAXAS_EXCLUIR";
        private const string PROC_TABFIN_TAXAS_INCLUIR = "IXTEREN_SP_TABFIN_TAXAS_INCLUIR_V4";

        private const string PROC_TABFIN_PRODUTOS_EXCLUIR = "IXTEREN_SP_TABFIN_PRODUTOS_EXCLUIR";
        private const string PROC_TABFIN_PRODUTOS_INCLUIR = "IXTEREN_SP_TABFIN_PRODUTOS_INCLUIR";

        private const string PROC_TABFIN_PROMOTORAS_CONSULTAR = "IXTEREN_SP_TABFIN_PROMOTORAS_CONSULTAR_V1";
        private const string PROC_TABFIN_PROMOTORAS_INCLUIR = "IXTEREN_SP_TABFIN_PROMOTORAS_INCLUIR";
        private const string PROC_TABFIN_PROMOTORAS_EXCLUIR_PROMOTORAS = "IXTEREN_CONSIG_TABFIN_PROMOTORAS_EXCLUIR_PROMOTORAS_V1";
        private const string PROC_TABFIN_PROMOTORAS_EXCLUIR_TABELAS = "IXTEREN_SP_TABFIN_PROMOTORAS_EXCLUIR_TABELAS";

        private const string PROC_TABFIN_REGRAS_ELEGIBILIDADE_CONSULTAR = "IXTEREN_SP_TABFIN_REGRAS_ELEGIBILIDADE_CONSULTAR_V1";
        private const string PROC_TABFIN_REGRAS_ELEGIBILIDADE_EXCLUIR_TABELAS = "IXTEREN_SP_TABFIN_REGRAS_ELEGIBILIDADE_EXCLUIR_TABELAS_V1";
        private const string PROC_TABFIN_REGRAS_ELEGIBILIDADE_INCLUIR = "IXTEREN_SP_TABFIN_REGRAS_ELEGIBILIDADE_INCLUIR_V1";

        private const string PROC_TABFIN_VINCULOSESPECIAIS_CONSULTAR = "IXTEREN_SP_TABFIN_VINCULOSESPECIAIS_SEL_V1";
        private const string PROC_TABFIN_VINCULOSESPECIAIS_INCLUIUR = "IXTEREN_SP_TABFIN_VINCULOSESPECIAIS_INC_V1";
        private const string PROC_TABFIN_VINCULOSESPECIAIS_EXCLUIR = "IXTEREN_SP_TABFIN_VINCULOSESPECIAIS_EXC_V1";

        private const string PROC_TABFIN_CLUBEBENEFICIOS_EXCLUIR = "IXTEREN_SP_TABFIN_CLUBEBENEFICIOS_EXCLUIR";
        private const string PROC_TABFIN_CLUBEBENEFICIOS_INCLUIR = "IXTEREN_SP_TABFIN_CLUBEBENEFICIOS_INCLUIR";

        private const string PROC_TABFIN_SINCRONIZAR = "IXTEREN_SP_TABFIN_SINCRONIZAR_V18";

        private const string PROC_TABFIN_DATASET_CSV = "IXTEREN_SP_TABFIN_DATASET_CSV_V4";

        private const string PROC_TABFIN_REGRA_ELEGIBILIDADE_ATUALIZAR = "IXTEREN_SP_TABFIN_REGRA_ELEGIBILIDADE_ATUALIZAR_V1";
        #endregion

        #region Transação de dados...
        /// <summary>
        /// Reads one table by ID with all its child lists, or returns null when the first result
        /// set has no row. The procedure's result sets are read by position: 0 is the header, then
        /// 1 rates, 2 products, 3 promoters, 4 clubs, 5 special links and 6 eligibility rules.
        /// Tables 1 to 4 are indexed directly, so the procedure must return at least five tables
        /// whenever the header row exists.
        /// </summary>
        public TabFin ConsultarTabelaFinanciamento_ID(int pIDTabela)
        {
            object[] executeParameters = { pIDTabela };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_CONSULTAR_ID, ref executeParameters);

            TabFin itemRetorno = null;

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first header row is used; any extra rows in table 0 are ignored.
                itemRetorno = this.PreencherDataSetTabFin(ds.Tables[0].Rows[0]);

                #region Preenche Lista: Taxas
                // When a child table is empty its list is not assigned here and keeps whatever
                // value TabFin gives it by default.
                if (ds.Tables[1].Rows.Count > 0)
                {
                    itemRetorno.TaxasPrazos = new List<TabFinTaxas>();

                    foreach (DataRow item in ds.Tables[1].Rows)
                    {
                        itemRetorno.TaxasPrazos.Add(this.PreencherDataSetTabFinTaxas(item));
                    }

                    if (itemRetorno.TaxasPrazos.Count > 0)
                    {
                        // Rates are sorted by starting term, so rows for terms 13–24 and 1–12 come
                        // back with the 1–12 range first, whatever order the procedure used.
                        itemRetorno.TaxasPrazos = itemRetorno.TaxasPrazos.OrderBy(x => x.PrazoINI).ToList();
                    }
                }
                #endregion

                #region Preenche Lista: Produtos
                if (ds.Tables[2].Rows.Count > 0)
                {
                    itemRetorno.Produtos = new List<TabFinProduto>();

                    foreach (DataRow item in ds.Tables[2].Rows)
                    {
                        itemRetorno.Produtos.Add(this.PreencherDataSetTabFinProduto(item));
                    }

                    if (itemRetorno.Produtos.Count > 0)
                    {
                        itemRetorno.Produtos = itemRetorno.Produtos.OrderBy(x => x.CodigoProduto).ToList();
                    }
                }
                #endregion

                #region Preenche Lista: Promotoras
                if (ds.Tables[3].Rows.Count > 0)
                {
                    itemRetorno.Promotoras = new List<TabFinPromotoras>();

                    foreach (DataRow item in ds.Tables[3].Rows)
                    {
                        itemRetorno.Promotoras.Add(this.PreencherDataSetTabFinPromotora(item));
                    }

                    if (itemRetorno.Promotoras.Count > 0)
                    {
                        itemRetorno.Promotoras = itemRetorno.Promotoras.OrderBy(x => x.CodigoPromotora).ToList();
                    }
                }
                #endregion

                #region Preenche Lista: Clube Benefícios
                if (ds.Tables[4].Rows.Count > 0)
                {
                    itemRetorno.ClubesBeneficios = new List<TabFinClubeBeneficios>();

                    foreach (DataRow item in ds.Tables[4].Rows)
                    {
                        itemRetorno.ClubesBeneficios.Add(this.PreencherDataSetTabFinClubeBeneficios(item));
                    }

                    if (itemRetorno.ClubesBeneficios.Count > 0)
                    {
                        itemRetorno.ClubesBeneficios = itemRetorno.ClubesBeneficios.OrderBy(x => x.CodigoClube).ToList();
                    }
                }
                #endregion

                #region Preenche Lista: Vinculos Especiais
                // Tables 5 and 6 are checked through ValidaConteudoDataSet rather than by reading
                // Rows directly as the earlier blocks do.
                if (ValidaConteudoDataSet(ds, 5))
                {
                    itemRetorno.VinculosEspeciais = new List<TabFinVinculosEspeciais>();

                    foreach (DataRow dr in ds.Tables[5].Rows)
                    {
                        itemRetorno.VinculosEspeciais.Add(PreencherDataSetTabFinVinculosEspeciais(dr));
                    }
                    
                    if (itemRetorno.VinculosEspeciais.Count > 0)
                    {
                        // Special links are grouped by the integer code of their type and then by
                        // content text within each type.
                        itemRetorno.VinculosEspeciais = itemRetorno.VinculosEspeciais.OrderBy(x => TiposConsig.ConverterTipoVinculoEspecialInt(x.TipoVinculoEspecial)).ThenBy(x => x.Conteudo).ToList();
                    }
                }
                #endregion
                #region Preenche Lista: Regras Elegibilidade
                if (ValidaConteudoDataSet(ds, 6))
                {
                    itemRetorno.RegrasElegibilidade = new List<TabFinRegraElegibilidade>();

                    foreach (DataRow item in ds.Tables[6].Rows)
                    {
                        // The table ID comes from the method argument, not from the row, and the
                        // rule name is filled here, unlike ConsultarRegrasElegibilidade.
                        itemRetorno.RegrasElegibilidade.Add(
                            new TabFinRegraElegibilidade
                            {
                                IDTabela = pIDTabela,
                                CodRegra = Convert.ToInt32(item["TRCODELI"]),
                                NomeRegra = Convert.ToString(item["RENOMEELI"])
                            });
                    }
                }
                else
                {
                    // Unlike the other child lists, the rules list is always assigned, so callers
                    // get an empty list instead of an unset one when there are no rules.
                    itemRetorno.RegrasElegibilidade = new List<TabFinRegraElegibilidade>();
                }
                #endregion
            }

            return itemRetorno;
        }

        /// <summary>
        /// Looks a table up by its code and returns only the header fields, with no child lists, or
        /// null when no row comes back.
        /// </summary>
        public TabFin ConsultarTabelaFinanciamento_Codigo(string pCodigoTabela)
        {
            object[] executeParameters = { pCodigoTabela };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_CONSULTAR_CODIGO, ref executeParameters);

            TabFin itemRetorno = null;

            if (ds.Tables[0].Rows.Count > 0)
            {
                itemRetorno = this.PreencherDataSetTabFin(ds.Tables[0].Rows[0]);
            }

            return itemRetorno;
        }

        /// <summary>
        /// Inserts a table header and returns the ID that the procedure writes back. pIDTabOriginal
        /// is passed through to the procedure unchanged.
        /// </summary>
        public int IncluirTabelaFinanciamento(int pIDTabOriginal, string pCodigoTabela, string pNomeTabela, string pObservacao, int pCodigoEmpregador,
                                              TiposConsig.TipoCalculoOperacao pTipoCalculo,
                                              string pNumeroCessao,
                                              bool pExibirTelaSimulacao,
                                              int pIDRebates, int pIDDistribuicaoCessao, string pLoginUsuario, double pValorTc, string pTipoVlrTc,
                                              double pValorMinOper, string pNumeroCessao2)
        {
            // The benefit club code is always sent as zero; clubs are stored separately through
            // IncluirTabelaFinanciamentoClubeBeneficios.
            const int codigoClubeBeneficios = 0;

            // The flag goes as "S" or "N", the registration time is taken from the local clock,
            // and the trailing 0 reserves the output slot for the new ID.
            object[] parametros = { pIDTabOriginal, pCodigoTabela, pNomeTabela, pObservacao, pCodigoEmpregador, TiposConsig.ConverterTipoCalculoOperacao(pTipoCalculo),
                pNumeroCessao,
                codigoClubeBeneficios, 
                pExibirTelaSimulacao ? "S" : "N",
                              pIDRebates, pIDDistribuicaoCessao, pLoginUsuario, DateTime.Now, pValorTc, pTipoVlrTc,
                                              pValorMinOper, pNumeroCessao2 , 0};
            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_INCLUIR, ref parametros);

            // With 17 input values plus the output slot the array has 18 elements, so index 17
            // holds the ID after the call; this relies on ExecutarRequisicao writing the output
            // back into the ref array.
            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

        public void AlterarStatusTabelaFinanciamento(int pIDTabela, TiposConsig.TipoSituacao pStatus, string pLoginUsuario, string pObservacao)
        {
            // A null observation is sent as DBNull.Value so the procedure receives a database null
            // instead of a missing argument.
            object[] parametros = { pIDTabela, TiposConsig.ConverterTipoSituacao(pStatus), pLoginUsuario, DateTime.Now, pObservacao ?? (object)DBNull.Value };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_ALTERAR_STATUS, ref parametros);
        }

        /// <summary>
        /// Returns one page of matching headers, or null rather than an empty collection when the
        /// page has no rows. The same procedure serves the count method; here the fifth argument is
        /// "N" and pStartRow and pMaxRows select the page.
        /// </summary>
        public TabsFin ConsultarTabFin_ListaPaginada(string pCodigoTabela, string pNomeTabela, int pCodigoEmpregador,
                                                     TiposConsig.TipoSituacao pStatus, int pStartRow, int pMaxRows)
        {
            TabsFin itemRetorno = null;

            object[] executeParameters = { pCodigoTabela, 
                                           pNomeTabela, 
                                           pCodigoEmpregador, 
                                           TiposConsig.ConverterTipoSituacao(pStatus),
                                           "N",
                                           pStartRow, 
                                           pMaxRows, 0 };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_LISTA_PAGINADA, ref executeParameters);

            // Checking Tables.Count first keeps a procedure that returns no result set from
            // throwing on Tables[0].
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                itemRetorno = new TabsFin();

                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    itemRetorno.Add(this.PreencherDataSetTabFin(item));
                }
            }

            return itemRetorno;
        }

        /// <summary>
        /// Returns the number of matching tables by calling the paginated procedure with the "S"
        /// flag and zero paging values, then reading the count from the last array slot. The
        /// filters must match those given to ConsultarTabFin_ListaPaginada for the page count to
        /// agree with the listing.
        /// </summary>
        public int ConsultarTabFin_QtdListaPaginada(string pCodigoTabela, string pNomeTabela, int pCodigoEmpregador, TiposConsig.TipoSituacao pStatus)
        {
            object[] executeParameters = { pCodigoTabela, 
                                           pNomeTabela, 
                                           pCodigoEmpregador, 
                                           TiposConsig.ConverterTipoSituacao(pStatus),
                                           "S",
                                           0, 
                                           0, 0 };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_LISTA_PAGINADA, ref executeParameters);

            return Convert.ToInt32(executeParameters[executeParameters.Length - 1]);
        }

        /// <summary>
        /// Returns all tables without filters, or null when there are none.
        /// </summary>
        public TabsFin ConsultarListaTabsFin()
        {
            TabsFin itemRetorno = null;

            object[] executeParameters = { };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_LISTA_TABSFIN, ref executeParameters);

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                itemRetorno = new TabsFin();

                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    itemRetorno.Add(this.PreencherDataSetTabFin(item));
                }
            }

            return itemRetorno;
        }

        /// <summary>
        /// Takes the promoter code first and the table ID second, the reverse of
        /// ExcluirTabelaFinanciamentoPromotoras, which uses a different procedure.
        /// </summary>
        public void ExcluirTabelaFinanciamentoTabelas(int pCodigoPromotora, int pIDTabela)
        {
            object[] executeParameters = { pCodigoPromotora, pIDTabela };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_PROMOTORAS_EXCLUIR_TABELAS, ref executeParameters);
        }

        /// <summary>
        /// Returns only table ID and rule code per row, without the rule name, and an empty list
        /// rather than null when nothing is found.
        /// </summary>
        public List<TabFinRegraElegibilidade> ConsultarRegrasElegibilidade(int pIDTabela)
        {
            object[] executeParameters = { pIDTabela };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_REGRAS_ELEGIBILIDADE_CONSULTAR, ref executeParameters);

            List<TabFinRegraElegibilidade> itemRetorno = new List<TabFinRegraElegibilidade>();

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    itemRetorno.Add(
                        new TabFinRegraElegibilidade
                        {
                            IDTabela = Convert.ToInt32(item["TRIDTAB"]),
                            CodRegra = Convert.ToInt32(item["TRCODELI"])
                        });
                }
            }

            return itemRetorno;
        }
        /// <summary>
        /// Removes all eligibility rules of a table in one call, keyed only by table ID;
        /// IncluirTabFinRegraElegibilidade then adds rules one at a time.
        /// </summary>
        public void ExcluirTabFinRegrasElegibilidade(int pIDTabela)
        {
            object[] executeParameters = { pIDTabela };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_REGRAS_ELEGIBILIDADE_EXCLUIR_TABELAS, ref executeParameters);
        }
        public void IncluirTabFinRegraElegibilidade(int pIDTabela, int pCodRegra)
        {
            object[] executeParameters = { pIDTabela, pCodRegra };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_REGRAS_ELEGIBILIDADE_INCLUIR, ref executeParameters);
        }

        /// <summary>
        /// Runs the synchronisation procedure for a table, logging at debug level before and after
        /// the call. If the procedure throws, the second log entry is not written, so a start entry
        /// with no completion entry marks a failed run.
        /// </summary>
        public void SincronizarTabelaFinanciamento(int pIDTabela, string pLoginUsuario)
        {
            _Logger.Debug(
                "[DispatcherTabFin.SincronizarTabelaFinanciamento] - ExecutarRequisicao | {0} | TFIDTAB={1} | Usuario={2}",
                PROC_TABFIN_SINCRONIZAR,
                pIDTabela,
                pLoginUsuario ?? string.Empty);
            object[] executeParameters = { pIDTabela, pLoginUsuario, DateTime.Now };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_SINCRONIZAR, ref executeParameters);

            _Logger.Debug(
                "[DispatcherTabFin.SincronizarTabelaFinanciamento] - Concluído | {0} | TFIDTAB={1}",
                PROC_TABFIN_SINCRONIZAR,
                pIDTabela);
        }

        /// <summary>
        /// Removes every rate range of the table; new ranges are added one per call through
        /// IncluirTabelaFinanciamentoTaxas.
        /// </summary>
        public void ExcluirTabelaFinanciamentoTaxas(int pIDTabela)
        {
            object[] executeParameters = { pIDTabela };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_TAXAS_EXCLUIR, ref executeParameters);
        }

        /// <summary>
        /// pTaxaCessao and pAgioMinimo are read back by PreencherDataSetTabFinTaxas as
        /// PorcentagemCessao and PercentualAgioMinimo.
        /// </summary>
        public void IncluirTabelaFinanciamentoTaxas(int pIDTabela, int pPrazoINI, int pPrazoFIM, double pTaxa, double pTaxaCusto, double pPorcentagemComissao, double pTaxaCessao, double pAgioMinimo)
        {
            object[] parametros = { pIDTabela, pPrazoINI, pPrazoFIM, pTaxa, pTaxaCusto, pPorcentagemComissao, pTaxaCessao, pAgioMinimo };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_TAXAS_INCLUIR, ref parametros);
        }

        public void ExcluirTabelaFinanciamentoProduto(int pIDTabela)
        {
            object[] executeParameters = { pIDTabela };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_PRODUTOS_EXCLUIR, ref executeParameters);
        }

        public void IncluirTabelaFinanciamentoProduto(int pIDTabela, TiposConsig.TipoProposta pTipoProposta, int pCodigoProduto, TiposConsig.TipoFormalizacao pTipoFormalizacao)
        {
            // Both enums are converted to their stored codes through TiposConsig; the product code
            // goes through as given.
            object[] parametros = { pIDTabela, TiposConsig.ConverterTipoProposta(pTipoProposta), pCodigoProduto, TiposConsig.ConverterTipoFormalizacao(pTipoFormalizacao) };
            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_PRODUTOS_INCLUIR, ref parametros);
        }

        public void IncluirTabelaFinanciamentoClubeBeneficios(int pIDTabela, int pCodigoClubeBeneficios)
        {
            object[] parametros = { pIDTabela, pCodigoClubeBeneficios };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_CLUBEBENEFICIOS_INCLUIR, ref parametros);
        }

        public void ExcluirTabelaFinanciamentoClubeBeneficios(int pIDTabela)
        {
            object[] executeParameters = { pIDTabela };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_CLUBEBENEFICIOS_EXCLUIR, ref executeParameters);
        }


        public void IncluirTabelaFinanciamentoPromotora(int pIDTabela, int pCodigoPromotora)
        {
            object[] parametros = { pIDTabela, pCodigoPromotora };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_PROMOTORAS_INCLUIR, ref parametros);
        }

        /// <summary>
        /// Removes the link between one promoter and one table, taking the table ID first.
        /// </summary>
        public void ExcluirTabelaFinanciamentoPromotoras(int pIDTabela, int pCodigoPromotora)
        {
            object[] executeParameters = { pIDTabela, pCodigoPromotora };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_PROMOTORAS_EXCLUIR_PROMOTORAS, ref executeParameters);
        }

        /// <summary>
        /// Lists promoter links with table and promoter names and status, unlike
        /// PreencherDataSetTabFinPromotora, which fills only the two IDs. The query type and code
        /// go to the procedure unchanged; there is no check on Tables.Count before reading table 0.
        /// </summary>
        public List<TabFinPromotoras> ConsultarTabelaFinanciamentoPromotoras(string pTipoConsulta, int pCodigo)
        {
            object[] executeParameters = { pTipoConsulta, pCodigo };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_PROMOTORAS_CONSULTAR, ref executeParameters);

            List<TabFinPromotoras> itemRetorno = new List<TabFinPromotoras>();

            foreach (DataRow item in ds.Tables[0].Rows)
            {

                itemRetorno.Add(new TabFinPromotoras
                {
                    IDTabela = item.FieldToInt("TPRIDTAB"),
                    CodigoPromotora = item.FieldToInt("TPRCODPROM"),
                    NomeTabela = item.FieldToString("TFNOMETAB"),
                    NomePromotora = item.FieldToString("PRNOMEPROM"),
                    Status = item.FieldToString("TFATIVO")
                });
            }

            return itemRetorno;
        }

        /// <summary>
        /// Returns the table's special links as a list that is empty, never null, when nothing
        /// comes back.
        /// </summary>
        public List<TabFinVinculosEspeciais> ConsultarTabelaFinanciamentoVinculosEspeciais(int pIdTabela)
        {
            List<TabFinVinculosEspeciais> itemRetorno = new List<TabFinVinculosEspeciais>();

            object[] executeParameters = { pIdTabela };
            // The arguments pass through TratarValoresNulos before the call, as in the include and
            // exclude methods for special links.
            executeParameters = TratarValoresNulos(executeParameters);

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_VINCULOSESPECIAIS_CONSULTAR, ref executeParameters);

            if (ValidaConteudoDataSet(ds, 0))
            {
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    itemRetorno.Add(PreencherDataSetTabFinVinculosEspeciais(item));
                }
            }

            return itemRetorno;
        }

        public void IncluirTabelaFinanciamentoVinculosEspeciais(TabFinVinculosEspeciais pItem)
        {
            // The link type is converted to its stored code and then to an int for the procedure;
            // the content is sent as given.
            object[] parametros = { pItem.IdTabela, Convert.ToInt32(TiposConsig.ConverterTipoVinculoEspecial(pItem.TipoVinculoEspecial)), pItem.Conteudo };
            parametros = TratarValoresNulos(parametros);

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_VINCULOSESPECIAIS_INCLUIUR, ref parametros);
        }

        /// <summary>
        /// Removes every special link of the table, keyed only by table ID.
        /// </summary>
        public void ExcluirTabelaFinanciamentoVinculosEspeciais(int pIdTabela)
        {
            object[] executeParameters = { pIdTabela };
            executeParameters = TratarValoresNulos(executeParameters);

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_VINCULOSESPECIAIS_EXCLUIR, ref executeParameters);
        }

        #endregion

        #region Metodos Auxiliares...
        /// <summary>
        /// Maps one header row to a TabFin. The main columns must be present, because the DataRow
        /// indexer throws on an unknown column name. TFNRCESS2, TFVLROPERMIN, TFTPVLRTC and TFVLRTC
        /// are optional and default to an empty string, 0, the type converted from "N", and 0, so
        /// procedures that omit them still map.
        /// </summary>
        private TabFin PreencherDataSetTabFin(DataRow dr)
        {
            TabFin tabfin = new TabFin
            {
                IDTabela = Convert.ToInt32(dr["TFIDTAB"]),
                CodigoTabela = Convert.ToString(dr["TFCODTAB"]),
                NomeTabela = Convert.ToString(dr["TFNOMETAB"]),
                CodigoEmpregador = Convert.ToInt32(dr["TFCODEMPR"]),
                NomeEmpregador = Convert.ToString(dr["EMNOMEEMP"]),
                TipoDeCalculo = TiposConsig.ConverterTipoCalculoOperacao(Convert.ToInt32(dr["TFTPCALC"])),
                NumeroCessao = Convert.ToString(dr["TFNRCESS"]),
                NumeroCessao2 = dr.ExisteCampo("TFNRCESS2") ? Convert.ToString(dr["TFNRCESS2"]) : string.Empty,
                CodigoClubeBeneficios = Convert.ToInt32(dr["TFCODCLUBEBENEFICIOS"]),
                IDDistribuicaoCessao = Convert.ToInt32(dr["TFIDDISTRIBCESS"]),
                ExibirTabelaSimulacao = Convert.ToString(dr["TFEXIBIR"]) == "S",
                IDRebates = Convert.ToInt32(dr["TFIDREB"]),
                StatusCadastro = TiposConsig.ConverterTipoSituacao(Convert.ToString(dr["TFATIVO"])),
                DataDeCadastro = Convert.ToDateTime(dr["TFDTCAD"]),
                UsuarioCadastro = Convert.ToString(dr["TFUSUCAD"]),
                Observacao = Convert.ToString(dr["TFOBSERVACAO"]),
                ValorMinimoOperacao = dr.ExisteCampo("TFVLROPERMIN") ? Convert.ToDouble(dr["TFVLROPERMIN"]) : 0,
                TipoValorTC = dr.ExisteCampo("TFTPVLRTC") ? TiposConsig.ConverterTipoValor(Convert.ToString(dr["TFTPVLRTC"])) : TiposConsig.ConverterTipoValor("N"),
                ValorTC = dr.ExisteCampo("TFVLRTC") ? Convert.ToDouble(dr["TFVLRTC"]) : 0
            };

            return tabfin;
        }

        /// <summary>
        /// Maps one rate row; terms are ints and the rate and percentage columns are read as
        /// doubles.
        /// </summary>
        private TabFinTaxas PreencherDataSetTabFinTaxas(DataRow dr)
        {
            TabFinTaxas itemRetorno = new TabFinTaxas
            {
                PrazoINI = Convert.ToInt32(dr["TTPRZINI"]),
                PrazoFIM = Convert.ToInt32(dr["TTPRZFIM"]),
                Taxa = Convert.ToDouble(dr["TTTAXA"]),
                TaxaCusto = Convert.ToDouble(dr["TTTXCUSTO"]),
                PorcentagemComissao = Convert.ToDouble(dr["TTPERCCMSS"]),
                PorcentagemCessao = Convert.ToDouble(dr["TTPERCCESS"]),
                PercentualAgioMinimo = Convert.ToDouble(dr["TTAGIOMIN"])
            };

            return itemRetorno;
        }

        /// <summary>
        /// Maps one product row, converting the proposal type from an int code and the
        /// formalisation type from a string code.
        /// </summary>
        private TabFinProduto PreencherDataSetTabFinProduto(DataRow dr)
        {
            TabFinProduto itemRetorno = new TabFinProduto
            {
                TipoProposta = TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["TPTPPROP"])),
                CodigoProduto = Convert.ToInt32(dr["TPCODPROD"]),
                NomeProduto = Convert.ToString(dr["PRNOMEPROD"]),
                TipoFormalizacao = TiposConsig.ConverterTipoFormalizacao(Convert.ToString(dr["TPTPFORMALIZ"])),
            };

            return itemRetorno;
        }

        /// <summary>
        /// Fills only the table ID and promoter code; names and status stay unset in lists built
        /// through ConsultarTabelaFinanciamento_ID.
        /// </summary>
        private TabFinPromotoras PreencherDataSetTabFinPromotora(DataRow dr)
        {
            TabFinPromotoras itemRetorno = new TabFinPromotoras
            {
                IDTabela = Convert.ToInt32(dr["TPRIDTAB"]),
                CodigoPromotora = Convert.ToInt32(dr["TPRCODPROM"])
            };

            return itemRetorno;
        }

        /// <summary>
        /// Maps one club row, converting the club type from its int code and taking the code from
        /// the link column TCCODCLUBEBENEFICIOS.
        /// </summary>
        private TabFinClubeBeneficios PreencherDataSetTabFinClubeBeneficios(DataRow dr)
        {
            TabFinClubeBeneficios itemRetorno = new TabFinClubeBeneficios
            {
                TipoClubeBeneficios = TiposConsig.ConverterTipoClubeBeneficios(Convert.ToInt32(dr["CBTPCLUBE"])),
                CodigoClube = Convert.ToInt32(dr["TCCODCLUBEBENEFICIOS"]),
                NomeClubeBeneficios = Convert.ToString(dr["CBNOME"]),
            };

            return itemRetorno;
        }
        /// <summary>
        /// Static because it uses no instance state. Every column is optional, so a row without
        /// TVETPVINCULO gets type 0 and one without TVECONTEUDO gets an empty string.
        /// </summary>
        private static TabFinVinculosEspeciais PreencherDataSetTabFinVinculosEspeciais(DataRow dr)
        {
            TabFinVinculosEspeciais itemRetorno = new TabFinVinculosEspeciais
            {
                IdTabela = dr.ExisteCampo("TVEIDTAB") ? dr.FieldToInt("TVEIDTAB") : 0,
                TipoVinculoEspecial = dr.ExisteCampo("TVETPVINCULO") ? TiposConsig.ConverterTipoVinculoEspecial(dr.FieldToString("TVETPVINCULO")) : 0,
                Conteudo = dr.ExisteCampo("TVECONTEUDO") ? dr.FieldToString("TVECONTEUDO") : string.Empty
            };

            return itemRetorno;
        }
        #endregion

        #region Interface IExtrairDadosCSV
        /// <summary>
        /// Implements IExtrairDadosCSV by returning the procedure's DataSet unchanged, with the
        /// user's login as its only argument.
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            object[] executeParameters = { pLoginUsuario };

            return AcessoTabelasJD.ObterRegistros(PROC_TABFIN_DATASET_CSV, ref executeParameters);
        }
        #endregion

        #region DATA: 2016-08-01 AREA: Tabelas Financeiras ETI: Atualizar Regras de Elegibilidade
        /// <summary>
        /// Sets a single eligibility rule for the table; a rule code of zero is sent as
        /// DBNull.Value, so zero reaches the procedure as a null code.
        /// </summary>
        public void AtualizarRegraElegibilidade(int pIdTabela, int pCodRegra)
        {
            object[] executeParameters = { pIdTabela, pCodRegra == 0 ? System.DBNull.Value: (object) pCodRegra};

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_REGRA_ELEGIBILIDADE_ATUALIZAR, ref executeParameters);
        }
        #endregion


        /// <summary>
        /// One logger instance is shared by all instances of the class and is used only by
        /// SincronizarTabelaFinanciamento.
        /// </summary>
        private static readonly NLog.Logger _Logger =
             NLog.LogManager.GetCurrentClassLogger();

    }
}
