/*
 * Maps product records between Produto objects and the product stored procedures. Reads fetch a
 * DataSet and send each row through PreencherDataSetProduto, which tolerates missing optional
 * columns. Writes flatten a Produto into a long positional array in which booleans become "S" or
 * "N" and enums pass through the TiposConsig converters. Age-based risk limits (ProdRiscoMaximo)
 * are handled separately: ConsultarProduto reads them from a second result table, and
 * IncluirProduto and AlterarProduto write them one row at a time after the main product call. The
 * paginated list and its count share one procedure, selected by a flag.
 */
using IXTEREN.Consig.DML;
using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Util.DAL;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Back.DML.Modelos;


namespace IXTEREN.Consig.DAL
{
    internal class DispatcherProdutos : DispatcherBaseJD
    {
        #region ## NOME DAS PROCEDURES ##
        /// <summary>
        /// Several names carry a suffix, and each name selects a distinct procedure. The positional
        /// arrays built below must match the parameters of the procedure actually named.
        /// </summary>
        private const string PROC_PRODUTOS_LISTA = "IXTEREN_SP_PRODUTO_LISTA_V2";
        private const string PROC_PRODUTOS_CONSULTAR = "IXTEREN_SP_PRODUTOS_CONSULTAR_V15";
        private const string PROC_PRODUTOS_CONSULTAR_DESCRICAO = "IXTEREN_SP_PRODUTOS_CONSULTAR_DESCRICAO";
        private const string PROC_PRODUTOS_CONSULTAR_PROPOSTA = "IXTEREN_SP_PRODUTOS_CONSULTAR_PROPOSTA_V9";
        private const string PROC_PRODUTOS_INCLUIR = "IXTEREN_SP_PRODUTOS_INCLUIR_V12";
        private const string PROC_PRODUTOS_ALTERAR = "IXTEREN_SP_PRODUTOS_ALTERAR_V14";
        private const string PROC_PRODUTOS_EXCLUIR = "IXTEREN_SP_PRODUTOS_EXCLUIR_V1";
        private const string PROC_PRODUTOS_LISTA_PAGINADA = "IXTEREN_SP_PRODUTO_LISTA_PAG_V12";
        private const string PROC_PRODUTOS_RISCOIDADE_INCLUIR = "IXTEREN_SP_PRODUTOS_RISCOIDADE_INCLUIR";
        private const string PROC_PRODUTOS_RISCOIDADE_EXCLUIR = "IXTEREN_SP_PRODUTOS_RISCOIDADE_EXCLUIR";
        private const string PROC_PRODUTOS_DATASET_CSV = "IXTEREN_SP_PRODUTOS_DATASET_CSV_V1";
        #endregion



        /// <summary>
        /// Maps only code, name and type from each row, unlike the full mapping in
        /// PreencherDataSetProduto. An empty argument array is still passed by reference, as the
        /// ObterRegistros call requires.
        /// </summary>
        public Produtos ObterListaProdutos()
        {
            Object[] vParametros = new Object[] { };
            DataSet vRegistros = AcessoTabelasJD.ObterRegistros(PROC_PRODUTOS_LISTA, ref vParametros);

            Produtos vProdutos = new Produtos();

            foreach (DataRow vRow in vRegistros.Tables[0].Rows)
            {
                vProdutos.Add(new Produto()
                {
                    CodigoProduto = Convert.ToInt32(vRow["PRCODPROD"]),
                    NomeProduto = Convert.ToString(vRow["PRNOMEPROD"]),
                    TipoProduto = TiposConsig.ConverterTipoProduto(Convert.ToInt32(vRow["PRTPPROD"]))
                });
            }

            return vProdutos;
        }

        public string ConsultarDescricaoProduto(int pCodigoProduto)
        {
            // The second element seeds the output slot with an 80-character string of spaces. The
            // returned DataSet is discarded, and the description is taken from that last slot
            // after the call.
            Object[] vParametros = new Object[] { pCodigoProduto, string.Empty.PadLeft(80, ' ') };
            AcessoTabelasJD.ObterRegistros(PROC_PRODUTOS_CONSULTAR_DESCRICAO, ref vParametros);


            return Convert.ToString(vParametros[vParametros.Length - 1]);
        }

