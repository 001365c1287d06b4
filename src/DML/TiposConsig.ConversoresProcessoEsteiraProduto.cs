/*
 * Converts pipeline process values (ProcessoEsteira) into short uppercase codes and into readable
 * labels, and converts product types (TipoProduto) to and from the integers 1 to 7. Each method
 * tests its argument against a fixed chain of equality checks and returns the first match. Values
 * with no branch fall back as follows: process codes use the ToDefaultValue extension, labels use
 * the ToDescription extension, and the product conversions use NaoDefinido or 0. Apart from
 * reading Sigla.NomeSistema for labels, the methods share no state, so they can be called in any
 * order.
 */
using IXTEREN.Clientes;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Consig.DML
{
    public static partial class TiposConsig
    {
        /// <summary>
        /// Returns the short code for a process by comparing pProcesso with each listed member in
        /// turn and taking the first equal one; for example, LanlaLorRecalculoMargem yields
        /// "RECALCMARGEM". A member without its own branch gets the non-empty ToDefaultValue text,
        /// and otherwise the empty string, never null. The codes are literals, not built from
        /// member names, so renaming a member leaves its code unchanged, while editing a literal
        /// changes what every caller receives.
        /// </summary>
        public static string ConverterProcessoEsteira(ProcessoEsteira pProcesso)
        {
            // Starts empty so that a value matched by no branch and with no usable default comes
            // back as string.Empty; callers should test for empty rather than null.
            string vResult = string.Empty;

            // The comparisons are plain enum equality, so if two members ever shared one
            // underlying number, the earlier branch here would win for both.
            if (pProcesso == ProcessoEsteira.LanlaLorPropostaCadastro)
            {
                // Codes are upper case with no spaces or separators and abbreviate the member
                // name, as PropostaCadastro becomes "PROPCAD" and PropostaReprovada becomes
                // "PROPREP".
                vResult = "PROPCAD";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorPropostaReprovada)
            {
                vResult = "PROPREP";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorClienteDadosCadastrais)
            {
                vResult = "DADOSCADASTRAIS";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorPropostaAprovaAutomatico)
            {
                vResult = "APRPROPAUT";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorPropostaDadosLiberacao)
            {
                vResult = "PROPDADOSLIB";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorPortabilidade_AcionarEsteiraRefinPort)
            {
                // The portability and refin-portability members come in pairs that act on each
                // other's pipeline, and their codes keep the fragments in the member-name order:
                // Portabilidade_AcionarEsteiraRefinPort gives "PORTACIONARFN", while
                // RefinPort_AcionarEsteiraPortabilidade gives "RFNPORTACIONAPORT".
                vResult = "PORTACIONARFN";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorPortabilidade_ReprovarEsteiraRefinPort)
            {
                vResult = "PORTREPRFN";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRefinPort_AcionarEsteiraPortabilidade)
            {
                vResult = "RFNPORTACIONAPORT";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRefinPort_AtualizaParcelasPropostaPortabilidade)
            {
                vResult = "RFNPORTATUPARCSPORT";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorAguardaAprovacaoExterna)
            {
                vResult = "AGUARDAAPREXT";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorAguardaAprovacaoInterna)
            {
                vResult = "AGUARDAAPRINT";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRecalculoPortabilidade_Validacao)
            {
                vResult = "RECALCPORTVALID";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorValidarAlcadaEsteira)
            {
                vResult = "VALIDALCEST";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRecalculoPadrao)
            {
                vResult = "RECALCPADRAO";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRecalculoMargem)
            {
                vResult = "RECALCMARGEM";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorIntegracaoBackOffice)
            {
                vResult = "INTEGRABACKOFFICE";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorGeraNumeroContrato)
            {
                // This code does not follow the member name (GeraNumeroContrato gives
                // "GERANROPER"), so searching for the code string will not lead to the member by
                // name.
                vResult = "GERANROPER";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorValidaTipoFormalizacao)
            {
                vResult = "VALIDATPFORMALIZ";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorImpressaoDocumentos)
            {
                vResult = "IMPDOC";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorAnexarDocumentos)
            {
                vResult = "ANEXARDOCS";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorFormularioAuxilioBrasil)
            {
                vResult = "FORMAUXBR";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorBureauBigData)
            {
                vResult = "BIGDATA";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorFormalizacao)
            {
                vResult = "FORMALIZACAO";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorDownloadFormalizacao)
            {
                vResult = "DOWNLOADFORMALIZACAO";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorAverbacaoAutomatica)
            {
                vResult = "AVERBACAOAUT";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorCancelaAverbacao)
            {
                vResult = "CANCELAAVERBACAO";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorReapresentacaoTED)
            {
                vResult = "REAPRESENTARTED";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorValidaLiberacaoProposta)
            {
                vResult = "VALIDALIBERACAO";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRefinPortValidaLoteAPR)
            {
                vResult = "RFNPORTLOTEAPR";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRefinPortValidaLoteLIB)
            {
                vResult = "RFNPORTLOTELIB";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorAtualizarDadosBancarios)
            {
                vResult = "ATUDADOSBANC";
            }

            else if (pProcesso == ProcessoEsteira.LanlaLorValidarlinhasdigitaveis)
            {
                // The three members from Validarlinhasdigitaveis to AprovarEsteiraViaServico share
                // the "BKS" prefix in their codes, unlike the other LanlaLor members above them.
                vResult = "BKSVALLNHDG";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorExibirMensagem)
            {
                vResult = "BKSMENSAGEM";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorAprovarEsteiraViaServico)
            {
                vResult = "BKSAPRSERVICE";
            }
            else if (pProcesso == ProcessoEsteira.BPOAverbacao)
            {
                // From here on, the member names carry a group prefix (BPO, SAA, WsFuncao,
                // BancoMaxima, KapMug, Parati, KardBank, QiTech and others), and each group's
                // codes repeat a matching fragment, such as "BPO" in this one.
                vResult = "AVERBACAOBPO";
            }
            else if (pProcesso == ProcessoEsteira.BPOAverbacaoAutomatica)
            {
                vResult = "AVERBACAOAUTBPO";
            }
            else if (pProcesso == ProcessoEsteira.BPO_InclusaoFormalizacaoDigital)
            {
                vResult = "BPOINCFORMDIG";
            }
            else if (pProcesso == ProcessoEsteira.BPO_NotificaDigital)
            {
                vResult = "BPONOTIFDIG";
            }
            else if (pProcesso == ProcessoEsteira.SAAAverbacaoEB)
            {
                vResult = "AVERBACAOSAA";
            }
            else if (pProcesso == ProcessoEsteira.SAAAverbacaoSIAPE)
            {
                vResult = "AVERBACAOSIAPE";
            }
            else if (pProcesso == ProcessoEsteira.WsFuncaoCadastro)
            {
                // The WsFuncao and BancoMaximaAPI codes both end in "BCOMAXIMA", so that suffix
                // alone does not separate the groups. The leading part does: CAD, APR, REP, GED
                // and CNSPROP for one group, and CNSCC, PGTOBOLETO, TRANSFINT and ABRIRCC for the
                // other.
                vResult = "CADBCOMAXIMA";
            }
            else if (pProcesso == ProcessoEsteira.WsFuncaoAcionaEsteira)
            {
                vResult = "APRBCOMAXIMA";
            }
            else if (pProcesso == ProcessoEsteira.WsFuncaoReprovaEsteira)
            {
                vResult = "REPBCOMAXIMA";
            }
            else if (pProcesso == ProcessoEsteira.WsFuncaoAnexarDocumentos)
            {
                vResult = "GEDBCOMAXIMA";
            }
            else if (pProcesso == ProcessoEsteira.WsFuncaoConsultaProposta)
            {
                vResult = "CNSPROPBCOMAXIMA";
            }
            else if (pProcesso == ProcessoEsteira.BancoMaximaAPIConsultaContaCorrente)
            {
                vResult = "CNSCCBCOMAXIMA";
            }
            else if (pProcesso == ProcessoEsteira.BancoMaximaAPIPagamentoBoleto)
            {
                vResult = "PGTOBOLETOBCOMAXIMA";
            }
            else if (pProcesso == ProcessoEsteira.BancoMaximaAPITransferenciaInterna)
            {
                vResult = "TRANSFINTBCOMAXIMA";
            }
            else if (pProcesso == ProcessoEsteira.BancoMaximaAPIAbrirContaCorrente)
            {
                vResult = "ABRIRCCBCOMAXIMA";
            }
            else if (pProcesso == ProcessoEsteira.KapMugInclusaoProposta)
            {
                vResult = "KAPMUGINCPROP";
            }
            else if (pProcesso == ProcessoEsteira.KapMugInclusaoPropostaV2)
            {
                // Appending "V2" keeps this code distinct from the first KapMug inclusion code, so
                // the two versions can be told apart by code alone.
                vResult = "KAPMUGINCPROPV2";
            }
            else if (pProcesso == ProcessoEsteira.ParatiCreateAccount)
            {
                vResult = "PARATICREATEACCOUNT";
            }
            else if (pProcesso == ProcessoEsteira.ParatiCreateProposal)
            {
                vResult = "PARATIINCPROP";
            }
            else if (pProcesso == ProcessoEsteira.ParatiAssinaCCB)
            {
                vResult = "PARATIASSCCB";
            }
            else if (pProcesso == ProcessoEsteira.ParatiConsultaProposta)
            {
                vResult = "PARATICNSPROP";
            }
            else if (pProcesso == ProcessoEsteira.ParatiAtualizacaoCadastral)
            {
                vResult = "PARATIATUCAD";
            }
            else if (pProcesso == ProcessoEsteira.FuncaoFGTSAPIInclusaoProposta)
            {
                vResult = "FIFGTSINCPROP";
            }
            else if (pProcesso == ProcessoEsteira.CartosCriarProposta)
            {
                vResult = "CARTOSINCPROP";
            }
            else if (pProcesso == ProcessoEsteira.VellevikInclusaoProposta)
            {
                // This code starts with "LECCA" rather than a fragment of the member name, so, as
                // with the contract-number code above, the member cannot be found from its code by
                // name matching.
                vResult = "LECCAINCPROP";
            }
            else if (pProcesso == ProcessoEsteira.KardBank_APIFormalizacao)
            {
                vResult = "KDBAPIFORMALIZ";
            }
            else if (pProcesso == ProcessoEsteira.KardBank_APICriarConta)
            {
                vResult = "KDBCRIARCONTA";
            }
            else if (pProcesso == ProcessoEsteira.KardBank_APIAutorizacaoConsultaSaldo)
            {
                // KardBank_APIAutorizacaoConsultaSaldo yields "KDBAUTAUXBR". The code follows the
                // Auxílio Brasil wording also used in this member's label, not the member name.
                vResult = "KDBAUTAUXBR";
            }
            else if (pProcesso == ProcessoEsteira.KardBank_UploadDocumentosAuxBR)
            {
                vResult = "KDBUPDOCAUXBR";
            }
            else if (pProcesso == ProcessoEsteira.KardBank_RecalculoAuxilioBrasil)
            {
                vResult = "KDBRECALCAUXBR";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_IncluirProposta)
            {
                vResult = "QITECHINCPROP";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_AutorizarPagamento)
            {
                vResult = "QITECHPGTO";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_DocumentoAssinado)
            {
                vResult = "QITECHDOCASSINADO";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_CriarContaCliente)
            {
                vResult = "QITECHCRIARCONTA";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_AtualizarDataPagamento)
            {
                vResult = "QITECHATUDTPGTO";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_ConsultaAverbacao)
            {
                vResult = "QITECHCNSAVERB";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_AtualizardadosCCB)
            {
                vResult = "QITECHATUALIZARCCB";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_AtualizarToken)
            {
                vResult = "QITECHATUTOKEN";
            }
            else if (pProcesso == ProcessoEsteira.QiSignFormalizacao)
            {
                // The QiSign, Unico and HivePlace groups each have a formalization member and a
                // download-formalization member. Their codes are a short group prefix plus
                // "FORMALIZACAO" or "DOWNFORMALIZ", as in "UNICOFORMALIZACAO" and
                // "UNICODOWNFORMALIZ". QiSign alone also has a cancel code.
                vResult = "QISIGNFORMALIZACAO";
            }
            else if (pProcesso == ProcessoEsteira.QiSignDownloadFormalizacao)
            {
                vResult = "QISIGNDOWNFORMALIZ";
            }
            else if (pProcesso == ProcessoEsteira.QiSignCancelarFormalizacao)
            {
                vResult = "QISIGNCANCFORMALIZ";
            }
            else if (pProcesso == ProcessoEsteira.UnicoFormalizacao)
            {
                vResult = "UNICOFORMALIZACAO";
            }
            else if (pProcesso == ProcessoEsteira.UnicoDownloadFormalizacao)
            {
                vResult = "UNICODOWNFORMALIZ";
            }
            else if (pProcesso == ProcessoEsteira.HivePlaceFormalizacao)
            {
                vResult = "HIVEFORMALIZACAO";
            }
            else if (pProcesso == ProcessoEsteira.HivePlaceDownloadFormalizacao)
            {
                vResult = "HIVEDOWNFORMALIZ";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorWebHookStatusProposta)
            {
                // LanlaLorWebHookStatusProposta gets "WEBHOOKSTATUSPROP". Its label below is also
                // fixed text rather than one built from Sigla.NomeSistema.
                vResult = "WEBHOOKSTATUSPROP";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorScriptAprovacao)
            {
                vResult = "SCRIPTAPROVACAO";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorEstornarContrato)
            {
                vResult = "ESTORNOOPER";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorCancelarTransferEspecial)
            {
                vResult = "CANCELATRANSFER";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRecalculoLiberacao)
            {
                vResult = "RECALCLIBERAC";
            }
            else if (!string.IsNullOrEmpty(pProcesso.ToDefaultValue()))
            {
                // ToDefaultValue is called a second time here rather than reused from the test, so
                // the returned code is this second call's result.
                vResult = pProcesso.ToDefaultValue();
            }

            // The result is one of the literals above, the default-value text, or string.Empty.
            return vResult;
        }

        /// <summary>
        /// Builds a readable label for a process, using the same first-match chain as
        /// ConverterProcessoEsteira. Most LanlaLor members get "{NomeSistema} - text" through
        /// string.Format, so if Sigla.NomeSistema were "ABC", LanlaLorRecalculoPadrao would give
        /// "ABC - Recalculo Padrão". Group members such as BPO, QiTech or Parati get fixed text
        /// without the system name. Members with no branch fall back to the non-empty ToDescription
        /// text, and otherwise to the empty string.
        /// </summary>
        public static string ConverterDescricaoProcessoEsteira(ProcessoEsteira pProcesso)
        {
            // Stays empty unless a branch or the ToDescription fallback sets it, so the method
            // never returns null.
            string vResult = string.Empty;

            if (pProcesso == ProcessoEsteira.LanlaLorPropostaCadastro)
            {
                // If Sigla.NomeSistema is null, string.Format substitutes an empty string, and the
                // label becomes " - Visualizar Proposta" with a leading space.
                vResult = string.Format("{0} - Visualizar Proposta", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorPropostaReprovada)
            {
                vResult = string.Format("{0} - Reprovar Proposta", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorClienteDadosCadastrais)
            {
                vResult = string.Format("{0} - Dados Cadastrais Cliente", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorPropostaAprovaAutomatico)
            {
                vResult = string.Format("{0} - Aprova Proposta", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorPropostaDadosLiberacao)
            {
                vResult = string.Format("{0} - Dados Liberação Proposta", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorPortabilidade_AcionarEsteiraRefinPort)
            {
                // The portability labels add a second dash-separated part naming the flow, so they
                // read "{NomeSistema} - Portabilidade - ..." or "{NomeSistema} - Refin Port -
                // ...".
                vResult = string.Format("{0} - Portabilidade - Aciona Esteira Refin Port", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorPortabilidade_ReprovarEsteiraRefinPort)
            {
                vResult = string.Format("{0} - Portabilidade - Reprovar Esteira Refin Port", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRefinPort_AcionarEsteiraPortabilidade)
            {
                vResult = string.Format("{0} - Refin Port - Aciona Esteira Port", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRefinPort_AtualizaParcelasPropostaPortabilidade)
            {
                vResult = string.Format("{0} - Refin Port - Atualiza Parcelas Portabilidade", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorAguardaAprovacaoExterna)
            {
                vResult = string.Format("{0} - Aguarda Aprovação Externa", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorAguardaAprovacaoInterna)
            {
                vResult = string.Format("{0} - Aguarda Aprovação Interna", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRecalculoPortabilidade_Validacao)
            {
                vResult = string.Format("{0} - Portabilidade - Validação do Recálculo", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorValidarAlcadaEsteira)
            {
                vResult = string.Format("{0} - Validar Alçada Esteira", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRecalculoPadrao)
            {
                vResult = string.Format("{0} - Recalculo Padrão", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRecalculoMargem)
            {
                vResult = string.Format("{0} - Recalculo Margem", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorIntegracaoBackOffice)
            {
                vResult = string.Format("{0} - Integração BackOffice", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorGeraNumeroContrato)
            {
                vResult = string.Format("{0} - Gera Número Contrato", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorValidaTipoFormalizacao)
            {
                vResult = string.Format("{0} - Valida Tipo Formalização", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorImpressaoDocumentos)
            {
                vResult = string.Format("{0} - Impressão de Documentos", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorAnexarDocumentos)
            {
                vResult = string.Format("{0} - Anexar Documentos", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorFormularioAuxilioBrasil)
            {
                vResult = string.Format("{0} - Formulário Auxílio Brasil", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorBureauBigData)
            {
                vResult = string.Format("{0} - Consulta BigData", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorFormalizacao)
            {
                vResult = string.Format("{0} - Formalização", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorDownloadFormalizacao)
            {
                vResult = string.Format("{0} - Download Formalização", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorAverbacaoAutomatica)
            {
                vResult = string.Format("{0} - Averbação Automática", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorConsultarProtocoloFGTS)
            {
                // Unlike the other branches, the format string here is the member's own
                // ToDescription text, and any {0} in it is replaced by Sigla.NomeSistema. Text
                // without a placeholder comes back unchanged, while text with any other brace
                // placeholder or a lone brace makes string.Format throw a FormatException.
                vResult = string.Format(ProcessoEsteira.LanlaLorConsultarProtocoloFGTS.ToDescription(), Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorCancelaAverbacao)
            {
                vResult = string.Format("{0} - Cancelamento de Averbação", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorReapresentacaoTED)
            {
                vResult = string.Format("{0} - Reapresentação TED", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorValidaLiberacaoProposta)
            {
                vResult = string.Format("{0} - Valida Aprovação Proposta", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRefinPortValidaLoteAPR)
            {
                // APR and LIB in these two labels match the "RFNPORTLOTEAPR" and "RFNPORTLOTELIB"
                // codes of ConverterProcessoEsteira.
                vResult = string.Format("{0} - Valida Lote APR", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRefinPortValidaLoteLIB)
            {
                vResult = string.Format("{0} - Valida Lote LIB", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorAtualizarDadosBancarios)
            {
                vResult = string.Format("{0} - Atualizar Dados Bancários", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorValidarlinhasdigitaveis)
            {
                vResult = string.Format("{0} - Validar Linhas Digitáveis", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorExibirMensagem)
            {
                vResult = string.Format("{0} - Mensagem", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorAprovarEsteiraViaServico)
            {
                vResult = string.Format("{0} - Aprovar Proposta via Serviço", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.BPOAverbacao)
            {
                // From the BPO members on, labels are fixed literals with their own group prefix
                // and do not use Sigla.NomeSistema, so changing the system name leaves them as
                // they are.
                vResult = "BPO - Averbação";
            }
            else if (pProcesso == ProcessoEsteira.BPOAverbacaoAutomatica)
            {
                vResult = "BPO - Averbação Automática";
            }
            else if (pProcesso == ProcessoEsteira.BPO_InclusaoFormalizacaoDigital)
            {
                vResult = "BPO - Inclusão Formalização Digital";
            }
            else if (pProcesso == ProcessoEsteira.BPO_NotificaDigital)
            {
                vResult = "BPO - Notifica Digital";
            }
            else if (pProcesso == ProcessoEsteira.SAAAverbacaoEB)
            {
                vResult = "SAA - Averbação EB";
            }
            else if (pProcesso == ProcessoEsteira.SAAAverbacaoSIAPE)
            {
                vResult = "SAA - Averbação SIAPE";
            }
            else if (pProcesso == ProcessoEsteira.WsFuncaoCadastro)
            {
                // The WsFuncao and Banco Máxima groups share the BCOMAXIMA code suffix but have
                // distinct label prefixes, "WS Função" and "Banco Máxima", so the two groups can
                // be told apart by label.
                vResult = "WS Função - Cadastro de Proposta";
            }
            else if (pProcesso == ProcessoEsteira.WsFuncaoAcionaEsteira)
            {
                vResult = "WS Função - Aciona Esteira";
            }
            else if (pProcesso == ProcessoEsteira.WsFuncaoReprovaEsteira)
            {
                vResult = "WS Função - Reprova Proposta";
            }
            else if (pProcesso == ProcessoEsteira.WsFuncaoAnexarDocumentos)
            {
                vResult = "WS Função - Anexar Documentos";
            }
            else if (pProcesso == ProcessoEsteira.WsFuncaoConsultaProposta)
            {
                vResult = "WS Função - Consultar Proposta";
            }
            else if (pProcesso == ProcessoEsteira.BancoMaximaAPIConsultaContaCorrente)
            {
                vResult = "Banco Máxima - API Consultar Conta Corrente";
            }
            else if (pProcesso == ProcessoEsteira.BancoMaximaAPIPagamentoBoleto)
            {
                vResult = "Banco Máxima - API Pagamento Boleto";
            }
            else if (pProcesso == ProcessoEsteira.BancoMaximaAPITransferenciaInterna)
            {
                vResult = "Banco Máxima - API Transferência Interna";
            }
            else if (pProcesso == ProcessoEsteira.BancoMaximaAPIAbrirContaCorrente)
            {
                vResult = "Banco Máxima - API Abrir Conta Corrente";
            }
            else if (pProcesso == ProcessoEsteira.KapMugInclusaoProposta)
            {
                vResult = "KapMug - Inclusão de Proposta";
            }
            else if (pProcesso == ProcessoEsteira.KapMugInclusaoPropostaV2)
            {
                vResult = "KapMug - Inclusão de Proposta V2";
            }
            else if (pProcesso == ProcessoEsteira.ParatiCreateAccount)
            {
                vResult = "Parati - Create Account";
            }
            else if (pProcesso == ProcessoEsteira.ParatiCreateProposal)
            {
                vResult = "Parati - Create Proposal";
            }
            else if (pProcesso == ProcessoEsteira.ParatiAssinaCCB)
            {
                vResult = "Parati - Assina CCB";
            }
            else if (pProcesso == ProcessoEsteira.ParatiConsultaProposta)
            {
                vResult = "Parati - Consulta Proposta";
            }
            else if (pProcesso == ProcessoEsteira.ParatiAtualizacaoCadastral)
            {
                vResult = "Parati - Atualização Cadastral";
            }
            else if (pProcesso == ProcessoEsteira.FuncaoFGTSAPIInclusaoProposta)
            {
                vResult = "FGTS Função - Inclusão de Proposta";
            }
            else if (pProcesso == ProcessoEsteira.CartosCriarProposta)
            {
                vResult = "Cartos - Inclusão de Proposta";
            }
            else if (pProcesso == ProcessoEsteira.VellevikInclusaoProposta)
            {
                vResult = "Vellevik - Inclusão de Proposta";
            }
            else if (pProcesso == ProcessoEsteira.KardBank_APIFormalizacao)
            {
                // The KardBank members are labelled with the short "KDB" prefix, which matches the
                // first three letters of their codes.
                vResult = "KDB - Api Formalização";
            }
            else if (pProcesso == ProcessoEsteira.KardBank_APICriarConta)
            {
                vResult = "KDB - Criar Conta";
            }
            else if (pProcesso == ProcessoEsteira.KardBank_APIAutorizacaoConsultaSaldo)
            {
                vResult = "KDB - Autorização Aux Brasil";
            }
            else if (pProcesso == ProcessoEsteira.KardBank_UploadDocumentosAuxBR)
            {
                vResult = "KDB - Upload Docs Aux Brasil";
            }
            else if (pProcesso == ProcessoEsteira.KardBank_RecalculoAuxilioBrasil)
            {
                vResult = "KDB - Recálculo Aux Brasil";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_IncluirProposta)
            {
                vResult = "QiTech - Incluir Proposta";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_AutorizarPagamento)
            {
                vResult = "QiTech - Autorizar Pagamento";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_DocumentoAssinado)
            {
                // QiTech_DocumentoAssinado is labelled as sending the signed CCB, while its code
                // is "QITECHDOCASSINADO".
                vResult = "QiTech - Enviar CCB Assinada";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_CriarContaCliente)
            {
                vResult = "QiTech - Criar Conta";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_AtualizarDataPagamento)
            {
                vResult = "QiTech - Atualizar Data Pagamento";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_ConsultaAverbacao)
            {
                vResult = "QiTech - Consulta Averbação";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_AtualizardadosCCB)
            {
                vResult = "QiTech - Atualizar Dados CCB";
            }
            else if (pProcesso == ProcessoEsteira.QiTech_AtualizarToken)
            {
                vResult = "QiTech - Atualizar Token";
            }
            else if (pProcesso == ProcessoEsteira.QiSignFormalizacao)
            {
                vResult = "QiSign - Formalização";
            }
            else if (pProcesso == ProcessoEsteira.QiSignDownloadFormalizacao)
            {
                vResult = "QiSign - Download Formalização";
            }
            else if (pProcesso == ProcessoEsteira.QiSignCancelarFormalizacao)
            {
                vResult = "QiSign - Cancelar Formalização";
            }
            else if (pProcesso == ProcessoEsteira.UnicoFormalizacao)
            {
                vResult = "Unico - Formalização";
            }
            else if (pProcesso == ProcessoEsteira.UnicoDownloadFormalizacao)
            {
                vResult = "Unico - Download Formalização";
            }
            else if (pProcesso == ProcessoEsteira.HivePlaceFormalizacao)
            {
                vResult = "HivePlace - Formalização";
            }
            else if (pProcesso == ProcessoEsteira.HivePlaceDownloadFormalizacao)
            {
                vResult = "HivePlace - Download Formalização";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorWebHookStatusProposta)
            {
                // Although this is a LanlaLor member, its label is fixed text without the system
                // name.
                vResult = "WebHook - Status Proposta";
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorScriptAprovacao)
            {
                // The remaining LanlaLor members return to the "{NomeSistema} - text" pattern.
                vResult = string.Format("{0} - Script Aprovação", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorEstornarContrato)
            {
                vResult = string.Format("{0} - Estornar Contrato", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorCancelarTransferEspecial)
            {
                vResult = string.Format("{0} - Cancelar Transfer Original", Sigla.NomeSistema);
            }
            else if (pProcesso == ProcessoEsteira.LanlaLorRecalculoLiberacao)
            {
                vResult = string.Format("{0} - Recalculo Liberação", Sigla.NomeSistema);
            }
            else if (!string.IsNullOrEmpty(pProcesso.ToDescription()))
            {
                // ToDescription is called again rather than cached, so the returned label is this
                // second call's result.
                vResult = pProcesso.ToDescription();
            }

            return vResult;
        }

        /// <summary>
        /// Maps an integer product code to TipoProduto: 1 EmprestimoConsignado, 2 CartaoConsignado,
        /// 3 FGTS, 4 CreditoPessoal, 5 Portabilidade, 6 ClubeBeneficios, 7 CLT. Any other value,
        /// including 0, negatives and 8 or above, yields NaoDefinido instead of throwing. For 1 to
        /// 7 it is the inverse of the TipoProduto overload below, so
        /// ConverterTipoProduto(ConverterTipoProduto(5)) is 5, while 9 goes to NaoDefinido and back
        /// to 0.
        /// </summary>
        public static TipoProduto ConverterTipoProduto(int pTipo)
        {
            // NaoDefinido is the result for any code outside 1 to 7, so callers must check for it
            // rather than expect an exception.
            TipoProduto vResult = TipoProduto.NaoDefinido;

            // The numbers are compared directly rather than cast to the enum, so the result does
            // not depend on the underlying values of the TipoProduto members.
            if (pTipo == 1)
            {
                vResult = TipoProduto.EmprestimoConsignado;
            }
            else if (pTipo == 2)
            {
                vResult = TipoProduto.CartaoConsignado;
            }
            else if (pTipo == 3)
            {
                vResult = TipoProduto.FGTS;
            }
            else if (pTipo == 4)
            {
                vResult = TipoProduto.CreditoPessoal;
            }
            else if (pTipo == 5)
            {
                vResult = TipoProduto.Portabilidade;
            }
            else if (pTipo == 6)
            {
                vResult = TipoProduto.ClubeBeneficios;
            }
            else if (pTipo == 7)
            {
                vResult = TipoProduto.CLT;
            }

            return vResult;
        }

        /// <summary>
        /// Reverses the mapping with the same numbers. NaoDefinido, and any member not listed,
        /// gives 0, which the int overload turns back into NaoDefinido. With an int argument, even
        /// the literal 0, overload resolution picks the int version, because an exact match beats
        /// the conversion of 0 to an enum.
        /// </summary>
        public static int ConverterTipoProduto(TipoProduto pTipo)
        {
            // 0 lies outside the 1 to 7 range, so it marks "no product" and round-trips to
            // NaoDefinido.
            int vResult = 0;

            // Each number here must stay equal to its partner in the int overload above, or the
            // round trip breaks. For example, if FGTS became 8 here, ConverterTipoProduto(8) would
            // still give NaoDefinido.
            if (pTipo == TipoProduto.EmprestimoConsignado)
            {
                vResult = 1;
            }
            else if (pTipo == TipoProduto.CartaoConsignado)
            {
                vResult = 2;
            }
            else if (pTipo == TipoProduto.FGTS)
            {
                vResult = 3;
            }
            else if (pTipo == TipoProduto.CreditoPessoal)
            {
                vResult = 4;
            }
            else if (pTipo == TipoProduto.Portabilidade)
            {
                vResult = 5;
            }
            else if (pTipo == TipoProduto.ClubeBeneficios)
            {
                vResult = 6;
            }
            else if (pTipo == TipoProduto.CLT)
            {
                vResult = 7;
            }

            // The result is 1 to 7 for a listed product and 0 for everything else.
            return vResult;
        }
    }
}
