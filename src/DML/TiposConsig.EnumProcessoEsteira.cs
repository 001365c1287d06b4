/*
 * Declares ProcessoEsteira, an enumeration nested in the static partial class TiposConsig whose
 * members are the steps, from NaoDefinido through Peak2_RecalculoPorDesembolso. All per-step data
 * sits in attributes. These are the marker attributes PermiteAlterarProcessamentoEmLote and
 * PermiteAlterarRetornoDeFluxo, an optional IntegracaoAPIVinculado naming one IntegracaoAPI value,
 * and the System.ComponentModel DefaultValue code and Description text. None of this is part of a
 * member's numeric value, so any code that needs a flag, link, code or text must read it by
 * reflection from the enum field. The numeric values come only from declaration order, so each
 * member's position matters as much as its attributes.
 */
using System.ComponentModel;
using IXTEREN.Clientes;
using IXTEREN.Clientes.Atributos;
using IXTEREN.Util.Atributos;

namespace IXTEREN.Consig.DML
{
    public static partial class TiposConsig
    {
        #region Enumeradores

        /// <summary>
        /// No member has an explicit value, so the underlying int follows position: NaoDefinido is
        /// 0, WsFuncaoCadastro 1, WsFuncaoAcionaEsteira 2, and so on. Inserting, removing or
        /// reordering a member renumbers every member after it. Any integer already saved for a
        /// later member would then cast to a different step. Appending new steps after the last
        /// member keeps all earlier values as they are.
        /// </summary>
        public enum ProcessoEsteira
        {
            /// <summary>
            /// NaoDefinido is value 0, so default(ProcessoEsteira), an unset field of this type and
            /// a cast of 0 all give this member. It carries neither flag attribute and no link, and
            /// its DefaultValue code is the same text as its name.
            /// </summary>
            [DefaultValue("NaoDefinido")]
            NaoDefinido,
            /// <summary>
            /// From WsFuncaoCadastro down to LanlaLorDownloadFormalizacao, no member has a
            /// DefaultValue or Description attribute, so a lookup of either attribute on those
            /// fields finds nothing. WsFuncaoCadastro itself carries only
            /// PermiteAlterarProcessamentoEmLote, whereas WsFuncaoAcionaEsteira,
            /// WsFuncaoReprovaEsteira and WsFuncaoConsultaProposta carry both flags.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            WsFuncaoCadastro,
            /// <summary>
            /// The two flags are listed in one order here and in the other order on
            /// WsFuncaoConsultaProposta. The order in which attributes are written on a member has
            /// no effect on which ones a reflection lookup finds.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            WsFuncaoAcionaEsteira,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            WsFuncaoReprovaEsteira,
            /// <summary>
            /// WsFuncaoAnexarDocumentos is the only WsFuncao step with PermiteAlterarRetornoDeFluxo
            /// but without PermiteAlterarProcessamentoEmLote, so a lookup of the batch attribute on
            /// it finds nothing.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            WsFuncaoAnexarDocumentos,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            WsFuncaoConsultaProposta,
            /// <summary>
            /// Of the four BancoMaximaAPI steps, this one and BancoMaximaAPIAbrirContaCorrente
            /// carry both flags. The boleto payment and internal transfer steps between them carry
            /// only PermiteAlterarProcessamentoEmLote. None of the four has a link attribute.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            BancoMaximaAPIConsultaContaCorrente,
            [PermiteAlterarProcessamentoEmLote]
            BancoMaximaAPIPagamentoBoleto,
            [PermiteAlterarProcessamentoEmLote]
            BancoMaximaAPITransferenciaInterna,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            BancoMaximaAPIAbrirContaCorrente,
            /// <summary>
            /// Both SAA steps carry only PermiteAlterarRetornoDeFluxo and no link. Counting from
            /// NaoDefinido as 0, SAAAverbacaoEB is 10 and SAAAverbacaoSIAPE is 11, so
            /// LanlaLorPropostaCadastro right after them is 12.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            SAAAverbacaoEB,
            [PermiteAlterarRetornoDeFluxo]
            SAAAverbacaoSIAPE,
            /// <summary>
            /// None of the LanlaLor steps from here through LanlaLorDownloadFormalizacao carries
            /// IntegracaoAPIVinculado, so they differ from one another only in which of the two
            /// flag attributes they have.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorPropostaCadastro,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorPropostaReprovada,
            /// <summary>
            /// Among the LanlaLor steps, the ones without the batch flag are this one and the
            /// liberation data, portability recalculation validation, margin recalculation,
            /// formalization type, document printing, document attachment, Auxilio Brasil form,
            /// bank data update and message display steps.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorClienteDadosCadastrais,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorPropostaAprovaAutomatico,
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorPropostaDadosLiberacao,
            /// <summary>
            /// The four Portabilidade and RefinPort steps that trigger or reject each other's flow,
            /// or update portability installments, all carry both flags and no link.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorPortabilidade_AcionarEsteiraRefinPort,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorPortabilidade_ReprovarEsteiraRefinPort,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorRefinPort_AcionarEsteiraPortabilidade,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorRefinPort_AtualizaParcelasPropostaPortabilidade,
            /// <summary>
            /// The external and internal approval waiting steps form a pair with identical
            /// attributes: both flags and no link.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorAguardaAprovacaoExterna,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorAguardaAprovacaoInterna,
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorRecalculoPortabilidade_Validacao,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorValidarAlcadaEsteira,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorRecalculoPadrao,
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorRecalculoMargem,
            /// <summary>
            /// LanlaLorIntegracaoBackOffice and LanlaLorGeraNumeroContrato carry both flags.
            /// LanlaLorValidaTipoFormalizacao, which follows them, carries only
            /// PermiteAlterarRetornoDeFluxo.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorIntegracaoBackOffice,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorGeraNumeroContrato,
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorValidaTipoFormalizacao,
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorImpressaoDocumentos,
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorAnexarDocumentos,
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorFormularioAuxilioBrasil,
            /// <summary>
            /// LanlaLorBureauBigData, LanlaLorFormalizacao and LanlaLorDownloadFormalizacao carry
            /// both flags. A Formalizacao and DownloadFormalizacao pair recurs for QiSign, Unico,
            /// HivePlace and PartnerOne, and each of those pairs shares one IntegracaoAPIVinculado
            /// value.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorBureauBigData,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorFormalizacao,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorDownloadFormalizacao,
            /// <summary>
            /// Apart from NaoDefinido, LanlaLorAverbacaoAutomatica and LanlaLorCancelaAverbacao are
            /// the only members before J17CriarOperacaoFGTS with a DefaultValue code and a
            /// Description. The {0} is a composite-format placeholder. With "X" as the argument,
            /// string.Format turns this text into "X - Averbação Automática"; read without
            /// formatting, the braces stay in the text.
            /// </summary>
            [Description(@"{0} - Averbação Automática")]
            [DefaultValue("AVERBACAOAUT")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorAverbacaoAutomatica,
            [DefaultValue("CANCELAAVERBACAO")]
            [Description(@"{0} - Cancelamento de Averbação")]
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorCancelaAverbacao,
            /// <summary>
            /// After the two averbação steps, members again have no DefaultValue or Description,
            /// through LanlaLorCancelarTransferEspecial. LanlaLorReapresentacaoTED and the two
            /// validation steps after it carry both flags.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorReapresentacaoTED,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorValidaLiberacaoProposta,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorRefinPortValidaLoteAPR,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorRefinPortValidaLoteLIB,
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorAtualizarDadosBancarios,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorValidarlinhasdigitaveis,
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorExibirMensagem,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorAprovarEsteiraViaServico,
            /// <summary>
            /// BPOAverbacao is the first member with IntegracaoAPIVinculado. All four BPO steps
            /// point at IntegracaoAPI.SantandoBoletos, but this one alone among them lacks
            /// PermiteAlterarProcessamentoEmLote.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.SantandoBoletos)]
            BPOAverbacao,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            [IntegracaoAPIVinculado(IntegracaoAPI.SantandoBoletos)]
            BPOAverbacaoAutomatica,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.SantandoBoletos)]
            BPO_InclusaoFormalizacaoDigital,
            [IntegracaoAPIVinculado(IntegracaoAPI.SantandoBoletos)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            BPO_NotificaDigital,
            /// <summary>
            /// Neither KapMug step has a link attribute. KapMugInclusaoPropostaV2 is a separate
            /// member with its own value, so code that matches KapMugInclusaoProposta does not
            /// match it.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            KapMugInclusaoProposta,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            KapMugInclusaoPropostaV2,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            ParatiCreateAccount,
            /// <summary>
            /// ParatiCreateProposal carries only PermiteAlterarProcessamentoEmLote, while
            /// ParatiCreateAccount and the three Parati steps after it carry both flags. No Parati
            /// step has a link attribute.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            ParatiCreateProposal,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            ParatiAssinaCCB,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            ParatiConsultaProposta,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            ParatiAtualizacaoCadastral,
            /// <summary>
            /// FuncaoFGTSAPIInclusaoProposta and CartosCriarProposta carry both flags and no link.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            FuncaoFGTSAPIInclusaoProposta,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            CartosCriarProposta,
            /// <summary>
            /// VellevikInclusaoProposta is linked to IntegracaoAPI.Livecas. The link value is set
            /// per member and need not share the member's prefix, so grouping steps by
            /// IntegracaoAPI has to read the attribute rather than the name.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            [IntegracaoAPIVinculado(IntegracaoAPI.Livecas)]
            VellevikInclusaoProposta,
            /// <summary>
            /// All five KardBank steps carry both flags and the same IntegracaoAPI.KardBank link;
            /// only the order in which the attributes are written varies.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.KardBank)]
            KardBank_APIFormalizacao,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.KardBank)]
            KardBank_APICriarConta,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.KardBank)]
            KardBank_APIAutorizacaoConsultaSaldo,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.KardBank)]
            KardBank_UploadDocumentosAuxBR,
            [IntegracaoAPIVinculado(IntegracaoAPI.KardBank)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            KardBank_RecalculoAuxilioBrasil,
            /// <summary>
            /// The QiTech steps in this block link to IntegracaoAPI.Qitech, as do the later
            /// QiTech_AnaliseDeCreditoPF, QiTech_AnaliseDeCreditoPJ, QiTech_DownloadFormalizacao
            /// and QiTech_DownloadComprovanteAverbacao.
            /// </summary>
            [IntegracaoAPIVinculado(IntegracaoAPI.Qitech)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            QiTech_IncluirProposta,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            [IntegracaoAPIVinculado(IntegracaoAPI.Qitech)]
            QiTech_AutorizarPagamento,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Qitech)]
            QiTech_DocumentoAssinado,
            [IntegracaoAPIVinculado(IntegracaoAPI.Qitech)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            QiTech_CriarContaCliente,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Qitech)]
            QiTech_AtualizarDataPagamento,
            [IntegracaoAPIVinculado(IntegracaoAPI.Qitech)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            QiTech_ConsultaAverbacao,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Qitech)]
            QiTech_AtualizardadosCCB,
            /// <summary>
            /// QiTech_AtualizarToken is the one step in this QiTech block without
            /// PermiteAlterarProcessamentoEmLote.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Qitech)]
            QiTech_AtualizarToken,
            /// <summary>
            /// The three QiSign steps share IntegracaoAPI.QiSign and both flags.
            /// QiSignCancelarFormalizacao adds a cancel step that the Unico, HivePlace and
            /// PartnerOne formalization pairs do not have.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.QiSign)]
            QiSignFormalizacao,
            [IntegracaoAPIVinculado(IntegracaoAPI.QiSign)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            QiSignDownloadFormalizacao,
            [IntegracaoAPIVinculado(IntegracaoAPI.QiSign)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            QiSignCancelarFormalizacao,
            /// <summary>
            /// UnicoFormalizacao and UnicoDownloadFormalizacao link to IntegracaoAPI.UnicoFacial,
            /// as do UnicoCreateProcess and UnicoGetProcess much further down, so the four Unico
            /// steps do not have consecutive values.
            /// </summary>
            [IntegracaoAPIVinculado(IntegracaoAPI.UnicoFacial)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            UnicoFormalizacao,
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.UnicoFacial)]
            [PermiteAlterarProcessamentoEmLote]
            UnicoDownloadFormalizacao,
            /// <summary>
            /// Both HivePlace steps link to IntegracaoAPI.HivePlace and carry both flags.
            /// </summary>
            [IntegracaoAPIVinculado(IntegracaoAPI.HivePlace)]
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            HivePlaceFormalizacao,
            [PermiteAlterarProcessamentoEmLote]
            [IntegracaoAPIVinculado(IntegracaoAPI.HivePlace)]
            [PermiteAlterarRetornoDeFluxo]
            HivePlaceDownloadFormalizacao,
            /// <summary>
            /// The four LanlaLor steps from here to LanlaLorCancelarTransferEspecial have no link.
            /// LanlaLorEstornarContrato among them carries only PermiteAlterarProcessamentoEmLote.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorWebHookStatusProposta,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorScriptAprovacao,
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorEstornarContrato,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorCancelarTransferEspecial,
            /// <summary>
            /// From J17CriarOperacaoFGTS to the last member, every member has both a DefaultValue
            /// code and a Description. Every J17 step, including the later J17ImportarOperacao,
            /// J17LiberacaoCliente and the _CLT steps, links to IntegracaoAPI.J17Operacoes, carries
            /// both flags and has a code beginning with J17.
            /// </summary>
            [DefaultValue("J17CRIAROPEFGTS")]
            [Description(@"J17 - Criar operação FGTS")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            J17CriarOperacaoFGTS,
            [DefaultValue("J17ANEXDOCOPER")]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"J17 - Anexar documentos à operação")]
            J17AnexarDocumentosOperacao,
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            [DefaultValue("J17ANEXCONTROPER")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"J17 - Anexar contrato à operação")]
            J17AnexarContratoOperacao,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            [DefaultValue("J17PGTOOPER")]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            [Description(@"J17 - Pagamento de Operação")]
            J17PagamentoOperacao,
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("J17DWNPGTO")]
            [Description(@"J17 - Download comprovante Pagamento")]
            J17DownloadComprovantePagamento,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            [Description(@"J17 - Consulta Erro Pagamento")]
            [DefaultValue("J17ERROPGTO")]
            J17ConsultaErroPagamento,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            [Description(@"J17 - Solicita Averbação Operação")]
            [DefaultValue("J17AVERBOPER")]
            J17SolicitaAverbacaoOperacao,
            /// <summary>
            /// The two Cabure contract steps and the three Cabure_ insurance and notification steps
            /// further down all link to IntegracaoAPI.Cabure and carry both flags, and all five
            /// codes begin with CABURE.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Cabure)]
            [Description(@"Caburé - Criar contrato")]
            [DefaultValue("CABURECRIAROPER")]
            CabureCriarContrato,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            [IntegracaoAPIVinculado(IntegracaoAPI.Cabure)]
            [Description(@"Caburé - Cancelar contrato")]
            [DefaultValue("CABURECANCOPER")]
            CabureCancelarContrato,
            /// <summary>
            /// The WS LanlaLor FGTS steps have no IntegracaoAPIVinculado, unlike most of the
            /// partner steps that follow. Their codes share the WSBKSFGTS_ prefix.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"WS LanlaLor FGTS - Incluir Proposta")]
            [DefaultValue("WSBKSFGTS_INCPROP")]
            WsLanlaLorFGTS_IncluirProposta,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"WS LanlaLor FGTS - Download Comprovante Pgto")]
            [DefaultValue("WSBKSFGTS_DWNPGTO")]
            WsLanlaLorFGTS_DownloadComprovante,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"WS LanlaLor FGTS - Reprovação proposta")]
            [DefaultValue("WSBKSFGTS_REPPGTO")]
            WsLanlaLorFGTS_ReprovarProposta,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"WS LanlaLor FGTS - Atualizar dados bancarios")]
            [DefaultValue("WSBKSFGTS_ALTDDBANC")]
            WsLanlaLorFGTS_AtualizarDadosBancarios,
            /// <summary>
            /// LanlaLorValidaPropostaIntegrada sits between WsLanlaLorFGTS members, but its code
            /// lacks the WSBKSFGTS_ prefix and its description starts with LanlaLor, so a prefix
            /// check on the code leaves it out of that group.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"LanlaLor - Valida Proposta Integrada")]
            [DefaultValue("VALINTPROP")]
            LanlaLorValidaPropostaIntegrada,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"WS LanlaLor FGTS - Aprovar Proposta")]
            [DefaultValue("WSBKSFGTS_APRPROP")]
            WsLanlaLorFGTS_AprovarPropostaFGTS,
            /// <summary>
            /// Besides NaoDefinido, LanlaLorValidarCheckListDocsObrigatorios is the only member
            /// with neither PermiteAlterarProcessamentoEmLote nor PermiteAlterarRetornoDeFluxo. It
            /// also has no link; only its code and description are set.
            /// </summary>
            [Description(@"LanlaLor - Validar CheckList de Documentos Obrigatórios")]
            [DefaultValue("BKSVALIDARDOCSOBRIG")]
            LanlaLorValidarCheckListDocsObrigatorios,
            /// <summary>
            /// Although the name starts with Lanlalor, this step is linked to
            /// IntegracaoAPI.PartnerOne, the same integration as the two PartnerOne steps below.
            /// </summary>
            [IntegracaoAPIVinculado(IntegracaoAPI.PartnerOne)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"Lanlalor - Decide Autenticação Formalização")]
            [DefaultValue("BKSDECIDETPFORMALIZ")]
            LanlalorValidaAutenticacaoFormalizacao,
            [PermiteAlterarProcessamentoEmLote]
            [IntegracaoAPIVinculado(IntegracaoAPI.PartnerOne)]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"PartnerOne - Formalização")]
            [DefaultValue("POFORMALIZACAO")]
            PartnerOneFormalizacao,
            [IntegracaoAPIVinculado(IntegracaoAPI.PartnerOne)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"PartnerOne - Download Formalização")]
            [DefaultValue("PODOWNFORMALIZ")]
            PartnerOneDownloadFormalizacao,
            /// <summary>
            /// The five Peak steps link to IntegracaoAPI.PeakConsig and use PEAK codes. The Peak2
            /// steps further down use the same link but PK2 codes, so only the code or name tells
            /// the two sets apart.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            [IntegracaoAPIVinculado(IntegracaoAPI.PeakConsig)]
            [Description(@"Peak - Criar operação FGTS")]
            [DefaultValue("PEAKCRIAROPEFGTS")]
            PeakCriarOperacaoFGTS,
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            [IntegracaoAPIVinculado(IntegracaoAPI.PeakConsig)]
            [Description(@"Peak - Anexar documentos à operação")]
            [DefaultValue("PEAKANEXDOCOPER")]
            PeakAnexarDocumentosOperacao,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.PeakConsig)]
            [Description(@"Peak - Envio contrato assinado")]
            [DefaultValue("PEAKCCBASSINADA")]
            PeakEnvioContratoAssinado,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.PeakConsig)]
            [Description(@"Peak - Reenvio averbacao")]
            [DefaultValue("PEAKREENVAVERB")]
            PeakReenvioAverbacao,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.PeakConsig)]
            [Description(@"Peak - Atualizar dados bancarios")]
            [DefaultValue("PEAKATUDADOSBANC")]
            PeakAtualizarDadosBancarios,
            /// <summary>
            /// WsLanlaLorFGTS_ConsultarProposta uses the WSBKSFGTS_ prefix but is declared after
            /// the Peak steps, so the WS LanlaLor FGTS steps do not form one run of values.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"WS LanlaLor FGTS - Consultar Proposta")]
            [DefaultValue("WSBKSFGTS_CNSPROP")]
            WsLanlaLorFGTS_ConsultarProposta,
            /// <summary>
            /// ViaCapEmissaoTituloCapitalizacao carries PermiteAlterarProcessamentoEmLote but not
            /// PermiteAlterarRetornoDeFluxo, and it has no link attribute.
            /// </summary>
            [DefaultValue("VIACAPEMISSTITULOCAPITAL")]
            [PermiteAlterarProcessamentoEmLote]
            [Description(@"ViaCap - Emissão de Título de Capitalização")]
            ViaCapEmissaoTituloCapitalizacao,
            /// <summary>
            /// LanlaLor_EmissaoKitDocumentos puts an underscore after the prefix, and the later
            /// Lanlalor_EmissaoKitComprovante uses a lower-case l. Enum names are case-sensitive,
            /// so Enum.Parse without ignoreCase needs each exact spelling.
            /// </summary>
            [DefaultValue("EMISSAOKITDOCS")]
            [Description(@"LanlaLor - Emissão de kit de documentos")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            LanlaLor_EmissaoKitDocumentos,
            /// <summary>
            /// SafeNotaEmitirNotaFiscal carries both flags but no link, whereas RbmImportarOperacao
            /// below links to IntegracaoAPI.RBMConsig.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("SNEMITIRNF")]
            [Description(@"SafeNota - Emitir Nota Fiscal")]
            SafeNotaEmitirNotaFiscal,
            [DefaultValue("RBMIMPORTAROPERACAO")]
            [Description(@"RBM - Importar Operação")]
            [IntegracaoAPIVinculado(IntegracaoAPI.RBMConsig)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            RbmImportarOperacao,
            /// <summary>
            /// All nine Uy3 steps link to IntegracaoAPI.UY3Simplifica, carry both flags and have
            /// UY3 codes. The Unico steps and LanlaLorPagamentoProposta fall between them, so their
            /// values are not consecutive.
            /// </summary>
            [DefaultValue("UY3EMITIRCCB")]
            [Description(@"UY3 - Emitir CCB")]
            [IntegracaoAPIVinculado(IntegracaoAPI.UY3Simplifica)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            Uy3EmitirCCB,
            [DefaultValue("UY3AUTORIZARDESEM")]
            [IntegracaoAPIVinculado(IntegracaoAPI.UY3Simplifica)]
            [PermiteAlterarProcessamentoEmLote]
            [Description(@"UY3 - Autorizar Desembolso")]
            [PermiteAlterarRetornoDeFluxo]
            Uy3AutorizarDesembolso,
            [DefaultValue("UY3CONSULTADOCS")]
            [IntegracaoAPIVinculado(IntegracaoAPI.UY3Simplifica)]
            [Description(@"UY3 - Obter Documentos da Operação")]
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            Uy3ConsultarDocumentosProposta,
            /// <summary>
            /// UnicoCreateProcess and UnicoGetProcess use the same UnicoFacial link as the earlier
            /// Unico formalization pair but carry their own UNICO codes.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.UnicoFacial)]
            [Description(@"Unico - Create Process")]
            [DefaultValue("UNICOCREATEPROCESS")]
            UnicoCreateProcess,
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.UnicoFacial)]
            [DefaultValue("UNICOGETPROCESS")]
            [Description(@"Unico - Get Process")]
            [PermiteAlterarProcessamentoEmLote]
            UnicoGetProcess,
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.UY3Simplifica)]
            [DefaultValue("UY3DOWNCOMPPGTO")]
            [Description(@"UY3 - Consultar Comprovante Pagamento")]
            [PermiteAlterarProcessamentoEmLote]
            Uy3ConsultarComprovantePagamento,
            [DefaultValue("UY3NOVAFORMALIZ")]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"UY3 - Nova Formalização")]
            [IntegracaoAPIVinculado(IntegracaoAPI.UY3Simplifica)]
            [PermiteAlterarProcessamentoEmLote]
            Uy3SolicitarNovaFormalizacao,
            [DefaultValue("UY3ATUDADOSBANC")]
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            [Description(@"UY3 - Atualizar dados bancários proposta")]
            [IntegracaoAPIVinculado(IntegracaoAPI.UY3Simplifica)]
            Uy3AtualizarDadosBancariosProposta,
            [IntegracaoAPIVinculado(IntegracaoAPI.UY3Simplifica)]
            [DefaultValue("UY3REVISMARGEM")]
            [PermiteAlterarRetornoDeFluxo]
            [PermiteAlterarProcessamentoEmLote]
            [Description(@"UY3 - Revisão de Margem")]
            Uy3RevisaoDeMargem,
            [DefaultValue("UY3REVISCOMPLI")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"UY3 - Revisão de Compliance")]
            [IntegracaoAPIVinculado(IntegracaoAPI.UY3Simplifica)]
            Uy3RevisaoDeCompliance,
            /// <summary>
            /// LanlaLorPagamentoProposta carries only the batch flag, so it cannot send the flow
            /// back.
            /// </summary>
            [Description(@"LanlaLor - Pagamento Proposta")]
            [DefaultValue("BKSPGTOOPER")]
            [PermiteAlterarProcessamentoEmLote]
            LanlaLorPagamentoProposta,
            [DefaultValue("UY3APRFORMALIZ")]
            [Description(@"UY3 - Aprovar Formalização")]
            [IntegracaoAPIVinculado(IntegracaoAPI.UY3Simplifica)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            Uy3AprovarFormalizacao,
            /// <summary>
            /// NeurotechConsultarDadosCliente links to IntegracaoAPI.Neurotech and carries both
            /// flags.
            /// </summary>
            [DefaultValue("NEUROCNSCLI")]
            [Description(@"Neurotech - Consultar dados Cliente")]
            [IntegracaoAPIVinculado(IntegracaoAPI.Neurotech)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            NeurotechConsultarDadosCliente,
            /// <summary>
            /// Peak2_AutorizarPagamento and Peak2_RecalculoPorDesembolso are declared well below
            /// this run, so the seven Peak2 steps do not have consecutive values, although all
            /// share the PeakConsig link.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.PeakConsig)]
            [DefaultValue("PK2EMITIRCCB")]
            [Description(@"Peak2 - Emitir CCB")]
            Peak2_EmitirCCB,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.PeakConsig)]
            [DefaultValue("PK2ANEXDOCOPER")]
            [Description(@"Peak2 - Anexar documentos à operação")]
            Peak2_AnexarDocumentosOperacao,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.PeakConsig)]
            [DefaultValue("PK2CCBASSINADA")]
            [Description(@"Peak2 - Envio contrato assinado")]
            Peak2_EnvioContratoAssinado,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.PeakConsig)]
            [DefaultValue("PK2ATUDADOSBANC")]
            [Description(@"Peak2 - Atualizar dados bancarios")]
            Peak2_AtualizarDadosBancarios,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.PeakConsig)]
            [DefaultValue("PK2CANCONTRATO")]
            [Description(@"Peak2 - Cancelar Contrato")]
            Peak2_CancelarContrato,
            /// <summary>
            /// LanlaLor_AtualizarDadosPagamentoTransfer carries both flags and no link, and its
            /// code ATUPGTOTRANSFER has no partner prefix.
            /// </summary>
            [DefaultValue("ATUPGTOTRANSFER")]
            [Description(@"LanlaLor - Atualizar Dados Pgto Transfer")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            LanlaLor_AtualizarDadosPagamentoTransfer,
            /// <summary>
            /// The six Hbi steps link to IntegracaoAPI.Hbi, carry both flags and use HBI codes.
            /// </summary>
            [DefaultValue("HBIINCPROP")]
            [Description(@"HBI - Incluir proposta")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Hbi)]
            Hbi_IncluirProposta,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Hbi)]
            [DefaultValue("HBIADDDOCS")]
            [Description(@"HBI - Anexar documentos")]
            Hbi_AnexarDocumentos,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Hbi)]
            [DefaultValue("HBIATUDADOSBANC")]
            [Description(@"HBI - Atualizar dados bancários")]
            Hbi_AtualizarDadosBancarios,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Hbi)]
            [DefaultValue("HBIDOWNLOADCCB")]
            [Description(@"HBI - Download CCB")]
            Hbi_DownloadCCB,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Hbi)]
            [DefaultValue("HBIEXPBACK")]
            [Description(@"HBI - Exportar backoffice")]
            Hbi_ExportarBackoffice,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Hbi)]
            [DefaultValue("HBICANCOPE")]
            [Description(@"HBI - Cancelar contrato")]
            Hbi_CancelarContrato,
            /// <summary>
            /// LanlaLorReservaMargem and LanlaLorConsultarProtocoloFGTS use the same {0}
            /// placeholder form as LanlaLorAverbacaoAutomatica and carry both flags; neither has a
            /// link.
            /// </summary>
            [DefaultValue("RESERVAMARGEM")]
            [Description(@"{0} - Reserva Margem")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorReservaMargem,
            [Description(@"{0} - Consultar Protocolo FGTS")]
            [DefaultValue("CONSPROTOCOLOFGTS")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorConsultarProtocoloFGTS,
            /// <summary>
            /// The Web Api Averbação IXTEREN steps are linked to
            /// IntegracaoAPI.IXTERENAverbacaoWebAPI. Their codes share the AVBBKS prefix.
            /// </summary>
            [Description(@"Web Api Averbação IXTEREN - Consulta de Margem")]
            [DefaultValue("AVBBKSCNSMRG")]
            [IntegracaoAPIVinculado(IntegracaoAPI.IXTERENAverbacaoWebAPI)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            APIAverbacaoIXTERENConsultaMargem,
            [Description(@"Web Api Averbação IXTEREN - Cancelamento de Operação")]
            [DefaultValue("AVBBKSCANCOPE")]
            [IntegracaoAPIVinculado(IntegracaoAPI.IXTERENAverbacaoWebAPI)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            APIAverbacaoIXTERENCancelarContrato,
            [Description(@"Web Api Averbação IXTEREN - Inclusão de Reserva de Margem")]
            [DefaultValue("AVBBKSINCMRG")]
            [IntegracaoAPIVinculado(IntegracaoAPI.IXTERENAverbacaoWebAPI)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            APIAverbacaoIXTERENInclusaoMargem,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"Web Api Averbação IXTEREN - Efetivação de Reserva de Margem")]
            [DefaultValue("AVBBKSEFTMRG")]
            [IntegracaoAPIVinculado(IntegracaoAPI.IXTERENAverbacaoWebAPI)]
            APIAverbacaoIXTERENEfetivacaoMargem,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"Web Api Averbação IXTEREN - Inclusão de Operação")]
            [DefaultValue("AVBBKSINCOPE")]
            [IntegracaoAPIVinculado(IntegracaoAPI.IXTERENAverbacaoWebAPI)]
            APIAverbacaoIXTERENIncluirOperacao,
            /// <summary>
            /// J17ImportarOperacao and J17LiberacaoCliente join the J17Operacoes steps declared
            /// from J17CriarOperacaoFGTS on, with the same link and both flags.
            /// </summary>
            [Description(@"J17 - Importar Operação")]
            [DefaultValue("J17IMPORTAROPERACAO")]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            J17ImportarOperacao,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"J17 - Solicitar Pagamento Cliente")]
            [DefaultValue("J17LIBERACAOCLIENTE")]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            J17LiberacaoCliente,
            /// <summary>
            /// Lanlalor_EmissaoKitComprovante has a {0} description, both flags and no link, like
            /// the other LanlaLor steps whose descriptions hold a placeholder.
            /// </summary>
            [Description(@"{0} - Emissão de Comprovantes")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("EMISSAOKITCOMPR")]
            Lanlalor_EmissaoKitComprovante,
            /// <summary>
            /// APIAverbacaoIXTERENDownloadAverbacao is declared apart from the other
            /// APIAverbacaoIXTEREN steps, yet it has the same IXTERENAverbacaoWebAPI link and an
            /// AVBBKS code.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.IXTERENAverbacaoWebAPI)]
            [DefaultValue("AVBBKSDOWAVER")]
            [Description(@"Web Api Averbação IXTEREN - Download Averbacao")]
            APIAverbacaoIXTERENDownloadAverbacao,
            /// <summary>
            /// APICredilink_ConsultaDadosPessoais links to IntegracaoAPI.Credilink and carries both
            /// flags.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Credilink)]
            [DefaultValue("CREDILINKCNSDP")]
            [Description(@"Web Api Credilink - Consulta Dados Pessoais")]
            APICredilink_ConsultaDadosPessoais,
            /// <summary>
            /// The two BancoPaulista steps have BPLT codes and both flags, but no link attribute.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("BPLTCREDITMANAGER")]
            [Description(@"Banco Paulista - Credit Manager")]
            BancoPaulista_CreditManager,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("BPLTINCDOCS")]
            [Description(@"Banco Paulista - Enviar Documentos")]
            BancoPaulista_EnviarDocumentos,
            /// <summary>
            /// QiTech_AnaliseDeCreditoPF and QiTech_AnaliseDeCreditoPJ differ only by the final
            /// suffix in both name and code, and both link to IntegracaoAPI.Qitech.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("QITECHCNSANCREDPF")]
            [Description(@"QiTech - Análise de Crédito (Pessoa Física)")]
            [IntegracaoAPIVinculado(IntegracaoAPI.Qitech)]
            QiTech_AnaliseDeCreditoPF,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("QITECHCNSANCREDPJ")]
            [Description(@"QiTech - Análise de Crédito (Pessoa Jurídica)")]
            [IntegracaoAPIVinculado(IntegracaoAPI.Qitech)]
            QiTech_AnaliseDeCreditoPJ,
            /// <summary>
            /// The CelCoin steps are spelled CelCoin_ or Celcoin_ in their names, yet all link to
            /// IntegracaoAPI.CelCoin, carry both flags and have codes beginning with CELCOIN. A
            /// case-sensitive comparison of names would split them into two groups.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.CelCoin)]
            [DefaultValue("CELCOININCPROP")]
            [Description(@"CelCoin - Incluir proposta (Crédito Trabalhador)")]
            CelCoin_IncluirProposta,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.CelCoin)]
            [DefaultValue("CELCOINEMICCB")]
            [Description(@"CelCoin - Solicitar Emissão de CCB (Crédito Pessoal)")]
            CelCoin_EmissaoCCB,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.CelCoin)]
            [DefaultValue("CELCOINDWNLDCCB")]
            [Description(@"CelCoin - Consultar contrato assinado (Crédito Pessoal)")]
            CelCoin_DownloadCCB_PF,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.CelCoin)]
            [DefaultValue("CELCOINOTPGTO")]
            [Description(@"CelCoin - Consulta pagamento e aprova (Crédito Pessoal)")]
            CelCoin_NotificaDesembolso_PF,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.CelCoin)]
            [DefaultValue("CELCOINPOSPGTO")]
            [Description(@"CelCoin - Consulta comprovante pagamento (Crédito Pessoal)")]
            CelCoin_ConsultaComprovantePagamento_PF,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Cabure)]
            [DefaultValue("CABUREINCSEGURO")]
            [Description(@"Caburé - Incluir Proposta de Seguro")]
            Cabure_IncluirSeguro,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Cabure)]
            [DefaultValue("CABUREDELSEGURO")]
            [Description(@"Caburé - Cancelar Apólice de Seguro")]
            Cabure_CancelarApolice,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Cabure)]
            [DefaultValue("CABUREENVNOTFORM")]
            [Description(@"Caburé - Enviar Notificação de Formalização")]
            Cabure_EnviarNotificacaoFormalizacao,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.CelCoin)]
            [DefaultValue("CELCOINSOLPGTO")]
            [Description(@"CelCoin - Solicita pagamento (Crédito Privado)")]
            CelCoin_Solicita_Desembolso_CLT,
            /// <summary>
            /// CELCOINDWNLDCCB_CLT extends the code of CelCoin_DownloadCCB_PF by a suffix. A
            /// StartsWith or Contains match on CELCOINDWNLDCCB finds both, while an exact
            /// comparison tells them apart.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.CelCoin)]
            [DefaultValue("CELCOINDWNLDCCB_CLT")]
            [Description(@"CelCoin - Consultar contrato assinado (Crédito Trabalhador)")]
            CelCoin_DownloadCCB_CLT,
            /// <summary>
            /// The _CLT J17 steps keep the J17Operacoes link. Among their codes, only J17SIMULARCLT
            /// carries a CLT marker.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("J17BUSCARTERMOS")]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            [Description(@"J17 - Buscar Termos (CLT)")]
            J17BuscarTermos_CLT,
            [DefaultValue("J17EMITIRCCB")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            [Description(@"J17 - Criar Proposta e Emitir CCB (CLT)")]
            J17EmitirCCB_CLT,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            [Description(@"J17 - Atualizar Dados Bancários (CLT)")]
            [DefaultValue("J17ATUDADOSBANC")]
            J17AtualizarDadosBancarios_CLT,
            /// <summary>
            /// QiTech_DownloadFormalizacao carries both flags and the Qitech link, and its code
            /// starts with QITECH like the credit analysis steps.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Qitech)]
            [DefaultValue("QITECHDOCSFORMALIZ")]
            [Description(@"QiTech - Baixar Documentos Formalização")]
            QiTech_DownloadFormalizacao,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.CelCoin)]
            [DefaultValue("CELCOINVULKAN")]
            [Description(@"Celcoin - Motor de credito Vulkan")]
            Celcoin_Motor_Credito,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.CelCoin)]
            [DefaultValue("CELCOINATUDADOSBANC")]
            [Description(@"Celcoin - Atualização dados bancários")]
            Celcoin_AtualizacaoDadosBancarios,
            /// <summary>
            /// This step's name has no API prefix, but it is linked to
            /// IntegracaoAPI.IXTERENAverbacaoWebAPI and uses an AVBBKS code like that group.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.IXTERENAverbacaoWebAPI)]
            [DefaultValue("AVBBKSIMPAVB")]
            [Description(@"Web Api Averbação IXTEREN - Importar Comprovante Averbacao Proposta")]
            ImportarComprovanteAverbacaoProposta,
            /// <summary>
            /// HeadInvest_MotorCredito has no link attribute, unlike Celcoin_Motor_Credito above
            /// it, which links to IntegracaoAPI.CelCoin.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("HDINVSTMOTCRED")]
            [Description(@"HeadInvest - Motor de Crédito")]
            HeadInvest_MotorCredito,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.CelCoin)]
            [DefaultValue("CELCOINGUARDIAN")]
            [Description(@"Celcoin - Envio para Guardian")]
            Celcoin_Envio_Guardian,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.PeakConsig)]
            [Description(@"Peak2 - Autorizar Pagamento")]
            [DefaultValue("PK2AUTPGTO")]
            Peak2_AutorizarPagamento,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.CelCoin)]
            [DefaultValue("CELCOINCANCELSOL")]
            [Description(@"Celcoin - Cancelar Solicitação")]
            Celcoin_CancelarSolicitacao,
            /// <summary>
            /// The two Solvera steps, Motor_Credito_CLT_Solvera and Validacao_Pagamento_Solvera,
            /// put the partner at the end of the name, carry no link and use SOLVERA codes.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("SOLVERAMOTCREDCLT")]
            [Description(@"Solvera - Motor de Crédito CLT")]
            Motor_Credito_CLT_Solvera,
            /// <summary>
            /// This step's code begins with AVBBKS, but its link is IntegracaoAPI.APIBancarizador
            /// rather than IXTERENAverbacaoWebAPI.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.APIBancarizador)]
            [DefaultValue("AVBBKSALTDADBANC")]
            [Description(@"Web Api Bancarizador - Alterar Dados Bancarios")]
            ApiBancarizadorAlterarDadosBancarios,
            /// <summary>
            /// LanlaLorRecalculoLiberacao has a {0} description and both flags, and its code
            /// RECALCLIBERAC has no partner prefix.
            /// </summary>
            [DefaultValue("RECALCLIBERAC")]
            [Description(@"{0} - Recálculo Liberação")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            LanlaLorRecalculoLiberacao,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("SOLVERAVALPGTO")]
            [Description(@"Solvera - Validacao Pagamento")]
            Validacao_Pagamento_Solvera,
            /// <summary>
            /// BKSMOTORCRED shares the BKS code prefix with
            /// LanlaLorValidarCheckListDocsObrigatorios, LanlalorValidaAutenticacaoFormalizacao and
            /// LanlaLorPagamentoProposta. Of those, only LanlalorValidaAutenticacaoFormalizacao has
            /// a link.
            /// </summary>
            [DefaultValue("BKSMOTORCRED")]
            [Description(@"LanlaLor - Motor de Crédito")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            LanlaLor_MotorDeCredito,
            /// <summary>
            /// CaixaFGTS_LiquidacaoReserva carries both flags and no link, and its code is
            /// FGTSLIQUID.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("FGTSLIQUID")]
            [Description(@"FGTS - Liquidação de Reserva")]
            CaixaFGTS_LiquidacaoReserva,
            /// <summary>
            /// From J17CriarOperacaoFGTS onward, QiTech_DownloadComprovanteAverbacao is the one
            /// member that carries PermiteAlterarRetornoDeFluxo without
            /// PermiteAlterarProcessamentoEmLote.
            /// </summary>
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.Qitech)]
            [DefaultValue("QITECHCOMPAVB")]
            [Description(@"QiTech - Download Comprovante Averbação")]
            QiTech_DownloadComprovanteAverbacao,
            /// <summary>
            /// J17GerarLinkMagico_CLT and the four J17 _CLT steps after it all carry both flags and
            /// the J17Operacoes link.
            /// </summary>
            [DefaultValue("J17GERARLINK")]
            [Description(@"J17 - Gerar Link Mágico (CLT)")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            J17GerarLinkMagico_CLT,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("J17ASSINARTERMOS")]
            [Description(@"J17 - Assinar Termos (CLT)")]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            J17AssinarTermos_CLT,
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [DefaultValue("J17DADOSTOMADOR")]
            [Description(@"J17 - Enviar Dados do Tomador (CLT)")]
            J17EnviarDadosTomador_CLT,
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [Description(@"J17 - Simular (CLT)")]
            [DefaultValue("J17SIMULARCLT")]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            J17GerarSimulacao_CLT,
            [DefaultValue("J17DADOSPPE")]
            [Description(@"J17 - Enviar Dados PPE (CLT)")]
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.J17Operacoes)]
            J17EnviarDadosPPE_CLT,
            /// <summary>
            /// Peak2_RecalculoPorDesembolso is the last member and so has the highest value. A step
            /// appended after it leaves every existing value unchanged, while one inserted anywhere
            /// above shifts the value of this member and of every member after the insertion point.
            /// </summary>
            [PermiteAlterarProcessamentoEmLote]
            [PermiteAlterarRetornoDeFluxo]
            [IntegracaoAPIVinculado(IntegracaoAPI.PeakConsig)]
            [Description(@"Peak - Recalculo por Desembolso")]
            [DefaultValue("PK2RECDESEMB")]
            Peak2_RecalculoPorDesembolso,
        }

        #endregion
    }
}