        /// <summary>
        /// Returns the product tied to a proposal number, built from the first row only. It returns
        /// null when the procedure gives back no table or an empty first table.
        /// </summary>
        public Produto ConsultarProdutoProposta(int pNumeroProposta)
        {
            Object[] vParametros = new Object[] { pNumeroProposta };

            DataSet vRegistros = AcessoTabelasJD.ObterRegistros(PROC_PRODUTOS_CONSULTAR_PROPOSTA, ref vParametros);
            Produto vProduto = null;
            if (vRegistros.Tables.Count > 0 && vRegistros.Tables[0].Rows.Count>0)
            {
                vProduto = new Produto();
                DataRow vRow = vRegistros.Tables[0].Rows[0];
           
                vProduto = PreencherDataSetProduto(vRow);

            }

           

            return vProduto;
        }

        

        /// <summary>
        /// Loads one product together with its age-based risk limits. The first row of the first
        /// table feeds PreencherDataSetProduto. The second table, which is read whenever any table
        /// exists, holds one ProdRiscoMaximo per row. LimitesRiscoMaximo stays unset when the
        /// second table is empty. The method returns null when no table comes back or when neither
        /// table has rows.
        /// </summary>
        public Produto ConsultarProduto(int pCodigoProduto)
        {
            Object[] vParametros = new Object[] { pCodigoProduto };

            DataSet vRegistros = AcessoTabelasJD.ObterRegistros(PROC_PRODUTOS_CONSULTAR, ref vParametros);

            Produto vProduto = null;

            if (vRegistros.Tables.Count > 0)
            { 
                if (vRegistros.Tables[0].Rows.Count > 0)
                {
                    //preencho o produto
                    vProduto = new Produto();
                    DataRow vRow = vRegistros.Tables[0].Rows[0];

                    vProduto = PreencherDataSetProduto(vRow);
                }

                if(vRegistros.Tables[1].Rows.Count > 0)
                {
                    //preencho a tabela de restricao de risco
                    vProduto.LimitesRiscoMaximo = new List<ProdRiscoMaximo>();
                    foreach(DataRow vRow1 in vRegistros.Tables[1].Rows)
                    {
                        vProduto.LimitesRiscoMaximo.Add(new ProdRiscoMaximo()
                        {
                            CodigoProduto = Convert.ToInt32(vRow1["PICODPRD"]),
                            IdadeMaxima = Convert.ToInt32(vRow1["PIIDADEMAX"]),
                            ValorMaximoOperacao = Convert.ToDouble(vRow1["PIVLROPERMAX"])
                        });
                    }
                }

            }

            return vProduto;
        }

        /// <summary>
        /// Inserts a product and returns its new code. The array order must match the procedure's
        /// parameters. Flags are sent as "S" or "N", a null TemplateCCB becomes an empty string,
        /// and the trailing 0 reserves the output slot for the code.
        /// </summary>
        public int IncluirProduto(Produto pProduto)
        {
            Object[] vParametros = new Object[] { 
                                                  pProduto.NomeProduto,
                                                  TiposConsig.ConverterTipoProduto(pProduto.TipoProduto),
                                                  pProduto.IdadeMinima,
                                                  pProduto.IdadeMaxima,
                                                  pProduto.ValorMinimoOperacao,
                                                  pProduto.ValorMaximoOperacao,
                                                  pProduto.CodigoEsteira,
                                                  TiposConsig.ConverterTipoCalculoSimulacao(pProduto.TipoCalculoSimulacao),
                                                  TiposConsig.ConverterTipoIOC(pProduto.TipoIOC),
                                                  pProduto.FinanciaIOC ? "S" : "N",
                                                  pProduto.PrefixoOperacao,
                                                  pProduto.MascaraOperacao,
                                                  pProduto.CalcularDVOperacao ? "S" : "N",
                                                  pProduto.CodigoModalidade,
                                                  pProduto.ValidaBancoDigital ? "S" : "N",
                                                  pProduto.AlertaNaoPerturbe ? "S" : "N",
                                                  pProduto.BloqueiaNaoPerturbe ? "S" : "N",
                                                  pProduto.CodigoFormalizacao,
                                                  pProduto.IDCamposObrigatorios,
                                                  pProduto.IDTemplateCCB,
                                                  pProduto.TemplateCCB ?? string.Empty,
                                                  TiposConsig.ConverterTipoValor(pProduto.TipoValorTC),
                                                  pProduto.ValorTC,
                                                  TiposConsig.ConverterTipoValor(pProduto.TipoValorSeguro),
                                                  pProduto.ValorRegraSeguro,
                                                  pProduto.CodigoSeguradora,
                                                  pProduto.IDDocumentosObrigatorios,
                                                  pProduto.QtdeDiasPagto,
                                                  0 };

            int iRetorno = AcessoTabelasJD.ExecutarRequisicao(PROC_PRODUTOS_INCLUIR, ref vParametros);
            // The procedure's own return value is replaced by the code read from the last slot.
            // That code then serves as the product key for every risk-limit row inserted below.
            iRetorno = Convert.ToInt32(vParametros[vParametros.Length - 1]);

            //inclui os valores
            if(pProduto.LimitesRiscoMaximo != null)
            {
                foreach (ProdRiscoMaximo pRiscoMax in pProduto.LimitesRiscoMaximo)
                {
                    vParametros = new object[] { iRetorno, pRiscoMax.IdadeMaxima, pRiscoMax.ValorMaximoOperacao };

                    AcessoTabelasJD.ExecutarRequisicao(PROC_PRODUTOS_RISCOIDADE_INCLUIR, ref vParametros);
                }
            }

            return iRetorno;
        }

