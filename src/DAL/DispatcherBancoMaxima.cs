/*
 * Persists and reads data for the Banco Maxima integration through named stored procedures: an
 * access token, proposals registered with Maxima, the document checklist per proposal type, the
 * bank account table and CPF refinance rates. Most reads build a positional argument array, fetch
 * a DataSet and map its first table. Single-record and checklist reads return null when that table
 * is empty, while the paged bank list returns an empty collection. Bank rows from the code, CNPJ
 * and paged queries all pass through one private mapper. The paged list and its count share one
 * procedure, told apart by an "S"/"N" flag, and the count comes back through the ref argument
 * array.
 */
using System;
using System.Data;

using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.AcessoTabelasBD.PersistManager;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherBancoMaxima : DispatcherBaseJD
    {
        #region Constantes

        //Banco Maxima
        private const String PROC_MAXIMA_PROPOSTA_INCLUIR = "IXTEREN_SP_MAXIMA_PROPOSTA_INCLUIR_V1";
        private const String PROC_MAXIMA_PROPOSTA_CONSULTAR = "IXTEREN_SP_MAXIMA_PROPOSTA_CONSULTAR";
        private const String PROC_MAXIMA_GED_CONSULTAR = "IXTEREN_SP_MAXIMA_GED_CONSULTAR";
        private const String PROC_MAXIMA_BANCOS_DATASET_CSV = "IXTEREN_SP_MAXIMA_BANCOS_DATASET_CSV_V2";
        private const String PROC_MAXIMA_BANCOS_CONSULTAR = "IXTEREN_SP_MAXIMA_BANCOS_CONSULTAR_V4";
        private const String PROC_MAXIMA_BANCOS_CONSULTAR_CNPJ = "IXTEREN_SP_MAXIMA_BANCOS_CONSULTAR_CNPJ_V1";
        private const String PROC_MAXIMA_BANCOS_INCLUIR = "IXTEREN_SP_MAXIMA_BANCOS_INCLUIR_V3";
        private const String PROC_MAXIMA_BANCOS_ALTERAR = "IXTEREN_SP_MAXIMA_BANCOS_ALTERAR_V3";
        private const String PROC_MAXIMA_BANCOS_ALTERAR_STATUS = "IXTEREN_SP_MAXIMA_BANCOS_ALTERAR_STATUS_V1";
        private const String PROC_MAXIMA_BANCOS_ATUALIZAR_IDEXT = "IXTEREN_SP_MAXIMA_BANCOS_ATUALIZAR_IDEXT_V1";
        private const String PROC_MAXIMA_TOKEN_INCLUIR = "IXTEREN_SP_MAXIMA_TOKEN_INCLUIR";
        private const String PROC_MAXIMA_TOKEN_CONSULTAR = "IXTEREN_SP_MAXIMA_TOKEN_CONSULTAR";
        private const String PROC_MAXIMA_CPF_REFIN_CONSULTAR = "IXTEREN_SP_MAXIMA_CPF_REFIN_CONSULTAR";

        //Lista Bancos Maxima
        private const String PROC_MAXIMA_BANCOS_LISTA_PAGINADA = "IXTEREN_SP_MAXIMA_BANCOS_LISTA_PAG_V3";

        #endregion

        #region Métodos Públicos

        //inclusão da tabela de token do banco máxima
        public void IncluirToken(String pToken, DateTime pDataValidade)
        {
            // The token and its validity date are sent exactly as given; no check against the
            // current time is made here.
            Object[] args = { pToken, pDataValidade };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MAXIMA_TOKEN_INCLUIR, ref args);
        }

        //consulta da tabela de token do banco máxima
        public MaximaToken ConsultarToken()
        {
            Object[] args = { };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_MAXIMA_TOKEN_CONSULTAR, ref args);

            // Stays null when the DataSet is null or has no rows, so callers must treat null as
            // "no stored token". Only the first row is read, and the expiry is returned without
            // comparing it to the current time.
            MaximaToken token = null;

            //Preenche a lista de token
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    token = new MaximaToken();
                    token.IDToken = Convert.ToString(ds.Tables[0].Rows[0]["MTTOKEN"]);
                    token.DataDeValidade = Convert.ToDateTime(ds.Tables[0].Rows[0]["MTDTVAL"]);
                }
            }
            return token;
        }

        public void IncluirPropostaBancoMaxima(int pNumeroProposta, String pNumeroPropostaMaxima, String pNumeroContratoMaxima, String pLoginUsuario, TiposConsig.TipoSituacaoProposta pSituacaoProposta)
        {
            // The situation is converted by TiposConsig before sending, and DateTime.Now supplies
            // the registration time. The local proposal number is stored alongside Maxima's
            // proposal and contract numbers.
            Object[] args = { pNumeroProposta, pNumeroPropostaMaxima, pNumeroContratoMaxima, pLoginUsuario, TiposConsig.ConverterTipoSituacaoProposta(pSituacaoProposta), DateTime.Now };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MAXIMA_PROPOSTA_INCLUIR, ref args);
        }

        //consulta da lista de checklist banco máxima
        public MaximaGEDLista ConsultarCheckListGEDMaxima(TiposConsig.TipoProposta pTipoProposta)
        {
            // The proposal type is sent in its converted form, and each returned row converts it
            // back with the opposite overload.
            Object[] args = { TiposConsig.ConverterTipoProposta(pTipoProposta) };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_MAXIMA_GED_CONSULTAR, ref args);

            // Returns null, not an empty list, when the first table has no rows, so callers must
            // null-check before iterating.
            MaximaGEDLista listaCheckListMaxima = null;

            if (ds.Tables[0].Rows.Count > 0)
            {
                listaCheckListMaxima = new MaximaGEDLista();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Each row becomes one checklist entry. It pairs a proposal type and a
                    // document type, both converted from stored integers, with a bank sequence
                    // number.
                    listaCheckListMaxima.Add(new MaximaGED()
                    {
                        TipoProposta = TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["MGTPPROP"])),
                        TipoDocumento = TiposConsig.ConverterTipoDocumento(Convert.ToInt32(dr["MGTIPODOC"])),
                        SequencialBanco = Convert.ToInt32(dr["MGSEQBANCO"])
                    });
                }
            }
            return listaCheckListMaxima;
        }

        //consulta de uma proposta banco máxima
        public MaximaProposta ConsultarPropostaBancoMaxima(int pNumeroProposta)
        {
            Object[] args = { pNumeroProposta };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_MAXIMA_PROPOSTA_CONSULTAR, ref args);

            // Null when no row matches; otherwise only the first row fills the object.
            MaximaProposta proposta = null;

            if (ds.Tables[0].Rows.Count > 0)
            {
                proposta = new MaximaProposta();
                proposta.NumeroProposta = Convert.ToInt32(ds.Tables[0].Rows[0]["MRNRPROP"]);
                proposta.NumeroPropostaMaxima = Convert.ToString(ds.Tables[0].Rows[0]["MRNRPROPMAX"]);
                proposta.NumeroContratoMaxima = Convert.ToString(ds.Tables[0].Rows[0]["MRNROPERMAX"]);
                proposta.DataCadastro = Convert.ToDateTime(ds.Tables[0].Rows[0]["MRDTCAD"]);
                proposta.LoginCadastro = Convert.ToString(ds.Tables[0].Rows[0]["MRUSUCAD"]);
                // Situation is stored as text and converted through the string overload.
                // TipoProposta is read from a PR-prefixed column, unlike the MR-prefixed proposal
                // columns, so the result set must carry that column as well.
                proposta.SituacaoProposta = TiposConsig.ConverterTipoSituacaoProposta(Convert.ToString(ds.Tables[0].Rows[0]["MRSITPROP"]));
                proposta.TipoProposta = TiposConsig.ConverterTipoProposta(Convert.ToInt32(ds.Tables[0].Rows[0]["PRTPPROP"]));
            }
            return proposta;
        }

        //consulta dados do banco na tabela de bancos máxima
        public MaximaBanco ConsultaDadosBanco(String pNumeroBanco)
        {
            Object[] args = { pNumeroBanco };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_MAXIMA_BANCOS_CONSULTAR, ref args);

            // Looks the bank up by its code passed as a string. Returns null when nothing matches
            // and uses the first row if several do.
            MaximaBanco maximabanco = null;

            if (ds.Tables[0].Rows.Count > 0)
            {
                maximabanco = PreencherDataSetMaximaBanco(ds.Tables[0].Rows[0]);
            }
            return maximabanco;
        }

        //consulta dados do banco na tabela de bancos máxima pelo CNPJ
        public MaximaBanco ConsultaDadosBancoCnpj(String pCnpj)
        {
            Object[] args = { pCnpj };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_MAXIMA_BANCOS_CONSULTAR_CNPJ, ref args);

            // Same as the lookup by code, but keyed by the CNPJ string as passed.
            MaximaBanco maximabanco = null;

            if (ds.Tables[0].Rows.Count > 0)
            {
                maximabanco = PreencherDataSetMaximaBanco(ds.Tables[0].Rows[0]);
            }
            return maximabanco;
        }

        public void IncluirBanco(String pNumeroBanco, String pNomeBanco, String pCNPJ, TipoConta pTipoConta, String pBanco, String pAgencia, String pAgenciaDV, String pConta, String pContaDV, String pCodigoOperacao, String pAtivo, String pPermiteTransfer, String pPermitePortabilidade, String pBancoDigital, String pPermitePagamentoOperacao)
        {
            // Fifteen positional values that must match the procedure's parameter order. Only the
            // account type is converted. Flags such as pAtivo and pBancoDigital are sent as
            // strings, and the mapper reads MBDIGITAL back as true only for "S".
            Object[] args = { pNumeroBanco, pNomeBanco, pCNPJ, TiposConsig.ConverterTipoConta(pTipoConta), pBanco, pAgencia, pAgenciaDV, pConta, pContaDV, pCodigoOperacao, pAtivo, pPermiteTransfer, pPermitePortabilidade, pBancoDigital, pPermitePagamentoOperacao};
            AcessoTabelasJD.ExecutarRequisicao(PROC_MAXIMA_BANCOS_INCLUIR, ref args);
        }

        public void AlterarBanco(String pNumeroBanco, String pNomeBanco, String pCNPJ, TipoConta pTipoConta, String pBanco, String pAgencia, String pAgenciaDV, String pConta, String pContaDV, String pCodigoOperacao, String pAtivo, String pPermiteTransfer, String pPermitePortabilidade, String pBancoDigital, String pPermitePagamentoOperacao)
        {
            // Same fifteen values in the same order as IncluirBanco, sent to the alter procedure.
            Object[] args = { pNumeroBanco, pNomeBanco, pCNPJ, TiposConsig.ConverterTipoConta(pTipoConta), pBanco, pAgencia, pAgenciaDV, pConta, pContaDV, pCodigoOperacao, pAtivo, pPermiteTransfer, pPermitePortabilidade, pBancoDigital, pPermitePagamentoOperacao };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MAXIMA_BANCOS_ALTERAR, ref args);
        }

        public void AlterarIDExternoBanco(string pNumeroBanco, string pIDExterno)
        {
            // Sends only the bank code and the new external ID; no other bank field is passed.
            Object[] args = { pNumeroBanco, pIDExterno };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MAXIMA_BANCOS_ATUALIZAR_IDEXT, ref args);
        }

        //consulta da taxa de CPF no Refin (tabela de CPF refinanciados)
        public MaximaCPFRefin ConsultarCPFRefin(String pCPF)
        {
            Object[] args = { pCPF };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_MAXIMA_CPF_REFIN_CONSULTAR, ref args);
            // Null when the CPF has no row; otherwise the first row supplies the CPF and its rate
            // as a Double.
            MaximaCPFRefin maximaCPFRefin = null;

            DataRow dr;
            if (ds.Tables[0].Rows.Count > 0)
            {
                dr = ds.Tables[0].Rows[0];

                maximaCPFRefin = new MaximaCPFRefin()
                {
                    CPF = Convert.ToString(dr["MRCPF"]),
                    TaxaRefin = Convert.ToDouble(dr["MRTAXA"])
                };
            }

            return maximaCPFRefin;
        }

        #endregion

        #region Métodos Paginados

        public MaximaBancos ConsultarBancos_ListaPaginada(int pNumeroBanco, String pNomeBanco, Int32 pStartRow, Int32 pMaxRows)
        {
            MaximaBancos maximaBanco = new MaximaBancos();
            // Arguments are the code filter, name filter, the "N" flag that asks for rows, start
            // row, maximum rows and a trailing 0 slot. For example, pStartRow 20 and pMaxRows 10
            // are sent unchanged, and the procedure decides which rows that window covers.
            Object[] args = { pNumeroBanco, pNomeBanco, "N", pStartRow, pMaxRows, 0 };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_MAXIMA_BANCOS_LISTA_PAGINADA, ref args);

            // Checks the table count as well as the row count, so a DataSet with no tables yields
            // an empty collection instead of an index exception.
            if ((ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    maximaBanco.Add(PreencherDataSetMaximaBanco(dr));
                }
            }
            return maximaBanco;
        }

        public Int32 ConsultarBancos_QtdListaPaginada(int pNumeroBanco, String pNomeBanco)
        {
            // Same procedure with the "S" flag and zero paging values. The last slot starts at 0
            // and is read back after the call.
            Object[] args = { pNumeroBanco, pNomeBanco, "S", 0, 0, 0 };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MAXIMA_BANCOS_LISTA_PAGINADA, ref args);
            // Returns whatever the call left in the last array element, so the result is 0 if that
            // slot is not replaced. A DBNull or non-numeric value there makes Convert.ToInt32
            // throw.
            return Convert.ToInt32(args[args.Length - 1]);
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// CodigoBanco comes from MBNRBCO while NumeroBanco comes from MBBANCO. BancoDigital is
        /// true only when MBDIGITAL equals "S" exactly, so "N", lowercase "s" or DBNull (an empty
        /// string after Convert) all give false. A DBNull in MBTPCONTA makes Convert.ToInt32 throw.
        /// </summary>
        private MaximaBanco PreencherDataSetMaximaBanco(DataRow dr)
        {
            return
                new MaximaBanco()
                {
                    IDExterno = Convert.ToString(dr["MBIDEXT"]),
                    CodigoBanco = Convert.ToString(dr["MBNRBCO"]),
                    NomeBanco = Convert.ToString(dr["MBNOMEBCO"]),
                    CNPJ = Convert.ToString(dr["MBCNPJ"]),
                    TipoConta = TiposConsig.ConverterTipoConta(Convert.ToInt32(dr["MBTPCONTA"])),
                    NumeroBanco = Convert.ToString(dr["MBBANCO"]),
                    Agencia = Convert.ToString(dr["MBAGENCIA"]),
                    AgenciaDV = Convert.ToString(dr["MBAGENCIADV"]),
                    Conta = Convert.ToString(dr["MBCONTA"]),
                    ContaDV = Convert.ToString(dr["MBCONTADV"]),
                    CodigoOperacao = Convert.ToString(dr["MBCODOPE"]),
                    Ativo = Convert.ToString(dr["MBATIVO"]),
                    PermiteTransfer = Convert.ToString(dr["MBTRANSFER"]),
                    PermitePortabilidade = Convert.ToString(dr["MBPORTAB"]),
                    BancoDigital = (Convert.ToString(dr["MBDIGITAL"]) == "S"),
                    PermitePagamentoOperacao = Convert.ToString(dr["MBPAGOPERACAO"])
                };
        }

        //consulta para exportação para .CSV
        public DataSet GetDataSetToCSV(String pLoginUsuario)
        {
            // Returns the raw DataSet for export without any mapping; the login is the only
            // argument.
            Object[] args = { pLoginUsuario };
            return AcessoTabelasJD.ObterRegistros(PROC_MAXIMA_BANCOS_DATASET_CSV, ref args);
        }

        internal void AlterarStatus(int pCodigoBanco, TiposConsig.TipoSituacao pStatus)
        {
            // Here the bank code is an int, while the other bank methods take it as a string. The
            // status is converted through TiposConsig.
            Object[] args = { pCodigoBanco, TiposConsig.ConverterTipoSituacao(pStatus) };
            AcessoTabelasJD.ExecutarRequisicao(PROC_MAXIMA_BANCOS_ALTERAR_STATUS, ref args);
        }

        #endregion
    }

}
