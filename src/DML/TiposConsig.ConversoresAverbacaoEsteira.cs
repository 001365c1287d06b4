/*
 * Converts between raw integer or short string codes and the SAASituacaoAverbacao,
 * TipoAcaoEsteira, TipoAcaoRetencao and ProcessoEsteira enums through static methods that share no
 * state, so they can be called in any order. Three pairs of overloads map in both directions,
 * while ProcessoEsteira is only parsed from a string. Each parse method starts from the enum's
 * undefined member and overwrites it only on an exact match, so unknown input yields that
 * undefined member rather than an exception. The reverse methods fall back to 0 or an empty string
 * in the same way. Callers therefore detect bad input by checking for the undefined result, not by
 * catching exceptions.
 */
using System;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Consig.DML
{
	public static partial class TiposConsig 
    {
        #region IBKS_GERENCIACONSIG

        /// <summary>
        /// Parses a numeric status code into SAASituacaoAverbacao by testing 1 to 11 in turn. The
        /// reverse overload below uses the same numbering, so a change on one side must be mirrored
        /// on the other or round trips will drift. For example, 3 gives Averbado_Parcialmente, and
        /// converting that back gives 3.
        /// </summary>
        public static SAASituacaoAverbacao ConverterSaaSituacaoAverbacao(int pSitAverbacao)
        {
            // This default is returned for any code outside 1 to 11, such as 0, a negative number
            // or 12, because no branch assigns anything then.
            SAASituacaoAverbacao vSAASituacaoAverbacao = SAASituacaoAverbacao.Nao_Definido;

            // Each branch tests a distinct integer, so at most one can match and the result
            // depends only on the input value.
            if (pSitAverbacao == 1)
            {
                vSAASituacaoAverbacao = SAASituacaoAverbacao.Averbado;
            }
            else if (pSitAverbacao == 2)
            {
                vSAASituacaoAverbacao = SAASituacaoAverbacao.Nao_Averbado;
            }
            else if (pSitAverbacao == 3)
            {
                vSAASituacaoAverbacao = SAASituacaoAverbacao.Averbado_Parcialmente;
            }
            else if (pSitAverbacao == 4)
            {
                vSAASituacaoAverbacao = SAASituacaoAverbacao.Aguardando_Liberacao_Margem;
            }
            else if (pSitAverbacao == 5)
            {
                vSAASituacaoAverbacao = SAASituacaoAverbacao.Excluido_E_Nao_Averbado;
            }
            else if (pSitAverbacao == 6)
            {
                vSAASituacaoAverbacao = SAASituacaoAverbacao.Cancelado;
            }
            else if (pSitAverbacao == 7)
            {
                vSAASituacaoAverbacao = SAASituacaoAverbacao.Erro_Monitoramento_Margem;
            }
            else if (pSitAverbacao == 8)
            {
                vSAASituacaoAverbacao = SAASituacaoAverbacao.Monitoramento_Suspenso;
            }
            else if (pSitAverbacao == 9)
            {
                vSAASituacaoAverbacao = SAASituacaoAverbacao.Erro_Exclusao_Emprestimo;
            }
            else if (pSitAverbacao == 10)
            {
                vSAASituacaoAverbacao = SAASituacaoAverbacao.Aguardando_Processamento;
            }
            else if (pSitAverbacao == 11)
            {
                vSAASituacaoAverbacao = SAASituacaoAverbacao.Aguardando_Liberacao_Portabilidade;
            }
            // The result is either one of the eleven listed members or Nao_Definido. No range
            // check or exception is involved.
            return vSAASituacaoAverbacao;
        }

        /// <summary>
        /// Reverse of the integer parse above. It returns the code 1 to 11 for each listed member
        /// and 0 for anything else, including Nao_Definido. So parsing 12 and converting back
        /// yields 0 rather than 12.
        /// </summary>
        public static int ConverterSaaSituacaoAverbacao(SAASituacaoAverbacao pSitAverbacao)
        {

            // 0 is the fallback. The parse overload does not accept 0, so it maps back to
            // Nao_Definido and keeps the round trip consistent.
            int vRetorno = 0;

            if (pSitAverbacao == SAASituacaoAverbacao.Averbado)
            {
                vRetorno = 1;
            }
            else if (pSitAverbacao == SAASituacaoAverbacao.Nao_Averbado)
            {
                vRetorno = 2;
            }

            // The comparisons are split into four separate if chains rather than one. Every chain
            // is evaluated, but each assigns only when one of its own members matches. Each member
            // name appears in just one chain, so a value set by an earlier chain is not
            // overwritten by a later one.
            if (pSitAverbacao == SAASituacaoAverbacao.Averbado_Parcialmente)
            {
                vRetorno = 3;
            }
            else if (pSitAverbacao == SAASituacaoAverbacao.Aguardando_Liberacao_Margem)
            {
                vRetorno = 4;
            }

            // This chain handles codes 5 and 6 and only assigns on its own members, just like the
            // chain above.
            if (pSitAverbacao == SAASituacaoAverbacao.Excluido_E_Nao_Averbado)
            {
                vRetorno = 5;
            }
            else if (pSitAverbacao == SAASituacaoAverbacao.Cancelado)
            {
                vRetorno = 6;
            }

            // This last chain covers codes 7 to 11. A new status needs a branch here as well as
            // one in the parse overload.
            if (pSitAverbacao == SAASituacaoAverbacao.Erro_Monitoramento_Margem)
            {
                vRetorno = 7;
            }
            else if (pSitAverbacao == SAASituacaoAverbacao.Monitoramento_Suspenso)
            {
                vRetorno = 8;
            }
            else if (pSitAverbacao == SAASituacaoAverbacao.Erro_Exclusao_Emprestimo)
            {
                vRetorno = 9;
            }
            else if (pSitAverbacao == SAASituacaoAverbacao.Aguardando_Processamento)
            {
                vRetorno = 10;
            }
            else if (pSitAverbacao == SAASituacaoAverbacao.Aguardando_Liberacao_Portabilidade)
            {
                vRetorno = 11;
            }

            // A value still at 0 here means no comparison in any of the four chains matched.
            return vRetorno;
        }

        /// <summary>
        /// Parses a three-letter action code using C# string ==, which is ordinal and
        /// case-sensitive. So "apr", or "APR " with a trailing space, gives NaoDefinido. A null
        /// argument compares unequal to every literal and also yields NaoDefinido without throwing.
        /// </summary>
        public static TipoAcaoEsteira ConverterTipoAcaoEsteira(string pTipoAcaoEsteira)
        {
            // This starting value is kept when the input matches none of the four codes, including
            // empty or null input.
            TipoAcaoEsteira vTipoAcaoEsteira = TipoAcaoEsteira.NaoDefinido;

            if (pTipoAcaoEsteira == "APR")
            {
                vTipoAcaoEsteira = TipoAcaoEsteira.Aprovar;
            }
            else if (pTipoAcaoEsteira == "REP")
            {
                vTipoAcaoEsteira = TipoAcaoEsteira.Reprovar;
            }
            else if (pTipoAcaoEsteira == "PEN")
            {
                vTipoAcaoEsteira = TipoAcaoEsteira.Pendenciar;
            }
            else if (pTipoAcaoEsteira == "RET")
            {
                vTipoAcaoEsteira = TipoAcaoEsteira.RetornarFluxo;
            }
            return vTipoAcaoEsteira;
        }

        /// <summary>
        /// Inverse of the string parse: it emits "APR", "REP", "PEN" or "RET", and string.Empty for
        /// NaoDefinido or any other member. So an unknown code such as "XYZ", parsed and then
        /// converted back, comes out as an empty string rather than the original text.
        /// </summary>
        public static string ConverterTipoAcaoEsteira(TipoAcaoEsteira pTipoAcaoEsteira)
        {
            // The fallback is string.Empty, not null, so callers get a non-null string whatever
            // member they pass.
            string vAcaoEsteira = string.Empty;

            if (pTipoAcaoEsteira == TipoAcaoEsteira.Aprovar)
            {
                vAcaoEsteira = "APR";
            }
            else if (pTipoAcaoEsteira == TipoAcaoEsteira.Reprovar)
            {
                vAcaoEsteira = "REP";
            }
            else if (pTipoAcaoEsteira == TipoAcaoEsteira.Pendenciar)
            {
                vAcaoEsteira = "PEN";
            }
            else if (pTipoAcaoEsteira == TipoAcaoEsteira.RetornarFluxo)
            {
                vAcaoEsteira = "RET";
            }
            // Parsing an empty string with the overload above gives NaoDefinido again, so the
            // empty fallback round trips.
            return vAcaoEsteira;
        }

        /// <summary>
        /// Maps retention action code 1 to ReterContrato and 2 to InformarSaldo. Any other integer,
        /// including 0 and negative values, gives NaoDefinido.
        /// </summary>
        public static TipoAcaoRetencao ConverterTipoAcaoRetencao(int pTipoAcaoRetencao)
        {
            TipoAcaoRetencao vTipoRetencao = TipoAcaoRetencao.NaoDefinido;

            if (pTipoAcaoRetencao == 1)
            {
                vTipoRetencao = TipoAcaoRetencao.ReterContrato;
            }
            else if (pTipoAcaoRetencao == 2)
            {
                vTipoRetencao = TipoAcaoRetencao.InformarSaldo;
            }
            return vTipoRetencao;
        }

        /// <summary>
        /// Inverse of the above. It returns 1 or 2, and 0 for NaoDefinido or any unlisted member;
        /// the parse overload turns that 0 back into NaoDefinido.
        /// </summary>
        public static int ConverterTipoAcaoRetencao(TipoAcaoRetencao pTipoAcaoRetencao)
        {
            int vTipoRetencao = 0;

            if (pTipoAcaoRetencao == TipoAcaoRetencao.ReterContrato)
            {
                vTipoRetencao = 1;
            }
            else if (pTipoAcaoRetencao == TipoAcaoRetencao.InformarSaldo)
            {
                vTipoRetencao = 2;
            }
            return vTipoRetencao;
        }

        /// <summary>
        /// Resolves a process code string to ProcessoEsteira in two stages. First it runs an
        /// ordered chain of exact, case-sensitive comparisons against fixed codes. Only if none
        /// match and the string is non-empty does it try the GetEnumValueFromDefaultValue
        /// extension. Because the literal chain runs first, a listed code always takes its branch
        /// here, even if the extension would resolve it differently.
        /// </summary>
        public static ProcessoEsteira ConverterProcessoEsteira(string pProcesso)
        {
            // This is returned unchanged for null, for empty input, and for a string that neither
            // the chain nor the fallback can resolve.
            ProcessoEsteira vProcesso = ProcessoEsteira.NaoDefinido;

            // The literal codes are all distinct, so their order among themselves affects only how
            // many comparisons run. A code near the end, such as "RECALCLIBERAC", is checked
            // against every earlier literal before it matches.
            if (pProcesso == "PROPCAD")
            {
                vProcesso = ProcessoEsteira.LanlaLorPropostaCadastro;
            }
            else if (pProcesso == "PROPREP")
            {
                vProcesso = ProcessoEsteira.LanlaLorPropostaReprovada;
            }
            else if (pProcesso == "DADOSCADASTRAIS")
            {
                vProcesso = ProcessoEsteira.LanlaLorClienteDadosCadastrais;
            }
            else if (pProcesso == "APRPROPAUT")
            {
                vProcesso = ProcessoEsteira.LanlaLorPropostaAprovaAutomatico;
            }
            else if (pProcesso == "PROPDADOSLIB")
            {
                vProcesso = ProcessoEsteira.LanlaLorPropostaDadosLiberacao;
            }
            else if (pProcesso == "PORTACIONARFN")
            {
                vProcesso = ProcessoEsteira.LanlaLorPortabilidade_AcionarEsteiraRefinPort;
            }
            else if (pProcesso == "PORTREPRFN")
            {
                vProcesso = ProcessoEsteira.LanlaLorPortabilidade_ReprovarEsteiraRefinPort;
            }
            else if (pProcesso == "RFNPORTACIONAPORT")
            {
                vProcesso = ProcessoEsteira.LanlaLorRefinPort_AcionarEsteiraPortabilidade;
            }
            else if (pProcesso == "RFNPORTATUPARCSPORT")
            {
                vProcesso = ProcessoEsteira.LanlaLorRefinPort_AtualizaParcelasPropostaPortabilidade;
            }
            else if (pProcesso == "AGUARDAAPREXT")
            {
                vProcesso = ProcessoEsteira.LanlaLorAguardaAprovacaoExterna;
            }
            else if (pProcesso == "AGUARDAAPRINT")
            {
                vProcesso = ProcessoEsteira.LanlaLorAguardaAprovacaoInterna;
            }
            else if (pProcesso == "RECALCPORTVALID")
            {
                vProcesso = ProcessoEsteira.LanlaLorRecalculoPortabilidade_Validacao;
            }
            else if (pProcesso == "VALIDALCEST")
            {
                vProcesso = ProcessoEsteira.LanlaLorValidarAlcadaEsteira;
            }
            else if (pProcesso == "RECALCPADRAO")
            {
                vProcesso = ProcessoEsteira.LanlaLorRecalculoPadrao;
            }
            else if (pProcesso == "RECALCMARGEM")
            {
                vProcesso = ProcessoEsteira.LanlaLorRecalculoMargem;
            }
            else if (pProcesso == "INTEGRABACKOFFICE")
            {
                vProcesso = ProcessoEsteira.LanlaLorIntegracaoBackOffice;
            }
            else if (pProcesso == "GERANROPER")
            {
                vProcesso = ProcessoEsteira.LanlaLorGeraNumeroContrato;
            }
            else if (pProcesso == "VALIDATPFORMALIZ")
            {
                vProcesso = ProcessoEsteira.LanlaLorValidaTipoFormalizacao;
            }
            else if (pProcesso == "IMPDOC")
            {
                vProcesso = ProcessoEsteira.LanlaLorImpressaoDocumentos;
            }
            else if (pProcesso == "ANEXARDOCS")
            {
                vProcesso = ProcessoEsteira.LanlaLorAnexarDocumentos;
            }
            else if (pProcesso == "FORMAUXBR")
            {
                vProcesso = ProcessoEsteira.LanlaLorFormularioAuxilioBrasil;
            }
            else if (pProcesso == "BIGDATA")
            {
                vProcesso = ProcessoEsteira.LanlaLorBureauBigData;
            }
            else if (pProcesso == "FORMALIZACAO")
            {
                vProcesso = ProcessoEsteira.LanlaLorFormalizacao;
            }
            else if (pProcesso == "DOWNLOADFORMALIZACAO")
            {
                vProcesso = ProcessoEsteira.LanlaLorDownloadFormalizacao;
            }
            else if (pProcesso == "AVERBACAOAUT")
            {
                vProcesso = ProcessoEsteira.LanlaLorAverbacaoAutomatica;
            }
            else if (pProcesso == "CANCELAAVERBACAO")
            {
                vProcesso = ProcessoEsteira.LanlaLorCancelaAverbacao;
            }
            else if (pProcesso == "REAPRESENTARTED")
            {
                vProcesso = ProcessoEsteira.LanlaLorReapresentacaoTED;
            }
            else if (pProcesso == "VALIDALIBERACAO")
            {
                vProcesso = ProcessoEsteira.LanlaLorValidaLiberacaoProposta;
            }
            else if (pProcesso == "RFNPORTLOTEAPR")
            {
                vProcesso = ProcessoEsteira.LanlaLorRefinPortValidaLoteAPR;
            }
            else if (pProcesso == "RFNPORTLOTELIB")
            {
                vProcesso = ProcessoEsteira.LanlaLorRefinPortValidaLoteLIB;
            }
            else if (pProcesso == "ATUDADOSBANC")
            {
                vProcesso = ProcessoEsteira.LanlaLorAtualizarDadosBancarios;
            }
            else if (pProcesso == "BKSVALLNHDG")
            {
                vProcesso = ProcessoEsteira.LanlaLorValidarlinhasdigitaveis;
            }
            else if (pProcesso == "BKSMENSAGEM")
            {
                vProcesso = ProcessoEsteira.LanlaLorExibirMensagem;
            }
            else if (pProcesso == "BKSAPRSERVICE")
            {
                vProcesso = ProcessoEsteira.LanlaLorAprovarEsteiraViaServico;
            }
            else if (pProcesso == "AVERBACAOBPO")
            {
                // Codes from here on map to members with prefixes other than the ones above. The
                // code text does not always resemble the member name, so look the mapping up here
                // rather than inferring it.
                vProcesso = ProcessoEsteira.BPOAverbacao;
            }
            else if (pProcesso == "AVERBACAOAUTBPO")
            {
                vProcesso = ProcessoEsteira.BPOAverbacaoAutomatica;
            }
            else if (pProcesso == "BPOINCFORMDIG")
            {
                vProcesso = ProcessoEsteira.BPO_InclusaoFormalizacaoDigital;
            }
            else if (pProcesso == "BPONOTIFDIG")
            {
                vProcesso = ProcessoEsteira.BPO_NotificaDigital;
            }
            else if (pProcesso == "AVERBACAOSAA")
            {
                // Example of a code that differs from its member name: "AVERBACAOSAA" maps to
                // SAAAverbacaoEB, and "AVERBACAOSIAPE" on the next branch maps to
                // SAAAverbacaoSIAPE.
                vProcesso = ProcessoEsteira.SAAAverbacaoEB;
            }
            else if (pProcesso == "AVERBACAOSIAPE")
            {
                vProcesso = ProcessoEsteira.SAAAverbacaoSIAPE;
            }
            else if (pProcesso == "CADBCOMAXIMA")
            {
                vProcesso = ProcessoEsteira.WsFuncaoCadastro;
            }
            else if (pProcesso == "APRBCOMAXIMA")
            {
                vProcesso = ProcessoEsteira.WsFuncaoAcionaEsteira;
            }
            else if (pProcesso == "REPBCOMAXIMA")
            {
                vProcesso = ProcessoEsteira.WsFuncaoReprovaEsteira;
            }
            else if (pProcesso == "GEDBCOMAXIMA")
            {
                vProcesso = ProcessoEsteira.WsFuncaoAnexarDocumentos;
            }
            else if (pProcesso == "CNSPROPBCOMAXIMA")
            {
                vProcesso = ProcessoEsteira.WsFuncaoConsultaProposta;
            }
            else if (pProcesso == "CNSCCBCOMAXIMA")
            {
                vProcesso = ProcessoEsteira.BancoMaximaAPIConsultaContaCorrente;
            }
            else if (pProcesso == "PGTOBOLETOBCOMAXIMA")
            {
                vProcesso = ProcessoEsteira.BancoMaximaAPIPagamentoBoleto;
            }
            else if (pProcesso == "TRANSFINTBCOMAXIMA")
            {
                vProcesso = ProcessoEsteira.BancoMaximaAPITransferenciaInterna;
            }
            else if (pProcesso == "ABRIRCCBCOMAXIMA")
            {
                vProcesso = ProcessoEsteira.BancoMaximaAPIAbrirContaCorrente;
            }
            else if (pProcesso == "KAPMUGINCPROP")
            {
                // A code that extends another, such as the V2 variant just below, reaches its own
                // branch because every test here is whole-string equality, not a prefix match.
                vProcesso = ProcessoEsteira.KapMugInclusaoProposta;
            }
            else if (pProcesso == "KAPMUGINCPROPV2")
            {
                vProcesso = ProcessoEsteira.KapMugInclusaoPropostaV2;
            }
            else if (pProcesso == "PARATICREATEACCOUNT")
            {
                vProcesso = ProcessoEsteira.ParatiCreateAccount;
            }
            else if (pProcesso == "PARATIINCPROP")
            {
                vProcesso = ProcessoEsteira.ParatiCreateProposal;
            }
            else if (pProcesso == "PARATIASSCCB")
            {
                vProcesso = ProcessoEsteira.ParatiAssinaCCB;
            }
            else if (pProcesso == "PARATICNSPROP")
            {
                vProcesso = ProcessoEsteira.ParatiConsultaProposta;
            }
            else if (pProcesso == "PARATIATUCAD")
            {
                vProcesso = ProcessoEsteira.ParatiAtualizacaoCadastral;
            }
            else if (pProcesso == "FIFGTSINCPROP")
            {
                vProcesso = ProcessoEsteira.FuncaoFGTSAPIInclusaoProposta;
            }
            else if (pProcesso == "CARTOSINCPROP")
            {
                vProcesso = ProcessoEsteira.CartosCriarProposta;
            }
            else if (pProcesso == "LECCAINCPROP")
            {
                vProcesso = ProcessoEsteira.VellevikInclusaoProposta;
            }
            else if (pProcesso == "KDBAPIFORMALIZ")
            {
                vProcesso = ProcessoEsteira.KardBank_APIFormalizacao;
            }
            else if (pProcesso == "KDBCRIARCONTA")
            {
                vProcesso = ProcessoEsteira.KardBank_APICriarConta;
            }
            else if (pProcesso == "KDBAUTAUXBR")
            {
                vProcesso = ProcessoEsteira.KardBank_APIAutorizacaoConsultaSaldo;
            }
            else if (pProcesso == "KDBUPDOCAUXBR")
            {
                vProcesso = ProcessoEsteira.KardBank_UploadDocumentosAuxBR;
            }
            else if (pProcesso == "KDBRECALCAUXBR")
            {
                vProcesso = ProcessoEsteira.KardBank_RecalculoAuxilioBrasil;
            }
            else if (pProcesso == "QITECHINCPROP")
            {
                vProcesso = ProcessoEsteira.QiTech_IncluirProposta;
            }
            else if (pProcesso == "QITECHPGTO")
            {
                vProcesso = ProcessoEsteira.QiTech_AutorizarPagamento;
            }
            else if (pProcesso == "QITECHDOCASSINADO")
            {
                vProcesso = ProcessoEsteira.QiTech_DocumentoAssinado;
            }
            else if (pProcesso == "QITECHCRIARCONTA")
            {
                vProcesso = ProcessoEsteira.QiTech_CriarContaCliente;
            }
            else if (pProcesso == "QITECHATUDTPGTO")
            {
                vProcesso = ProcessoEsteira.QiTech_AtualizarDataPagamento;
            }
            else if (pProcesso == "QITECHCNSAVERB")
            {
                vProcesso = ProcessoEsteira.QiTech_ConsultaAverbacao;
            }
            else if (pProcesso == "QITECHATUALIZARCCB")
            {
                vProcesso = ProcessoEsteira.QiTech_AtualizardadosCCB;
            }
            else if (pProcesso == "QITECHATUTOKEN")
            {
                vProcesso = ProcessoEsteira.QiTech_AtualizarToken;
            }
            else if (pProcesso == "QISIGNFORMALIZACAO")
            {
                vProcesso = ProcessoEsteira.QiSignFormalizacao;
            }
            else if (pProcesso == "QISIGNDOWNFORMALIZ")
            {
                vProcesso = ProcessoEsteira.QiSignDownloadFormalizacao;
            }
            else if (pProcesso == "QISIGNCANCFORMALIZ")
            {
                vProcesso = ProcessoEsteira.QiSignCancelarFormalizacao;
            }
            else if (pProcesso == "UNICOFORMALIZACAO")
            {
                vProcesso = ProcessoEsteira.UnicoFormalizacao;
            }
            else if (pProcesso == "UNICODOWNFORMALIZ")
            {
                vProcesso = ProcessoEsteira.UnicoDownloadFormalizacao;
            }
            else if (pProcesso == "HIVEFORMALIZACAO")
            {
                vProcesso = ProcessoEsteira.HivePlaceFormalizacao;
            }
            else if (pProcesso == "HIVEDOWNFORMALIZ")
            {
                vProcesso = ProcessoEsteira.HivePlaceDownloadFormalizacao;
            }
            else if (pProcesso == "WEBHOOKSTATUSPROP")
            {
                vProcesso = ProcessoEsteira.LanlaLorWebHookStatusProposta;
            }
            else if (pProcesso == "SCRIPTAPROVACAO")
            {
                vProcesso = ProcessoEsteira.LanlaLorScriptAprovacao;
            }
            else if (pProcesso == "ESTORNOOPER")
            {
                vProcesso = ProcessoEsteira.LanlaLorEstornarContrato;
            }
            else if (pProcesso == "CANCELATRANSFER")
            {
                vProcesso = ProcessoEsteira.LanlaLorCancelarTransferEspecial;
            }
            else if (pProcesso == "RECALCLIBERAC")
            {
                vProcesso = ProcessoEsteira.LanlaLorRecalculoLiberacao;
            }
            else if (!String.IsNullOrEmpty(pProcesso))
            {
                // The fallback runs only for non-empty strings that missed every literal. Null and
                // "" skip it and return NaoDefinido directly.
                try
                {
                    // GetEnumValueFromDefaultValue comes from IXTEREN.Util.Tipos, and its matching
                    // rule is defined there; whatever it returns is used as-is.
                    vProcesso = pProcesso.GetEnumValueFromDefaultValue<ProcessoEsteira>();
                }
                catch
                {
                    // The bare catch swallows every exception from the lookup, so an unrecognised
                    // code returns NaoDefinido instead of propagating, and the cause of the
                    // failure is discarded.
                    vProcesso = ProcessoEsteira.NaoDefinido;
                }
            }
            // The result is NaoDefinido, a literal match, or the fallback's value. Because the
            // only call that could throw sits inside the catch, this method does not throw for any
            // string input.
            return vProcesso;
        }
        #endregion
    }
}