        /// <summary>
        /// Sends the same fields as IncluirProduto in the same order, with CodigoProduto in front.
        /// There is no trailing output slot, so nothing is read back.
        /// </summary>
        public void AlterarProduto(Produto pProduto)
        {
            Object[] vParametros = new Object[] { 
                                                  pProduto.CodigoProduto,
                                                  pProduto.NomeProduto,
                                                  TiposConsig.ConverterTipoProduto(pProduto.TipoProduto),
                                                  pProduto.IdadeMinima,
                                                  pProduto.IdadeMaxima,
                                                  pProduto.ValorMinimoOperacao,
                                                  pProduto.ValorMaximoOperacao,
                                                  pProduto.CodigoEsteira,
                                                  TiposConsig.ConverterTipoCalculoSimulacao(pProduto.TipoCalculoSimulacao),
                                                  TiposConsig.ConverterTipoIOC(pProduto.TipoIOC),
                                                  pProduto.FinanciaIOC ? "S" : "N",
                                                  pProduto.PrefixoOperacao,
                                                  pProduto.MascaraOperacao,
                                                  pProduto.CalcularDVOperacao ? "S" : "N",
                                                  pProduto.CodigoModalidade,
                                                  pProduto.ValidaBancoDigital ? "S" : "N",
                                                  pProduto.AlertaNaoPerturbe ? "S" : "N",
                                                  pProduto.BloqueiaNaoPerturbe ? "S" : "N",
                                                  pProduto.CodigoFormalizacao,
                                                  pProduto.IDCamposObrigatorios,
                                                  pProduto.IDTemplateCCB,
                                                  pProduto.TemplateCCB ?? string.Empty,
                                                TiposConsig.ConverterTipoValor(pProduto.TipoValorTC),
                                                pProduto.ValorTC,
                                                TiposConsig.ConverterTipoValor(pProduto.TipoValorSeguro),
                                                pProduto.ValorRegraSeguro,
                                                pProduto.CodigoSeguradora,
                                                pProduto.IDDocumentosObrigatorios,
                                                pProduto.QtdeDiasPagto
                                               };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PRODUTOS_ALTERAR, ref vParametros);

            //remove os valores de risco
            //inclui os valores
            if (pProduto.LimitesRiscoMaximo != null)
            {
                vParametros = new object[] { pProduto.CodigoProduto };

                AcessoTabelasJD.ExecutarRequisicao(PROC_PRODUTOS_RISCOIDADE_EXCLUIR, ref vParametros);

                foreach (ProdRiscoMaximo pRiscoMax in pProduto.LimitesRiscoMaximo)                
                {
                    vParametros = new object[] { 
                        pProduto.CodigoProduto,
                        pRiscoMax.IdadeMaxima,
                        pRiscoMax.ValorMaximoOperacao
                    };

                    AcessoTabelasJD.ExecutarRequisicao(PROC_PRODUTOS_RISCOIDADE_INCLUIR, ref vParametros);
                }
            }

        }


