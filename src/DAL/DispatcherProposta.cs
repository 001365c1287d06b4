/*
 * Turns proposal operations into stored-procedure calls and turns the returned rows into proposal,
 * queue, document, block and refinancing objects. Write methods put their arguments into an object
 * array in the procedure's parameter order, converting enums and booleans to stored codes, and
 * pass it to AcessoTabelasJD.ExecutarRequisicao. Some also pass parallel name, DbType and
 * direction arrays. Read methods call ObterRegistros or ObterRegistros2 and hand each DataRow to a
 * private Preencher mapper, and a few read results back from the tail of the ref array.
 * ConsultarProposta and its siblings chain further queries for transfer data, its financial
 * history, and refinancing contracts with their installments.
 */
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;
using IXTEREN.Clientes;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util;
using IXTEREN.Util.DAL;
using IXTEREN.Util.DML;
using IXTEREN.Util.Tipos;
using System;
using System.Data;
using System.Linq;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Declares no fields besides the procedure-name constants, so nothing is cached between calls.
    /// Each public method builds its own arrays and issues its own request through AcessoTabelasJD,
    /// so a read made right after a write sees whatever the procedure committed, not a copy held
    /// here. Methods can be called in any order; only the chained readers depend on each other, and
    /// they call one another directly.
    /// </summary>
    internal class DispatcherProposta : DispatcherBaseJD
    {
        #region "Propriedades"

        /// <summary>
        /// Each constant holds the name of a stored procedure handed to AcessoTabelasJD. In the
        /// positional calls the object array is matched to the procedure by index alone, with no
        /// names or types. A change to a procedure's parameter list must therefore be mirrored by
        /// reordering the array in the method that uses the constant; appending at the end is not
        /// enough when the new parameter sits in the middle.
        /// </summary>
        private const string PROC_PROPOSTA_INCLUIR = "IXTEREN_SP_PROPOSTA_INCLUIR_V24";

        /// <summary>
        /// Update procedures. Every method that uses one of these sends the proposal number as the
        /// first value, followed by the new data, and none of them reads anything back from the
        /// array after the call.
        /// </summary>
        private const string PROC_PROPOSTA_ATUALIZAR = "IXTEREN_SP_PROPOSTA_ATUALIZAR_V7";
        private const string PROC_PROPOSTA_ATUALIZAR_NROPER = "IXTEREN_SP_PROPOSTA_ATUALIZAR_NROPER_V1";
        private const string PROC_PROPOSTA_ATUALIZAR_ORIGENS = "IXTEREN_SP_PROPOSTA_ATUALIZAR_ORIGENS";
        private const string PROC_PROPOSTA_ATUALIZAR_FORMALIZACAO = "IXTEREN_SP_PROPOSTA_ATUALIZAR_FORMALIZACAO";
        private const string PROC_PROPOSTA_ATUALIZAR_IDFORMALIZACAO = "IXTEREN_SP_PROPOSTA_ATUALIZAR_IDFORMALIZACAO_V2";
        private const string PROC_PROPOSTA_ATUALIZAR_IDEXT = "IXTEREN_SP_PROPOSTA_ATUALIZAR_IDEXT";
        private const string PROC_PROPOSTA_ATUALIZAR_IDMOTORCREDITO = "IXTEREN_SP_PROPOSTA_ATUALIZAR_IDMOTORCREDITO_V2";
        private const string PROC_PROPOSTA_ATUALIZAR_NRCESS = "IXTEREN_SP_PROPOSTA_ATUALIZAR_NRCESS_V1";
        private const string PROC_PROPOSTA_ATUALIZAR_OPERCONS = "IXTEREN_SP_PROPOSTA_ATUALIZAR_OPERCONS";
        private const string PROC_PROPOSTA_ATUALIZAR_VLRCMSS = "IXTEREN_SP_PROPOSTA_ATUALIZAR_VLRCMS";
        private const string PROC_PROPOSTA_ATUALIZAR_VLRCOMPRA = "IXTEREN_SP_PROPOSTA_ATUALIZAR_VLRCOMPRA";
        private const string PROC_PROPOSTA_ATUALIZAR_TC_SEGURO_DSP = "IXTEREN_SP_PROPOSTA_ATUALIZAR_TC_SEGURO_DSP";
        private const string PROC_PROPOSTA_ATUALIZAR_ADE = "IXTEREN_SP_PROPOSTA_ATUALIZAR_ADE";
        private const string PROC_PROPOSTA_ATUALIZAR_URLCCB = "IXTEREN_SP_PROPOSTA_ATUALIZAR_URLCCB_V2";
        private const string PROC_PROPOSTA_ATUALIZAR_URLCCB2 = "IXTEREN_SP_PROPOSTA_ATUALIZAR_URLCCB2_V2";
        private const string PROC_PROPOSTA_ATUALIZAR_NRLOTE = "IXTEREN_SP_PROPOSTA_ATUALIZAR_NRLOTE_V2";
        private const string PROC_PROPOSTA_ATUALIZAR_IDCCB = "IXTEREN_SP_PROPOSTA_ATUALIZAR_IDCCB";
        private const string PROC_PROPOSTA_ATUALIZAR_DTDESEMBOLSO = "IXTEREN_SP_PROPOSTA_ATUALIZAR_DTDESEMBOLSO_V2";
        private const string PROC_PROPOSTA_ATUALIZAR_DTLIMITFORMALIZ = "IXTEREN_SP_PROPOSTA_ATUALIZAR_DTLIMITFORMALIZ";
        private const string PROC_PROPOSTA_ATUALIZAR_URLFORMALIZ = "IXTEREN_SP_PROPOSTA_ATUALIZAR_URLFORMALIZ";
        private const string PROC_PROPOSTA_ATUALIZAR_TPENVFORMALIZ = "IXTEREN_SP_PROPOSTA_ATUALIZAR_TPENVFORMALIZ";
        private const string PROC_PROPOSTA_ATUALIZAR_AVERBSN = "IXTEREN_SP_PROPOSTA_ATUALIZAR_AVERBSN_V2";
        private const string PROC_PROPOSTA_ATUALIZAR_TXCESS = "IXTEREN_SP_PROPOSTA_ATUALIZAR_TXCESS";
        private const string PROC_PROPOSTA_ATUALIZAR_IDCOTACAO = "IXTEREN_SP_PROPOSTA_ATUALIZAR_IDCOTACAO_V1";
        private const string PROC_PROPOSTA_ATUALIZAR_IDAPOLICE = "IXTEREN_SP_PROPOSTA_ATUALIZAR_IDAPOLICE_V1";
        private const string PROC_PROPOSTA_ATUALIZAR_CODPRODSEGURO = "IXTEREN_SP_PROPOSTA_ATUALIZAR_CODPRODSEGURO_V1";
        private const string PROC_PROPOSTA_ATUALIZAR_IDPROPSEGURO = "IXTEREN_SP_PROPOSTA_ATUALIZAR_IDPROPSEGURO_V1";
        private const string PROC_PROPOSTA_ATUALIZAR_MOTOR_APROVADOR = "IXTEREN_SP_PROPOSTA_ATUALIZAR_MOTOR_APROVADOR_V1";
        private const string PROC_PROPOSTA_ATUALIZAR_DADOS_MOTOR_APROVADOR = "IXTEREN_SP_PROPOSTA_ATUALIZAR_DADOS_MOTOR_APROVADOR_V1";

        /// <summary>
        /// Link procedures. Both take two integers, proposal number first; one attaches a client
        /// code and the other ties a proposal to the number of a second proposal.
        /// </summary>
        private const string PROC_PROPOSTA_VINCULARCLIENTE = "IXTEREN_SP_PROPOSTA_VINCULAR_CLIENTE";
        private const string PROC_PROPOSTA_REFINPORT_VINCULAR = "IXTEREN_SP_PROPOSTA_REFINPORT_VINCULAR";

        /// <summary>
        /// Queue listing procedures. The consignado, FGTS and clube de benefícios listings are each
        /// called twice by this class: once with an "N" flag to get a page of rows, and once with
        /// an "S" flag to read a row count and, for two of them, value totals from the last slots
        /// of the array. The single-proposal queue lookup on the second line is used by
        /// ConsultarPropostaEsteira(int).
        /// </summary>
        private const string PROC_PROP_CONSULTAR_ESTEIRA_CONSIG_PROPOSTAS = "IXTEREN_SP_PROP_CONSULTAR_ESTEIRA_CONSIG_PROPOSTAS_V13";
        private const string PROC_PROP_CONSULTAR_PROPOSTA_ESTEIRA = "IXTEREN_SP_PROP_CONSULTAR_PROPOSTA_ESTEIRA_V3";
        private const string PROC_PROP_CONSULTAR_ESTEIRA_FGTS_PROPOSTAS = "IXTEREN_SP_PROP_CONSULTAR_ESTEIRA_FGTS_PROPOSTAS_V11";
        private const string PROC_PROP_CONSULTAR_ESTEIRA_CLUBE_BENEFICIOS_PROPOSTAS = "IXTEREN_SP_PROP_CONSULTAR_ESTEIRA_CLUBE_BENEFICIOS_PROPOSTAS_V6";

        /// <summary>
        /// Observation procedures. The insert takes an internal-visibility flag as 1 or 0, and the
        /// query takes a user code alongside the proposal number.
        /// </summary>
        private const string PROC_PROPOSTA_OBSERVACAO_INCLUIR = "IXTEREN_SP_PROPOSTA_OBSERVACAO_INCLUIR";
        private const string PROC_PROPOSTA_OBSERVACAO_CONSULTAR = "IXTEREN_SP_PROPOSTA_OBSERVACAO_CONSULTAR";

        /// <summary>
        /// Queue-step procedures. INCLUIR records a situation step, CONSULTAR returns the step rows
        /// that ConsultarSituacaoProposta maps, and RETORNARFLUXO takes a step sequence number.
        /// ConsultarSituacaoProposta relies on the row order CONSULTAR returns when it keeps only
        /// the last row.
        /// </summary>
        private const string PROC_PROPOSTA_ESTEIRA_INCLUIR = "IXTEREN_SP_PROPOSTA_ESTEIRA_INCLUIR_V3";
        private const string PROC_PROPOSTA_ESTEIRA_CONSULTAR = "IXTEREN_SP_PROPOSTA_ESTEIRA_CONSULTAR_V4";
        private const string PROC_PROPOSTA_ESTEIRA_RETORNARFLUXO = "IXTEREN_SP_PROPOSTA_ESTEIRA_RETORNARFLUXO_V3";

        /// <summary>
        /// Full-proposal lookups by different keys. Those whose rows reach PreencherDataSetProposta
        /// must return every column that mapper reads without an ExisteCampo check, because the
        /// DataRow indexer throws for an unknown column name.
        /// </summary>
        private const string PROC_PROPOSTA_CONSULTAR_PROPOSTA = "IXTEREN_SP_PROPOSTA_CONSULTAR_PROPOSTA_V31";
        private const string PROC_PROPOSTA_CONSULTAR_PROPOSTA_IDFORMALIZACAO = "IXTEREN_SP_PROPOSTA_CONSULTAR_PROPOSTA_IDEXT_V22";
        private const string PROC_PROPOSTA_CONSULTAR_PROPOSTA_IDEXT = "IXTEREN_SP_PROPOSTA_CONSULTAR_PROPOSTA_IDEXT_V21";
        private const string PROC_PROPOSTA_CONSULTAR_PROPOSTA_IDORIGINADOR = "IXTEREN_SP_PROPOSTA_CONSULTAR_PROPOSTA_IDORIGINADOR_V4";
        private const string PROC_PROPOSTA_CONSULTAR_PROPOSTA_NROPER = "IXTEREN_SP_PROPOSTA_CONSULTAR_PROPOSTA_NROPER_V22";
        private const string PROC_PROPOSTA_CONSULTAR_PROPOSTA_PORTABILIDADE = "IXTEREN_SP_PROPOSTA_CONSULTAR_PROPOSTA_PORTABILIDADE_V23";
        private const string PROC_PROPOSTA_CONSULTAR_PROPOSTA_ESTEIRA = "IXTEREN_SP_PROPOSTA_CONSULTAR_PROPOSTA_ESTEIRA_V23";
        private const string PROC_PROPOSTA_CONSULTAR_PROPOSTA_ATIVIDADE = "IXTEREN_SP_PROPOSTA_CONSULTAR_PROPOSTA_ATIVIDADE_V22";
        private const string PROC_PROPOSTA_CONSULTAR_PROPOSTA_NRLOTE = "IXTEREN_SP_PROPOSTA_CONSULTAR_PROPOSTA_NRLOTE_V16";
        private const string PROC_PROPOSTA_CONSULTAR_PROPOSTA_IDCCB = "IXTEREN_SP_PROPOSTA_CONSULTAR_PROPOSTA_IDCCB_V15";
        private const string PROC_PROPOSTA_CONSULTAR_USUARIO = "IXTEREN_SP_PROPOSTA_CONSULTAR_USUARIO_V29";
        private const string PROC_PROPOSTA_CONSULTAR_AJUDA = "IXTEREN_SP_PROPOSTA_CONSULTAR_AJUDA_V1";

        /// <summary>
        /// Date, document and address procedures. The document ones take either a proposal number,
        /// a proposal number plus a document type code, or a single file ID.
        /// </summary>
        private const string PROC_PROPOSTA_DTBASE_ATUALIZAR = "IXTEREN_SP_PROPOSTA_DTBASE_ATUALIZAR";
        private const string PROC_PROPOSTA_DTVCTO_ATUALIZAR = "IXTEREN_SP_PROPOSTA_DTVCTO_ATUALIZAR_V2";
        private const string PROC_PROPOSTA_DOCUMENTOS_CONSULTAR = "IXTEREN_SP_PROPOSTA_DOCUMENTOS_CONSULTAR_V3";
        private const string PROC_PROPOSTA_DOCUMENTOS_CONSULTAR_TIPO = "IXTEREN_SP_PROPOSTA_DOCUMENTOS_CONSULTAR_TIPO_V2";
        private const string PROC_PROPOSTA_DOCUMENTOS_CONSULTAR_ID = "IXTEREN_SP_PROPOSTA_DOCUMENTOS_CONSULTAR_ID_V2";
        private const string PROC_PROPOSTA_DOCUMENTOS_INCLUIR = "IXTEREN_SP_PROPOSTA_DOCUMENTOS_INCLUIR_V4";
        private const string PROC_PROPOSTA_DOCUMENTOS_EXCLUIR = "IXTEREN_SP_PROPOSTA_DOCUMENTOS_EXCLUIR";
        private const string PROC_PROPOSTA_ENDERECO_INCLUIR = "IXTEREN_SP_PROPOSTA_ENDERECOINCLUIR";
        private const string PROC_PROPOSTA_ENDERECO_CONSULTAR = "IXTEREN_SP_PROPOSTA_ENDERECO_CONSULTAR";
        private const string PROC_PROPOSTA_ENDERECO_ALTERAR = "IXTEREN_SP_PROPOSTA_ENDERECO_ALTERAR";

        /// <summary>
        /// Beneficiary procedures. The beneficiary can be looked up by proposal number or by
        /// external ID, and the external account keys are updated by two separate procedures.
        /// </summary>
        private const string PROC_PROPOSTA_BENEFICIARIO_CONSULTAR_IDEXT = "IXTEREN_SP_PROPOSTA_BENEFICIARIO_CONSULTAR_IDEXT_V2";
        private const string PROC_PROPOSTA_CONSULTAR_PROPOSTA_BENEFICIARIO = "IXTEREN_SP_PROPOSTA_CONSULTAR_PROPOSTA_BENEFICIARIO_V8";
        private const string PROC_PROPOSTA_BENEFICIARIO_ALTERAR = "IXTEREN_SP_PROPOSTA_BENEFICIARIO_ALTERAR_V5";
        private const string PROC_PROPOSTA_BENEFICIARIO_ALTERAR_KEYEXT = "IXTEREN_SP_PROPOSTA_BENEFICIARIO_ALTERAR_KEYEXT";
        private const string PROC_PROPOSTA_BENEFICIARIO_ALTERAR_KEYEXT_2 = "IXTEREN_SP_PROPOSTA_BENEFICIARIO_ALTERAR_KEYEXT_2_V1";
        private const string PROC_PROPOSTA_BENEFICIARIO_ATUALIZAR_LIBERACAO = "IXTEREN_SP_PROPOSTA_BENEFICIARIO_ATUALIZAR_LIBERACAO_V1";

        /// <summary>
        /// Transfer-data procedures. Apart from the insert and the lookup, each one identifies the
        /// record by proposal number plus release number.
        /// </summary>
        private const string PROC_PROPOSTA_TRANSF_INCLUIR = "IXTEREN_SP_PROPOSTA_TRANSFER_INCLUIR_V8";
        private const string PROC_PROPOSTA_TRANSF_ALTERAR = "IXTEREN_SP_PROPOSTA_TRANSFER_ALTERAR_V5";
        private const string PROC_PROPOSTA_TRANSF_CONSULTAR = "IXTEREN_SP_PROPOSTA_TRANSFER_CONSULTAR_V7";
        private const string PROC_PROPOSTA_TRANSF_ATUALIZAR_CC = "IXTEREN_SP_PROPOSTA_TRANSFER_ATUALIZAR_CC_V2";
        private const string PROC_PROPOSTA_TRANSF_ATUALIZAR_QRCODE = "IXTEREN_SP_PROPOSTA_TRANSFER_ATUALIZAR_QRCODE_V2";
        private const string PROC_PROPOSTA_TRANSF_ATUALIZAR_BOLETO = "IXTEREN_SP_PROPOSTA_TRANSFER_ATUALIZAR_BOLETO";

        /// <summary>
        /// Per-contract purchase-intention flag for refinancing, sent as "S" or "N".
        /// </summary>
        private const string PROC_PROPOSTA_REFIN_ATUALIZAR_INTENCIONARCOMPRA = "IXTEREN_SP_PROPOSTA_REFIN_ATUALIZAR_INTENCIONARCOMPRA_V3";

        /// <summary>
        /// Block procedures. Blocks can be listed for one proposal or for all of them, and removed
        /// either by proposal, login and type or by login alone.
        /// </summary>
        private const string PROC_PROPOSTA_BLOQUEIO_CONSULTAR = "IXTEREN_SP_PROPOSTA_BLOQUEIO_CONSULTAR_V2";
        private const string PROC_PROPOSTA_BLOQUEIO_LISTA = "IXTEREN_SP_PROPOSTA_BLOQUEIO_LISTA";
        private const string PROC_PROPOSTA_BLOQUEIO_INCLUIR = "IXTEREN_SP_PROPOSTA_BLOQUEIO_INCLUIR";
        private const string PROC_PROPOSTA_BLOQUEIO_EXCLUIR = "IXTEREN_SP_PROPOSTA_BLOQUEIO_EXCLUIR_V3";
        private const string PROC_PROPOSTA_BLOQUEIO_EXCLUIR_LOGIN = "IXTEREN_SP_PROPOSTA_BLOQUEIO_EXCLUIR_LOGIN";

        /// <summary>
        /// Refinancing contract procedures. Each contract row is keyed by proposal number plus
        /// contract number, and the installment procedures add or list installments per contract.
        /// </summary>
        private const string PROC_PROPOSTA_REFIN_EXCLUIR = "IXTEREN_SP_PROPOSTA_REFIN_EXCLUIR_V3";
        private const string PROC_PROPOSTA_REFIN_INCLUIR = "IXTEREN_SP_PROPOSTA_REFIN_INCLUIR_V5";
        private const string PROC_PROPOSTA_REFIN_ALTERAR = "IXTEREN_SP_PROPOSTA_REFIN_ALTERAR_V1";
        private const string PROC_PROPOSTA_REFIN_CONSULTAR = "IXTEREN_SP_PROPOSTA_REFIN_CONSULTAR_V4";
        private const string PROC_PROPOSTA_REFIN_PARCELAS_INCLUIR = "IXTEREN_SP_PROPOSTA_REFIN_PARCELAS_INCLUIR_V1";
        private const string PROC_PROPOSTA_REFIN_PARCELAS_CONSULTAR = "IXTEREN_SP_PROPOSTA_REFIN_PARCELAS_CONSULTAR_V1";

        /// <summary>
        /// History procedure, filtered by a movement-type code.
        /// </summary>
        private const string PROC_PROPOSTA_HISTORICO_CONSULTAR = "IXTEREN_SP_PROPOSTA_HISTORICO_CONSULTAR_V3";

        /// <summary>
        /// Installment procedures for the proposal's own schedule. NRTIT is written back one
        /// installment at a time.
        /// </summary>
        private const string PROC_PROPOSTA_PARCELAS_CONSULTAR = "IXTEREN_SP_PROPOSTA_PARCELAS_CONSULTAR";
        private const string PROC_PROPOSTA_PARCELAS_INCLUIR = "IXTEREN_SP_PROPOSTA_PARCELAS_INCLUIR";
        private const string PROC_PROPOSTA_PARCELAS_EXCLUIR = "IXTEREN_SP_PROPOSTA_PARCELAS_EXCLUIR";
        private const string PROC_PROPOSTA_PARCELAS_ATUALIZAR_NRTIT = "IXTEREN_SP_PROPOSTA_PARCELAS_ATUALIZAR_NRTIT";

        /// <summary>
        /// Back-office integration procedure. It takes the proposal number, user code and the
        /// current time.
        /// </summary>
        private const string PROC_PROPOSTA_INTEGRACAO_BACKOFFICE = "IXTEREN_SP_PROPOSTA_INTEGRACAO_BACKOFFICE_V22";

        /// <summary>
        /// FGTS installment procedures. Their rows carry only number, due date and value.
        /// </summary>
        private const string PROC_PROPOSTA_FGTS_PARCELAS_CONSULTAR = "IXTEREN_SP_PROPOSTA_FGTS_PARCELAS_CONSULTAR";
        private const string PROC_PROPOSTA_FGTS_PARCELAS_INCLUIR = "IXTEREN_SP_PROPOSTA_FGTS_PARCELAS_INCLUIR";

        /// <summary>
        /// Integration check. ConsultaPropostaIntegrada only tests whether any row comes back.
        /// </summary>
        private const string PROC_PROPOSTA_CONSULTAR_PROPOSTA_INTEGRADA = "IXTEREN_SP_PROPOSTA_CONSULTAR_PROPOSTA_INTEGRADA_V1";

        /// <summary>
        /// Simulation-parameter insert. Its four values are the ones PreencherDataSetProposta reads
        /// back from optional columns.
        /// </summary>
        private const string PROC_PROPOSTA_INCLUIR_PARAMETROS_SIMULACAO = "IXTEREN_SP_PROPOSTA_INCLUIR_PARAMETROS_SIMULACAO_V1";

        #endregion "Propriedades"

        #region "Proposta"

        /// <summary>
        /// Creates a proposal and returns the number the procedure writes into the last array slot,
        /// which starts as 0. The origin and authentication enums go through ToDefaultValue, the
        /// proposal type through ConverterTipoProposta, and the FGTS full-withdrawal flag becomes
        /// "S" or "N". The current local time is inserted between the user code and
        /// pNrPropOrigTransferAcerto. The array follows the procedure's order, not the signature's,
        /// wherever the two differ.
        /// </summary>
        public int IncluirProposta(OrigemProposta pOrigemProposta, TipoProposta pTipoProposta, DateTime pDataBase, int pCodigoCliente, double pValorSolicitado,
                                   double pValorIOF, double pValorFinanciado, int pQtdParcelas, double pValorParcela, double pValorBruto,
                                   double pValorLiquidoCliente, double pValorCompra, double pValorRefin, double pValorTC, double pValorSeguro,
                                   double pTaxaCLAM, double pTaxaCLAA, double pTaxaAPAM, double pTaxaAPAA, double pTaxaNOMAM, double pTaxaNOMAA,
                                   double pTaxaCETAM, double pTaxaCETAA, string pCodigoMatriz, string pCodigoPromotora, string pCodigoGerente, string pCodigoOperador,
                                   string pCodigoLoja, int pCodigoEmpregador, int pCodigoOrgao, int pCodigoTabelaFinanciamento, DateTime pData1Vcto, DateTime pDataUltVcto,
                                   string pNumeroContrato, int pCodigoProponente, bool pSaqueTotalFGTS, string pIDExterno, int pNumeroLote, int pCodigoUsuario,
                                   int pNrPropOrigTransferAcerto, string pNumeroCessao, int pCodigoClubeBeneficios, TipoAutenticacaoFormalizacao pAutenticacaoFormalizacao,
                                   string pIdOriginador)
        {
            // Forty-six values. Inserting, removing or swapping one shifts every later value onto
            // the wrong procedure parameter, and nothing here fails to warn about it, since the
            // positional call carries no names or types. The monthly and annual rates alternate in
            // pairs: CL, AP, nominal, CET.
            object[] eInputs = new object[] {pOrigemProposta.ToDefaultValue(),
                                            TiposConsig.ConverterTipoProposta(pTipoProposta),
                                            pDataBase,
                                            pCodigoCliente,
                                            pValorSolicitado,
                                            pValorIOF,
                                            pValorFinanciado,
                                            pQtdParcelas,
                                            pValorParcela,
                                            pValorBruto,
                                            pValorLiquidoCliente,
                                            pValorCompra,
                                            pValorRefin,
                                            pValorTC,
                                            pValorSeguro,
                                            pTaxaCLAM,
                                            pTaxaCLAA,
                                            pTaxaAPAM,
                                            pTaxaAPAA,
                                            pTaxaNOMAM,
                                            pTaxaNOMAA,
                                            pTaxaCETAM,
                                            pTaxaCETAA,
                                            pCodigoMatriz,
                                            pCodigoPromotora,
                                            pCodigoGerente,
                                            pCodigoOperador,
                                            pCodigoLoja,
                                            pCodigoEmpregador,
                                            pCodigoOrgao,
                                            pCodigoTabelaFinanciamento,
                                            pData1Vcto,
                                            pDataUltVcto,
                                            pNumeroContrato,
                                            pCodigoProponente,
                                            (pSaqueTotalFGTS ? "S" : "N"),
                                            pIDExterno,
                                            pNumeroLote,
                                            pCodigoUsuario,
                                            DateTime.Now,
                                            pNrPropOrigTransferAcerto,
                                            pNumeroCessao,
                                            pCodigoClubeBeneficios,
                                            pAutenticacaoFormalizacao.ToDefaultValue(),
                                            pIdOriginador,
                                            0};

            // The array is passed by ref so that the call can write values back into it. The
            // trailing 0 reserves the slot that is read next.
            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_INCLUIR, ref eInputs);

            // Reads the last element, so the output slot must stay at the end of the array; with
            // 46 elements that is index 45. Convert.ToInt32 throws if the slot comes back as
            // DBNull, and if the procedure leaves it untouched the caller receives 0.
            return Convert.ToInt32(eInputs[eInputs.Length - 1]);
        }

        /// <summary>
        /// Sends only the proposal number to a procedure whose name is written inline instead of
        /// taken from the constants above. Nothing is read back, so any effect is confined to the
        /// procedure.
        /// </summary>
        public void CreditarConsultaMargem(int numeroProposta)
        {
            object[] eInputs = new object[] { numeroProposta };

            AcessoTabelasJD.ExecutarRequisicao("IXTEREN_CONSIG_COTA_MARGEM_CREDITAR_V1", ref eInputs);
        }

        /// <summary>
        /// Rewrites the financial terms of an existing proposal. Only the annual CL, AP, nominal
        /// and CET rates are sent here, while IncluirProposta also sends the monthly ones, and the
        /// client-net value goes in sixth position. The current local time is appended last.
        /// </summary>
        public void AtualizarProposta(int pNumeroProposta, DateTime pDataBase, double pValorSolicitado, double pValorIOF,
                                      double pValorFinanciado, double pValorLiquido, int pQtdParcelas, double pValorParcela,
                                      double pValorBruto, double pTaxaCLAA, double pTaxaAPAA, double pTaxaNOMAA,
                                      double pTaxaCETAA, DateTime pData1Vcto, DateTime pDataUltVcto, int pCodigoUsuario)
        {
            object[] eInputs = new object[] { pNumeroProposta,
                                              pDataBase,
                                              pValorSolicitado,
                                              pValorIOF,
                                              pValorFinanciado,
                                              pValorLiquido,
                                              pQtdParcelas,
                                              pValorParcela,
                                              pValorBruto,
                                              pTaxaCLAA,
                                              pTaxaAPAA,
                                              pTaxaNOMAA,
                                              pTaxaCETAA,
                                              pData1Vcto,
                                              pDataUltVcto,
                                              pCodigoUsuario,
                                              DateTime.Now
                                            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR, ref eInputs);
        }

        /// <summary>
        /// Changes the órgão code of a proposal, sending the user code and the current local time
        /// after it.
        /// </summary>
        public void AtualizarPropostaOrigens(int pNumeroProposta, int pCodigoOrgao, int pCodigoUsuario)
        {
            object[] eInputs = new object[] { pNumeroProposta,
                                              pCodigoOrgao,
                                              pCodigoUsuario,
                                              DateTime.Now };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_ORIGENS, ref eInputs);
        }

        /// <summary>
        /// Sends the formalization type as the code returned by ConverterTipoFormalizacao.
        /// PreencherDataSetProposta converts PRTPFORMALIZ back with the string overload of the same
        /// converter, so both directions must agree on the codes.
        /// </summary>
        public void AtualizarPropostaTipoFormalizacao(int pNumeroProposta, TipoFormalizacao pTipoFormalizacao, int pCodigoUsuario)
        {
            object[] eInputs = new object[] { pNumeroProposta,
                                              TiposConsig.ConverterTipoFormalizacao(pTipoFormalizacao),
                                              pCodigoUsuario,
                                              DateTime.Now};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_FORMALIZACAO, ref eInputs);
        }

        /// <summary>
        /// Stores the formalization identifier, followed by the user, the current time and the
        /// authentication type. The authentication type defaults to
        /// TipoAutenticacaoFormalizacao.Padrao and goes last as its ToDefaultValue code. On the
        /// read side, PreencherDataSetProposta fills IDFormalizacao from PRIDKAPMUG and turns a
        /// stored "0" into an empty string.
        /// </summary>
        public void AtualizarPropostaKapMug(int pNumeroProposta, string pIDFormalizacao, int pCodigoUsuario, TipoAutenticacaoFormalizacao pAutenticacaoFormalizacao = TipoAutenticacaoFormalizacao.Padrao)
        {
            object[] eInputs = new object[] { pNumeroProposta,
                                              pIDFormalizacao,
                                              pCodigoUsuario,
                                              DateTime.Now,
                                              pAutenticacaoFormalizacao.ToDefaultValue()};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_IDFORMALIZACAO, ref eInputs);
        }

        public void AtualizarPropostaIDExterno(int pNumeroProposta, string pIDExterno, int pCodigoUsuario)
        {
            string[] sNomepar = { "@NRPROP", "@IDEXT", "@USUALT", "@DATAEHORA" };
            object[] eInputs = {pNumeroProposta,
                                pIDExterno,
                                pCodigoUsuario,
                                DateTime.Now};
            DbType[] eInputtypes = { DbType.Int32,
                                    DbType.String,
                                    DbType.Int32,
                                    DbType.DateTime};
            ParameterDirection[] Direcao = { ParameterDirection.Input,
                                            ParameterDirection.Input,
                                            ParameterDirection.Input,
                                            ParameterDirection.Input};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_IDEXT, sNomepar, ref eInputs, eInputtypes, Direcao);
        }

        public void AtualizarPropostaIdMotorCredito(int pNumeroProposta, string pIdMotorCredito, MotorCredito pMotorCredito)
        {
            string[] sNomepar = { "@NRPROP", "@IDMOTORCREDITO", "@CODMOTORAPROVADOR" };
            object[] eInputs = {pNumeroProposta,
                                pIdMotorCredito,
                                pMotorCredito.ToDefaultValue()};
            DbType[] eInputtypes = { DbType.Int32,
                                    DbType.String,
                                    DbType.Int32};
            ParameterDirection[] Direcao = { ParameterDirection.Input,
                                            ParameterDirection.Input,
                                            ParameterDirection.Input};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_IDMOTORCREDITO, sNomepar, ref eInputs, eInputtypes, Direcao);
        }

        /// <summary>
        /// Positional update of the cessão number. A null string is placed in the array as is,
        /// because this method does not pass the array through TratarValoresNulos.
        /// </summary>
        public void AtualizarNumeroCessao(int pNumeroProposta, string pNumeroCessao)
        {
            object[] eInputs = { pNumeroProposta,
                                 pNumeroCessao };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_NRCESS, ref eInputs);
        }

        /// <summary>
        /// Positional two-value update: proposal number, then the operation number as a string.
        /// </summary>
        public void AtualizarPropostaOperacaoConsignada(int pNumeroProposta, string pNumeroOperacao)
        {
            object[] eInputs = { pNumeroProposta,
                                 pNumeroOperacao };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_OPERCONS, ref eInputs);
        }

        /// <summary>
        /// Positional two-value update of the commission amount, sent as a double.
        /// </summary>
        public void AtualizarPropostaValorComissao(int pNumeroProposta, double pValorComissao)
        {
            object[] eInputs = { pNumeroProposta,
                                 pValorComissao };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_VLRCMSS, ref eInputs);
        }

        /// <summary>
        /// Positional two-value update of the purchase amount.
        /// </summary>
        public void AtualizarPropostaValorCompra(int pNumeroProposta, double pValorCompra)
        {
            object[] eInputs = { pNumeroProposta,
                                 pValorCompra };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_VLRCOMPRA, ref eInputs);
        }

        /// <summary>
        /// Sets three amounts in one call, in the order TC, insurance, expenses. The full-proposal
        /// mapper reads these back as ValorTC, ValorSeguro and ValorDespesas.
        /// </summary>
        public void AtualizarPropostaTCeSeguroeDespesas(int pNumeroProposta, double pValorTC, double pValorSeguro, double pValorDespesa)
        {
            object[] eInputs = { pNumeroProposta,
                                 pValorTC,
                                 pValorSeguro,
                                 pValorDespesa };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_TC_SEGURO_DSP, ref eInputs);
        }

        /// <summary>
        /// Named-parameter form for the operation number, bound as String. The queue mappers read
        /// PRNROPER into both NumeroPropostaExterno and NumeroContrato.
        /// </summary>
        public void AtualizarPropostaNROper(int pNumeroProposta, string pNumeroOperacao)
        {
            string[] NomePar = { "@NRPROP", "@NROPER" };
            object[] eInputs = { pNumeroProposta,
                                 pNumeroOperacao };
            DbType[] eInputtypes = { DbType.Int32,
                                     DbType.String };
            ParameterDirection[] Direcao = { ParameterDirection.Input,
                                             ParameterDirection.Input };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_NROPER, NomePar, ref eInputs, eInputtypes, Direcao);
        }

        /// <summary>
        /// Positional update of the base date alone. AtualizarProposta also sends a base date,
        /// together with the other terms.
        /// </summary>
        public void AtualizarPropostaDataBase(int pNumeroProposta, DateTime pDataBase)
        {
            object[] eInputs = { pNumeroProposta,
                                 pDataBase };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_DTBASE_ATUALIZAR, ref eInputs);
        }

        /// <summary>
        /// Sends both due dates plus a flag, "S" when pAtualizarTabelaParcelas is true and "N"
        /// otherwise. Whether the installment rows follow the new dates is decided by the procedure
        /// from that flag.
        /// </summary>
        public void AtualizarPropostaDataVcto(int pNumeroProposta, DateTime pData1Vcto, DateTime pDataUltVcto, bool pAtualizarTabelaParcelas)
        {
            object[] eInputs = {pNumeroProposta,
                                pData1Vcto,
                                pDataUltVcto,
                                pAtualizarTabelaParcelas ? "S" : "N"};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_DTVCTO_ATUALIZAR, ref eInputs);
        }

        /// <summary>
        /// Positional update of the ADE string. The full mapper reads it back into NumeroADE from
        /// PRADE.
        /// </summary>
        public void AtualizarPropostaADE(int pNumeroProposta, string pADE)
        {
            object[] eInputs = {pNumeroProposta, pADE};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_ADE, ref eInputs);
        }

        public void AtualizarPropostaURLCCB(int pNumeroProposta, string pURL)
        {
            string[] NomePar = { "@NRPROP", "@URLCCB" };
            object[] eInputs = { pNumeroProposta, pURL };
            DbType[] eInputtypes = { DbType.Int32, DbType.String };
            ParameterDirection[] Direcao = { ParameterDirection.Input, ParameterDirection.Input };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_URLCCB, NomePar, ref eInputs, eInputtypes, Direcao);
        }

        public void AtualizarPropostaURLCCB2(int pNumeroProposta, string pURL)
        {
            string[] NomePar = { "@NRPROP", "@URLCCB2" };
            object[] eInputs = { pNumeroProposta, pURL };
            DbType[] eInputtypes = { DbType.Int32, DbType.String };
            ParameterDirection[] Direcao = { ParameterDirection.Input, ParameterDirection.Input };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_URLCCB2, NomePar, ref eInputs, eInputtypes, Direcao);
        }

        /// <summary>
        /// Moves the proposal to a batch number. The user code and current local time follow.
        /// ConsultarPropostasNRLote later finds proposals by this number.
        /// </summary>
        public void AtualizarPropostaNRLOTE(int pNumeroProposta, int pNumeroLote, int pCodigoUsuario)
        {
            object[] eInputs = { pNumeroProposta,
                                 pNumeroLote,
                                 pCodigoUsuario,
                                 DateTime.Now };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_NRLOTE, ref eInputs);
        }

        /// <summary>
        /// Stores the CCB identifier. ConsultarPropostaIDCCB looks proposals up by the same value.
        /// </summary>
        public void AtualizarPropostaIDCCB(int pNumeroProposta, string pIDCCB)
        {
            object[] eInputs = { pNumeroProposta,
                                 pIDCCB };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_IDCCB, ref eInputs);
        }

        /// <summary>
        /// The paid flag becomes "S" or "N" and is bound as String. PreencherDataSetProposta sets
        /// PropostaPaga only when PRPAGOSN equals "S" exactly.
        /// </summary>
        public void AtualizarPropostaDtDesembolso(int pNumeroProposta, DateTime pDataDesembolso, bool pPropostaPaga)
        {
            string[] NomePar = { "@NRPROP", "@DTDESEMBOLSO", "@PAGOSN" };
            object[] eInputs = { pNumeroProposta, pDataDesembolso, pPropostaPaga ? "S" : "N" };
            DbType[] eInputtypes = { DbType.Int32, DbType.DateTime, DbType.String };
            ParameterDirection[] Direcao = { ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_DTDESEMBOLSO, NomePar, ref eInputs, eInputtypes, Direcao);
        }

        /// <summary>
        /// Named call for the formalization deadline. The queue mappers turn a DBNull deadline into
        /// Constantes.DataIndeterminada, so the absence of a deadline is shown through that
        /// sentinel.
        /// </summary>
        public void AtualizarPropostaDtLimiteFormalizacao(int pNumeroProposta, DateTime pDataLimiteFormalizacao)
        {
            string[] NomePar = { "@NRPROP", "@DTLIMITFORMALIZ" };
            object[] eInputs = { pNumeroProposta, pDataLimiteFormalizacao };
            DbType[] eInputtypes = { DbType.Int32, DbType.DateTime };
            ParameterDirection[] Direcao = { ParameterDirection.Input, ParameterDirection.Input };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_DTLIMITFORMALIZ, NomePar, ref eInputs, eInputtypes, Direcao);
        }

        /// <summary>
        /// Named call storing the formalization URL as a String parameter.
        /// </summary>
        public void AtualizarPropostaURLFormalizacao(int pNumeroProposta, string pURLFormalizacao)
        {
            string[] NomePar = { "@NRPROP", "@URLFORMALIZ" };
            object[] eInputs = { pNumeroProposta, pURLFormalizacao };
            DbType[] eInputtypes = { DbType.Int32, DbType.String };
            ParameterDirection[] Direcao = { ParameterDirection.Input, ParameterDirection.Input };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_URLFORMALIZ, NomePar, ref eInputs, eInputtypes, Direcao);
        }

        /// <summary>
        /// Sends the delivery type as the ConverterTipoEnvioFormalizacao code. The full mapper
        /// converts PRTPENVFORMALIZ back with the string overload.
        /// </summary>
        public void AtualizarPropostaTipoEnvioFormalizacao(int pNumeroProposta, TipoEnvioFormalizacao pTipoEnvioFormalizacao)
        {
            object[] eInputs = { pNumeroProposta,
                                 TiposConsig.ConverterTipoEnvioFormalizacao(pTipoEnvioFormalizacao) };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_TPENVFORMALIZ, ref eInputs);
        }

        /// <summary>
        /// The averbação situation is converted by ConverterSituacaoAverbacao and bound as String.
        /// On the read side PreencherDataSetProposta treats only an exact "S" in PRAVERBASN as
        /// averbada.
        /// </summary>
        public void AtualizarPropostaAverbada(int pNumeroProposta, SituacaoAverbacao pAverbadoSN)
        {
            string[] NomePar = { "@NRPROP", "@AVERBSN" };
            object[] eInputs = { pNumeroProposta,
                                 TiposConsig.ConverterSituacaoAverbacao(pAverbadoSN) };
            DbType[] eInputtypes = { DbType.Int32, DbType.String };
            ParameterDirection[] Direcao = { ParameterDirection.Input, ParameterDirection.Input };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_AVERBSN, NomePar, ref eInputs, eInputtypes, Direcao);
        }

        /// <summary>
        /// Positional update of the cessão rate. PreencherDataSetProposta reads it back only when a
        /// PRTXCESS column exists in the result.
        /// </summary>
        public void AtualizarPropostaTaxaCessao(int pNumeroProposta, double pTaxaCessao)
        {
            object[] eInputs = { pNumeroProposta,
                                 pTaxaCessao };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_TXCESS, ref eInputs);
        }

        /// <summary>
        /// Unlike the plain two-value updates above, this method and the three below pass the array
        /// through TratarValoresNulos and send the array it returns. Whatever that helper does to a
        /// null identifier therefore applies here before the call.
        /// </summary>
        public void AtualizarPropostaIdApolice(int pNumeroProposta, string pIdApolice)
        {
            object[] eInputs = { pNumeroProposta,
                                 pIdApolice };

            eInputs = TratarValoresNulos(eInputs);

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_IDAPOLICE, ref eInputs);
        }

        /// <summary>
        /// Same shape as AtualizarPropostaIdApolice, for the quotation identifier.
        /// </summary>
        public void AtualizarPropostaIdCotacao(int pNumeroProposta, string pIdCotacao)
        {
            object[] eInputs = { pNumeroProposta,
                                 pIdCotacao };

            eInputs = TratarValoresNulos(eInputs);

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_IDCOTACAO, ref eInputs);
        }

        /// <summary>
        /// Same shape again, for the insurance proposal identifier.
        /// </summary>
        public void AtualizarPropostaIdPropSeguro(int pNumeroProposta, string pIdPropSeguro)
        {
            object[] eInputs = { pNumeroProposta,
                                 pIdPropSeguro };

            eInputs = TratarValoresNulos(eInputs);

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_IDPROPSEGURO, ref eInputs);
        }

        /// <summary>
        /// Same shape again, for the insurance product code. It is read back into CodProdutoSeguro
        /// only when PRCODPRODSEGURO exists.
        /// </summary>
        public void AtualizarPropostaCodProdutoSeguro(int pNumeroProposta, string pCodProdutoSeguro)
        {
            object[] eInputs = { pNumeroProposta,
                                 pCodProdutoSeguro };

            eInputs = TratarValoresNulos(eInputs);

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_CODPRODSEGURO, ref eInputs);
        }

        /// <summary>
        /// The flag defaults to true, so callers clear it by passing false, which sends "N". The
        /// contract number selects which refinanced contract of the proposal is affected.
        /// ConsultarPropostaDadosRefin reads the flag back as true only for "S".
        /// </summary>
        public void AtualizarPropostaRefinIntencionarCompra(int pNumeroProposta, string pNumeroContrato, bool pIntencionarCompra = true)
        {
            object[] eInputs = {pNumeroProposta,
                                pNumeroContrato,
                                pIntencionarCompra ? "S" : "N"};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_REFIN_ATUALIZAR_INTENCIONARCOMPRA, ref eInputs);
        }

        /// <summary>
        /// The internal flag is sent as the integer 1 or 0 and bound as Int32.
        /// PreencherDataSetPropostaObservacao reads OBVISUOBS back as true when it is greater than
        /// 0, so true becomes 1 and then true again.
        /// </summary>
        public void IncluirObservacaoProposta(int pNumeroProposta, string pObservacao, int pCodigoUsuario, bool pObservacaoInterna)
        {
            string[] NomePar = { "@NRPROP", "@OBS", "@USUCAD", "@VISUOBS", "@DATAEHORA" };
            object[] eInputs = {pNumeroProposta,
                                pObservacao,
                                pCodigoUsuario,
                                (pObservacaoInterna != false ? 1 : 0),
                                DateTime.Now};
            DbType[] eInputtypes = { DbType.Int32,
                                     DbType.String,
                                     DbType.Int32,
                                     DbType.Int32,
                                     DbType.DateTime};
            ParameterDirection[] Direcao = { ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_OBSERVACAO_INCLUIR, NomePar, ref eInputs, eInputtypes, Direcao);
        }

        /// <summary>
        /// Records a queue step. The situation, action and process enums pass through their
        /// TiposConsig converters and are bound as String, while the reason, user and activity are
        /// Int32 and the current time is appended. The eight names, types and directions must stay
        /// aligned with the eight values.
        /// </summary>
        public void IncluirEsteiraProposta(int pNumeroProposta, TipoSituacaoProposta pTipoSituacaoProposta, int pCodigoMotivo, int pCodigoUsuario, int pNumeroAtividade,
                                           TipoAcaoEsteira pAcao, ProcessoEsteira pProcessoEsteira)
        {
            string[] NomePar = { "@NRPROP", "@SITPROP", "@CODMOTI", "@USUCAD", "@NRATIV", "@ACAO", "@PROCESSO", "@DATAEHORA" };
            object[] eInputs = {pNumeroProposta,
                                TiposConsig.ConverterTipoSituacaoProposta(pTipoSituacaoProposta),
                                pCodigoMotivo,
                                pCodigoUsuario,
                                pNumeroAtividade,
                                TiposConsig.ConverterTipoAcaoEsteira(pAcao),
                                TiposConsig.ConverterProcessoEsteira(pProcessoEsteira),
                                DateTime.Now};
            DbType[] eInputtypes = { DbType.Int32,
                                     DbType.String,
                                     DbType.Int32,
                                     DbType.Int32,
                                     DbType.Int32,
                                     DbType.String,
                                     DbType.String,
                                     DbType.DateTime};
            ParameterDirection[] Direcao = { ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ESTEIRA_INCLUIR, NomePar, ref eInputs, eInputtypes, Direcao);
        }

        /// <summary>
        /// Asks the procedure to go back to the step identified by the sequence number.
        /// ConsultarSituacaoProposta exposes each step's sequence from PENRSEQ and its ETRETFLUXO
        /// flag as PermiteRetornoFluxo.
        /// </summary>
        public void RetornarFluxoEsteira(int pNumeroProposta, int pNumeroSequencial, int pCodigoUsuario)
        {
            object[] eInputs = {pNumeroProposta,
                                pNumeroSequencial,
                                pCodigoUsuario,
                                DateTime.Now};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ESTEIRA_RETORNARFLUXO, ref eInputs);
        }

        /// <summary>
        /// Dereferences pEndereco, so a null address throws NullReferenceException before any call.
        /// The values go in the order CEP, street, number, complement, district, city, UF. Null
        /// members go into the array unchanged.
        /// </summary>
        public void IncluirEnderecoProposta(int pNumeroProposta, Endereco pEndereco)
        {
            object[] eInputs = { pNumeroProposta,
                                 pEndereco.CEP,
                                 pEndereco.Logradouro,
                                 pEndereco.Numero,
                                 pEndereco.Complemento,
                                 pEndereco.Bairro,
                                 pEndereco.Cidade,
                                 pEndereco.UF };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ENDERECO_INCLUIR, ref eInputs);
        }

        /// <summary>
        /// Inserts one transfer record with nineteen values, the proposal type converted by
        /// ConverterTipoProposta. The CNPJ goes through OnlyNr before it is stored.
        /// ConsultarPropostaTransfer formats the stored value with CpfCNPJ.FormataCpfCNPJ as a CNPJ
        /// on the way out.
        /// </summary>
        public void IncluirPropostaDadosTransf(int pNumeroProposta, TipoProposta pTipoProposta, string pCodigoBanco, string pCodigoDesconto,
                                               string pNumeroContrato, string pIDContrato, double pValorPMT, string pLinhaDigitavel,
                                               string pQRCode, DateTime pDataVencimentoBoleto, double pValorBoleto, string pCodigoHistorico,
                                               int pPrazo, string pTransBanco, string pTransfAgencia, string pTransfConta, string pTransfDVConta,
                                               string pJSONConsulta, string pCnpjContaTransf)
        {
            object[] eInputs = { pNumeroProposta,
                                 TiposConsig.ConverterTipoProposta(pTipoProposta),
                                 pCodigoBanco,
                                 pCodigoDesconto,
                                 pNumeroContrato,
                                 pIDContrato,
                                 pValorPMT,
                                 pLinhaDigitavel,
                                 pQRCode,
                                 pDataVencimentoBoleto,
                                 pValorBoleto,
                                 pCodigoHistorico,
                                 pPrazo,
                                 pTransBanco,
                                 pTransfAgencia,
                                 pTransfConta,
                                 pTransfDVConta,
                                 pJSONConsulta,
                                 pCnpjContaTransf.OnlyNr()};

            // Runs after OnlyNr has already been applied to the CNPJ argument, so that call sees
            // the raw argument, not the treated array.
            eInputs = TratarValoresNulos(eInputs);

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_TRANSF_INCLUIR, ref eInputs);
        }

        /// <summary>
        /// The release number picks which transfer record of the proposal is changed. Note that
        /// ConsultarPropostaTransfer maps only the first row returned for a proposal.
        /// </summary>
        public void AtualizarPropostaDadosTransf(int pNumeroProposta, int pNumeroLiberacao, string pCodigoBanco, string pNumeroContrato, string pIDContrato, double pValorPMT, DateTime pDataVencimentoBoleto)
        {
            object[] eInputs = { pNumeroProposta, pNumeroLiberacao, pCodigoBanco, pNumeroContrato, pIDContrato, pValorPMT, pDataVencimentoBoleto };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_TRANSF_ALTERAR, ref eInputs);
        }

        /// <summary>
        /// The array places the login before the CNPJ even though the signature lists the CNPJ
        /// first. The procedure's order wins, so the two must not be swapped to match the
        /// signature.
        /// </summary>
        public void AtualizarPropostaTransfDadosBancarios(int pNumeroProposta, int pNumeroLiberacao, string pTransBanco, string pTransfAgencia,
                                                          string pTransfConta, string pTransfDVConta, string pCnpjContaTransf, string pLoginUsuario)
        {
            object[] eInputs = { pNumeroProposta,
                                 pNumeroLiberacao,
                                 pTransBanco,
                                 pTransfAgencia,
                                 pTransfConta,
                                 pTransfDVConta,
                                 pLoginUsuario,
                                 pCnpjContaTransf,
                                 DateTime.Now};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_TRANSF_ATUALIZAR_CC, ref eInputs);
        }

        /// <summary>
        /// Updates only the QR code of one transfer record, keyed by proposal plus release number,
        /// with the login and current time.
        /// </summary>
        public void AtualizarPropostaTransfQrCode(int pNumeroProposta, int pNumeroLiberacao, string pQrCode, string pLoginUsuario)
        {
            object[] eInputs = { pNumeroProposta,
                                 pNumeroLiberacao,
                                 pQrCode,
                                 pLoginUsuario,
                                 DateTime.Now};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_TRANSF_ATUALIZAR_QRCODE, ref eInputs);
        }

        /// <summary>
        /// Same shape as the QR-code update, carrying the digitable line instead.
        /// </summary>
        public void AtualizarPropostaTransfBoleto(int pNumeroProposta, int pNumeroLiberacao, string pLinhaDigitavel, string pLoginUsuario)
        {
            object[] eInputs = { pNumeroProposta,
                                 pNumeroLiberacao,
                                 pLinhaDigitavel,
                                 pLoginUsuario,
                                 DateTime.Now};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_TRANSF_ATUALIZAR_BOLETO, ref eInputs);
        }

        /// <summary>
        /// Removes the refinanced contract identified by proposal plus contract number.
        /// IncluirPropostaDadosRefin can then add it again.
        /// </summary>
        public void ExcluirPropostaDadosRefin(int pNumeroProposta, string pNumeroContrato)
        {
            object[] eInputs = { pNumeroProposta,
                                 pNumeroContrato };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_REFIN_EXCLUIR, ref eInputs);
        }

        /// <summary>
        /// Convenience overload that forwards every argument unchanged and fixes pGeraQrCode to
        /// false, so the stored flag becomes "N".
        /// </summary>
        public void IncluirPropostaDadosRefin(int pNumeroProposta, string pCodigoCliente, string pCPF, string pMatricula, string pNumeroContrato, double pSaldo,
                                              double pValorParcela, int pPrazo, int pQtdParcAbertas, int pQtdParcVencidas, int pQtdParcAVencer, string pIDExterno,
                                              string pCodigoBanco, string pADE, PropostaRefinParcelas pParcelas)
        {
            IncluirPropostaDadosRefin(pNumeroProposta,
                                      pCodigoCliente,
                                      pCPF,
                                      pMatricula,
                                      pNumeroContrato,
                                      pSaldo,
                                      pValorParcela,
                                      pPrazo,
                                      pQtdParcAbertas,
                                      pQtdParcVencidas,
                                      pQtdParcAVencer,
                                      pIDExterno,
                                      pCodigoBanco,
                                      pADE,
                                      pParcelas,
                                      false);
        }

        /// <summary>
        /// Writes the contract header first and then one installment row per item. The two steps
        /// are separate procedure calls made in sequence, so the installments are written only
        /// after the header call has returned.
        /// </summary>
        public void IncluirPropostaDadosRefin(int pNumeroProposta, string pCodigoCliente, string pCPF, string pMatricula, string pNumeroContrato, double pSaldo,
                                              double pValorParcela, int pPrazo, int pQtdParcAbertas, int pQtdParcVencidas, int pQtdParcAVencer, string pIDExterno,
                                              string pCodigoBanco, string pADE, PropostaRefinParcelas pParcelas, bool pGeraQrCode)
        {
            // The QR flag, as "S" or "N", sits before pADE in the array even though the ADE comes
            // earlier in the signature. The procedure's parameter order decides the position.
            object[] eInputs = { pNumeroProposta,
                                 pCodigoCliente,
                                 pCPF,
                                 pMatricula,
                                 pNumeroContrato,
                                 pSaldo,
                                 pValorParcela,
                                 pPrazo,
                                 pQtdParcAbertas,
                                 pQtdParcVencidas,
                                 pQtdParcAVencer,
                                 pIDExterno,
                                 pCodigoBanco,
                                 pGeraQrCode ? "S" : "N",
                                 pADE};

            // Only the header array goes through TratarValoresNulos; the installment arrays built
            // below are sent as they are.
            eInputs = TratarValoresNulos(eInputs);

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_REFIN_INCLUIR, ref eInputs);

            // A null collection skips the installment step, and an empty one makes no calls.
            if (pParcelas != null)
            {
                // ToList copies the item references into a List so that ForEach can walk them.
                // Each item becomes one positional call using the header's proposal number, not
                // any number carried by the item. An exception from one call stops the items after
                // it.
                pParcelas.ToList().ForEach(item =>
                {
                    object[] eInputsParcelas = { pNumeroProposta,
                                                 item.NumeroContrato,
                                                 item.NumeroParcela,
                                                 item.ValorParcela,
                                                 item.SaldoParcela,
                                                 item.DataDeVencimento,
                                                 item.ValorConfirmado
                                                };

                    AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_REFIN_PARCELAS_INCLUIR, ref eInputsParcelas);
                });
            }
        }

        /// <summary>
        /// Adds a single installment with the same procedure and value order as the loop in
        /// IncluirPropostaDadosRefin, for callers that add installments one at a time.
        /// </summary>
        public void IncluirPropostaDadosParcelasRefin(int pNumeroProposta, string pNumeroContrato, int pNumeroParcela, double pValorParcela,
                                                      double pSaldoParcela, DateTime pDataVencimento, double pValorConfirmado)
        {
            object[] eInputs = { pNumeroProposta,
                                 pNumeroContrato,
                                 pNumeroParcela,
                                 pValorParcela,
                                 pSaldoParcela,
                                 pDataVencimento,
                                 pValorConfirmado};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_REFIN_PARCELAS_INCLUIR, ref eInputs);
        }

        /// <summary>
        /// Updates the balance and installment value of one refinanced contract, keyed by proposal
        /// plus contract number.
        /// </summary>
        public void AlterarPropostaDadosRefin(int pNumeroProposta, string pNumeroContrato, double pSaldoRefin, double pValorParcela)
        {
            object[] eInputs = { pNumeroProposta,
                                 pNumeroContrato,
                                 pSaldoRefin,
                                 pValorParcela};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_REFIN_ALTERAR, ref eInputs);
        }

        /// <summary>
        /// Replaces the beneficiary's payee and bank data. The beneficiary type and account type
        /// pass through their converters, and pAgencia and pConta are two separate values even
        /// though they share a line. The two external account keys go last.
        /// </summary>
        public void AlterarBeneficiarioProposta(int pNumeroProposta,
                                                TipoBeneficiarioProposta pTipoBeneficiario, string pNomeBeneficiario, string pCGCBeneficiario,
                                                TipoConta pTipoConta, string pNrBanco, string pAgencia, string pConta, string pContaDV, string pChaveExternaConta, string pChaveExterna2Conta)
        {
            object[] eInputs = { pNumeroProposta,
                                 TiposConsig.ConverterTipoBeneficiarioProposta(pTipoBeneficiario),
                                 pNomeBeneficiario,
                                 pCGCBeneficiario,
                                 TiposConsig.ConverterTipoConta(pTipoConta),
                                 pNrBanco,
                                 pAgencia, pConta,
                                 pContaDV,
                                 pChaveExternaConta,
                                 pChaveExterna2Conta };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_BENEFICIARIO_ALTERAR, ref eInputs);
        }

        /// <summary>
        /// Updates only the first external account key of the beneficiary of the given type.
        /// </summary>
        public void AlterarBeneficiarioPropostaChaveExterna(int pNumeroProposta,
                                                            TipoBeneficiarioProposta pTipoBeneficiario, string pChaveExternaConta)
        {
            object[] eInputs = { pNumeroProposta,
                                 TiposConsig.ConverterTipoBeneficiarioProposta(pTipoBeneficiario),
                                 pChaveExternaConta };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_BENEFICIARIO_ALTERAR_KEYEXT, ref eInputs);
        }

        /// <summary>
        /// Same shape as AlterarBeneficiarioPropostaChaveExterna, but for the second key, through
        /// its own procedure.
        /// </summary>
        public void AlterarBeneficiarioPropostaChaveExterna2(int pNumeroProposta,
                                                             TipoBeneficiarioProposta pTipoBeneficiario, string pChaveExternaConta)
        {
            object[] eInputs = { pNumeroProposta,
                                 TiposConsig.ConverterTipoBeneficiarioProposta(pTipoBeneficiario),
                                 pChaveExternaConta };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_BENEFICIARIO_ALTERAR_KEYEXT_2, ref eInputs);
        }

        /// <summary>
        /// Stores the release date and amount. ConsultarBeneficiarioProposta(int) reads them back,
        /// with DBNull becoming DateTime.MinValue and 0.
        /// </summary>
        public void AtualizarBeneficiarioLiberacao(int pNumeroProposta, DateTime pDataLiberacao, double pValor)
        {
            object[] eInputs = { pNumeroProposta,
                                 pDataLiberacao,
                                 pValor };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_BENEFICIARIO_ATUALIZAR_LIBERACAO, ref eInputs);
        }

        /// <summary>
        /// pExtensao.ToUpper() throws on null and uses the current culture, so "pdf" is stored as
        /// "PDF". The document type is sent as ConverterTipoDocumentoInt's integer, and the
        /// internal flag as "S" or "N". PreencherDataSetPropostaDocumento reverses each of these
        /// conversions.
        /// </summary>
        public void IncluirDocumento(int pNumeroProposta, string pNomeArquivo, TipoDocumento pTipoDocumento, string pExtensao, int pTamanho,
                                     bool pDocumentoInterno, int pCodigoUsuario)
        {
            string[] NomePar = { "@NRPROP", "@NOMEARQ", "@TIPODOC", "@EXTENSAO", "@TAMANHO", "@USUCAD", "@DOCINT", "DATAEHORA" };
            object[] eInputs = {pNumeroProposta,
                                pNomeArquivo,
                                TiposConsig.ConverterTipoDocumentoInt(pTipoDocumento),
                                pExtensao.ToUpper(),
                                pTamanho,
                                pCodigoUsuario,
                                pDocumentoInterno ? "S" : "N",
                                DateTime.Now};
            DbType[] eInputtypes = { DbType.Int32,
                                     DbType.String,
                                     DbType.Int32,
                                     DbType.String,
                                     DbType.Int32,
                                     DbType.Int32,
                                     DbType.String,
                                     DbType.DateTime};
            ParameterDirection[] Direcao = { ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input,
                                             ParameterDirection.Input};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_DOCUMENTOS_INCLUIR, NomePar, ref eInputs, eInputtypes, Direcao);
        }

        /// <summary>
        /// Deletes by file ID, the PDIDARQ value exposed as IDArquivo, with the user and current
        /// time.
        /// </summary>
        public void ExcluirDocumento(int pIDArquivo, int pCodigoUsuario)
        {
            object[] eInputs = { pIDArquivo,
                                 pCodigoUsuario,
                                 DateTime.Now };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_DOCUMENTOS_EXCLUIR, ref eInputs);
        }

        /// <summary>
        /// Links a client code to the proposal, proposal number first.
        /// </summary>
        public void VincularClienteNaProposta(int pNumeroProposta, int pCodigoCliente)
        {
            object[] eInputs = { pNumeroProposta,
                                 pCodigoCliente };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_VINCULARCLIENTE, ref eInputs);
        }

        /// <summary>
        /// Ties the proposal to the number of the refin/portability proposal.
        /// ConsultarPropostaPortabilidade later searches by that second number.
        /// </summary>
        public void VincularRefinPortabilidade(int pNumeroProposta, int pNumeroPropostaRefinPort)
        {
            object[] eInputs = { pNumeroProposta,
                                 pNumeroPropostaRefinPort };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_REFINPORT_VINCULAR, ref eInputs);
        }

        /// <summary>
        /// The block type is converted by ConverterTipoBloqueioProposta and read back with its
        /// string overload in PreencherDataSetPropostaBloqueio. The CPF, login, activity and
        /// current time follow.
        /// </summary>
        public void IncluirBloqueioProposta(int pNumeroProposta, TipoBloqueioProposta pTipoBloqueioProposta, string pCPF, string pLogin, int pNumeroAtividade)
        {
            object[] eInputs = { pNumeroProposta,
                                 TiposConsig.ConverterTipoBloqueioProposta(pTipoBloqueioProposta),
                                 pCPF,
                                 pLogin,
                                 pNumeroAtividade,
                                 DateTime.Now};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_BLOQUEIO_INCLUIR, ref eInputs);
        }

        /// <summary>
        /// Removes the block matching proposal, login and type. The array order is login then type,
        /// as the procedure expects.
        /// </summary>
        public void ExcluirBloqueioProposta(int pNumeroProposta, string pLoginUsuario, TipoBloqueioProposta pTipoBloqueioProposta)
        {
            object[] eInputs = {pNumeroProposta,
                                pLoginUsuario,
                                TiposConsig.ConverterTipoBloqueioProposta(pTipoBloqueioProposta)};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_BLOQUEIO_EXCLUIR, ref eInputs);
        }

        /// <summary>
        /// Removes blocks by login alone through a separate procedure, without any proposal number
        /// or type.
        /// </summary>
        public void ExcluirBloqueioProposta(string pLoginUsuario)
        {
            object[] eInputs = { pLoginUsuario };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_BLOQUEIO_EXCLUIR_LOGIN, ref eInputs);
        }

        /// <summary>
        /// Returns an empty collection when the DataSet is null or its first table has no rows. The
        /// null check guards only the DataSet, so a DataSet with no tables still throws at
        /// Tables[0].
        /// </summary>
        public PropostaParcelas ConsultarParcelas(int pNumeroProposta)
        {
            PropostaParcelas pPropostaParcelas = new PropostaParcelas();
            object[] eInputs = { pNumeroProposta };
            DataSet dsPropostaParcelas = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_PARCELAS_CONSULTAR, ref eInputs);

            if ((dsPropostaParcelas != null) && (dsPropostaParcelas.Tables[0].Rows.Count > 0))
            {
                foreach (DataRow dr in dsPropostaParcelas.Tables[0].Rows)
                {
                    // ValorParcela is principal plus interest, rounded to two decimals with
                    // Math.Round's default midpoint-to-even rule. For example, 100.00 + 20.125
                    // gives 120.12, while 100.004 + 20.003 gives 120.01. ValorPrincipal and
                    // ValorJuros keep the unrounded values.
                    PropostaParcela pParcela = new PropostaParcela() { NumeroParcela = Convert.ToInt32(dr["PPNRPARC"]),
                                                                       DataVencimento = Convert.ToDateTime(dr["PPDTVCTO"]),
                                                                       ValorParcela = Math.Round((Convert.ToDouble(dr["PPVLRPR"]) + Convert.ToDouble(dr["PPVLRJR"])), 2),
                                                                       ValorPrincipal = Convert.ToDouble(dr["PPVLRPR"]),
                                                                       ValorJuros = Convert.ToDouble(dr["PPVLRJR"])
                    };

                    pPropostaParcelas.Add(pParcela);
                }
            }

            return pPropostaParcelas;
        }

        /// <summary>
        /// Maps FGTS rows the same way but fills only number, due date and value. ValorPrincipal
        /// and ValorJuros stay at their defaults, and no rounding is applied.
        /// </summary>
        public PropostaParcelas ConsultarFGTSParcelas(int pNumeroProposta)
        {
            PropostaParcelas pPropostaParcelas = new PropostaParcelas();
            object[] eInputs = { pNumeroProposta };
            DataSet dsPropostaParcelas = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_FGTS_PARCELAS_CONSULTAR, ref eInputs);

            if ((dsPropostaParcelas != null) && (dsPropostaParcelas.Tables[0].Rows.Count > 0))
            {
                foreach (DataRow dr in dsPropostaParcelas.Tables[0].Rows)
                {
                    PropostaParcela pParcela = new PropostaParcela()
                    {
                        NumeroParcela = Convert.ToInt32(dr["FGNRPARC"]),
                        DataVencimento = Convert.ToDateTime(dr["FGDTVCTO"]),
                        ValorParcela = Convert.ToDouble(dr["FGVLRPARC"])
                    };

                    pPropostaParcelas.Add(pParcela);
                }
            }

            return pPropostaParcelas;
        }

        /// <summary>
        /// Inserts one installment with nine positional values: number, principal, interest, IOC,
        /// then four dates. Re-inserting an existing number is left to the procedure to accept or
        /// reject.
        /// </summary>
        public void IncluirPropostaParcela(int pNumeroProposta, int pNumeroParcela, double pValorPrincipal, double pValorJuros, double pValorIOC, DateTime pDataValidade,
                                           DateTime pDataVencimento, DateTime pData1Juros, DateTime pData2Juros)
        {
            object[] eInputs = { pNumeroProposta,
                                 pNumeroParcela,
                                 pValorPrincipal,
                                 pValorJuros,
                                 pValorIOC,
                                 pDataValidade,
                                 pDataVencimento,
                                 pData1Juros,
                                 pData2Juros };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_PARCELAS_INCLUIR, ref eInputs);
        }

        /// <summary>
        /// Removes one installment by proposal and installment number.
        /// </summary>
        public void ExcluirPropostaParcela(int pNumeroProposta, int pNumeroParcela)
        {
            object[] eInputs = { pNumeroProposta,
                                 pNumeroParcela };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_PARCELAS_EXCLUIR, ref eInputs);
        }

        /// <summary>
        /// One call per installment, sending its NumeroTitulo keyed by the proposal passed in. A
        /// null collection throws in foreach, and an exception mid-way leaves the earlier
        /// installments already updated.
        /// </summary>
        public void AtualizarPropostaParcelasNrTit(int pNumeroProposta, PropostaParcelas pParcelas)
        {
            foreach (PropostaParcela pParcela in pParcelas)
            {
                object[] eInputs = { pNumeroProposta,
                                     pParcela.NumeroParcela,
                                     pParcela.NumeroTitulo};

                AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_PARCELAS_ATUALIZAR_NRTIT, ref eInputs);
            }
        }

        /// <summary>
        /// Sends the motor as its (int) cast, unlike AtualizarPropostaIdMotorCredito, which uses
        /// ToDefaultValue.
        /// </summary>
        public void AtualizarCodMotorAprovador(int pNumeroProposta, MotorCredito pMotorCredito)
        {
            object[] eInputs = { pNumeroProposta,
                                 (int)pMotorCredito };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_MOTOR_APROVADOR, ref eInputs);
        }

        /// <summary>
        /// Inserts one FGTS installment with number, due date and value, in that order.
        /// </summary>
        public void IncluirPropostaFGTSParcela(int pNumeroProposta, int pNumeroParcela, DateTime pDataVencimento, double pValorParcela)
        {
            object[] eInputs = { pNumeroProposta,
                                 pNumeroParcela,
                                 pDataVencimento,
                                 pValorParcela};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_FGTS_PARCELAS_INCLUIR, ref eInputs);
        }

        /// <summary>
        /// Hands the proposal to the back-office procedure with the user code and current time.
        /// Nothing is read back, so failures surface only as exceptions from the call.
        /// </summary>
        public void IntegrarPropostaNoBackOffice(int pNumeroProposta, int pCodigoUsuario)
        {
            object[] eInputs = { pNumeroProposta,
                                 pCodigoUsuario,
                                 DateTime.Now};

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_INTEGRACAO_BACKOFFICE, ref eInputs);
        }

        /// <summary>
        /// Returns one page of queue rows. Slot 21 carries "N" to request rows instead of a count,
        /// and pStartRow and pMaxRows in slots 22 and 23 define the page. The value filters occupy
        /// slots 25 and 26, which ConsultarEsteiraConsignadoQtdProposta reuses as totals.
        /// </summary>
        public PropostasEsteira ConsultarEsteiraConsignadoProposta(string pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, string pTiposProposta, int pNumeroProposta,
                                                                   string pCPF, string pNomeCliente, int pCodigoMatriz, int pCodigoPromotora, int pCodigoGerente,
                                                                   int pCodigoOperador, int pCodigoLoja, int pCodigoEmpregador, string pSituacaoProposta, string pFase,
                                                                   string pEsteiraAtividade, DateTime pDataVencimentoBoleto, DateTime pDataLimiteFormalizacao,
                                                                   string pHistoricoLiberacao, int pNumeroLote, double pValorFinanciado, double pValorLiquidoCliente,
                                                                   int pStartRow, int pMaxRows, string pTipoEsteira, bool visualizaClubeBeneficios = true)
        {
            PropostasEsteira pPropostasEsteira = new PropostasEsteira();
            // Sends "S" when Sigla.Is reports Sigla.Clientes.BemporLote and "N" otherwise, so the
            // same filters can yield different rows depending on that check.
            string pValidarClubeBeneficio = Sigla.Is(Sigla.Clientes.BemporLote) ? "S" : "N";
            object[] eInputs = {pLoginUsuario,
                                pDataInicio,
                                pDataFim,
                                pTiposProposta,
                                pNumeroProposta,
                                pCPF,
                                pNomeCliente,
                                pCodigoMatriz,
                                pCodigoPromotora,
                                pCodigoGerente,
                                pCodigoOperador,
                                pCodigoLoja,
                                pCodigoEmpregador,
                                pSituacaoProposta,
                                pFase,
                                pEsteiraAtividade,
                                pDataVencimentoBoleto,
                                pDataLimiteFormalizacao,
                                pHistoricoLiberacao,
                                pNumeroLote,
                                pValidarClubeBeneficio,
                                "N",
                                pStartRow,
                                pMaxRows,
                                pTipoEsteira,
                                pValorFinanciado,
                                pValorLiquidoCliente,
                                0};
            // The treated array replaces the original before the call, so any value it changes is
            // what the procedure receives.
            eInputs = TratarValoresNulos(eInputs);            
            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROP_CONSULTAR_ESTEIRA_CONSIG_PROPOSTAS, ref eInputs);

            // Tables[0] is indexed without a count check, so the procedure is expected to return a
            // result table even when no row matches. An empty table yields an empty collection.
            foreach (DataRow dr in dsPropostaRetorno.Tables[0].Rows)
            {
                pPropostasEsteira.Add(PreencherDataSetPropostaEsteiraConsignado(dr));
            }

            return pPropostasEsteira;
        }

        /// <summary>
        /// Returns a new, empty PropostaEsteira rather than null when nothing is found, so callers
        /// should test a field such as NumeroProposta. Only the first row is mapped.
        /// </summary>
        public PropostaEsteira ConsultarPropostaEsteira(int pNumeroProposta)
        {
            PropostaEsteira pPropostaEsteira = new PropostaEsteira();
            object[] eInputs = { pNumeroProposta };
            DataSet dsPropostaEsteira = AcessoTabelasJD.ObterRegistros(PROC_PROP_CONSULTAR_PROPOSTA_ESTEIRA, ref eInputs);

            if ((dsPropostaEsteira.Tables.Count > 0) && (dsPropostaEsteira.Tables[0].Rows.Count > 0))
            {
                pPropostaEsteira = PreencherDataSetPropostaEsteiraConsignado(dsPropostaEsteira.Tables[0].Rows[0]);
            }

            return pPropostaEsteira;
        }

        /// <summary>
        /// Uses the listing procedure in count mode: slot 21 is "S", the page slots are 0, and the
        /// value filters are 0. The last three slots come back as totals and count. With the
        /// 28-value array, that means indices 25 and 26 for the two sums and 27 for the row count.
        /// </summary>
        public int ConsultarEsteiraConsignadoQtdProposta(string pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, string pTiposProposta, int pNumeroProposta,
                                                         string pCPF, string pNomeCliente, int pCodigoMatriz, int pCodigoPromotora, int pCodigoGerente,
                                                         int pCodigoOperador, int pCodigoLoja, int pCodigoEmpregador, string pSituacaoProposta, string pFase,
                                                         string pEsteiraAtividade, DateTime pDataVencimentoBoleto, DateTime pDataLimiteFormalizacao, string pHistoricoLiberacao,
                                                         int pNumeroLote, string pTipoEsteira, out double pValorFinanciado, out double pValorLiquidoCliente)
        {
            string pValidarClubeBeneficio = Sigla.Is(Sigla.Clientes.BemporLote) ? "S" : "N";
            object[] eInputs = {pLoginUsuario,
                                pDataInicio,
                                pDataFim,
                                pTiposProposta,
                                pNumeroProposta,
                                pCPF,
                                pNomeCliente,
                                pCodigoMatriz,
                                pCodigoPromotora,
                                pCodigoGerente,
                                pCodigoOperador,
                                pCodigoLoja,
                                pCodigoEmpregador,
                                pSituacaoProposta,
                                pFase,
                                pEsteiraAtividade,
                                pDataVencimentoBoleto,
                                pDataLimiteFormalizacao,
                                pHistoricoLiberacao,
                                pNumeroLote,
                                pValidarClubeBeneficio,
                                "S",
                                0,
                                0,
                                pTipoEsteira,
                                0d,
                                0d,
                                0};
            eInputs = TratarValoresNulos(eInputs);
            AcessoTabelasJD.ExecutarRequisicao(PROC_PROP_CONSULTAR_ESTEIRA_CONSIG_PROPOSTAS, ref eInputs);

            pValorFinanciado = Convert.ToDouble(eInputs[eInputs.Length - 3]);
            pValorLiquidoCliente = Convert.ToDouble(eInputs[eInputs.Length - 2]);

            return Convert.ToInt32(eInputs[eInputs.Length - 1]);
        }

        /// <summary>
        /// The clube listing has no proposal-type, boleto-date or batch filter. The "N" at slot 16
        /// selects row mode, and the page values follow. Unlike the consignado listing, this array
        /// is sent without TratarValoresNulos.
        /// </summary>
        public PropostasEsteira ConsultarEsteiraClubeBeneficiosProposta(string pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, int pNumeroProposta,
                                                                        string pCPF, string pNomeCliente, int pCodigoMatriz, int pCodigoPromotora, int pCodigoGerente,
                                                                        int pCodigoOperador, int pCodigoLoja, int pCodigoEmpregador, string pSituacaoProposta, string pFase,
                                                                        string pEsteiraAtividade, int pCodClubeBeneficios,
                                                                        int pStartRow, int pMaxRows)
        {
            PropostasEsteira pPropostasEsteira = new PropostasEsteira();
            object[] eInputs = {pLoginUsuario,
                                pDataInicio,
                                pDataFim,
                                pNumeroProposta,
                                pCPF,
                                pNomeCliente,
                                pCodigoMatriz,
                                pCodigoPromotora,
                                pCodigoGerente,
                                pCodigoOperador,
                                pCodigoLoja,
                                pCodigoEmpregador,
                                pSituacaoProposta,
                                pFase,
                                pEsteiraAtividade,
                                pCodClubeBeneficios,
                                "N",
                                pStartRow,
                                pMaxRows,
                                0};
            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROP_CONSULTAR_ESTEIRA_CLUBE_BENEFICIOS_PROPOSTAS, ref eInputs);

            foreach (DataRow dr in dsPropostaRetorno.Tables[0].Rows)
            {
                pPropostasEsteira.Add(PreencherDataSetPropostaEsteiraClubeBeneficios(dr));
            }

            return pPropostasEsteira;
        }

        /// <summary>
        /// Count mode of the clube listing: "S" at slot 16, page slots 0, and the count read from
        /// slot 19, the last of the 20 values. No totals are returned here.
        /// </summary>
        public int ConsultarEsteiraClubeBeneficiosQtdProposta(string pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, int pNumeroProposta,
                                                                        string pCPF, string pNomeCliente, int pCodigoMatriz, int pCodigoPromotora, int pCodigoGerente,
                                                                        int pCodigoOperador, int pCodigoLoja, int pCodigoEmpregador, string pSituacaoProposta, string pFase,
                                                                        string pEsteiraAtividade, int pCodClubeBeneficios)
        {
            object[] eInputs = {pLoginUsuario,
                                pDataInicio,
                                pDataFim,
                                pNumeroProposta,
                                pCPF,
                                pNomeCliente,
                                pCodigoMatriz,
                                pCodigoPromotora,
                                pCodigoGerente,
                                pCodigoOperador,
                                pCodigoLoja,
                                pCodigoEmpregador,
                                pSituacaoProposta,
                                pFase,
                                pEsteiraAtividade,
                                pCodClubeBeneficios,
                                "S",
                                0,
                                0,
                                0};
            AcessoTabelasJD.ExecutarRequisicao(PROC_PROP_CONSULTAR_ESTEIRA_CLUBE_BENEFICIOS_PROPOSTAS, ref eInputs);

            return Convert.ToInt32(eInputs[eInputs.Length - 1]);
        }

        /// <summary>
        /// FGTS page query. Slot 19 is "N", slots 20 and 21 are the page, and slots 22 and 23 are
        /// value filters. Each row goes through PreencherDataSetPropostaEsteiraFGTS, which also
        /// fills the user name and table number.
        /// </summary>
        public PropostasEsteira ConsultarEsteiraFGTSProposta(string pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, string pTiposProposta, int pNumeroProposta,
                                                             string pCPF, string pNomeCliente, int pCodigoMatriz, int pCodigoPromotora, int pCodigoGerente,
                                                             int pCodigoOperador, int pCodigoLoja, int pCodigoEmpregador, string pSituacaoProposta, string pFase,
                                                             string pEsteiraAtividade, DateTime pDataLimiteFormalizacao, int pNumeroLote, string pNomeUsu,
                                                             double pValorFinanciado, double pValorLiquidoCliente, int pStartRow, int pMaxRows)
        {
            PropostasEsteira pPropostasEsteiraFGTS = new PropostasEsteira();
            object[] eInputs = {pLoginUsuario,
                                pDataInicio,
                                pDataFim,
                                pTiposProposta,
                                pNumeroProposta,
                                pCPF,
                                pNomeCliente,
                                pCodigoMatriz,
                                pCodigoPromotora,
                                pCodigoGerente,
                                pCodigoOperador,
                                pCodigoLoja,
                                pCodigoEmpregador,
                                pSituacaoProposta,
                                pFase,
                                pEsteiraAtividade,
                                pDataLimiteFormalizacao,
                                pNumeroLote,
                                pNomeUsu,
                                "N",
                                pStartRow,
                                pMaxRows,
                                pValorFinanciado,
                                pValorLiquidoCliente,
                                0};
            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROP_CONSULTAR_ESTEIRA_FGTS_PROPOSTAS, ref eInputs);

            foreach (DataRow dr in dsPropostaRetorno.Tables[0].Rows)
            {
                pPropostasEsteiraFGTS.Add(PreencherDataSetPropostaEsteiraFGTS(dr));
            }

            return pPropostasEsteiraFGTS;
        }

        /// <summary>
        /// Count mode of the FGTS listing. With 25 values, indices 22 and 23 come back as the
        /// financed and client-net totals and 24 as the row count, mirroring the consignado count
        /// method.
        /// </summary>
        public int ConsultarEsteiraFGTSQtdProposta(string pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, string pTiposProposta, int pNumeroProposta,
                                                    string pCPF, string pNomeCliente, int pCodigoMatriz, int pCodigoPromotora, int pCodigoGerente,
                                                    int pCodigoOperador, int pCodigoLoja, int pCodigoEmpregador, string pSituacaoProposta, string pFase,
                                                    string pEsteiraAtividade, DateTime pDataLimiteFormalizacao, int pNumeroLote, string pNomeUsu,
                                                    out double pValorFinanciado, out double pValorLiquidoCliente)
        {
            object[] eInputs = {pLoginUsuario,
                                pDataInicio,
                                pDataFim,
                                pTiposProposta,
                                pNumeroProposta,
                                pCPF,
                                pNomeCliente,
                                pCodigoMatriz,
                                pCodigoPromotora,
                                pCodigoGerente,
                                pCodigoOperador,
                                pCodigoLoja,
                                pCodigoEmpregador,
                                pSituacaoProposta,
                                pFase,
                                pEsteiraAtividade,
                                pDataLimiteFormalizacao,
                                pNumeroLote,
                                pNomeUsu,
                                "S",
                                0,
                                0,
                                0.00,
                                0.00,
                                0};
            eInputs = TratarValoresNulos(eInputs);
            AcessoTabelasJD.ExecutarRequisicao(PROC_PROP_CONSULTAR_ESTEIRA_FGTS_PROPOSTAS, ref eInputs);

            pValorFinanciado = Convert.ToDouble(eInputs[eInputs.Length - 3]);
            pValorLiquidoCliente = Convert.ToDouble(eInputs[eInputs.Length - 2]);

            return Convert.ToInt32(eInputs[eInputs.Length - 1]);
        }

        private PropostaEsteira PreencherDataSetPropostaEsteiraConsignado(DataRow dr)
        {
            PropostaEsteira pProposta = new PropostaEsteira();

            pProposta.NumeroProposta = Convert.ToInt32(dr["PRNRPROP"]);
            pProposta.NumeroLote = Convert.ToInt32(dr["PRNRLOTE"]);
            pProposta.NumeroPropostaExterno = Convert.ToString(dr["PRNROPER"]);
            pProposta.CodigoCliente = Convert.ToInt32(dr["PRCODCLI"]);
            pProposta.CodigoProponente = Convert.ToInt32(dr["PRCODPROP"]);
            pProposta.CodigoEsteira = Convert.ToInt32(dr["PRCODEST"]);
            pProposta.NomeCliente = Convert.ToString(dr["PCNOMECLI"]);
            pProposta.CPFCliente = Convert.ToString(dr["PCCPF"]);
            pProposta.NumeroBeneficio = Convert.ToString(dr["PCNRBENEF"]);
            pProposta.IDExterno = Convert.ToString(dr["PRIDEXT"]);
            pProposta.NumeroContrato = Convert.ToString(dr["PRNROPER"]);
            pProposta.NumeroOperacaoConsignada = Convert.ToString(dr["PROPERCONS"]);
            pProposta.NumeroADE = Convert.ToString(dr["PRADE"]);
            pProposta.ValorSolicitado = Convert.ToDouble(dr["PRVLRSOL"]);
            pProposta.ValorFinanciado = Convert.ToDouble(dr["PRVLRFIN"]);
            pProposta.ValorLiquidoCliente = Convert.ToDouble(dr["PRVLRLIQ"]);
            pProposta.Prazo = Convert.ToInt32(dr["PRQTDPARC"]);
            pProposta.ValorParcela = Convert.ToDouble(dr["PRVLRPARC"]);
            // Keeps both the converted enum and the raw code, so a code the converter does not
            // recognize is still visible in SituacaoPropostaString.
            pProposta.SituacaoProposta = TiposConsig.ConverterTipoSituacaoProposta(Convert.ToString(dr["PESITPROP"]));
            pProposta.SituacaoPropostaString = Convert.ToString(dr["PESITPROP"]);
            pProposta.DataCadastro = Convert.ToDateTime(dr["PRDTCAD"]);
            pProposta.DataAlteracao = Convert.ToDateTime(dr["PRDTALT"]);
            pProposta.LoginUsuario = Convert.ToString(dr["USLOGIN"]);
            pProposta.NumeroAtividade = Convert.ToInt32(dr["PENRATIV"]);
            pProposta.DescricaoAtividade = Convert.ToString(dr["ETDESCRICAO"]);
            // Fills the external description and the hide flag from optional columns. This is why
            // the same mapper works against results with or without them.
            PreencherDescricaoExternaAtividade(dr, pProposta);
            pProposta.FaseEsteira = Convert.ToInt32(dr["ETFASE"]);
            pProposta.ProcessoEsteira = TiposConsig.ConverterProcessoEsteira(Convert.ToString(dr["ETPROCESSO"]));
            pProposta.CodigoEmpregador = Convert.ToInt32(dr["PRCODEMPR"]);
            pProposta.NomeEmpregador = Convert.ToString(dr["EMNOMEEMP"]);
            pProposta.CodigoPromotora = Convert.ToInt32(dr["PRCODPROM"]);
            pProposta.NomePromotora = Convert.ToString(dr["PRNOMEPROM"]);
            pProposta.TipoProposta = TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["PRTPPROP"]));
            // The type column is converted twice, once for the enum and once to derive its
            // description, so both always describe the same type.
            pProposta.TipoPropostaDescricao = TiposConsig.ConverterDescricaoTipoProposta(TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["PRTPPROP"])));
            pProposta.DataVencimentoBoleto = Convert.ToDateTime(dr["DTVCTOBOL"]);
            // A DBNull date becomes Constantes.DataIndeterminada instead of throwing in
            // Convert.ToDateTime. Callers test for that sentinel, not for null; the limit date
            // below follows the same rule.
            if (dr["PRDTDESEMBOLSO"] == null || dr["PRDTDESEMBOLSO"] == DBNull.Value) { pProposta.DataDesembolso = Constantes.DataIndeterminada; }
            else { pProposta.DataDesembolso = Convert.ToDateTime(dr["PRDTDESEMBOLSO"]); }
            if (dr["PRDTLIMITFORMALIZ"] == null || dr["PRDTLIMITFORMALIZ"] == DBNull.Value) { pProposta.DataLimiteFormalizacao = Constantes.DataIndeterminada; }
            else { pProposta.DataLimiteFormalizacao = Convert.ToDateTime(dr["PRDTLIMITFORMALIZ"]); }
            pProposta.URLFormalizacao = Convert.ToString(dr["PRURLFORMALIZ"]);
            pProposta.CodigoHistoricoLiberacao = Convert.ToString(dr["PTCODHISTLIB"]);
            // TLDESCR is optional here. When it is missing or DBNull, DescricaoHistoricoLiberacao
            // keeps the value PropostaEsteira's constructor gave it.
            if (dr.Table.Columns.Contains("TLDESCR") && dr["TLDESCR"] != DBNull.Value) { pProposta.DescricaoHistoricoLiberacao = Convert.ToString(dr["TLDESCR"]); }
            // The EMLAYOUT text is matched to a LayoutConsignacao member by its default value and
            // then cast, so both the stored codes and the enum's default values must agree.
            pProposta.LayoutConsignacao = (LayoutConsignacao)EnumUtil.GetEnumByDefaultValue(Convert.ToString(dr["EMLAYOUT"]), typeof(LayoutConsignacao));

            return pProposta;
        }

        /// <summary>
        /// Clube variant of the queue mapper. It adds the company name, CNPJ, last due date and
        /// club name. It reads no boleto, disbursement or formalization-limit date, and reads
        /// TLDESCR without a presence check, so that column must exist in the clube result.
        /// </summary>
        private PropostaEsteira PreencherDataSetPropostaEsteiraClubeBeneficios(DataRow dr)
        {
            PropostaEsteira pProposta = new PropostaEsteira();

            pProposta.NumeroProposta = Convert.ToInt32(dr["PRNRPROP"]);
            pProposta.NumeroLote = Convert.ToInt32(dr["PRNRLOTE"]);
            pProposta.NumeroPropostaExterno = Convert.ToString(dr["PRNROPER"]);
            pProposta.CodigoCliente = Convert.ToInt32(dr["PRCODCLI"]);
            pProposta.CodigoProponente = Convert.ToInt32(dr["PRCODPROP"]);
            pProposta.CodigoEsteira = Convert.ToInt32(dr["PRCODEST"]);
            pProposta.NomeCliente = Convert.ToString(dr["PCNOMECLI"]);
            pProposta.CPFCliente = Convert.ToString(dr["PCCPF"]);
            pProposta.RazaoSocial = Convert.ToString(dr["PCRAZAOSOCIAL"]);
            pProposta.CNPJEmpresa = Convert.ToString(dr["PCCNPJEMPRESA"]);
            pProposta.DataUltimoVencimento = Convert.ToDateTime(dr["PRDTULTVCTO"]);
            pProposta.NumeroBeneficio = Convert.ToString(dr["PCNRBENEF"]);
            pProposta.IDExterno = Convert.ToString(dr["PRIDEXT"]);
            pProposta.NumeroContrato = Convert.ToString(dr["PRNROPER"]);
            pProposta.NumeroOperacaoConsignada = Convert.ToString(dr["PROPERCONS"]);
            pProposta.NumeroADE = Convert.ToString(dr["PRADE"]);
            pProposta.ValorSolicitado = Convert.ToDouble(dr["PRVLRSOL"]);
            pProposta.ValorFinanciado = Convert.ToDouble(dr["PRVLRFIN"]);
            pProposta.ValorLiquidoCliente = Convert.ToDouble(dr["PRVLRLIQ"]);
            pProposta.Prazo = Convert.ToInt32(dr["PRQTDPARC"]);
            pProposta.ValorParcela = Convert.ToDouble(dr["PRVLRPARC"]);
            pProposta.SituacaoProposta = TiposConsig.ConverterTipoSituacaoProposta(Convert.ToString(dr["PESITPROP"]));
            pProposta.SituacaoPropostaString = Convert.ToString(dr["PESITPROP"]);
            pProposta.DataCadastro = Convert.ToDateTime(dr["PRDTCAD"]);
            pProposta.DataAlteracao = Convert.ToDateTime(dr["PRDTALT"]);
            pProposta.LoginUsuario = Convert.ToString(dr["USLOGIN"]);
            pProposta.NumeroAtividade = Convert.ToInt32(dr["PENRATIV"]);
            pProposta.DescricaoAtividade = Convert.ToString(dr["ETDESCRICAO"]);
            PreencherDescricaoExternaAtividade(dr, pProposta);
            pProposta.FaseEsteira = Convert.ToInt32(dr["ETFASE"]);
            pProposta.ProcessoEsteira = TiposConsig.ConverterProcessoEsteira(Convert.ToString(dr["ETPROCESSO"]));
            pProposta.CodigoEmpregador = Convert.ToInt32(dr["PRCODEMPR"]);
            pProposta.NomeEmpregador = Convert.ToString(dr["EMNOMEEMP"]);
            pProposta.CodigoPromotora = Convert.ToInt32(dr["PRCODPROM"]);
            pProposta.NomePromotora = Convert.ToString(dr["PRNOMEPROM"]);
            pProposta.TipoProposta = TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["PRTPPROP"]));
            pProposta.TipoPropostaDescricao = TiposConsig.ConverterDescricaoTipoProposta(TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["PRTPPROP"])));
            pProposta.NomeClubeBeneficios = Convert.ToString(dr["CBNOME"]);
            pProposta.URLFormalizacao = Convert.ToString(dr["PRURLFORMALIZ"]);
            pProposta.CodigoHistoricoLiberacao = Convert.ToString(dr["PTCODHISTLIB"]);
            pProposta.DescricaoHistoricoLiberacao = Convert.ToString(dr["TLDESCR"]);
            pProposta.LayoutConsignacao = (LayoutConsignacao)EnumUtil.GetEnumByDefaultValue(Convert.ToString(dr["EMLAYOUT"]), typeof(LayoutConsignacao));

            return pProposta;
        }

        /// <summary>
        /// FGTS variant of the queue mapper. It adds NomeUsuario and NumeroTabela and guards the
        /// two optional dates as the consignado mapper does. It reads no benefit number,
        /// installment value, boleto date or release history.
        /// </summary>
        private PropostaEsteira PreencherDataSetPropostaEsteiraFGTS(DataRow dr)
        {
            PropostaEsteira pProposta = new PropostaEsteira();

            pProposta.NumeroProposta = Convert.ToInt32(dr["PRNRPROP"]);
            pProposta.NumeroLote = Convert.ToInt32(dr["PRNRLOTE"]);
            pProposta.NumeroPropostaExterno = Convert.ToString(dr["PRNROPER"]);
            pProposta.CodigoCliente = Convert.ToInt32(dr["PRCODCLI"]);
            pProposta.CodigoProponente = Convert.ToInt32(dr["PRCODPROP"]);
            pProposta.CodigoEsteira = Convert.ToInt32(dr["PRCODEST"]);
            pProposta.NomeCliente = Convert.ToString(dr["PCNOMECLI"]);
            pProposta.CPFCliente = Convert.ToString(dr["PCCPF"]);
            pProposta.IDExterno = Convert.ToString(dr["PRIDEXT"]);
            pProposta.NumeroContrato = Convert.ToString(dr["PRNROPER"]);
            pProposta.NumeroOperacaoConsignada = Convert.ToString(dr["PROPERCONS"]);
            pProposta.NumeroADE = Convert.ToString(dr["PRADE"]);
            pProposta.ValorSolicitado = Convert.ToDouble(dr["PRVLRSOL"]);
            pProposta.ValorFinanciado = Convert.ToDouble(dr["PRVLRFIN"]);
            pProposta.ValorLiquidoCliente = Convert.ToDouble(dr["PRVLRLIQ"]);
            pProposta.Prazo = Convert.ToInt32(dr["PRQTDPARC"]);
            pProposta.SituacaoProposta = TiposConsig.ConverterTipoSituacaoProposta(Convert.ToString(dr["PESITPROP"]));
            pProposta.SituacaoPropostaString = Convert.ToString(dr["PESITPROP"]);
            pProposta.DataCadastro = Convert.ToDateTime(dr["PRDTCAD"]);
            pProposta.DataAlteracao = Convert.ToDateTime(dr["PRDTALT"]);
            pProposta.LoginUsuario = Convert.ToString(dr["USLOGIN"]);
            pProposta.NomeUsuario = Convert.ToString(dr["USNOMEUSU"]);
            pProposta.NumeroAtividade = Convert.ToInt32(dr["PENRATIV"]);
            pProposta.DescricaoAtividade = Convert.ToString(dr["ETDESCRICAO"]);
            PreencherDescricaoExternaAtividade(dr, pProposta);
            pProposta.FaseEsteira = Convert.ToInt32(dr["ETFASE"]);
            pProposta.ProcessoEsteira = TiposConsig.ConverterProcessoEsteira(Convert.ToString(dr["ETPROCESSO"]));
            pProposta.CodigoEmpregador = Convert.ToInt32(dr["PRCODEMPR"]);
            pProposta.NomeEmpregador = Convert.ToString(dr["EMNOMEEMP"]);
            pProposta.CodigoPromotora = Convert.ToInt32(dr["PRCODPROM"]);
            pProposta.NomePromotora = Convert.ToString(dr["PRNOMEPROM"]);
            pProposta.TipoProposta = TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["PRTPPROP"]));
            pProposta.TipoPropostaDescricao = TiposConsig.ConverterDescricaoTipoProposta(TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["PRTPPROP"])));
            if (dr["PRDTDESEMBOLSO"] == null || dr["PRDTDESEMBOLSO"] == DBNull.Value) { pProposta.DataDesembolso = Constantes.DataIndeterminada; }
            else { pProposta.DataDesembolso = Convert.ToDateTime(dr["PRDTDESEMBOLSO"]); }
            if (dr["PRDTLIMITFORMALIZ"] == null || dr["PRDTLIMITFORMALIZ"] == DBNull.Value) { pProposta.DataLimiteFormalizacao = Constantes.DataIndeterminada; }
            else { pProposta.DataLimiteFormalizacao = Convert.ToDateTime(dr["PRDTLIMITFORMALIZ"]); }
            pProposta.URLFormalizacao = Convert.ToString(dr["PRURLFORMALIZ"]);
            pProposta.LayoutConsignacao = (LayoutConsignacao)EnumUtil.GetEnumByDefaultValue(Convert.ToString(dr["EMLAYOUT"]), typeof(LayoutConsignacao));
            pProposta.NumeroTabela = Convert.ToString(dr["PRTABELA"]);
            return pProposta;
        }

        /// <summary>
        /// Returns all queue steps of the proposal, or only the last row when pUltimaPosicao is
        /// true. The result is empty when there are no rows.
        /// </summary>
        public PropostasSituacao ConsultarSituacaoProposta(int pNumeroProposta, bool pUltimaPosicao)
        {
            PropostasSituacao pPropostasSituacao = new PropostasSituacao();
            string[] NomePar = { "@NRPROP" };
            object[] eInputs = { pNumeroProposta };
            DbType[] eInputtypes = { DbType.Int32 };
            ParameterDirection[] Direcao = { ParameterDirection.Input };
            DataSet dsPropostasSit = AcessoTabelasJD.ObterRegistros2(PROC_PROPOSTA_ESTEIRA_CONSULTAR, NomePar, ref eInputs, eInputtypes, Direcao);

            if (pUltimaPosicao)
            {
                // Takes the last row in procedure order; with three rows that is index 2. The
                // "last position" is therefore only right if the procedure orders the steps
                // chronologically.
                if (dsPropostasSit.Tables[0].Rows.Count > 0)
                    pPropostasSituacao.Add(PreencherDataSetPropostaSituacao(dsPropostasSit.Tables[0].Rows[dsPropostasSit.Tables[0].Rows.Count - 1]));
            }
            else
            {
                foreach (DataRow dr in dsPropostasSit.Tables[0].Rows)
                    pPropostasSituacao.Add(PreencherDataSetPropostaSituacao(dr));
            }

            return pPropostasSituacao;
        }

        /// <summary>
        /// MotivoRecusa is dereferenced, so PropostaSituacao must create it in its constructor.
        /// ETRETFLUXO goes through Convert.ToBoolean, which accepts a bit, a number, or
        /// "True"/"False" text, but throws FormatException on a code such as "S".
        /// </summary>
        private PropostaSituacao PreencherDataSetPropostaSituacao(DataRow dr)
        {
            PropostaSituacao pProposta = new PropostaSituacao();

            pProposta.NumeroProposta = Convert.ToInt32(dr["PENRPROP"]);
            pProposta.TipoProposta = TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["PRTPPROP"]));
            pProposta.Sequencial = Convert.ToInt32(dr["PENRSEQ"]);
            pProposta.SituacaoProposta = TiposConsig.ConverterTipoSituacaoProposta(Convert.ToString(dr["PESITPROP"]));
            pProposta.DataSituacao = Convert.ToDateTime(dr["PEDTSIT"]);
            pProposta.CodigoUsuario = Convert.ToInt32(dr["PEUSUCAD"]);
            pProposta.LoginUsuario = Convert.ToString(dr["USLOGIN"]);
            pProposta.MotivoRecusa.CodigoMotivo = Convert.ToInt32(dr["PECODMOTI"]);
            pProposta.MotivoRecusa.DescricaoMotivo = Convert.ToString(dr["MRDESCRICAO"]);
            pProposta.NumeroAtividade = Convert.ToInt32(dr["PENRATIV"]);
            pProposta.Fase = Convert.ToInt32(dr["PEFASE"]);
            pProposta.AcaoEsteira = TiposConsig.ConverterTipoAcaoEsteira(Convert.ToString(dr["PEACAO"]));
            pProposta.DescricaoAtividade = Convert.ToString(dr["ETDESCRICAO"]);
            PreencherDescricaoExternaAtividade(dr, pProposta);
            pProposta.PermiteRetornoFluxo = Convert.ToBoolean(dr["ETRETFLUXO"]);

            return pProposta;
        }

        /// <summary>
        /// Overload for situation rows. The description is set only when ETDESCRICAOEXT exists,
        /// otherwise the object keeps its current value. The hide flag is always assigned and is
        /// false when ETOCULTAEXT is absent, because &amp;&amp; stops before the indexer.
        /// </summary>
        private static void PreencherDescricaoExternaAtividade(DataRow dr, PropostaSituacao prop)
        {
            if (dr.ExisteCampo("ETDESCRICAOEXT"))
                prop.DescricaoVisualizacaoExterna = Convert.ToString(dr["ETDESCRICAOEXT"]);
            prop.OcultaUsuarioExterno = dr.ExisteCampo("ETOCULTAEXT") && CampoVerdadeiro(dr["ETOCULTAEXT"]);
        }

        /// <summary>
        /// Same logic for queue rows. Both overloads must stay in step, since the situation and
        /// queue mappers rely on identical external-view rules.
        /// </summary>
        private static void PreencherDescricaoExternaAtividade(DataRow dr, PropostaEsteira prop)
        {
            if (dr.ExisteCampo("ETDESCRICAOEXT"))
                prop.DescricaoVisualizacaoExterna = Convert.ToString(dr["ETDESCRICAOEXT"]);
            prop.OcultaUsuarioExterno = dr.ExisteCampo("ETOCULTAEXT") && CampoVerdadeiro(dr["ETOCULTAEXT"]);
        }

        /// <summary>
        /// Treats "S", "1" and any casing of "true" as true. "s", "Y" and "0" are false. DBNull and
        /// null become an empty string through Convert.ToString and are also false.
        /// </summary>
        private static bool CampoVerdadeiro(object valor)
        {
            string valorNormalizado = Convert.ToString(valor);
            return valorNormalizado == "S" || valorNormalizado == "1" ||
                   string.Equals(valorNormalizado, "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Passes the user code with the proposal number; which observations come back for that
        /// user is decided by the procedure. Tables[0] is indexed without a count check.
        /// </summary>
        public PropostasObservacao ConsultarObservacaoProposta(int pNumeroProposta, int pCodigoUsuario)
        {
            PropostasObservacao pPropostasObs = new PropostasObservacao();
            object[] eInputs = { pNumeroProposta, pCodigoUsuario };
            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_OBSERVACAO_CONSULTAR, ref eInputs);

            foreach (DataRow dr in dsPropostaRetorno.Tables[0].Rows)
                pPropostasObs.Add(PreencherDataSetPropostaObservacao(dr));

            return pPropostasObs;
        }

        /// <summary>
        /// Maps one observation row. OBVISUOBS is the integer written by IncluirObservacaoProposta.
        /// </summary>
        private PropostaObservacao PreencherDataSetPropostaObservacao(DataRow dr)
        {
            PropostaObservacao pPropObs = new PropostaObservacao();

            pPropObs.NumeroProposta = Convert.ToInt32(dr["OBNRPROP"]);
            pPropObs.Sequencial = Convert.ToInt32(dr["OBNRSEQ"]);
            pPropObs.Observacao = Convert.ToString(dr["OBOBS"]);
            pPropObs.DataObservacao = Convert.ToDateTime(dr["OBDTCAD"]);
            pPropObs.CodigoUsuario = Convert.ToInt32(dr["OBUSUCAD"]);
            // Any positive value counts as internal, so 1 and 2 both map to true and 0 maps to
            // false.
            pPropObs.ObservacaoInterna = Convert.ToInt32(dr["OBVISUOBS"]) > 0 ? true : false;
            pPropObs.LoginUsuario = Convert.ToString(dr["USLOGIN"]);

            return pPropObs;
        }

        /// <summary>
        /// Returns null when no row comes back. Otherwise it maps the first row, loads transfer
        /// data for five proposal types, and always loads refinancing contracts, which are an empty
        /// collection when none exist.
        /// </summary>
        public IXTEREN.Consig.DML.Proposta ConsultarProposta(int pNumeroProposta)
        {
            string[] NomePar = { "@NRPROP" };
            object[] eInputs = { pNumeroProposta };
            DbType[] eInputtypes = { DbType.Int32 };
            ParameterDirection[] Direcao = { ParameterDirection.Input };

            DataSet pDsProposta = AcessoTabelasJD.ObterRegistros2(PROC_PROPOSTA_CONSULTAR_PROPOSTA, NomePar, ref eInputs, eInputtypes, Direcao);

            if ((pDsProposta.Tables.Count > 0) && (pDsProposta.Tables[0].Rows.Count > 0))
            {
                IXTEREN.Consig.DML.Proposta pProposta = PreencherDataSetProposta(pDsProposta.Tables[0].Rows[0]);

                // Dados Transfer
                if ((pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.Transfer) ||
                    (pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.RefinTransfer) ||
                    (pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.Portabilidade) ||
                    (pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.CreditoPessoal) ||
                    (pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.ClubeBeneficios))
                {
                    pProposta.DadosTransfer = ConsultarPropostaTransfer(pNumeroProposta);
                }

                pProposta.DadosRefin = ConsultarPropostaDadosRefin(pNumeroProposta);

                return pProposta;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns null when nothing matches, otherwise every matching proposal. Each row may
        /// trigger two further queries. Transfer data is loaded here for four types, without
        /// ClubeBeneficios, and refinancing only for the seven refin-related types, so results
        /// differ from ConsultarProposta for the same proposal.
        /// </summary>
        public IXTEREN.Consig.DML.Propostas ConsultarPropostaIDFormalizacao(string pIDFormalizacao)
        {
            IXTEREN.Consig.DML.Propostas pPropostas = null;
            string[] NomePar = { "@IDFORMALIZACAO" };
            object[] eInputs = { pIDFormalizacao };
            DbType[] eInputtypes = { DbType.String };
            ParameterDirection[] Direcao = { ParameterDirection.Input };

            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros2(PROC_PROPOSTA_CONSULTAR_PROPOSTA_IDFORMALIZACAO, NomePar, ref eInputs, eInputtypes, Direcao);

            if ((dsPropostaRetorno.Tables.Count > 0) && (dsPropostaRetorno.Tables[0].Rows.Count > 0))
            {
                pPropostas = new IXTEREN.Consig.DML.Propostas();
                foreach (DataRow dr in dsPropostaRetorno.Tables[0].Rows)
                {
                    IXTEREN.Consig.DML.Proposta pProposta = PreencherDataSetProposta(dr);

                    // Dados Transfer
                    if ((pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.Transfer) ||
                        (pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.RefinTransfer) ||
                        (pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.Portabilidade) ||
                        (pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.CreditoPessoal))
                    {
                        pProposta.DadosTransfer = ConsultarPropostaTransfer(pProposta.NumeroProposta);
                    }

                    if (pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.Refinanciamento ||
                        pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.RefinTransfer ||
                        pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.RefinTransferPos ||
                        pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.Retencao ||
                        pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.RefinPortabilidade ||
                        pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.RefinPortabilidadePos ||
                        pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.TransferEspecialPos)
                    {
                        pProposta.DadosRefin = ConsultarPropostaDadosRefin(pProposta.NumeroProposta);
                    }

                    pPropostas.Add(pProposta);
                }
            }

            return pPropostas;
        }

        /// <summary>
        /// Maps only the first matching row and loads neither transfer nor refinancing data;
        /// callers needing them use ConsultarProposta with the returned number. Returns null when
        /// nothing matches.
        /// </summary>
        public IXTEREN.Consig.DML.Proposta ConsultarPropostaIDExterno(string pIDExterno)
        {
            IXTEREN.Consig.DML.Proposta pProposta = null;
            string[] NomePar = { "@IDEXT" };
            object[] eInputs = { pIDExterno };
            DbType[] eInputtypes = { DbType.String };
            ParameterDirection[] Direcao = { ParameterDirection.Input };

            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros2(PROC_PROPOSTA_CONSULTAR_PROPOSTA_IDEXT, NomePar, ref eInputs, eInputtypes, Direcao);

            if ((dsPropostaRetorno.Tables.Count > 0) && (dsPropostaRetorno.Tables[0].Rows.Count > 0))
            {
                pProposta = PreencherDataSetProposta(dsPropostaRetorno.Tables[0].Rows[0]);
            }

            return pProposta;
        }

        /// <summary>
        /// The originator ID is looked up together with the promotora code, in that order. Only the
        /// first row is mapped, and the result is null on no match.
        /// </summary>
        public IXTEREN.Consig.DML.Proposta ConsultarPropostaIDOriginador(string pIDOriginador, int pCodigoPromotora)
        {
            IXTEREN.Consig.DML.Proposta pProposta = null;
            object[] eInputs = { pIDOriginador, pCodigoPromotora };

            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_CONSULTAR_PROPOSTA_IDORIGINADOR, ref eInputs);

            if ((dsPropostaRetorno.Tables.Count > 0) && (dsPropostaRetorno.Tables[0].Rows.Count > 0))
            {
                pProposta = PreencherDataSetProposta(dsPropostaRetorno.Tables[0].Rows[0]);
            }

            return pProposta;
        }

        /// <summary>
        /// Looks a proposal up by operation number and maps only the first row, without transfer or
        /// refinancing data.
        /// </summary>
        public IXTEREN.Consig.DML.Proposta ConsultarPropostaNrOper(string pNumeroOperacao)
        {
            IXTEREN.Consig.DML.Proposta pProposta = null;
            object[] eInputs = { pNumeroOperacao };

            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_CONSULTAR_PROPOSTA_NROPER, ref eInputs);

            if ((dsPropostaRetorno.Tables.Count > 0) && (dsPropostaRetorno.Tables[0].Rows.Count > 0))
            {
                pProposta = PreencherDataSetProposta(dsPropostaRetorno.Tables[0].Rows[0]);
            }

            return pProposta;
        }

        /// <summary>
        /// Looks a proposal up by the identifier stored through AtualizarPropostaIDCCB. Only the
        /// first row is mapped, and the result is null when nothing matches.
        /// </summary>
        public IXTEREN.Consig.DML.Proposta ConsultarPropostaIDCCB(string pIDCCB)
        {
            IXTEREN.Consig.DML.Proposta pProposta = null;
            object[] eInputs = { pIDCCB };

            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_CONSULTAR_PROPOSTA_IDCCB, ref eInputs);

            if ((dsPropostaRetorno.Tables.Count > 0) && (dsPropostaRetorno.Tables[0].Rows.Count > 0))
            {
                pProposta = PreencherDataSetProposta(dsPropostaRetorno.Tables[0].Rows[0]);
            }

            return pProposta;
        }

        /// <summary>
        /// Returns one Proposta per history row, filled only with the PH columns. The movement type
        /// is converted by ConverterTipoMovimentoHistoricoProposta, and the result is empty when
        /// there are no rows.
        /// </summary>
        public IXTEREN.Consig.DML.Propostas ConsultarHistoricoProposta(int pNumeroProposta, TipoMovimentoHistoricoProposta pTipoMovimentoHistorico)
        {
            IXTEREN.Consig.DML.Propostas pPropostas = new IXTEREN.Consig.DML.Propostas();
            object[] eInputs = { pNumeroProposta, TiposConsig.ConverterTipoMovimentoHistoricoProposta(pTipoMovimentoHistorico) };
            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_HISTORICO_CONSULTAR, ref eInputs);

            foreach (DataRow dr in dsPropostaRetorno.Tables[0].Rows)
            {
                pPropostas.Add(PreencherDataSetPropostaHistorico(dr));
            }

            return pPropostas;
        }

        /// <summary>
        /// Finds the proposals linked to the given refin/portability number and loads transfer data
        /// for every row, whatever its type. When no transfer row exists, DadosTransfer is null.
        /// </summary>
        public IXTEREN.Consig.DML.Propostas ConsultarPropostaPortabilidade(int pNumeroPropostaRefinPort)
        {
            IXTEREN.Consig.DML.Propostas pPropostas = new IXTEREN.Consig.DML.Propostas();
            object[] eInputs = { pNumeroPropostaRefinPort };
            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_CONSULTAR_PROPOSTA_PORTABILIDADE, ref eInputs);

            foreach (DataRow dr in dsPropostaRetorno.Tables[0].Rows)
            {
                IXTEREN.Consig.DML.Proposta pProposta = PreencherDataSetProposta(dr);
                pProposta.DadosTransfer = ConsultarPropostaTransfer(pProposta.NumeroProposta);
                pPropostas.Add(pProposta);
            }

            return pPropostas;
        }

        /// <summary>
        /// Returns null when the procedure returns no rows, but an empty collection when rows exist
        /// and none passes the liquidation filter below. Callers must handle both cases.
        /// </summary>
        public IXTEREN.Consig.DML.Propostas ConsultarPropostaEsteira(int pCodigoEmpregador, string pCPF, string pNumeroBeneficio, TipoSituacaoProposta pSituacaoProposta)
        {
            IXTEREN.Consig.DML.Propostas pPropostas = null;
            object[] eInputs = { pCodigoEmpregador, pCPF, pNumeroBeneficio, TiposConsig.ConverterTipoSituacaoProposta(pSituacaoProposta) };

            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_CONSULTAR_PROPOSTA_ESTEIRA, ref eInputs);

            if ((dsPropostaRetorno.Tables.Count > 0) && (dsPropostaRetorno.Tables[0].Rows.Count > 0))
            {
                pPropostas = new IXTEREN.Consig.DML.Propostas();
                foreach (DataRow dr in dsPropostaRetorno.Tables[0].Rows)
                {
                    // Keeps only rows whose OPDTLIQ equals the Constantes.DataIndeterminada
                    // sentinel. Convert.ToDateTime throws on DBNull, so the column must always
                    // hold a date.
                    if (Convert.ToDateTime(dr["OPDTLIQ"]) == Constantes.DataIndeterminada)
                    {
                        IXTEREN.Consig.DML.Proposta pProposta = new IXTEREN.Consig.DML.Proposta();
                        pProposta.NumeroProposta = Convert.ToInt32(dr["PRNRPROP"]);
                        pProposta.NumeroContrato = Convert.ToString(dr["PRNROPER"]);
                        pProposta.CPFCliente = Convert.ToString(dr["CLCPF"]);
                        pProposta.NomeCliente = Convert.ToString(dr["CLNOMECLI"]);
                        pProposta.CodigoCliente = Convert.ToInt32(dr["CLCODCLI"]);
                        pProposta.Matricula = Convert.ToString(dr["CLNRBENEF"]);
                        pProposta.DataNascimento = Convert.ToDateTime(dr["CLDTNASC"]);
                        pProposta.CodigoPromotora = Convert.ToInt32(dr["PRCODPROM"]);
                        pProposta.CodigoEmpregador = Convert.ToInt32(dr["PRCODEMPR"]);
                        pProposta.CodigoOrgao = Convert.ToInt32(dr["PRCODORGAO"]);
                        pProposta.DataBase = Convert.ToDateTime(dr["PRDTBASE"]);
                        pProposta.ValorParcela = Convert.ToDouble(dr["PRVLRPARC"]);
                        pProposta.ValorSolicitado = Convert.ToDouble(dr["PRVLRSOL"]);
                        pProposta.ValorFinanciado = Convert.ToDouble(dr["PRVLRFIN"]);
                        pProposta.StatusProposta = IXTEREN.Consig.DML.TiposConsig.ConverterTipoSituacaoProposta(Convert.ToString(dr["PESITPROP"]));
                        pProposta.IDExterno = Convert.ToString(dr["PRIDEXT"]);
                        pProposta.TipoProposta = IXTEREN.Consig.DML.TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["PRTPPROP"]));
                        // These two columns are optional here and default to 0 when absent.
                        // PreencherDataSetProposta, by contrast, reads PRRFNPORT and PRNRLOTE
                        // unconditionally.
                        pProposta.NumeroPropostaRefinPort = dr.ExisteCampo("PRRFNPORT") ? dr.FieldToInt("PRRFNPORT") : 0;
                        pProposta.NumeroLote = dr.ExisteCampo("PRNRLOTE") ? dr.FieldToInt("PRNRLOTE") : 0;
                        pProposta.IDFormalizacao = Convert.ToString(dr["PRIDKAPMUG"]);                        
                        pProposta.AutenticacaoFormalizacao = IXTEREN.Consig.DML.TiposConsig.ConverterTipoAutenticacaoFormalizacao(Convert.ToString(dr["PRAUTENTICACAOFORMALIZACAO"]));
                        pProposta.NomeTabela = Convert.ToString(dr["TFNOMETAB"]);
                        pPropostas.Add(pProposta);
                    }
                }
            }

            return pPropostas;
        }

        /// <summary>
        /// Maps every proposal currently listed for the activity, without transfer or refinancing
        /// data. Returns null when there are none.
        /// </summary>
        public IXTEREN.Consig.DML.Propostas ConsultarPropostasNaAtividade(int pNumeroAtividade)
        {
            IXTEREN.Consig.DML.Propostas pPropostas = null;
            object[] eInputs = { pNumeroAtividade };

            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_CONSULTAR_PROPOSTA_ATIVIDADE, ref eInputs);

            if ((dsPropostaRetorno.Tables.Count > 0) && (dsPropostaRetorno.Tables[0].Rows.Count > 0))
            {
                pPropostas = new IXTEREN.Consig.DML.Propostas();
                foreach (DataRow dr in dsPropostaRetorno.Tables[0].Rows)
                {
                    pPropostas.Add(PreencherDataSetProposta(dr));
                }
            }

            return pPropostas;
        }

        /// <summary>
        /// Loads transfer data for every proposal in the batch, and refinancing only for the seven
        /// refin-related types. A batch of n proposals therefore makes up to 2n+1 procedure calls.
        /// </summary>
        public IXTEREN.Consig.DML.Propostas ConsultarPropostasNRLote(int pNumeroLote)
        {
            IXTEREN.Consig.DML.Propostas pPropostas = null;
            string[] NomePar = { "@NRLOTE" };
            object[] eInputs = { pNumeroLote };
            DbType[] eInputtypes = { DbType.Int32 };
            ParameterDirection[] Direcao = { ParameterDirection.Input };

            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros2(PROC_PROPOSTA_CONSULTAR_PROPOSTA_NRLOTE, NomePar, ref eInputs, eInputtypes, Direcao);

            if ((dsPropostaRetorno.Tables.Count > 0) && (dsPropostaRetorno.Tables[0].Rows.Count > 0))
            {
                pPropostas = new IXTEREN.Consig.DML.Propostas();
                foreach (DataRow dr in dsPropostaRetorno.Tables[0].Rows)
                {
                    IXTEREN.Consig.DML.Proposta pProposta = PreencherDataSetProposta(dr);
                    pProposta.DadosTransfer = ConsultarPropostaTransfer(pProposta.NumeroProposta);

                    if (pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.Refinanciamento ||
                        pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.RefinTransfer ||
                        pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.RefinTransferPos ||
                        pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.Retencao ||
                        pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.RefinPortabilidade ||
                        pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.RefinPortabilidadePos ||
                        pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.TransferEspecialPos)
                    {
                        pProposta.DadosRefin = ConsultarPropostaDadosRefin(pProposta.NumeroProposta);
                    }

                    pPropostas.Add(pProposta);
                }
            }

            return pPropostas;
        }

        /// <summary>
        /// Beneficiary by proposal number, first row only, null when missing. The release date and
        /// amount default to DateTime.MinValue and 0 when DBNull, so these are the values seen
        /// before AtualizarBeneficiarioLiberacao runs.
        /// </summary>
        public IXTEREN.Consig.DML.PropostaBeneficiario ConsultarBeneficiarioProposta(int pNumeroProposta)
        {
            IXTEREN.Consig.DML.PropostaBeneficiario pPropostaBeneficiario = null;
            object[] eInputs = { pNumeroProposta };

            DataSet dsPropostaBeneficiario = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_CONSULTAR_PROPOSTA_BENEFICIARIO, ref eInputs);

            if ((dsPropostaBeneficiario.Tables.Count > 0) && (dsPropostaBeneficiario.Tables[0].Rows.Count > 0))
            {
                DataRow dr = dsPropostaBeneficiario.Tables[0].Rows[0];

                pPropostaBeneficiario = new IXTEREN.Consig.DML.PropostaBeneficiario();
                pPropostaBeneficiario.NumeroProposta = Convert.ToInt32(dr["PBNRPROP"]);
                pPropostaBeneficiario.TipoBeneficiario = IXTEREN.Consig.DML.TiposConsig.ConverterTipoBeneficiarioProposta(Convert.ToString(dr["PBTPBNF"]));
                pPropostaBeneficiario.NomeBeneficiario = Convert.ToString(dr["PBNOMEBNF"]);
                pPropostaBeneficiario.CGCBeneficiario = Convert.ToString(dr["PBCGC"]);
                pPropostaBeneficiario.TipoConta = IXTEREN.Consig.DML.TiposConsig.ConverterTipoConta(Convert.ToInt32(dr["PBTPCONTA"]));
                pPropostaBeneficiario.NumeroBanco = Convert.ToString(dr["PBNRBCO"]);
                pPropostaBeneficiario.NumeroAgencia = Convert.ToString(dr["PBNRAGE"]);
                pPropostaBeneficiario.NumeroDVAgencia = Convert.ToString(dr["PBDVAGE"]);
                pPropostaBeneficiario.NumeroConta = Convert.ToString(dr["PBNRCC"]);
                pPropostaBeneficiario.NumeroDVConta = Convert.ToString(dr["PBDVCC"]);
                pPropostaBeneficiario.ChaveExterna = Convert.ToString(dr["PBKEYEXT"]);
                pPropostaBeneficiario.ChaveExterna2 = Convert.ToString(dr["PBKEYEXT2"]);
                pPropostaBeneficiario.DataLiberacao = dr["PBDTLIB"] != DBNull.Value ? Convert.ToDateTime(dr["PBDTLIB"]) : DateTime.MinValue;
                pPropostaBeneficiario.Valor = dr["PBVALOR"] != DBNull.Value ? Convert.ToDouble(dr["PBVALOR"]) : 0;
            }

            return pPropostaBeneficiario;
        }

        /// <summary>
        /// Beneficiary by external ID. It reads the same account fields as the numeric overload but
        /// not the release date or amount, which stay at their defaults.
        /// </summary>
        public IXTEREN.Consig.DML.PropostaBeneficiario ConsultarBeneficiarioProposta(string pIDExterno)
        {
            IXTEREN.Consig.DML.PropostaBeneficiario pPropostaBeneficiario = null;
            object[] eInputs = { pIDExterno };

            DataSet dsPropostaBeneficiario = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_BENEFICIARIO_CONSULTAR_IDEXT, ref eInputs);

            if ((dsPropostaBeneficiario.Tables.Count > 0) && (dsPropostaBeneficiario.Tables[0].Rows.Count > 0))
            {
                DataRow dr = dsPropostaBeneficiario.Tables[0].Rows[0];

                pPropostaBeneficiario = new IXTEREN.Consig.DML.PropostaBeneficiario();
                pPropostaBeneficiario.NumeroProposta = Convert.ToInt32(dr["PBNRPROP"]);
                pPropostaBeneficiario.TipoBeneficiario = IXTEREN.Consig.DML.TiposConsig.ConverterTipoBeneficiarioProposta(Convert.ToString(dr["PBTPBNF"]));
                pPropostaBeneficiario.NomeBeneficiario = Convert.ToString(dr["PBNOMEBNF"]);
                pPropostaBeneficiario.CGCBeneficiario = Convert.ToString(dr["PBCGC"]);
                pPropostaBeneficiario.TipoConta = IXTEREN.Consig.DML.TiposConsig.ConverterTipoConta(Convert.ToInt32(dr["PBTPCONTA"]));
                pPropostaBeneficiario.NumeroBanco = Convert.ToString(dr["PBNRBCO"]);
                pPropostaBeneficiario.NumeroAgencia = Convert.ToString(dr["PBNRAGE"]);
                pPropostaBeneficiario.NumeroDVAgencia = Convert.ToString(dr["PBDVAGE"]);
                pPropostaBeneficiario.NumeroConta = Convert.ToString(dr["PBNRCC"]);
                pPropostaBeneficiario.NumeroDVConta = Convert.ToString(dr["PBDVCC"]);
                pPropostaBeneficiario.ChaveExterna = Convert.ToString(dr["PBKEYEXT"]);
                pPropostaBeneficiario.ChaveExterna2 = Convert.ToString(dr["PBKEYEXT2"]);
            }

            return pPropostaBeneficiario;
        }

        /// <summary>
        /// Maps only the first transfer row of the proposal and returns null when there is none. A
        /// financial-history lookup through BoHistoricoFinanceiro runs before the object is built.
        /// </summary>
        public IXTEREN.Consig.DML.PropostaTransfer ConsultarPropostaTransfer(int pNumeroProposta)
        {
            IXTEREN.Consig.DML.PropostaTransfer pPropostaTransfer = null;
            string[] NomePar = { "@NRPROP" };
            object[] eInputs = { pNumeroProposta };
            DbType[] eInputtypes = { DbType.Int32 };
            ParameterDirection[] Direcao = { ParameterDirection.Input };

            DataSet dsPropostaTransfer = AcessoTabelasJD.ObterRegistros2(PROC_PROPOSTA_TRANSF_CONSULTAR, NomePar, ref eInputs, eInputtypes, Direcao);

            if ((dsPropostaTransfer.Tables.Count > 0) && (dsPropostaTransfer.Tables[0].Rows.Count > 0))
            {
                DataRow dr = dsPropostaTransfer.Tables[0].Rows[0];

                // PTCODHISTLIB must hold a numeric code: "12" becomes 12, while text or DBNull
                // makes Convert.ToInt32 throw. The same column is kept as a string in
                // CodigoHistoricoLiberacao.
                HistoricoFinanceiro pHistoricoFinanceiro = new BoHistoricoFinanceiro().ConsultarHistoricoFinanceiro(Convert.ToInt32(dr["PTCODHISTLIB"]));

                pPropostaTransfer = new IXTEREN.Consig.DML.PropostaTransfer();
                pPropostaTransfer.NumeroProposta = Convert.ToInt32(dr["PTNRPROP"]);
                pPropostaTransfer.NumeroLiberacao = Convert.ToInt32(dr["PTNRLIB"]);
                pPropostaTransfer.CodigoBanco = Convert.ToString(dr["PTNRBCO"]);
                pPropostaTransfer.CodigoDesconto = Convert.ToString(dr["PTCODDESC"]);
                pPropostaTransfer.NumeroContrato = Convert.ToString(dr["PTNRCONTR"]);
                pPropostaTransfer.IDContrato = Convert.ToString(dr["PTIDCONTR"]);
                pPropostaTransfer.ValorPMT = Convert.ToDouble(dr["PTVLRPMT"]);
                pPropostaTransfer.LinhaDigitavel = Convert.ToString(dr["PTLNHDIG"]);
                pPropostaTransfer.QRCode = Convert.ToString(dr["PTQRCODE"]);
                pPropostaTransfer.DataVencimentoBoleto = Convert.ToDateTime(dr["PTDTVCTOBOL"]);
                pPropostaTransfer.ValorBoleto = Convert.ToDouble(dr["PTVLRBOL"]);
                pPropostaTransfer.CodigoHistoricoLiberacao = Convert.ToString(dr["PTCODHISTLIB"]);
                pPropostaTransfer.DataCTC = Convert.ToDateTime(dr["PTDTCTC"]);
                pPropostaTransfer.NUCTC = Convert.ToString(dr["PTNUCTC"]);
                pPropostaTransfer.Prazo = Convert.ToInt32(dr["PTPRAZO"]);
                pPropostaTransfer.TransfBanco = Convert.ToString(dr["PTCCBCO"]);
                pPropostaTransfer.TransfAgencia = Convert.ToString(dr["PTCCAGE"]);
                pPropostaTransfer.TransfConta = Convert.ToString(dr["PTCCNRCC"]);
                pPropostaTransfer.TransfDVConta = Convert.ToString(dr["PTCCDVCC"]);
                pPropostaTransfer.JSONConsulta = Convert.ToString(dr["PTCONSULTA"]);
                pPropostaTransfer.TipoProposta = TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["PTTPPROP"]));
                // A DBNull CNPJ becomes an empty string. Otherwise the stored value, written after
                // OnlyNr by IncluirPropostaDadosTransf, is formatted as a CNPJ.
                pPropostaTransfer.CNPJConta = dr["PTCNPJCONTATRANSF"] == DBNull.Value ? string.Empty : CpfCNPJ.FormataCpfCNPJ(Convert.ToString(dr["PTCNPJCONTATRANSF"]), CpfCNPJ.TipoCPFCNPJ.CNPJ);

                // When the history code is not found, TipoHistoricoLiberacao and
                // DescricaoHistoricoLiberacao keep their defaults instead of failing.
                if (pHistoricoFinanceiro != null)
                {
                    pPropostaTransfer.TipoHistoricoLiberacao = TiposBack.ConverterTipoHistoricoLiberacao(pHistoricoFinanceiro.TipoHistoricoLiberacao);
                    pPropostaTransfer.DescricaoHistoricoLiberacao = pHistoricoFinanceiro.Descricao;
                }
            }

            return pPropostaTransfer;
        }

        /// <summary>
        /// Same composition as ConsultarProposta: transfer data for the same five types and
        /// refinancing always. The lookup also passes the login, so null is returned when the
        /// procedure yields no row for that user.
        /// </summary>
        public IXTEREN.Consig.DML.Proposta ConsultarProposta_Usuario(int pNumeroProposta, string pLoginUsuario)
        {
            IXTEREN.Consig.DML.Proposta pProposta = null;
            object[] eInputs = { pNumeroProposta, pLoginUsuario };

            DataSet pDsProposta = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_CONSULTAR_USUARIO, ref eInputs);

            if ((pDsProposta.Tables.Count > 0) && (pDsProposta.Tables[0].Rows.Count > 0))
            {
                pProposta = PreencherDataSetProposta(pDsProposta.Tables[0].Rows[0]);

                // Dados Transfer
                if ((pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.Transfer) ||
                    (pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.RefinTransfer) ||
                    (pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.Portabilidade) ||
                    (pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.CreditoPessoal) ||
                    (pProposta.TipoProposta == IXTEREN.Consig.DML.TiposConsig.TipoProposta.ClubeBeneficios))
                {
                    pProposta.DadosTransfer = ConsultarPropostaTransfer(pNumeroProposta);
                }

                pProposta.DadosRefin = ConsultarPropostaDadosRefin(pNumeroProposta);
            }

            return pProposta;
        }

        /// <summary>
        /// Returns all documents of the proposal, or an empty collection, never null.
        /// </summary>
        public PropostaDocumentos ConsultarDocumentosProposta(int pNumeroProposta)
        {
            object[] eInputs = { pNumeroProposta };
            DataSet pDsPropostaDocumentos = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_DOCUMENTOS_CONSULTAR, ref eInputs);
            PropostaDocumentos pPropostaDocumentos = new PropostaDocumentos();

            if ((pDsPropostaDocumentos.Tables.Count > 0) && (pDsPropostaDocumentos.Tables[0].Rows.Count > 0))
            {
                foreach (DataRow dr in pDsPropostaDocumentos.Tables[0].Rows)
                {
                    pPropostaDocumentos.Add(PreencherDataSetPropostaDocumento(dr));
                }
            }

            return pPropostaDocumentos;
        }

        /// <summary>
        /// Same mapping, filtered by the integer from ConverterTipoDocumentoInt, the same
        /// conversion IncluirDocumento stores.
        /// </summary>
        public PropostaDocumentos ConsultarDocumentosProposta(int pNumeroProposta, TipoDocumento pTipoDocumento)
        {
            object[] eInputs = { pNumeroProposta,
                                 TiposConsig.ConverterTipoDocumentoInt(pTipoDocumento) };
            DataSet pDsPropostaDocumentos = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_DOCUMENTOS_CONSULTAR_TIPO, ref eInputs);
            PropostaDocumentos pPropostaDocumentos = new PropostaDocumentos();

            if ((pDsPropostaDocumentos.Tables.Count > 0) && (pDsPropostaDocumentos.Tables[0].Rows.Count > 0))
            {
                foreach (DataRow dr in pDsPropostaDocumentos.Tables[0].Rows)
                {
                    pPropostaDocumentos.Add(PreencherDataSetPropostaDocumento(dr));
                }
            }

            return pPropostaDocumentos;
        }

        /// <summary>
        /// Returns an empty PropostaDocumento, not null, when the ID is unknown. If several rows
        /// come back, each overwrites the previous one, so the last row is the one returned.
        /// </summary>
        public PropostaDocumento ConsultarDocumentoProposta(int pIDArquivo)
        {
            object[] eInputs = { pIDArquivo };
            DataSet pDsPropostaDocumentos = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_DOCUMENTOS_CONSULTAR_ID, ref eInputs);
            PropostaDocumento pPropostaDocumento = new PropostaDocumento();

            if ((pDsPropostaDocumentos.Tables.Count > 0) && (pDsPropostaDocumentos.Tables[0].Rows.Count > 0))
            {
                foreach (DataRow dr in pDsPropostaDocumentos.Tables[0].Rows)
                {
                    pPropostaDocumento = PreencherDataSetPropostaDocumento(dr);
                }
            }

            return pPropostaDocumento;
        }

        /// <summary>
        /// Returns the blocks of one proposal, or an empty collection.
        /// </summary>
        public PropostaBloqueios ConsultarBloqueioProposta(int pNumeroProposta)
        {
            object[] eInputs = { pNumeroProposta };
            DataSet pDsPropostaBloqueios = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_BLOQUEIO_CONSULTAR, ref eInputs);
            PropostaBloqueios pPropostaBloqueios = new PropostaBloqueios();

            if ((pDsPropostaBloqueios.Tables.Count > 0) && (pDsPropostaBloqueios.Tables[0].Rows.Count > 0))
            {
                foreach (DataRow dr in pDsPropostaBloqueios.Tables[0].Rows)
                {
                    pPropostaBloqueios.Add(PreencherDataSetPropostaBloqueio(dr));
                }
            }

            return pPropostaBloqueios;
        }

        /// <summary>
        /// An empty input array calls the list procedure without parameters. It returns every block
        /// it yields, mapped with the same static mapper.
        /// </summary>
        public PropostaBloqueios ConsultarBloqueioLista()
        {
            object[] eInputs = { };
            DataSet pDsPropostaBloqueios = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_BLOQUEIO_LISTA, ref eInputs);
            PropostaBloqueios pPropostaBloqueios = new PropostaBloqueios();

            if ((pDsPropostaBloqueios.Tables.Count > 0) && (pDsPropostaBloqueios.Tables[0].Rows.Count > 0))
            {
                foreach (DataRow dr in pDsPropostaBloqueios.Tables[0].Rows)
                {
                    pPropostaBloqueios.Add(PreencherDataSetPropostaBloqueio(dr));
                }
            }

            return pPropostaBloqueios;
        }

        /// <summary>
        /// Builds one PropostaRefin per contract row, with every column optional and defaulting to
        /// empty or 0. Each contract triggers its own installment query, so a proposal with three
        /// contracts makes four procedure calls.
        /// </summary>
        public PropostasRefin ConsultarPropostaDadosRefin(int pNumeroProposta)
        {
            string[] NomePar = { "@NRPROP" };
            object[] eInputs = { pNumeroProposta };
            DbType[] eInputtypes = { DbType.Int32 };
            ParameterDirection[] Direcao = { ParameterDirection.Input };
            DataSet pDsPropostaRefin = AcessoTabelasJD.ObterRegistros2(PROC_PROPOSTA_REFIN_CONSULTAR, NomePar, ref eInputs, eInputtypes, Direcao);
            PropostasRefin pPropostaRefin = new PropostasRefin();

            if ((pDsPropostaRefin.Tables.Count > 0) && (pDsPropostaRefin.Tables[0].Rows.Count > 0))
            {
                foreach (DataRow dr in pDsPropostaRefin.Tables[0].Rows)
                {
                    PropostaRefin pRefin = new PropostaRefin();

                    pRefin.CodigoCliente = dr.ExisteCampo("PRCODCLI") ? dr.FieldToString("PRCODCLI") : string.Empty;
                    pRefin.CPF = dr.ExisteCampo("PRCPF") ? dr.FieldToString("PRCPF") : string.Empty;
                    pRefin.Matricula = dr.ExisteCampo("PRMATRICULA") ? dr.FieldToString("PRMATRICULA") : string.Empty;
                    pRefin.NumeroContrato = dr.ExisteCampo("PRNROPER") ? dr.FieldToString("PRNROPER") : string.Empty;
                    pRefin.Saldo = dr.ExisteCampo("PRSALDO") ? dr.FieldToDouble("PRSALDO") : 0;
                    pRefin.ValorParcela = dr.ExisteCampo("PRVLRPARC") ? dr.FieldToDouble("PRVLRPARC") : 0;
                    pRefin.QuantidadeDeParcelas = dr.ExisteCampo("PRQTDPARC") ? dr.FieldToInt("PRQTDPARC") : 0;
                    pRefin.QuantidadeParcAVencer = dr.ExisteCampo("PRQTDPARCAVN") ? dr.FieldToInt("PRQTDPARCAVN") : 0;
                    pRefin.QuantidadeParcVencidas = dr.ExisteCampo("PRQTDPARCVCD") ? dr.FieldToInt("PRQTDPARCVCD") : 0;
                    pRefin.QuantidadeParcAbertas = dr.ExisteCampo("PRQTDPARCAB") ? dr.FieldToInt("PRQTDPARCAB") : 0;
                    pRefin.IDExterno = dr.ExisteCampo("PRIDEXT") ? dr.FieldToString("PRIDEXT") : string.Empty;
                    // Only an exact "S" turns the flag on; "N", "s" or a missing column give
                    // false. The purchase-intention flag follows the same rule.
                    pRefin.GeraQrCode = dr.ExisteCampo("PRGQRCODE") && dr.FieldToString("PRGQRCODE") == "S";
                    pRefin.ADE = dr.ExisteCampo("PRADE") ? dr.FieldToString("PRADE") : string.Empty;
                    pRefin.IntencionarCompra = dr.ExisteCampo("PRINTENCIONARCOMPRA") ? dr.FieldToString("PRINTENCIONARCOMPRA") == "S" : false;
                    // Uses the contract number just read, so a missing PRNROPER column sends an
                    // empty string to the installment query.
                    pRefin.ParcelasRefin = ConsultarParcelasPropostaDadosRefin(pNumeroProposta, pRefin.NumeroContrato);

                    pPropostaRefin.Add(pRefin);
                }
            }

            return pPropostaRefin;
        }

        /// <summary>
        /// Passes an empty contract number; which installments that selects is decided by the
        /// procedure.
        /// </summary>
        public PropostaRefinParcelas ConsultarParcelasPropostaDadosRefin(int pNumeroProposta)
        {
            return ConsultarParcelasPropostaDadosRefin(pNumeroProposta, string.Empty);
        }

        /// <summary>
        /// Named call with the contract bound as String. Each installment column is read with
        /// Convert, so all six must be present and non-DBNull.
        /// </summary>
        public PropostaRefinParcelas ConsultarParcelasPropostaDadosRefin(int pNumeroProposta, string pNumeroContrato)
        {
            object[] eInputs = { pNumeroProposta, pNumeroContrato };

            string[] NomePar = { "@NRPROP", "@NROPER" };
            DbType[] eInputtypes = { DbType.Int32, DbType.String };
            ParameterDirection[] Direcao = { ParameterDirection.Input, ParameterDirection.Input };

            DataSet pDsPropostaRefinParcela = AcessoTabelasJD.ObterRegistros2(PROC_PROPOSTA_REFIN_PARCELAS_CONSULTAR, NomePar, ref eInputs, eInputtypes, Direcao);
            PropostaRefinParcelas pPropostaRefinParcelas = new PropostaRefinParcelas();

            if ((pDsPropostaRefinParcela.Tables.Count > 0) && (pDsPropostaRefinParcela.Tables[0].Rows.Count > 0))
            {
                foreach (DataRow dr in pDsPropostaRefinParcela.Tables[0].Rows)
                {
                    pPropostaRefinParcelas.Add(new PropostaRefinParcela() { NumeroContrato = Convert.ToString(dr["PPNROPER"]), NumeroParcela = Convert.ToInt32(dr["PPNRPARC"]), ValorParcela = Convert.ToDouble(dr["PPVLRPARC"]), SaldoParcela = Convert.ToDouble(dr["PPSLDPARC"]), DataDeVencimento = Convert.ToDateTime(dr["PPDTVCTO"]), ValorConfirmado = Convert.ToDouble(dr["PPVLRCONF"]) });
                }
            }

            return pPropostaRefinParcelas;
        }

        /// <summary>
        /// DadosCadastro = { ... } has no new, so it sets properties on the object that
        /// PropostaDocumento already holds. That object must not be null after construction. The
        /// extension, type and internal flag reverse the conversions made by IncluirDocumento.
        /// </summary>
        private PropostaDocumento PreencherDataSetPropostaDocumento(DataRow dr)
        {
            return new PropostaDocumento()
            {
                IDArquivo = Convert.ToInt32(dr["PDIDARQ"]),
                NumeroProposta = Convert.ToInt32(dr["PDNRPROP"]),
                NomeArquivo = Convert.ToString(dr["PDNOMEARQ"]),
                ExtensaoArquivo = TiposConsig.ConverterTipoExtensaoArquivo(Convert.ToString(dr["PDEXTENSAO"])),
                Tamanho = Convert.ToInt32(dr["PDTAMANHO"]),
                TipoDocumento = TiposConsig.ConverterTipoDocumento(Convert.ToInt32(dr["PDTIPODOC"])),
                DocumentoInterno = (Convert.ToString(dr["PDDOCINT"]) == "S" ? true : false),
                DadosCadastro = { UsuarioInclusao = Convert.ToString(dr["PDUSUCAD"]),
                                  DataDeCadastro = Convert.ToDateTime(dr["PDDTCAD"]),
                                  UsuarioAlteracao = Convert.ToString(dr["PDUSUALT"]),
                                  DataDeAlteracao = Convert.ToDateTime(dr["PDDTALT"])
                                }
            };
        }

        /// <summary>
        /// Internal and static so other classes in the assembly can map block rows with it. All
        /// seven columns are required.
        /// </summary>
        internal static PropostaBloqueio PreencherDataSetPropostaBloqueio(DataRow dr)
        {
            return new PropostaBloqueio()
            {
                NumeroProposta = Convert.ToInt32(dr["PBNRPROP"]),
                TipoBloqueioProposta = TiposConsig.ConverterTipoBloqueioProposta(Convert.ToString(dr["PBTPPROP"])),
                CPF = Convert.ToString(dr["PBCPF"]),
                LoginUsuario = Convert.ToString(dr["PBLOGIN"]),
                DataBloqueio = Convert.ToDateTime(dr["PBDTBLOQ"]),
                NumeroAtividade = Convert.ToInt32(dr["PBNRATIV"]),
                DescricaoAtividade = Convert.ToString(dr["ETDESCRICAO"])
            };
        }

        /// <summary>
        /// Central mapper for full proposals, shared by every lookup that returns Proposta objects
        /// from complete rows. Required columns are read directly and throw when missing or DBNull.
        /// Optional ones are guarded with ExisteCampo and otherwise keep the constructor's values.
        /// </summary>
        private IXTEREN.Consig.DML.Proposta PreencherDataSetProposta(DataRow dr)
        {
            IXTEREN.Consig.DML.Proposta pProposta = new IXTEREN.Consig.DML.Proposta();

            // Reverses the ToDefaultValue conversion that IncluirProposta applies to the origin,
            // matching PRORIGEM text to an enum member by its default value.
            pProposta.OrigemProposta = Convert.ToString(dr["PRORIGEM"]).GetEnumValueFromDefaultValue<IXTEREN.Consig.DML.TiposConsig.OrigemProposta>();
            pProposta.NumeroProposta = Convert.ToInt32(dr["PRNRPROP"]);
            pProposta.NumeroLote = Convert.ToInt32(dr["PRNRLOTE"]);
            pProposta.TipoProposta = IXTEREN.Consig.DML.TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["PRTPPROP"]));
            pProposta.CodigoCliente = Convert.ToInt32(dr["PRCODCLI"]);
            pProposta.CodigoProponente = Convert.ToInt32(dr["PRCODPROP"]);
            pProposta.CodigoEsteira = Convert.ToInt32(dr["PRCODEST"]);
            pProposta.TipoPessoa = IXTEREN.Consig.DML.TiposConsig.ConverterTipoPessoa(Convert.ToString(dr["CLTPFJ"]));
            pProposta.CPFCliente = Convert.ToString(dr["CLCPFCLI"]);
            pProposta.NomeCliente = Convert.ToString(dr["CLNOMECLI"]);
            pProposta.Matricula = Convert.ToString(dr["CLNRBENEF"]);
            pProposta.DataNascimento = Convert.ToDateTime(dr["CLDTNASC"]);

            // Optional column: CargoCliente keeps its constructor value when CLCARGO is absent.
            if (dr.ExisteCampo("CLCARGO"))
                pProposta.CargoCliente = dr.FieldToString("CLCARGO");

            pProposta.ValorSolicitado = Convert.ToDouble(dr["PRVLRSOL"]);
            pProposta.ValorIOF = Convert.ToDouble(dr["PRVLRIOF"]);
            pProposta.ValorFinanciado = Convert.ToDouble(dr["PRVLRFIN"]);
            pProposta.Prazo = Convert.ToInt32(dr["PRQTDPARC"]);
            pProposta.ValorParcela = Convert.ToDouble(dr["PRVLRPARC"]);
            pProposta.ValorBruto = Convert.ToDouble(dr["PRVLRBRUTO"]);
            pProposta.ValorLiquidoCliente = Convert.ToDouble(dr["PRVLRLIQ"]);
            pProposta.ValorCompra = Convert.ToDouble(dr["PRVLRCOMPRA"]);
            pProposta.ValorRefin = Convert.ToDouble(dr["PRVLRREFIN"]);
            pProposta.ValorDespesas = Convert.ToDouble(dr["PRVLRDSP"]);
            pProposta.ValorTC = Convert.ToDouble(dr["PRVLRTC"]);
            pProposta.ValorSeguro = Convert.ToDouble(dr["PRVLRSEG"]);
            pProposta.CodigoSeguradora = Convert.ToInt32(dr["PRCODSEG"]);
            pProposta.ValorComissao = Convert.ToDouble(dr["PRVLRCMSS"]);
            pProposta.TaxaCLMes = Convert.ToDouble(dr["PRTXCLAM"]);
            pProposta.TaxaCLAno = Convert.ToDouble(dr["PRTXCLAA"]);
            pProposta.TaxaAPMes = Convert.ToDouble(dr["PRTXAPAM"]);
            pProposta.TaxaAPAno = Convert.ToDouble(dr["PRTXAPAA"]);
            pProposta.TaxaNominalMes = Convert.ToDouble(dr["PRTXNOMAM"]);
            pProposta.TaxaNominalAno = Convert.ToDouble(dr["PRTXNOMAA"]);
            pProposta.TaxaCETMes = Convert.ToDouble(dr["PRTXCETAM"]);
            pProposta.TaxaCETAno = Convert.ToDouble(dr["PRTXCETAA"]);
            pProposta.Coeficiente = Convert.ToDouble(dr["PRCOEFICIENTE"]);
            pProposta.CodigoBanco = Convert.ToInt32(dr["PRCODBANCO"]);
            pProposta.NomeBanco = Convert.ToString(dr["BCNOMEBANCO"]);
            pProposta.CodigoMatriz = Convert.ToInt32(dr["PRCODMAT"]);
            pProposta.NomeMatriz = Convert.ToString(dr["MANOMEMAT"]);
            pProposta.CodigoPromotora = Convert.ToInt32(dr["PRCODPROM"]);
            pProposta.NomePromotora = Convert.ToString(dr["PRNOMEPROM"]);
            pProposta.CodigoGerente = Convert.ToInt32(dr["PRCODGER"]);
            pProposta.NomeGerente = Convert.ToString(dr["GENOMEGER"]);
            pProposta.CodigoOperador = Convert.ToInt32(dr["PRCODOPE"]);
            pProposta.NomeOperador = Convert.ToString(dr["OPNOMEOPE"]);
            pProposta.CodigoLoja = Convert.ToInt32(dr["PRCODLOJA"]);
            pProposta.NomeLoja = Convert.ToString(dr["LONOMELOJA"]);
            pProposta.CodigoProduto = Convert.ToInt32(dr["PRCODPRD"]);
            pProposta.NomeProduto = Convert.ToString(dr["PRNOMEPROD"]);
            // Optional column: TipoProduto is set only when PRTPPROD exists, otherwise it stays at
            // its default.
            if (dr.ExisteCampo("PRTPPROD")) { pProposta.TipoProduto = TiposConsig.ConverterTipoProduto(Convert.ToInt32(dr["PRTPPROD"])); }
            pProposta.CodigoEmpregador = Convert.ToInt32(dr["PRCODEMPR"]);
            pProposta.NomeEmpregador = Convert.ToString(dr["EMNOMEEMP"]);
            pProposta.CodigoOrgao = Convert.ToInt32(dr["PRCODORGAO"]);
            pProposta.NomeOrgao = Convert.ToString(dr["ORNOMEORG"]);
            pProposta.IDTabelaFinanciamento = Convert.ToInt32(dr["PRIDTABFIN"]);
            pProposta.NumeroTabela = Convert.ToString(dr["PRTABELA"]);
            pProposta.NomeTabela = Convert.ToString(dr["TFNOMETAB"]);
            pProposta.DataPrimeiroVencimento = Convert.ToDateTime(dr["PRDT1VCTO"]);
            pProposta.DataUltimoVencimento = Convert.ToDateTime(dr["PRDTULTVCTO"]);
            pProposta.NumeroContrato = Convert.ToString(dr["PRNROPER"]);
            pProposta.NumeroOperacaoConsignada = Convert.ToString(dr["PROPERCONS"]);
            pProposta.NumeroADE = Convert.ToString(dr["PRADE"]);
            // Required here, although ConsultarPropostaEsteira treats the same column as optional.
            // Results that feed this mapper must include it.
            pProposta.NumeroPropostaRefinPort = Convert.ToInt32(dr["PRRFNPORT"]);
            pProposta.PropostaCadastradaNoBanco = (Convert.ToString(dr["PRCADBANCO"]) == "S" ? true : false);
            pProposta.PropostaSaqueTotalFGTS = (Convert.ToString(dr["PRSAQTOTFGTS"]) == "S" ? true : false);
            pProposta.IDExterno = Convert.ToString(dr["PRIDEXT"]);
            // Optional motor columns default to an empty string and 0, so proposals without motor
            // data read as "no motor".
            pProposta.IdMotorCredito = dr.ExisteCampo("PRIDMOTORCREDITO") ? dr.FieldToString("PRIDMOTORCREDITO") : string.Empty;
            pProposta.CodigoMotorAprovador = dr.ExisteCampo("PRCODMOTORAPROVADOR") ? dr.FieldToInt("PRCODMOTORAPROVADOR") : 0;
            pProposta.IDFormalizacao = Convert.ToString(dr["PRIDKAPMUG"]);
            // A stored "0" is normalized to an empty string, so both forms mean "no formalization
            // ID" to callers.
            if (pProposta.IDFormalizacao == "0")
                pProposta.IDFormalizacao = string.Empty;
            pProposta.URLCCB = Convert.ToString(dr["PRURLCCB"]);
            pProposta.URLCCB2 = Convert.ToString(dr["PRURLCCB2"]);
            pProposta.IDCCB = Convert.ToString(dr["PRIDCCB"]);
            pProposta.URLFormalizacao = Convert.ToString(dr["PRURLFORMALIZ"]);
            pProposta.TipoFormalizacao = IXTEREN.Consig.DML.TiposConsig.ConverterTipoFormalizacao(Convert.ToString(dr["PRTPFORMALIZ"]));
            pProposta.TipoEnvioFormalizacao = IXTEREN.Consig.DML.TiposConsig.ConverterTipoEnvioFormalizacao(Convert.ToString(dr["PRTPENVFORMALIZ"]));
            // Read without a DBNull guard, unlike the queue mappers, so this column must always
            // hold a date in full-proposal results.
            pProposta.DataDesembolso = Convert.ToDateTime(dr["PRDTDESEMBOLSO"]);
            pProposta.PropostaAverbada = (Convert.ToString(dr["PRAVERBASN"]) == "S" ? true : false);
            pProposta.PropostaPaga = (Convert.ToString(dr["PRPAGOSN"]) == "S" ? true : false);
            pProposta.DataCadastro = Convert.ToDateTime(dr["PRDTCAD"]);
            pProposta.DataBase = Convert.ToDateTime(dr["PRDTBASE"]);
            pProposta.CodigoUsuario = Convert.ToString(dr["PRUSUCAD"]);

            // LoginUsuario is set only when USLOGIN is present; otherwise it keeps its constructor
            // value.
            if (dr.ExisteCampo("USLOGIN"))
                pProposta.LoginUsuario = Convert.ToString(dr["USLOGIN"]);

            // The beneficiary block dereferences pProposta.Beneficiario, so Proposta must create
            // it in its constructor. All PB columns are required.
            pProposta.NumeroPropostaOriginalTransfer = Convert.ToInt32(dr["PRNRPROPORIGTRANSF"]);
            // Beneficiario
            pProposta.Beneficiario.TipoBeneficiario = IXTEREN.Consig.DML.TiposConsig.ConverterTipoBeneficiarioProposta(Convert.ToString(dr["PBTPBNF"]));
            pProposta.Beneficiario.NomeBeneficiario = Convert.ToString(dr["PBNOMEBNF"]);
            pProposta.Beneficiario.CGCBeneficiario = Convert.ToString(dr["PBCGC"]);
            pProposta.Beneficiario.TipoConta = IXTEREN.Consig.DML.TiposConsig.ConverterTipoConta(Convert.ToInt32(dr["PBTPCONTA"]));
            pProposta.Beneficiario.NumeroBanco = Convert.ToString(dr["PBNRBCO"]);
            pProposta.Beneficiario.NumeroAgencia = Convert.ToString(dr["PBNRAGE"]);
            pProposta.Beneficiario.NumeroDVAgencia = Convert.ToString(dr["PBDVAGE"]);
            pProposta.Beneficiario.NumeroConta = Convert.ToString(dr["PBNRCC"]);
            pProposta.Beneficiario.NumeroDVConta = Convert.ToString(dr["PBDVCC"]);
            pProposta.Beneficiario.ChaveExterna = Convert.ToString(dr["PBKEYEXT"]);
            pProposta.Beneficiario.ChaveExterna2 = Convert.ToString(dr["PBKEYEXT2"]);
            // Credito Pessoal
            pProposta.NumeroCessao = Convert.ToString(dr["PRNRCESS"]);

            // Optional column; TaxaCessao keeps its default when PRTXCESS is absent.
            if (dr.ExisteCampo("PRTXCESS"))
                pProposta.TaxaCessao = Convert.ToDouble(dr["PRTXCESS"]);

            // Required integer column; a DBNull club code throws instead of defaulting to 0.
            pProposta.CodigoClubeBeneficios = Convert.ToInt32(dr["PRCODCLUBEBENEFICIOS"]);

            // Kap
            if (dr.ExisteCampo("PRAUTENTICACAOFORMALIZACAO"))
            {
                if (dr["PRAUTENTICACAOFORMALIZACAO"] != null || dr["PRAUTENTICACAOFORMALIZACAO"] != DBNull.Value)
                    pProposta.AutenticacaoFormalizacao = IXTEREN.Consig.DML.TiposConsig.ConverterTipoAutenticacaoFormalizacao(Convert.ToString(dr["PRAUTENTICACAOFORMALIZACAO"]));
            }            

            // Optional column read through FieldToString; IDOriginador keeps its constructor value
            // when PRIDORIGINADOR is absent.
            if (dr.ExisteCampo("PRIDORIGINADOR"))
                pProposta.IDOriginador = dr.FieldToString("PRIDORIGINADOR");

            // A new parameters object is always attached, even when none of the four columns
            // exist. Callers therefore get default values, never a null ParametrosSimulacao.
            PropostaParametrosSimulacao pPropostaParametrosSimulacao = new PropostaParametrosSimulacao();

            if(dr.ExisteCampo("PRTPCALCSIMULACAO")){ pPropostaParametrosSimulacao.TpCalcSimulacao = dr.FieldToInt("PRTPCALCSIMULACAO"); }

            if(dr.ExisteCampo("PRVALORSIMULADO")){ pPropostaParametrosSimulacao.ValorSimulado = dr.FieldToDouble("PRVALORSIMULADO"); }

            if(dr.ExisteCampo("PRCARENCIASIMULADA")){ pPropostaParametrosSimulacao.CarenciaSimulada = dr.FieldToInt("PRCARENCIASIMULADA"); }

            if(dr.ExisteCampo("PRVALORMARGEMTOTAL")){ pPropostaParametrosSimulacao.ValorMargemTotal = dr.FieldToDouble("PRVALORMARGEMTOTAL"); }

            pProposta.ParametrosSimulacao = pPropostaParametrosSimulacao;

            // The four insurance identifiers default to an empty string when their columns are
            // absent. These are the values written by the four TratarValoresNulos-based update
            // methods.
            pProposta.IdApoliceSeguro = dr.ExisteCampo("PRIDAPOLICESEGURO") ? dr.FieldToString("PRIDAPOLICESEGURO") : string.Empty;
            pProposta.IdCotacaoSeguro = dr.ExisteCampo("PRIDCOTACAOSEGURO") ? dr.FieldToString("PRIDCOTACAOSEGURO") : string.Empty;
            pProposta.IdPropostaSeguro = dr.ExisteCampo("PRIDPROPSEGURO") ? dr.FieldToString("PRIDPROPSEGURO") : string.Empty;
            pProposta.CodProdutoSeguro = dr.ExisteCampo("PRCODPRODSEGURO") ? dr.FieldToString("PRCODPRODSEGURO") : string.Empty;

            return pProposta;
        }

        /// <summary>
        /// Fills only the history fields and the login. Every other Proposta property, such as
        /// type, client and transfer data, stays at its default in history results.
        /// </summary>
        private IXTEREN.Consig.DML.Proposta PreencherDataSetPropostaHistorico(DataRow dr)
        {
            IXTEREN.Consig.DML.Proposta pPropHistorico = new IXTEREN.Consig.DML.Proposta();

            pPropHistorico.NumeroProposta = Convert.ToInt32(dr["PHNRPROP"]);
            pPropHistorico.ValorSolicitado = Convert.ToDouble(dr["PHVLRSOL"]);
            pPropHistorico.ValorIOF = Convert.ToDouble(dr["PHVLRIOF"]);
            pPropHistorico.ValorFinanciado = Convert.ToDouble(dr["PHVLRFIN"]);
            pPropHistorico.Prazo = Convert.ToInt32(dr["PHQTDPARC"]);
            pPropHistorico.ValorParcela = Convert.ToDouble(dr["PHVLRPARC"]);
            pPropHistorico.ValorBruto = Convert.ToDouble(dr["PHVLRBRUTO"]);
            pPropHistorico.ValorLiquidoCliente = Convert.ToDouble(dr["PHVLRLIQ"]);
            pPropHistorico.ValorCompra = Convert.ToDouble(dr["PHVLRCOMPRA"]);
            pPropHistorico.ValorRefin = Convert.ToDouble(dr["PHVLRREFIN"]);
            pPropHistorico.ValorDespesas = Convert.ToDouble(dr["PHVLRDSP"]);
            pPropHistorico.ValorTC = Convert.ToDouble(dr["PHVLRTC"]);
            pPropHistorico.ValorComissao = Convert.ToDouble(dr["PHVLRCMSS"]);
            pPropHistorico.TaxaCLMes = Convert.ToDouble(dr["PHTXCLAM"]);
            pPropHistorico.TaxaCLAno = Convert.ToDouble(dr["PHTXCLAA"]);
            pPropHistorico.TaxaAPMes = Convert.ToDouble(dr["PHTXAPAM"]);
            pPropHistorico.TaxaAPAno = Convert.ToDouble(dr["PHTXAPAA"]);
            pPropHistorico.TaxaNominalMes = Convert.ToDouble(dr["PHTXNOMAM"]);
            pPropHistorico.TaxaNominalAno = Convert.ToDouble(dr["PHTXNOMAA"]);
            pPropHistorico.TaxaCETMes = Convert.ToDouble(dr["PHTXCETAM"]);
            pPropHistorico.TaxaCETAno = Convert.ToDouble(dr["PHTXCETAA"]);
            pPropHistorico.DataPrimeiroVencimento = Convert.ToDateTime(dr["PHDT1VCTO"]);
            pPropHistorico.DataUltimoVencimento = Convert.ToDateTime(dr["PHDTULTVCTO"]);
            pPropHistorico.DataCadastro = Convert.ToDateTime(dr["PHDTCAD"]);
            pPropHistorico.CodigoUsuario = Convert.ToString(dr["PHUSUCAD"]);
            pPropHistorico.LoginUsuario = Convert.ToString(dr["USLOGIN"]);

            return pPropHistorico;
        }

        /// <summary>
        /// Returns true when the procedure yields at least one row, without reading any column, and
        /// false for a null DataSet, no tables or no rows.
        /// </summary>
        public bool ConsultaPropostaIntegrada(int pNumeroProposta)
        {
            object[] eInputs = { pNumeroProposta };

            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_CONSULTAR_PROPOSTA_INTEGRADA, ref eInputs);

            if ((dsPropostaRetorno != null) && (dsPropostaRetorno.Tables.Count > 0) && (dsPropostaRetorno.Tables[0].Rows.Count > 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the calculation type, simulated value, grace period and total margin in the order
        /// PreencherDataSetProposta later reads them back. A null parameters object throws before
        /// the call.
        /// </summary>
        public void IncluirPropostaParametrosSimulacao(int pNumeroProposta, PropostaParametrosSimulacao pPropostaParametrosSimulacao)
        {
            object[] eInputs = { pNumeroProposta,
                                 pPropostaParametrosSimulacao.TpCalcSimulacao,
                                 pPropostaParametrosSimulacao.ValorSimulado,
                                 pPropostaParametrosSimulacao.CarenciaSimulada,
                                 pPropostaParametrosSimulacao.ValorMargemTotal};

            AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_INCLUIR_PARAMETROS_SIMULACAO, ref eInputs);
        }

        /// <summary>
        /// Returns the raw DataSet without mapping, so callers read its columns by name themselves.
        /// </summary>
        public DataSet ConsultarAjudaProposta(string pLoginUsuario, string pCPF, string pNomeCliente, string pNumeroContrato)
        {
            object[] eInputs = { pLoginUsuario,
                                 pCPF,
                                 pNomeCliente,
                                 pNumeroContrato};

            return AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_CONSULTAR_AJUDA, ref eInputs);
        }

        /// <summary>
        /// Updates motor, CCB ID and cessão number in one named call. The motor is sent as its
        /// (int) cast. TratarValoresNulos runs before the types are built, which is fine because
        /// the type and direction arrays do not depend on the values.
        /// </summary>
        public void AtualizarDadosMotorAprovador(int pNumeroProposta, MotorCredito pMotorAprovador, string pIdCCB, string pNumeroCessao)
        {
            string[] sNomepar = { "@NRPROP", "@CODMOTORAPROVADOR", "@IDCCB", "@NRCESS" };
            object[] eInputs = { pNumeroProposta,
                                 (int)pMotorAprovador,
                                 pIdCCB,
                                 pNumeroCessao};

            eInputs = TratarValoresNulos(eInputs);

            DbType[] eInputtypes = { DbType.Int32,
                                     DbType.Int32,
                                     DbType.String,
                                     DbType.String};

            // Builds four Input directions, a count that must match the four names, values and
            // types if a parameter is added.
            ParameterDirection[] Direcao = Enumerable.Repeat(ParameterDirection.Input, 4).ToArray();

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_ATUALIZAR_DADOS_MOTOR_APROVADOR, sNomepar, ref eInputs, eInputtypes, Direcao);
        }

        #endregion "Proposta"
    }
}
