/*
 * Moves retention proposals between the DML objects and the database through named stored
 * procedures. Each public method builds a positional object array, usually passes it through
 * TratarValoresNulos, and calls AcessoTabelasJD. It uses ObterRegistros when rows come back and
 * ExecutarRequisicao when only an output slot, or nothing, is read. The outputs are the new
 * proposal number, the store code and the workflow count, and each is read from the last array
 * slot after the ref call. Rows become objects through the private Preencher methods at the end.
 * Collection lookups return an empty collection when nothing matches, while single lookups return
 * null.
 */
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using System;
using System.Data;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Data access for retention proposals (propostas de retenção): proposal and operation,
    /// workflow (esteira), notes, documents and locks. Every call passes its arguments by position
    /// in an object array, so the order of each array must match the parameter order of the
    /// stored procedure it targets. The client of the proposal is handled by
    /// DispatcherClienteRetencao.
    /// </summary>
    internal class DispatcherRetencao : DispatcherBaseJD
    {
        #region "Propriedades"

        /// <summary>
        /// The names are handed unchanged to AcessoTabelasJD, so each constant fixes which
        /// procedure, and therefore which parameter order, the matching method below depends on.
        /// </summary>
        private const string PROC_PROPOSTA_RETENCAO_INCLUIR = "IXTEREN_SP_PROPOSTA_RETENCAO_INCLUIR_V1";
        private const string PROC_PROPOSTA_RETENCAO_OPERACAO_INCLUIR = "IXTEREN_SP_PROPOSTA_RETENCAO_OPERACAO_INCLUIR_V1";
        private const string PROC_PROPOSTA_RETENCAO_CONSULTAR = "IXTEREN_SP_PROPOSTA_RETENCAO_CONSULTAR_V1";
        private const string PROC_PROPOSTA_RETENCAO_CONSULTAR_CLIENTE = "IXTEREN_SP_PROPOSTA_RETENCAO_CONSULTAR_CLIENTE_V1";
        private const string PROC_PROPOSTA_RETENCAO_CONSULTAR_LOJA_OPERACAO = "IXTEREN_SP_PROPOSTA_RETENCAO_CONSULTAR_LOJA_OPERACAO_V1";

        /// <summary>
        /// One procedure serves both the paged workflow list and its total count. The "N" or "S"
        /// flag in the twelfth array position picks the mode.
        /// </summary>
        private const string PROC_PROP_CONSULTAR_ESTEIRA_RETENCAO_PROPOSTAS = "IXTEREN_SP_PROP_CONSULTAR_ESTEIRA_RETENCAO_PROPOSTAS_V1";

        private const string PROC_PROPOSTA_RETENCAO_ESTEIRA_INCLUIR = "IXTEREN_SP_PROPOSTA_RETENCAO_ESTEIRA_INCLUIR_V1";
        private const string PROC_PROPOSTA_RETENCAO_ESTEIRA_CONSULTAR = "IXTEREN_SP_PROPOSTA_RETENCAO_ESTEIRA_CONSULTAR_V1";
        private const string PROC_PROPOSTA_RETENCAO_ESTEIRA_CONSULTAR_ORIGINAL = "IXTEREN_SP_PROPOSTA_RETENCAO_ESTEIRA_CONSULTAR_ORIGINAL_V1";

        private const string PROC_PROPOSTA_RETENCAO_OBSERVACAO_INCLUIR = "IXTEREN_SP_PROPOSTA_RETENCAO_OBSERVACAO_INCLUIR_V1";
        private const string PROC_PROPOSTA_RETENCAO_OBSERVACAO_CONSULTAR = "IXTEREN_SP_PROPOSTA_RETENCAO_OBSERVACAO_CONSULTAR_V1";

        private const string PROC_PROPOSTA_RETENCAO_DOCUMENTOS_INCLUIR = "IXTEREN_SP_PROPOSTA_RETENCAO_DOCUMENTOS_INCLUIR_V1";
        private const string PROC_PROPOSTA_RETENCAO_DOCUMENTOS_EXCLUIR = "IXTEREN_SP_PROPOSTA_RETENCAO_DOCUMENTOS_EXCLUIR_V1";
        private const string PROC_PROPOSTA_RETENCAO_DOCUMENTOS_CONSULTAR = "IXTEREN_SP_PROPOSTA_RETENCAO_DOCUMENTOS_CONSULTAR_V1";

        /// <summary>
        /// This lock procedure takes the CPF plus a lock type, and ConsultarBloqueioPropostaCPF
        /// supplies the retention type.
        /// </summary>
        private const string PROC_PROPOSTA_BLOQUEIO_CONSULTAR_CPF = "IXTEREN_SP_PROPOSTA_BLOQUEIO_CONSULTAR_CPF_V1";

        #endregion

        #region Proposta e Operação

        /// <summary>
        /// Inclui a proposta de retenção e devolve o número gerado.
        /// </summary>
        public int IncluirPropostaRetencao(PropostaRetencao pRetencao, int pCodigoUsuario)
        {
            // The final 0 is the output slot; after the call it holds the new proposal number,
            // which BoRetencao copies onto the operation and the client before their inserts.
            object[] eInputs = {pRetencao.IdentificadorBPO,
                                pRetencao.NUCTC,
                                pRetencao.NumeroContrato,
                                pRetencao.CNPJIFInteressada,
                                pRetencao.CodigoIFInteressada,
                                pRetencao.NomeIFInteressada,
                                pRetencao.CodigoCorrespondente,
                                pRetencao.CodigoLoja,
                                pRetencao.CodigoCorrespondenteExterno,
                                pRetencao.CNPJCorrespondente,
                                pRetencao.TaxaJurosNominal,
                                pRetencao.TaxaJurosEfetiva,
                                pRetencao.TaxaJurosCET,
                                pRetencao.QuantidadeDeParcelas,
                                pRetencao.ValorParcela,
                                pRetencao.ValorOperacao,
                                pRetencao.DataDeSolicitacao,
                                pRetencao.DataLimite,
                                pRetencao.NumeroPropostaOriginal,
                                pCodigoUsuario,
                                DateTime.Now,
                                0};
            // The array returned by TratarValoresNulos replaces the original, and that returned
            // array travels by ref. The output must therefore be read from it, not from the
            // initializer.
            eInputs = TratarValoresNulos(eInputs);

            // ExecutarRequisicao is used rather than ObterRegistros because no rows are read; only
            // the last slot matters.
            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_RETENCAO_INCLUIR, ref eInputs);

            // For example, if the procedure assigns 1050, the slot holds 1050 and that is
            // returned. If the procedure leaves the slot untouched, the result is the initial 0.
            return Convert.ToInt32(eInputs[eInputs.Length - 1]);
        }

        /// <summary>
        /// Inclui os dados da operação original (contrato a reter) da proposta de retenção.
        /// </summary>
        public void IncluirPropostaRetencaoOperacao(PropostaRetencaoOperacao pOperacao)
        {
            // Twenty-four values in the operation procedure's parameter order, with no output
            // slot; the last one is the note, not a return value. NumeroPropostaRetencao must
            // already be set so the row links to its proposal.
            object[] eInputs = {pOperacao.NumeroPropostaRetencao,
                                pOperacao.NumeroContrato,
                                pOperacao.SaldoOperacao,
                                pOperacao.DataSaldo,
                                pOperacao.DataBase,
                                pOperacao.Data1VctoAberto,
                                pOperacao.DataUltimoVencimento,
                                pOperacao.ValorParcela,
                                pOperacao.ValorIOF,
                                pOperacao.TaxaEfetivaAM,
                                pOperacao.TaxaEfetivaAA,
                                pOperacao.TaxaCETAM,
                                pOperacao.TaxaCETAA,
                                pOperacao.QuantidadeParcelas,
                                pOperacao.QuantidadeParcelasAberto,
                                pOperacao.QuantidadeParcelasVencidas,
                                pOperacao.QuantidadeParcelasAVencer,
                                pOperacao.CodigoPromotora,
                                pOperacao.CodigoPromotoraExterno,
                                pOperacao.CodigoEmpregador,
                                pOperacao.CodigoEmpregadorExterno,
                                pOperacao.CodigoOrgao,
                                pOperacao.CodigoOrgaoExterno,
                                pOperacao.Observacao};
            eInputs = TratarValoresNulos(eInputs);

            // Nothing is read back from the array after this call.
            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_RETENCAO_OPERACAO_INCLUIR, ref eInputs);
        }

        /// <summary>
        /// Consulta a proposta de retenção com os dados da operação (uma linha com as colunas das
        /// duas tabelas). Null when the proposal does not exist.
        /// </summary>
        public PropostaRetencao ConsultarPropostaRetencao(int pNumeroProposta)
        {
            PropostaRetencao pRetencao = null;
            // Only an int is passed, so this lookup skips TratarValoresNulos.
            object[] eInputs = { pNumeroProposta };
            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_RETENCAO_CONSULTAR, ref eInputs);

            // Both tests are needed, because a DataSet with no table would make Tables[0] throw.
            // If the procedure returns several rows, only the first is mapped.
            if ((dsRetorno.Tables.Count > 0) && (dsRetorno.Tables[0].Rows.Count > 0))
            {
                // The mapper reads proposal and operation columns from the same row, so the
                // procedure must return both sets of columns together.
                pRetencao = PreencherDataSetPropostaRetencao(dsRetorno.Tables[0].Rows[0]);
            }

            return pRetencao;
        }

        /// <summary>
        /// Propostas de retenção do CPF e matrícula. Never null: BoRetencao walks the result.
        /// </summary>
        public PropostasRetencao ConsultarPropostaRetencaoCliente(string pCPF, string pMatricula)
        {
            // Created before the query so callers get an empty collection, not null, when nothing
            // matches.
            PropostasRetencao pRetencoes = new PropostasRetencao();
            object[] eInputs = { pCPF, pMatricula };
            // Unlike the int-only lookups, the two strings are passed through TratarValoresNulos
            // before the call.
            eInputs = TratarValoresNulos(eInputs);
            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_RETENCAO_CONSULTAR_CLIENTE, ref eInputs);

            if ((dsRetorno.Tables.Count > 0) && (dsRetorno.Tables[0].Rows.Count > 0))
            {
                foreach (DataRow dr in dsRetorno.Tables[0].Rows)
                {
                    // One object per row, added in the order the procedure returns them.
                    pRetencoes.Add(PreencherDataSetPropostaRetencao(dr));
                }
            }

            return pRetencoes;
        }

        /// <summary>
        /// Código da loja da proposta original, identificada pela promotora e pelo contrato. The
        /// procedure writes it into the last slot; 0 when not found.
        /// </summary>
        public int ConsultarLojaRetencaoOperacao(int pCodigoPromotora, string pNumeroContrato)
        {
            // The promoter code and contract number identify the original operation; the third
            // slot is the one the procedure writes.
            object[] eInputs = { pCodigoPromotora, pNumeroContrato, 0 };
            eInputs = TratarValoresNulos(eInputs);

            // No result set is read, so ExecutarRequisicao is enough.
            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_RETENCAO_CONSULTAR_LOJA_OPERACAO, ref eInputs);

            // For example, with promoter 5 and a contract whose store is 230, the slot comes back
            // as 230 and that is returned.
            return Convert.ToInt32(eInputs[eInputs.Length - 1]);
        }

        #endregion

        #region Esteira

        /// <summary>
        /// Returns one page of retention proposals in the workflow for the given filters. pStartRow
        /// and pMaxRows are passed to the procedure, which does the paging.
        /// ConsultarEsteiraRetencaoQtdProposta takes the same filters and returns the total, so a
        /// caller pairs the two calls to page through the results.
        /// </summary>
        public PropostasRetencaoEsteira ConsultarEsteiraRetencaoProposta(string pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, int pNumeroProposta, string pCPF,
                                                                         string pNomeCliente, int pCodigoPromotora, int pCodigoLoja, int pCodigoEmpregador,
                                                                         string pSituacaoProposta, int pNumeroPropostaOriginal, int pStartRow, int pMaxRows)
        {
            // An empty collection is returned when the procedure yields no table.
            PropostasRetencaoEsteira pPropostasEsteira = new PropostasRetencaoEsteira();
            // The "N" flag selects the list mode. The final 0 is the count output, which the list
            // call ignores.
            object[] eInputs = {pLoginUsuario,
                                pDataInicio,
                                pDataFim,
                                pNumeroProposta,
                                pCPF,
                                pNomeCliente,
                                pCodigoPromotora,
                                pCodigoLoja,
                                pCodigoEmpregador,
                                pSituacaoProposta,
                                pNumeroPropostaOriginal,
                                "N",
                                pStartRow,
                                pMaxRows,
                                0};
            // All fifteen values, including the filter strings, go through TratarValoresNulos in
            // one call.
            eInputs = TratarValoresNulos(eInputs);
            DataSet dsPropostaRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROP_CONSULTAR_ESTEIRA_RETENCAO_PROPOSTAS, ref eInputs);

            // Only the table count is checked; an empty table leaves the loop with no iterations.
            if (dsPropostaRetorno.Tables.Count > 0)
            {
                foreach (DataRow dr in dsPropostaRetorno.Tables[0].Rows)
                {
                    // PreencherDataSetRetencaoEsteira reads client, workflow, activity, promoter,
                    // store and employer columns. The list mode of the procedure must therefore
                    // return all of them in each row.
                    pPropostasEsteira.Add(PreencherDataSetRetencaoEsteira(dr));
                }
            }

            return pPropostasEsteira;
        }

        /// <summary>
        /// Counts the rows that ConsultarEsteiraRetencaoProposta lists for the same filters. Pass
        /// identical filter values to both calls, or the total and the pages will not agree.
        /// </summary>
        public int ConsultarEsteiraRetencaoQtdProposta(string pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, int pNumeroProposta, string pCPF,
                                                       string pNomeCliente, int pCodigoPromotora, int pCodigoLoja, int pCodigoEmpregador,
                                                       string pSituacaoProposta, int pNumeroPropostaOriginal)
        {
            // Same positions as the list call above, with the "S" count flag and zero paging; the
            // row count comes back in the last slot.
            object[] eInputs = {pLoginUsuario,
                                pDataInicio,
                                pDataFim,
                                pNumeroProposta,
                                pCPF,
                                pNomeCliente,
                                pCodigoPromotora,
                                pCodigoLoja,
                                pCodigoEmpregador,
                                pSituacaoProposta,
                                pNumeroPropostaOriginal,
                                "S",
                                0,
                                0,
                                0};
            eInputs = TratarValoresNulos(eInputs);
            // Only the output slot is wanted, so no DataSet is requested.
            AcessoTabelasJD.ExecutarRequisicao(PROC_PROP_CONSULTAR_ESTEIRA_RETENCAO_PROPOSTAS, ref eInputs);

            // For example, when 37 proposals match, the procedure writes 37 into the fifteenth
            // slot and that becomes the result.
            return Convert.ToInt32(eInputs[eInputs.Length - 1]);
        }

        /// <summary>
        /// Adds a workflow row. Null request/limit dates go to the database as NULL.
        /// </summary>
        public void IncluirEsteiraPropostaRetencao(int pNumeroProposta, int pNumeroPropostaOriginal, TipoSituacaoPropostaRetencao pTipoSituacaoProposta, int pCodigoMotivo,
                                                   int pCodigoUsuario, int pNumeroAtividade, DateTime? pDataSolicitacao, DateTime? pDataLimite)
        {
            // The situation enum is stored in the form produced by
            // TiposConsig.ConverterTipoSituacaoPropostaRetencao. The mappers read ERSITPROP back
            // as a string and pass it to the converter's string overload to recover the enum. The
            // final DateTime.Now is the entry time, not an output.
            object[] eInputs = {pNumeroProposta,
                                pNumeroPropostaOriginal,
                                TiposConsig.ConverterTipoSituacaoPropostaRetencao(pTipoSituacaoProposta),
                                pCodigoMotivo,
                                pCodigoUsuario,
                                pNumeroAtividade,
                                pDataSolicitacao,
                                pDataLimite,
                                DateTime.Now};
            eInputs = TratarValoresNulos(eInputs);

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_RETENCAO_ESTEIRA_INCLUIR, ref eInputs);
        }

        /// <summary>
        /// Situação atual da proposta de retenção (the procedure returns the latest workflow row
        /// first). Null when the proposal has no workflow.
        /// </summary>
        public PropostaRetencaoEsteira ConsultarSituacaoProposta(int pNumeroProposta)
        {
            // The only argument is an int, so TratarValoresNulos is not applied.
            object[] eInputs = { pNumeroProposta };
            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_RETENCAO_ESTEIRA_CONSULTAR, ref eInputs);

            // Shared with the lookup by original proposal, since both procedures return workflow
            // rows with the same ER* columns.
            return PreencherSituacaoProposta(dsRetorno);
        }

        /// <summary>
        /// Situação atual da proposta de retenção aberta para a proposta original, limitada à data
        /// informada. Null when there is none.
        /// </summary>
        public PropostaRetencaoEsteira ConsultarSituacaoPropostaNumeroPropostaOriginal(int pNumeroPropostaOriginal, DateTime pDataLimite)
        {
            // Both arguments are non-nullable types and go in the order the procedure expects: the
            // original proposal number, then the date.
            object[] eInputs = { pNumeroPropostaOriginal, pDataLimite };
            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_RETENCAO_ESTEIRA_CONSULTAR_ORIGINAL, ref eInputs);

            return PreencherSituacaoProposta(dsRetorno);
        }

        #endregion

        #region Observações, Documentos e Bloqueios

        /// <summary>
        /// Appends a note to a retention proposal, stamped with the current time;
        /// ConsultarObservacaoProposta reads the notes back.
        /// </summary>
        public void IncluirObservacaoProposta(int pNumeroProposta, string pObservacao, int pCodigoUsuario, bool pObservacaoInterna)
        {
            // The internal flag goes as 1/0, the same as the proposal notes.
            object[] eInputs = {pNumeroProposta,
                                pObservacao,
                                pCodigoUsuario,
                                (pObservacaoInterna != false ? 1 : 0),
                                DateTime.Now};
            eInputs = TratarValoresNulos(eInputs);

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_RETENCAO_OBSERVACAO_INCLUIR, ref eInputs);
        }

        /// <summary>
        /// Returns the notes of a proposal, or an empty collection when there are none. The user
        /// code is sent as the second procedure argument, alongside the proposal number.
        /// </summary>
        public PropostasObservacao ConsultarObservacaoProposta(int pNumeroProposta, int pCodigoUsuario)
        {
            PropostasObservacao pPropostasObs = new PropostasObservacao();
            object[] eInputs = { pNumeroProposta, pCodigoUsuario };
            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_RETENCAO_OBSERVACAO_CONSULTAR, ref eInputs);

            if (dsRetorno.Tables.Count > 0)
            {
                // Each row becomes a PropostaObservacao through
                // PreencherDataSetPropostaObservacao.
                foreach (DataRow dr in dsRetorno.Tables[0].Rows)
                    pPropostasObs.Add(PreencherDataSetPropostaObservacao(dr));
            }

            return pPropostasObs;
        }

        /// <summary>
        /// Records a document's metadata against a retention proposal: name, type, extension, size
        /// and user. No file content is passed here. The type goes as an int through
        /// ConverterTipoDocumentoInt and is read back with ConverterTipoDocumento.
        /// </summary>
        public void IncluirDocumento(int pNumeroProposta, string pNomeArquivo, TipoDocumento pTipoDocumento, string pExtensao, int pTamanho, int pCodigoUsuario)
        {
            // The extension is upper-cased before storage, as for proposal documents. A null
            // extension throws here.
            object[] eInputs = {pNumeroProposta,
                                pNomeArquivo,
                                TiposConsig.ConverterTipoDocumentoInt(pTipoDocumento),
                                pExtensao.ToUpper(),
                                pTamanho,
                                pCodigoUsuario,
                                DateTime.Now};

            // This array is not passed through TratarValoresNulos, so the values reach the
            // procedure exactly as built.
            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_RETENCAO_DOCUMENTOS_INCLUIR, ref eInputs);
        }

        /// <summary>
        /// Removes a document by its file ID, the RDIDARQ value returned by
        /// ConsultarDocumentosProposta. The user and the current time go with the call, and
        /// TratarValoresNulos is not applied.
        /// </summary>
        public void ExcluirDocumento(int pIDArquivo, int pCodigoUsuario)
        {
            object[] eInputs = { pIDArquivo,
                                 pCodigoUsuario,
                                 DateTime.Now };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROPOSTA_RETENCAO_DOCUMENTOS_EXCLUIR, ref eInputs);
        }

        /// <summary>
        /// Lists the documents of a proposal, returning an empty collection, not null, when it has
        /// none.
        /// </summary>
        public PropostaDocumentos ConsultarDocumentosProposta(int pNumeroProposta)
        {
            object[] eInputs = { pNumeroProposta };
            DataSet pDsPropostaDocumentos = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_RETENCAO_DOCUMENTOS_CONSULTAR, ref eInputs);
            // The collection is created after the query, so a throwing query returns nothing at
            // all.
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
        /// Bloqueios de retenção do CPF (same lock table as the proposals, type "R").
        /// </summary>
        public PropostaBloqueios ConsultarBloqueioPropostaCPF(string pCPF)
        {
            // The second argument is the retention lock type in the stored form that TiposConsig
            // produces.
            object[] eInputs = { pCPF,
                                 TiposConsig.ConverterTipoBloqueioProposta(TipoBloqueioProposta.Retencao) };
            eInputs = TratarValoresNulos(eInputs);
            DataSet pDsPropostaBloqueios = AcessoTabelasJD.ObterRegistros(PROC_PROPOSTA_BLOQUEIO_CONSULTAR_CPF, ref eInputs);
            PropostaBloqueios pPropostaBloqueios = new PropostaBloqueios();

            if ((pDsPropostaBloqueios.Tables.Count > 0) && (pDsPropostaBloqueios.Tables[0].Rows.Count > 0))
            {
                foreach (DataRow dr in pDsPropostaBloqueios.Tables[0].Rows)
                {
                    // Reuses DispatcherProposta's static mapper, so retention locks come back as
                    // the same objects, with the same column expectations, as proposal locks.
                    pPropostaBloqueios.Add(DispatcherProposta.PreencherDataSetPropostaBloqueio(dr));
                }
            }

            return pPropostaBloqueios;
        }

        #endregion

        #region Preenchimento de Objetos

        /// <summary>
        /// Maps a row holding the proposal (RT*) and its operation (RO*) columns. The client is
        /// filled by BoRetencao through DispatcherClienteRetencao.
        /// </summary>
        private PropostaRetencao PreencherDataSetPropostaRetencao(DataRow dr)
        {
            // Every column goes through Convert. A text column holding DBNull becomes an empty
            // string, while a DBNull in a numeric or date column throws InvalidCastException.
            PropostaRetencao pRetencao = new PropostaRetencao();

            pRetencao.NumeroPropostaRetencao = Convert.ToInt32(dr["RTNRPROPRT"]);
            pRetencao.IdentificadorBPO = Convert.ToString(dr["RTIDBPO"]);
            pRetencao.NUCTC = Convert.ToString(dr["RTNUCTC"]);
            pRetencao.NumeroContrato = Convert.ToString(dr["RTNROPER"]);
            pRetencao.CNPJIFInteressada = Convert.ToString(dr["RTCNPJIF"]);
            pRetencao.CodigoIFInteressada = Convert.ToString(dr["RTCODIF"]);
            pRetencao.NomeIFInteressada = Convert.ToString(dr["RTNOMEIF"]);
            pRetencao.CodigoCorrespondente = Convert.ToInt32(dr["RTCODPROM"]);
            pRetencao.CodigoLoja = Convert.ToInt32(dr["RTCODLOJA"]);
            pRetencao.CodigoCorrespondenteExterno = Convert.ToString(dr["RTCODPROMEXT"]);
            pRetencao.CNPJCorrespondente = Convert.ToString(dr["RTCNPJPROM"]);
            pRetencao.TaxaJurosNominal = Convert.ToDouble(dr["RTTXNOM"]);
            pRetencao.TaxaJurosEfetiva = Convert.ToDouble(dr["RTTXEFE"]);
            pRetencao.TaxaJurosCET = Convert.ToDouble(dr["RTTXCET"]);
            pRetencao.QuantidadeDeParcelas = Convert.ToInt32(dr["RTQTDPARC"]);
            pRetencao.ValorParcela = Convert.ToDouble(dr["RTVLRPARC"]);
            pRetencao.ValorOperacao = Convert.ToDouble(dr["RTVLROPER"]);
            pRetencao.DataDeCadastro = Convert.ToDateTime(dr["RTDTCAD"]);
            pRetencao.DataDeSolicitacao = Convert.ToDateTime(dr["RTDTSOLIC"]);
            pRetencao.DataLimite = Convert.ToDateTime(dr["RTDTLIMITE"]);
            // NumeroPropostaOriginal links this retention to its original proposal; the workflow
            // rows carry the same number.
            pRetencao.NumeroPropostaOriginal = Convert.ToInt32(dr["RTNRPROPORIG"]);

            // The operation's NumeroPropostaRetencao comes from the proposal column RTNRPROPRT,
            // not from an RO column, so the two objects always share the proposal number.
            pRetencao.DadosOperacao = new PropostaRetencaoOperacao()
            {
                NumeroPropostaRetencao = Convert.ToInt32(dr["RTNRPROPRT"]),
                NumeroContrato = Convert.ToString(dr["RONROPER"]),
                SaldoOperacao = Convert.ToDouble(dr["ROSLDOPER"]),
                DataSaldo = Convert.ToDateTime(dr["RODTSALDO"]),
                DataBase = Convert.ToDateTime(dr["RODTBASE"]),
                Data1VctoAberto = Convert.ToDateTime(dr["RODT1VCTOAB"]),
                DataUltimoVencimento = Convert.ToDateTime(dr["RODTULTVCTO"]),
                ValorParcela = Convert.ToDouble(dr["ROVLRPARC"]),
                ValorIOF = Convert.ToDouble(dr["ROVLRIOF"]),
                TaxaEfetivaAM = Convert.ToDouble(dr["ROTXEFEAM"]),
                TaxaEfetivaAA = Convert.ToDouble(dr["ROTXEFEAA"]),
                TaxaCETAM = Convert.ToDouble(dr["ROTXCETAM"]),
                TaxaCETAA = Convert.ToDouble(dr["ROTXCETAA"]),
                QuantidadeParcelas = Convert.ToInt32(dr["ROQTDPARC"]),
                QuantidadeParcelasAberto = Convert.ToInt32(dr["ROQTDPARCAB"]),
                QuantidadeParcelasVencidas = Convert.ToInt32(dr["ROQTDPARCVCD"]),
                QuantidadeParcelasAVencer = Convert.ToInt32(dr["ROQTDPARCAVN"]),
                CodigoPromotora = Convert.ToInt32(dr["ROCODPROM"]),
                CodigoPromotoraExterno = Convert.ToString(dr["ROCODPROMEXT"]),
                CodigoEmpregador = Convert.ToInt32(dr["ROCODEMPR"]),
                CodigoEmpregadorExterno = Convert.ToString(dr["ROCODEMPREXT"]),
                CodigoOrgao = Convert.ToInt32(dr["ROCODORGAO"]),
                CodigoOrgaoExterno = Convert.ToString(dr["ROCODORGAOEXT"]),
                Observacao = Convert.ToString(dr["ROOBS"])
            };

            return pRetencao;
        }

        /// <summary>
        /// Maps one workflow list row, which combines proposal, operation, client, situation and
        /// lookup-name columns.
        /// </summary>
        private RetencaoEsteira PreencherDataSetRetencaoEsteira(DataRow dr)
        {
            RetencaoEsteira pEsteira = new RetencaoEsteira();

            pEsteira.NumeroProposta = Convert.ToInt32(dr["RTNRPROPRT"]);
            pEsteira.CPFCliente = Convert.ToString(dr["CRCPF"]);
            pEsteira.NomeCliente = Convert.ToString(dr["CRNOMECLI"]);
            pEsteira.MatriculaCliente = Convert.ToString(dr["CRNRMATR"]);
            pEsteira.QuantidadeDeParcelas = Convert.ToInt32(dr["RTQTDPARC"]);
            pEsteira.ValorParcela = Convert.ToDouble(dr["RTVLRPARC"]);
            pEsteira.ValorOperacao = Convert.ToDouble(dr["RTVLROPER"]);
            // The outstanding balance shown in the list is the operation balance column ROSLDOPER.
            pEsteira.SaldoDevedor = Convert.ToDouble(dr["ROSLDOPER"]);
            pEsteira.DataDeCadastro = Convert.ToDateTime(dr["RTDTCAD"]);
            pEsteira.DataDeSolicitacao = Convert.ToDateTime(dr["RTDTSOLIC"]);
            pEsteira.DataLimite = Convert.ToDateTime(dr["RTDTLIMITE"]);
            pEsteira.DataSituacao = Convert.ToDateTime(dr["ERDTSIT"]);
            // The situation is read as a string and converted to the enum. The description on the
            // next line is derived from that enum, not read from a column, so it always matches
            // SituacaoRetencao.
            pEsteira.SituacaoRetencao = TiposConsig.ConverterTipoSituacaoPropostaRetencao(Convert.ToString(dr["ERSITPROP"]));
            pEsteira.SituacaoPropostaString = TiposConsig.ConverterDescricaoTipoSituacaoPropostaRetencao(pEsteira.SituacaoRetencao);
            pEsteira.DescricaoAtividade = Convert.ToString(dr["ETDESCRICAO"]);
            pEsteira.CodigoPromotora = Convert.ToInt32(dr["RTCODPROM"]);
            pEsteira.NomePromotora = Convert.ToString(dr["PRNOMEPROM"]);
            pEsteira.CodigoLoja = Convert.ToInt32(dr["RTCODLOJA"]);
            pEsteira.NomeLoja = Convert.ToString(dr["LONOMELOJA"]);
            pEsteira.CodigoEmpregador = Convert.ToInt32(dr["ROCODEMPR"]);
            pEsteira.NomeEmpregador = Convert.ToString(dr["EMNOMEEMP"]);
            // The interested-bank fields take the IF code and name stored on the proposal.
            pEsteira.CodigoBancoInteressado = Convert.ToString(dr["RTCODIF"]);
            pEsteira.NomeBancoInteressado = Convert.ToString(dr["RTNOMEIF"]);
            pEsteira.NumeroPropostaOriginal = Convert.ToInt32(dr["RTNRPROPORIG"]);

            return pEsteira;
        }

        /// <summary>
        /// Null when the first table has no rows; only the first row is mapped.
        /// </summary>
        private PropostaRetencaoEsteira PreencherSituacaoProposta(DataSet pRetorno)
        {
            PropostaRetencaoEsteira pSituacao = null;

            if ((pRetorno.Tables.Count > 0) && (pRetorno.Tables[0].Rows.Count > 0))
            {
                pSituacao = PreencherDataSetPropostaRetencaoEsteira(pRetorno.Tables[0].Rows[0]);
            }

            return pSituacao;
        }

        private PropostaRetencaoEsteira PreencherDataSetPropostaRetencaoEsteira(DataRow dr)
        {
            // Maps one ER* workflow row; DataLancamento is the situation date ERDTSIT.
            return new PropostaRetencaoEsteira()
            {
                NumeroProposta = Convert.ToInt32(dr["ERNRPROPRT"]),
                Sequencial = Convert.ToInt32(dr["ERNRSEQ"]),
                NumeroAtividade = Convert.ToInt32(dr["ERNRATIV"]),
                SituacaoRetencao = TiposConsig.ConverterTipoSituacaoPropostaRetencao(Convert.ToString(dr["ERSITPROP"])),
                DataLancamento = Convert.ToDateTime(dr["ERDTSIT"]),
                CodigoUsuario = Convert.ToInt32(dr["ERUSUCAD"]),
                CodigoMotivo = Convert.ToInt32(dr["ERCODMOTI"]),
                NumeroPropostaOriginal = Convert.ToInt32(dr["ERNRPROPORIG"])
            };
        }

        /// <summary>
        /// LoginUsuario is read from USLOGIN, so the note procedure must return that column
        /// together with the RB* columns.
        /// </summary>
        private PropostaObservacao PreencherDataSetPropostaObservacao(DataRow dr)
        {
            PropostaObservacao pPropObs = new PropostaObservacao();

            pPropObs.NumeroProposta = Convert.ToInt32(dr["RBNRPROPRT"]);
            pPropObs.Sequencial = Convert.ToInt32(dr["RBNRSEQ"]);
            pPropObs.Observacao = Convert.ToString(dr["RBOBS"]);
            pPropObs.DataObservacao = Convert.ToDateTime(dr["RBDTCAD"]);
            pPropObs.CodigoUsuario = Convert.ToInt32(dr["RBUSUCAD"]);
            // Read-back of the 1/0 written by IncluirObservacaoProposta. Any positive value means
            // internal.
            pPropObs.ObservacaoInterna = Convert.ToInt32(dr["RBVISUOBS"]) > 0;
            pPropObs.LoginUsuario = Convert.ToString(dr["USLOGIN"]);

            return pPropObs;
        }

        private PropostaDocumento PreencherDataSetPropostaDocumento(DataRow dr)
        {
            // DadosCadastro uses a nested object initializer, which sets properties on the object
            // PropostaDocumento already holds instead of creating a new one; if that property were
            // null, this would throw NullReferenceException. The extension string is turned into
            // its enum by ConverterTipoExtensaoArquivo, reading back the upper-cased value that
            // IncluirDocumento stores.
            return new PropostaDocumento()
            {
                IDArquivo = Convert.ToInt32(dr["RDIDARQ"]),
                NumeroProposta = Convert.ToInt32(dr["RDNRPROPRT"]),
                NomeArquivo = Convert.ToString(dr["RDNOMEARQ"]),
                ExtensaoArquivo = TiposConsig.ConverterTipoExtensaoArquivo(Convert.ToString(dr["RDEXTENSAO"])),
                Tamanho = Convert.ToInt32(dr["RDTAMANHO"]),
                TipoDocumento = TiposConsig.ConverterTipoDocumento(Convert.ToInt32(dr["RDTIPODOC"])),
                DadosCadastro = { UsuarioInclusao = Convert.ToString(dr["RDUSUCAD"]),
                                  DataDeCadastro = Convert.ToDateTime(dr["RDDTCAD"])
                                }
            };
        }

        #endregion
    }
}