        /// <summary>
        /// The code arrives as text and is parsed with int.Parse before any procedure call.
        /// Non-numeric input throws FormatException, and values beyond the int range throw
        /// OverflowException.
        /// </summary>
        public void ExcluirProduto(string pCodProduto)
        {
            int iCod = int.Parse(pCodProduto);
            Object[] vParametros = new Object[] {  iCod };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PRODUTOS_EXCLUIR, ref vParametros);
        }

       


      
        /// <summary>
        /// Fetches one page of products matching the filters. The "N" flag requests row data, and
        /// pStartRow and pMaxRows bound the page. Each row goes through the full
        /// PreencherDataSetProduto mapping. Returns null rather than an empty Produtos when no
        /// table or no row comes back, so callers must check for null.
        /// </summary>
        public Produtos ConsultarProduto_ListaPaginada(int pCodigoProduto, string pNomeProduto,
        int pTipoProduto, int pCodigoEsteira, int pStartRow, int pMaxRows)
        {
            Produtos vListaRetorno = null;

            Object[] vParametros = new Object[] { pCodigoProduto,
                                                  pNomeProduto,
                                                  pTipoProduto,
                                                  pCodigoEsteira,
                                                  "N",
                                                  pStartRow,
                                                  pMaxRows,
                                                  0};

            DataSet vRegistros = AcessoTabelasJD.ObterRegistros(PROC_PRODUTOS_LISTA_PAGINADA, ref vParametros);

            if (vRegistros.Tables.Count > 0)
            {
                if (vRegistros.Tables[0].Rows.Count > 0)
                {
                    //pegue os dados
                    vListaRetorno = new Produtos();
                    foreach(DataRow vRow in vRegistros.Tables[0].Rows)
                    {
                        vListaRetorno.Add(PreencherDataSetProduto(vRow));
                    }
                }
            }

            return vListaRetorno;
        }
                
        /// <summary>
        /// Counts matches for the same filters with the same procedure, using the "S" flag and
        /// zeroed paging. The total is read from the last slot. With identical filters it sizes the
        /// pages of ConsultarProduto_ListaPaginada: for example, 45 matches with pMaxRows 20 gives
        /// three pages.
        /// </summary>
        public int ConsultarProduto_QtdListaPaginada(int pCodigoProduto, string pNomeProduto, int pTipoProduto, int pCodigoEsteira)
        {
            Object[] vParametros = new Object[] { pCodigoProduto,
                                                  pNomeProduto,
                                                  pTipoProduto,
                                                  pCodigoEsteira,
                                                  "S",
                                                  0,
                                                  0,
                                                  0};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PRODUTOS_LISTA_PAGINADA, ref vParametros);
            return Convert.ToInt32(vParametros[vParametros.Length - 1]);
        }

        //transfere dados do dataset para o objeto
        private Produto PreencherDataSetProduto(DataRow dr)
        {
          
            // Shared by ConsultarProdutoProposta, ConsultarProduto and the paginated list, whose
            // result sets may differ in columns. Fields guarded by ExisteCampo fall back to 0, 0.0
            // or TipoProduto.Novo when their column is absent. The unguarded columns are read
            // directly, so every caller's result set must contain them or the DataRow indexer
            // throws. These are PRNOMEPROD, EMNOMEEST, PRTPCALCSIMU, PRTPIOC, the S/N flags,
            // PRPREFIXOPER, PRPICTOPER, PRIDCCB, PRTPVLRTC, PRTPVLRSEG and PRVLRSEG.
            Produto vProduto = new Produto();
            vProduto.CodigoProduto = dr.ExisteCampo("PRCODPROD") ? dr.FieldToInt("PRCODPROD") : 0;
            vProduto.NomeProduto = Convert.ToString(dr["PRNOMEPROD"]);
            vProduto.TipoProduto = dr.ExisteCampo("PRTPPROD") ? TiposConsig.ConverterTipoProduto(Convert.ToInt32(dr["PRTPPROD"])) : TiposConsig.TipoProduto.Novo;
            vProduto.IdadeMinima = dr.ExisteCampo("PRIDADEMIN") ? dr.FieldToInt("PRIDADEMIN") : 0;
            vProduto.IdadeMaxima = dr.ExisteCampo("PRIDADEMAX") ? dr.FieldToInt("PRIDADEMAX") : 0;
            vProduto.ValorMinimoOperacao = dr.ExisteCampo("PRVLROPERMIN") ? dr.FieldToDouble("PRVLROPERMIN") : 0.0d;
            vProduto.ValorMaximoOperacao = dr.ExisteCampo("PRVLROPERMAX") ? dr.FieldToDouble("PRVLROPERMAX") : 0.0d;
            vProduto.CodigoModalidade = dr.ExisteCampo("PRCODMD") ? dr.FieldToInt("PRCODMD") : 0;
            vProduto.CodigoEsteira = dr.ExisteCampo("PRCODEST") ? dr.FieldToInt("PRCODEST") : 0;
            vProduto.NomeEsteira = Convert.ToString(dr["EMNOMEEST"]);
            vProduto.TipoCalculoSimulacao = TiposConsig.ConverterTipoCalculoSimulacao(Convert.ToString(dr["PRTPCALCSIMU"]));
            vProduto.TipoIOC = TiposConsig.ConverterTipoIOC(Convert.ToInt32(dr["PRTPIOC"]));
            // S/N columns become booleans by exact comparison with "S". As a result "s", "N", an
            // empty string or DBNull (which Convert turns into an empty string) all give false.
            vProduto.FinanciaIOC = Convert.ToString(dr["PRFINIOC"]) == "S";
            vProduto.ValidaBancoDigital = Convert.ToString(dr["PRVALBCODIG"]) == "S";
            vProduto.AlertaNaoPerturbe = Convert.ToString(dr["PRALERTNAOPERT"]) == "S";
            vProduto.BloqueiaNaoPerturbe = Convert.ToString(dr["PRBLQNAOPERT"]) == "S";
            vProduto.PrefixoOperacao = Convert.ToString(dr["PRPREFIXOPER"]);
            vProduto.MascaraOperacao = Convert.ToString(dr["PRPICTOPER"]);
            vProduto.CalcularDVOperacao = Convert.ToString(dr["PRCALCDVOPER"]) == "S";
            vProduto.CodigoFormalizacao = dr.ExisteCampo("PRIDFORM") ? dr.FieldToInt("PRIDFORM") : 0;
            vProduto.IDCamposObrigatorios = dr.ExisteCampo("PRIDCMPOBRIG") ? dr.FieldToInt("PRIDCMPOBRIG") : 0;
            vProduto.IDDocumentosObrigatorios = dr.ExisteCampo("PRIDDOCOBRIG") ? dr.FieldToInt("PRIDDOCOBRIG") : 0;
            vProduto.IDTemplateCCB = Convert.ToString(dr["PRIDCCB"]);
            vProduto.TipoValorTC = TiposConsig.ConverterTipoValor(Convert.ToString(dr["PRTPVLRTC"]));
            vProduto.ValorTC = dr.ExisteCampo("PRVLRTC") ? dr.FieldToDouble("PRVLRTC") : 0.0D;
            vProduto.TipoValorSeguro = TiposConsig.ConverterTipoValor(Convert.ToString(dr["PRTPVLRSEG"]));
            vProduto.ValorRegraSeguro = Convert.ToDouble(dr["PRVLRSEG"]);
            vProduto.CodigoSeguradora = dr.ExisteCampo("PRCODSEG") ? dr.FieldToInt("PRCODSEG") : 0;

            // TemplateCCB and PodeExcluir are assigned only when their column exists, otherwise
            // the Produto keeps its defaults.
            if (dr.ExisteCampo("PRTEMPLATECCB"))
            { 
                vProduto.TemplateCCB = Convert.ToString(dr["PRTEMPLATECCB"]);
            }

            if(dr.ExisteCampo("PODEEXCLUIR"))
            {
                // Unlike the flags above, PODEEXCLUIR is compared case-insensitively, so both "S"
                // and "s" give true.
                vProduto.PodeExcluir = Convert.ToString(dr["PODEEXCLUIR"]).Equals("S", StringComparison.OrdinalIgnoreCase);
            }

            vProduto.QtdeDiasPagto = dr.ExisteCampo("PRDIASPAGTO") ? dr.FieldToInt("PRDIASPAGTO") : 0;

            return vProduto;
        }

        /// <summary>
        /// Returns the raw DataSet for CSV export without mapping it, so the column layout is
        /// whatever the procedure returns for the given login.
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            Object[] vParametros = new Object[] { pLoginUsuario };

            return AcessoTabelasJD.ObterRegistros(PROC_PRODUTOS_DATASET_CSV, ref vParametros);
        }
    }
}
