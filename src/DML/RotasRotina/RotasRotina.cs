/*
 * Declares one enum member per routine and tags each with a RotaRotina attribute. The attribute's
 * first argument is an uppercase code starting with PR, and the remaining arguments are one or
 * more app-relative page paths beginning with ~/. The members fall into three regions (proposals,
 * parametrization and login), and the compiler numbers them consecutively across all three.
 * Attribute arguments are compile-time constant data that can only be read back by reflection over
 * the enum's fields, so the codes and paths exist nowhere else in this code. Several page paths
 * repeat across members, most of all the long proposal-pipeline lists.
 */
using IXTEREN.Util.Atributos;

namespace IXTEREN.Consig.DML.RotasRotina
{
    /// <summary>
    /// No member declares an explicit value, so each value is its position in declaration order.
    /// Simulacao is 0, PropostaConsignado is 11, ConsultaMatriz opens the parametrization region at
    /// 53, ParametrosLog is 88 and Logout, the ninety-ninth and last member, is 98. Inserting,
    /// removing or reordering a member shifts the value of every member after it. That matters
    /// wherever these values are stored or compared as integers, and adding a member anywhere
    /// before Logout still moves Logout.
    /// </summary>
    public enum RotasRotina
    {
        #region propostas

        /// <summary>
        /// Every code in this enum begins with PR, and no code appears twice. Keep a new code
        /// distinct, because a repeated code would attach one code to two members. From here
        /// through SimulacaoCapturaLote, each member carries exactly one path, all in the
        /// ~/Pages/Simulacao folder.
        /// </summary>
        [RotaRotina("PRPROPCONSIG", "~/Pages/Simulacao/ICSimulacao")]
        Simulacao,
        [RotaRotina("PRPROPFGTS", "~/Pages/Simulacao/ICSimulacaoFGTS")]
        SimulacaoFgts,
        [RotaRotina("PRCNFGTSUSU", "~/Pages/Simulacao/ICConsultasFGTS")]
        ConsultasFgts,
        [RotaRotina("PRCNCLT", "~/Pages/Simulacao/ICConsultasCLT")]
        ConsultasCLT,
        /// <summary>
        /// The simplified FGTS query gets its own page rather than reusing the ConsultasFgts page
        /// with a query string. Its code is the ConsultasFgts code with SIMPL appended.
        /// </summary>
        [RotaRotina("PRCNFGTSUSUSIMPL", "~/Pages/Simulacao/ICConsultasFGTSSimplificada")]
        ConsultasFgtsSimplificada,
        [RotaRotina("PRPROPCP", "~/Pages/Simulacao/ICSimulacaoCP")]
        SimulacaoCp,
        [RotaRotina("PRPROPCLUBE", "~/Pages/Simulacao/ICSimulacaoClubeBeneficios")]
        SimulacaoClubeBeneficios,
        [RotaRotina("PRPROPINSS", "~/Pages/Simulacao/ICSimulacaoINSS")]
        SimulacaoINSS,
        [RotaRotina("PRPROPPRIVD", "~/Pages/Simulacao/ICSimulacaoPrivado")]
        SimulacaoPrivado,
        /// <summary>
        /// The lot-capture simulation page sits in the Simulacao folder. Its query counterpart on
        /// the next member sits in the Proposta folder and has a separate code, so each page
        /// belongs to exactly one of the two members.
        /// </summary>
        [RotaRotina("PRPROPCPLOTE", "~/Pages/Simulacao/ICSimulacaoCapturaLote")]
        SimulacaoCapturaLote,
        [RotaRotina("PRCNPROPCAPLOTE", "~/Pages/Proposta/ICConsultaPropostaCapturaLote")]
        ConsultaPropostasCapturaLote,
        /// <summary>
        /// This list has 22 paths: a listing page whose query string carries tipo=CSG, then 20
        /// pages from ~/Pages/EsteiraProcessos, then ~/Lib/ICDownloadDemoProp. The twelve proposal
        /// members from here through PropostaPrivadoFinais repeat the same 21-path tail after the
        /// first path. Attribute arguments must be constants or arrays of constants, so a shared
        /// static array cannot replace the repetition. A page added to or removed from that tail
        /// must therefore be edited in all twelve lists, or the members will silently disagree.
        /// </summary>
        [RotaRotina("PRCNPROPEST", "~/Pages/Proposta/ICPropostaConsignado?tipo=CSG", "~/Pages/EsteiraProcessos/ICClienteDetalhes", "~/Pages/EsteiraProcessos/ICPropostaDetalhes", "~/Pages/EsteiraProcessos/ICAnexarDocumentos", "~/Pages/EsteiraProcessos/ICAverbacaoBPO", "~/Pages/EsteiraProcessos/ICAverbacaoEB", "~/Pages/EsteiraProcessos/ICAverbacaoSIAPE", "~/Pages/EsteiraProcessos/ICDadosBancarios", "~/Pages/EsteiraProcessos/ICFormularioAuxilioBrasil", "~/Pages/EsteiraProcessos/ICGEDBancoMaxima", "~/Pages/EsteiraProcessos/ICImpressaoDocumentos", "~/Pages/EsteiraProcessos/ICMensagem", "~/Pages/EsteiraProcessos/ICPropostaClubeDetalhes", "~/Pages/EsteiraProcessos/ICPropostaLiberacao", "~/Pages/EsteiraProcessos/ICPropostaRecalculo", "~/Pages/EsteiraProcessos/ICQiTechAtualizarToken", "~/Pages/EsteiraProcessos/ICRecalcMargem", "~/Pages/EsteiraProcessos/ICRecalcPortValidacao", "~/Pages/EsteiraProcessos/ICTipoFormalizacao", "~/Pages/EsteiraProcessos/ICDadosPgtoTransfer", "~/Pages/EsteiraProcessos/ICReprovarProposta", "~/Lib/ICDownloadDemoProp")]
        PropostaConsignado,
        /// <summary>
        /// Each Finais member differs from the member above it only in its code, which gains a FIN
        /// suffix, and in its first path, which appends &amp;modo=finais to the same listing page.
        /// For example, tipo=CSG becomes tipo=CSG&amp;modo=finais here. The page itself and the
        /// 21-path tail are unchanged.
        /// </summary>
        [RotaRotina("PRCNPROPESTFIN", "~/Pages/Proposta/ICPropostaConsignado?tipo=CSG&modo=finais", "~/Pages/EsteiraProcessos/ICClienteDetalhes", "~/Pages/EsteiraProcessos/ICPropostaDetalhes", "~/Pages/EsteiraProcessos/ICAnexarDocumentos", "~/Pages/EsteiraProcessos/ICAverbacaoBPO", "~/Pages/EsteiraProcessos/ICAverbacaoEB", "~/Pages/EsteiraProcessos/ICAverbacaoSIAPE", "~/Pages/EsteiraProcessos/ICDadosBancarios", "~/Pages/EsteiraProcessos/ICFormularioAuxilioBrasil", "~/Pages/EsteiraProcessos/ICGEDBancoMaxima", "~/Pages/EsteiraProcessos/ICImpressaoDocumentos", "~/Pages/EsteiraProcessos/ICMensagem", "~/Pages/EsteiraProcessos/ICPropostaClubeDetalhes", "~/Pages/EsteiraProcessos/ICPropostaLiberacao", "~/Pages/EsteiraProcessos/ICPropostaRecalculo", "~/Pages/EsteiraProcessos/ICQiTechAtualizarToken", "~/Pages/EsteiraProcessos/ICRecalcMargem", "~/Pages/EsteiraProcessos/ICRecalcPortValidacao", "~/Pages/EsteiraProcessos/ICTipoFormalizacao", "~/Pages/EsteiraProcessos/ICDadosPgtoTransfer", "~/Pages/EsteiraProcessos/ICReprovarProposta", "~/Lib/ICDownloadDemoProp")]
        PropostaConsignadoFinais,
        /// <summary>
        /// The codes do not follow one pattern. This credit pair uses PRPROPEST while the
        /// neighbouring pairs use PRCNPROPEST, so a code cannot be rebuilt from a member name and
        /// must be copied exactly as written.
        /// </summary>
        [RotaRotina("PRPROPESTCP", "~/Pages/Proposta/ICPropostaCreditoPessoal?tipo=CP", "~/Pages/EsteiraProcessos/ICClienteDetalhes", "~/Pages/EsteiraProcessos/ICPropostaDetalhes", "~/Pages/EsteiraProcessos/ICAnexarDocumentos", "~/Pages/EsteiraProcessos/ICAverbacaoBPO", "~/Pages/EsteiraProcessos/ICAverbacaoEB", "~/Pages/EsteiraProcessos/ICAverbacaoSIAPE", "~/Pages/EsteiraProcessos/ICDadosBancarios", "~/Pages/EsteiraProcessos/ICFormularioAuxilioBrasil", "~/Pages/EsteiraProcessos/ICGEDBancoMaxima", "~/Pages/EsteiraProcessos/ICImpressaoDocumentos", "~/Pages/EsteiraProcessos/ICMensagem", "~/Pages/EsteiraProcessos/ICPropostaClubeDetalhes", "~/Pages/EsteiraProcessos/ICPropostaLiberacao", "~/Pages/EsteiraProcessos/ICPropostaRecalculo", "~/Pages/EsteiraProcessos/ICQiTechAtualizarToken", "~/Pages/EsteiraProcessos/ICRecalcMargem", "~/Pages/EsteiraProcessos/ICRecalcPortValidacao", "~/Pages/EsteiraProcessos/ICTipoFormalizacao", "~/Pages/EsteiraProcessos/ICDadosPgtoTransfer", "~/Pages/EsteiraProcessos/ICReprovarProposta", "~/Lib/ICDownloadDemoProp")]
        PropostaCreditoPessoal,
        [RotaRotina("PRPROPESTCPFIN", "~/Pages/Proposta/ICPropostaCreditoPessoal?tipo=CP&modo=finais", "~/Pages/EsteiraProcessos/ICClienteDetalhes", "~/Pages/EsteiraProcessos/ICPropostaDetalhes", "~/Pages/EsteiraProcessos/ICAnexarDocumentos", "~/Pages/EsteiraProcessos/ICAverbacaoBPO", "~/Pages/EsteiraProcessos/ICAverbacaoEB", "~/Pages/EsteiraProcessos/ICAverbacaoSIAPE", "~/Pages/EsteiraProcessos/ICDadosBancarios", "~/Pages/EsteiraProcessos/ICFormularioAuxilioBrasil", "~/Pages/EsteiraProcessos/ICGEDBancoMaxima", "~/Pages/EsteiraProcessos/ICImpressaoDocumentos", "~/Pages/EsteiraProcessos/ICMensagem", "~/Pages/EsteiraProcessos/ICPropostaClubeDetalhes", "~/Pages/EsteiraProcessos/ICPropostaLiberacao", "~/Pages/EsteiraProcessos/ICPropostaRecalculo", "~/Pages/EsteiraProcessos/ICQiTechAtualizarToken", "~/Pages/EsteiraProcessos/ICRecalcMargem", "~/Pages/EsteiraProcessos/ICRecalcPortValidacao", "~/Pages/EsteiraProcessos/ICTipoFormalizacao", "~/Pages/EsteiraProcessos/ICDadosPgtoTransfer", "~/Pages/EsteiraProcessos/ICReprovarProposta", "~/Lib/ICDownloadDemoProp")]
        PropostaCreditoPessoalFinais,
        /// <summary>
        /// The FGTS pair follows the same scheme with tipo=FGTS on the ICPropostaFGTS listing page
        /// and modo=finais on its Finais partner.
        /// </summary>
        [RotaRotina("PRCNPROPESTFGTS", "~/Pages/Proposta/ICPropostaFGTS?tipo=FGTS", "~/Pages/EsteiraProcessos/ICClienteDetalhes", "~/Pages/EsteiraProcessos/ICPropostaDetalhes", "~/Pages/EsteiraProcessos/ICAnexarDocumentos", "~/Pages/EsteiraProcessos/ICAverbacaoBPO", "~/Pages/EsteiraProcessos/ICAverbacaoEB", "~/Pages/EsteiraProcessos/ICAverbacaoSIAPE", "~/Pages/EsteiraProcessos/ICDadosBancarios", "~/Pages/EsteiraProcessos/ICFormularioAuxilioBrasil", "~/Pages/EsteiraProcessos/ICGEDBancoMaxima", "~/Pages/EsteiraProcessos/ICImpressaoDocumentos", "~/Pages/EsteiraProcessos/ICMensagem", "~/Pages/EsteiraProcessos/ICPropostaClubeDetalhes", "~/Pages/EsteiraProcessos/ICPropostaLiberacao", "~/Pages/EsteiraProcessos/ICPropostaRecalculo", "~/Pages/EsteiraProcessos/ICQiTechAtualizarToken", "~/Pages/EsteiraProcessos/ICRecalcMargem", "~/Pages/EsteiraProcessos/ICRecalcPortValidacao", "~/Pages/EsteiraProcessos/ICTipoFormalizacao", "~/Pages/EsteiraProcessos/ICDadosPgtoTransfer", "~/Pages/EsteiraProcessos/ICReprovarProposta", "~/Lib/ICDownloadDemoProp")]
        PropostaFgts,
        [RotaRotina("PRCNPROPESTFGTSFIN", "~/Pages/Proposta/ICPropostaFGTS?tipo=FGTS&modo=finais", "~/Pages/EsteiraProcessos/ICClienteDetalhes", "~/Pages/EsteiraProcessos/ICPropostaDetalhes", "~/Pages/EsteiraProcessos/ICAnexarDocumentos", "~/Pages/EsteiraProcessos/ICAverbacaoBPO", "~/Pages/EsteiraProcessos/ICAverbacaoEB", "~/Pages/EsteiraProcessos/ICAverbacaoSIAPE", "~/Pages/EsteiraProcessos/ICDadosBancarios", "~/Pages/EsteiraProcessos/ICFormularioAuxilioBrasil", "~/Pages/EsteiraProcessos/ICGEDBancoMaxima", "~/Pages/EsteiraProcessos/ICImpressaoDocumentos", "~/Pages/EsteiraProcessos/ICMensagem", "~/Pages/EsteiraProcessos/ICPropostaClubeDetalhes", "~/Pages/EsteiraProcessos/ICPropostaLiberacao", "~/Pages/EsteiraProcessos/ICPropostaRecalculo", "~/Pages/EsteiraProcessos/ICQiTechAtualizarToken", "~/Pages/EsteiraProcessos/ICRecalcMargem", "~/Pages/EsteiraProcessos/ICRecalcPortValidacao", "~/Pages/EsteiraProcessos/ICTipoFormalizacao", "~/Pages/EsteiraProcessos/ICDadosPgtoTransfer", "~/Pages/EsteiraProcessos/ICReprovarProposta", "~/Lib/ICDownloadDemoProp")]
        PropostaFgtsFinais,
        /// <summary>
        /// For the simplified FGTS pair, the Finais code is PRCNPROPESTFGTSSIFIN, not this member's
        /// code with FIN appended. The pairing between the two members rests on the member names
        /// and paths, not on their codes.
        /// </summary>
        [RotaRotina("PRCNPROPESTFGTSSIMPLIFICADA", "~/Pages/Proposta/ICPropostaFGTSSimplificada?Tipo=FGTSSI", "~/Pages/EsteiraProcessos/ICClienteDetalhes", "~/Pages/EsteiraProcessos/ICPropostaDetalhes", "~/Pages/EsteiraProcessos/ICAnexarDocumentos", "~/Pages/EsteiraProcessos/ICAverbacaoBPO", "~/Pages/EsteiraProcessos/ICAverbacaoEB", "~/Pages/EsteiraProcessos/ICAverbacaoSIAPE", "~/Pages/EsteiraProcessos/ICDadosBancarios", "~/Pages/EsteiraProcessos/ICFormularioAuxilioBrasil", "~/Pages/EsteiraProcessos/ICGEDBancoMaxima", "~/Pages/EsteiraProcessos/ICImpressaoDocumentos", "~/Pages/EsteiraProcessos/ICMensagem", "~/Pages/EsteiraProcessos/ICPropostaClubeDetalhes", "~/Pages/EsteiraProcessos/ICPropostaLiberacao", "~/Pages/EsteiraProcessos/ICPropostaRecalculo", "~/Pages/EsteiraProcessos/ICQiTechAtualizarToken", "~/Pages/EsteiraProcessos/ICRecalcMargem", "~/Pages/EsteiraProcessos/ICRecalcPortValidacao", "~/Pages/EsteiraProcessos/ICTipoFormalizacao", "~/Pages/EsteiraProcessos/ICDadosPgtoTransfer", "~/Pages/EsteiraProcessos/ICReprovarProposta", "~/Lib/ICDownloadDemoProp")]
        PropostaFgtsSimplificado,
        [RotaRotina("PRCNPROPESTFGTSSIFIN", "~/Pages/Proposta/ICPropostaFGTSSimplificada?Tipo=FGTSSI&modo=finais", "~/Pages/EsteiraProcessos/ICClienteDetalhes", "~/Pages/EsteiraProcessos/ICPropostaDetalhes", "~/Pages/EsteiraProcessos/ICAnexarDocumentos", "~/Pages/EsteiraProcessos/ICAverbacaoBPO", "~/Pages/EsteiraProcessos/ICAverbacaoEB", "~/Pages/EsteiraProcessos/ICAverbacaoSIAPE", "~/Pages/EsteiraProcessos/ICDadosBancarios", "~/Pages/EsteiraProcessos/ICFormularioAuxilioBrasil", "~/Pages/EsteiraProcessos/ICGEDBancoMaxima", "~/Pages/EsteiraProcessos/ICImpressaoDocumentos", "~/Pages/EsteiraProcessos/ICMensagem", "~/Pages/EsteiraProcessos/ICPropostaClubeDetalhes", "~/Pages/EsteiraProcessos/ICPropostaLiberacao", "~/Pages/EsteiraProcessos/ICPropostaRecalculo", "~/Pages/EsteiraProcessos/ICQiTechAtualizarToken", "~/Pages/EsteiraProcessos/ICRecalcMargem", "~/Pages/EsteiraProcessos/ICRecalcPortValidacao", "~/Pages/EsteiraProcessos/ICTipoFormalizacao", "~/Pages/EsteiraProcessos/ICDadosPgtoTransfer", "~/Pages/EsteiraProcessos/ICReprovarProposta", "~/Lib/ICDownloadDemoProp")]
        PropostaFgtsSimplificadoFinais,
        /// <summary>
        /// The INSS pair, and the Privado pair after it, repeat the scheme: tipo=INSS or tipo=PRIVD
        /// in the first path, modo=finais added for the Finais member, and the identical 21-path
        /// tail.
        /// </summary>
        [RotaRotina("PRCNPROPESTINSS", "~/Pages/Proposta/ICPropostaINSS?tipo=INSS", "~/Pages/EsteiraProcessos/ICClienteDetalhes", "~/Pages/EsteiraProcessos/ICPropostaDetalhes", "~/Pages/EsteiraProcessos/ICAnexarDocumentos", "~/Pages/EsteiraProcessos/ICAverbacaoBPO", "~/Pages/EsteiraProcessos/ICAverbacaoEB", "~/Pages/EsteiraProcessos/ICAverbacaoSIAPE", "~/Pages/EsteiraProcessos/ICDadosBancarios", "~/Pages/EsteiraProcessos/ICFormularioAuxilioBrasil", "~/Pages/EsteiraProcessos/ICGEDBancoMaxima", "~/Pages/EsteiraProcessos/ICImpressaoDocumentos", "~/Pages/EsteiraProcessos/ICMensagem", "~/Pages/EsteiraProcessos/ICPropostaClubeDetalhes", "~/Pages/EsteiraProcessos/ICPropostaLiberacao", "~/Pages/EsteiraProcessos/ICPropostaRecalculo", "~/Pages/EsteiraProcessos/ICQiTechAtualizarToken", "~/Pages/EsteiraProcessos/ICRecalcMargem", "~/Pages/EsteiraProcessos/ICRecalcPortValidacao", "~/Pages/EsteiraProcessos/ICTipoFormalizacao", "~/Pages/EsteiraProcessos/ICDadosPgtoTransfer", "~/Pages/EsteiraProcessos/ICReprovarProposta", "~/Lib/ICDownloadDemoProp")]
        PropostaINSS,
        [RotaRotina("PRCNPROPESTINSSFIN", "~/Pages/Proposta/ICPropostaINSS?tipo=INSS&modo=finais", "~/Pages/EsteiraProcessos/ICClienteDetalhes", "~/Pages/EsteiraProcessos/ICPropostaDetalhes", "~/Pages/EsteiraProcessos/ICAnexarDocumentos", "~/Pages/EsteiraProcessos/ICAverbacaoBPO", "~/Pages/EsteiraProcessos/ICAverbacaoEB", "~/Pages/EsteiraProcessos/ICAverbacaoSIAPE", "~/Pages/EsteiraProcessos/ICDadosBancarios", "~/Pages/EsteiraProcessos/ICFormularioAuxilioBrasil", "~/Pages/EsteiraProcessos/ICGEDBancoMaxima", "~/Pages/EsteiraProcessos/ICImpressaoDocumentos", "~/Pages/EsteiraProcessos/ICMensagem", "~/Pages/EsteiraProcessos/ICPropostaClubeDetalhes", "~/Pages/EsteiraProcessos/ICPropostaLiberacao", "~/Pages/EsteiraProcessos/ICPropostaRecalculo", "~/Pages/EsteiraProcessos/ICQiTechAtualizarToken", "~/Pages/EsteiraProcessos/ICRecalcMargem", "~/Pages/EsteiraProcessos/ICRecalcPortValidacao", "~/Pages/EsteiraProcessos/ICTipoFormalizacao", "~/Pages/EsteiraProcessos/ICDadosPgtoTransfer", "~/Pages/EsteiraProcessos/ICReprovarProposta", "~/Lib/ICDownloadDemoProp")]
        PropostaINSSFinais,
        [RotaRotina("PRCNPROPESTPRIVD", "~/Pages/Proposta/ICPropostaPrivado?tipo=PRIVD", "~/Pages/EsteiraProcessos/ICClienteDetalhes", "~/Pages/EsteiraProcessos/ICPropostaDetalhes", "~/Pages/EsteiraProcessos/ICAnexarDocumentos", "~/Pages/EsteiraProcessos/ICAverbacaoBPO", "~/Pages/EsteiraProcessos/ICAverbacaoEB", "~/Pages/EsteiraProcessos/ICAverbacaoSIAPE", "~/Pages/EsteiraProcessos/ICDadosBancarios", "~/Pages/EsteiraProcessos/ICFormularioAuxilioBrasil", "~/Pages/EsteiraProcessos/ICGEDBancoMaxima", "~/Pages/EsteiraProcessos/ICImpressaoDocumentos", "~/Pages/EsteiraProcessos/ICMensagem", "~/Pages/EsteiraProcessos/ICPropostaClubeDetalhes", "~/Pages/EsteiraProcessos/ICPropostaLiberacao", "~/Pages/EsteiraProcessos/ICPropostaRecalculo", "~/Pages/EsteiraProcessos/ICQiTechAtualizarToken", "~/Pages/EsteiraProcessos/ICRecalcMargem", "~/Pages/EsteiraProcessos/ICRecalcPortValidacao", "~/Pages/EsteiraProcessos/ICTipoFormalizacao", "~/Pages/EsteiraProcessos/ICDadosPgtoTransfer", "~/Pages/EsteiraProcessos/ICReprovarProposta", "~/Lib/ICDownloadDemoProp")]
        PropostaPrivado,
        [RotaRotina("PRCNPROPESTPRIVDFIN", "~/Pages/Proposta/ICPropostaPrivado?tipo=PRIVD&modo=finais", "~/Pages/EsteiraProcessos/ICClienteDetalhes", "~/Pages/EsteiraProcessos/ICPropostaDetalhes", "~/Pages/EsteiraProcessos/ICAnexarDocumentos", "~/Pages/EsteiraProcessos/ICAverbacaoBPO", "~/Pages/EsteiraProcessos/ICAverbacaoEB", "~/Pages/EsteiraProcessos/ICAverbacaoSIAPE", "~/Pages/EsteiraProcessos/ICDadosBancarios", "~/Pages/EsteiraProcessos/ICFormularioAuxilioBrasil", "~/Pages/EsteiraProcessos/ICGEDBancoMaxima", "~/Pages/EsteiraProcessos/ICImpressaoDocumentos", "~/Pages/EsteiraProcessos/ICMensagem", "~/Pages/EsteiraProcessos/ICPropostaClubeDetalhes", "~/Pages/EsteiraProcessos/ICPropostaLiberacao", "~/Pages/EsteiraProcessos/ICPropostaRecalculo", "~/Pages/EsteiraProcessos/ICQiTechAtualizarToken", "~/Pages/EsteiraProcessos/ICRecalcMargem", "~/Pages/EsteiraProcessos/ICRecalcPortValidacao", "~/Pages/EsteiraProcessos/ICTipoFormalizacao", "~/Pages/EsteiraProcessos/ICDadosPgtoTransfer", "~/Pages/EsteiraProcessos/ICReprovarProposta", "~/Lib/ICDownloadDemoProp")]
        PropostaPrivadoFinais,
        /// <summary>
        /// The lot pipeline lists only its own page and ICClienteDetalhes. That detail page
        /// therefore appears under thirteen members here, so the same path maps to many members.
        /// </summary>
        [RotaRotina("PRPROPESTLT", "~/Pages/Proposta/ICEsteiraLote", "~/Pages/EsteiraProcessos/ICClienteDetalhes")]
        EsteiraLote,
        /// <summary>
        /// Retention has a listing and a detail page in its own Retencao folder. None of the shared
        /// pipeline pages appear in its list.
        /// </summary>
        [RotaRotina("PRCNPROPRET", "~/Pages/Retencao/ICPropostaRetencao", "~/Pages/Retencao/ICRetencaoDetalhes")]
        PropostaRetencao,
        [RotaRotina("PRPROPBLQ", "~/Pages/Proposta/ICBloqueios")]
        Bloqueios,
        [RotaRotina("PRCNDOC", "~/Pages/Proposta/ICConsultaDocumentos")]
        ConsultaDocumentos,
        /// <summary>
        /// ~/Pages/Proposta/ICAnexarDocumentos is a different path from
        /// ~/Pages/EsteiraProcessos/ICAnexarDocumentos in the pipeline lists, even though the page
        /// names match. Each path belongs to the member that lists it.
        /// </summary>
        [RotaRotina("PRANEXARDOC", "~/Pages/Proposta/ICAnexarDocumentos")]
        AnexarDocumentos,
        [RotaRotina("PRRETFLUXO", "~/Pages/Proposta/ICRetornoFluxo")]
        RetornoFluxo,
        /// <summary>
        /// As with document attachment, this Proposta-folder rejection page is distinct from the
        /// EsteiraProcessos rejection page in the pipeline lists. The lot variant on the next
        /// member has a separate page and code.
        /// </summary>
        [RotaRotina("PRREPPROP", "~/Pages/Proposta/ICReprovarProposta")]
        ReprovarProposta,
        [RotaRotina("PRREPPROPLT", "~/Pages/Proposta/ICReprovarPropostaLote")]
        ReprovarPropostaLote,
        [RotaRotina("PRAPRPROP", "~/Pages/Proposta/ICAprovarProposta")]
        AprovarProposta,
        [RotaRotina("PRPENDPROP", "~/Pages/Proposta/ICPendenciarProposta")]
        PendenciarProposta,
        /// <summary>
        /// Commission recalculation is a single-page routine in the Proposta folder with its own
        /// code, separate from the recalculation pages listed in the pipeline tails.
        /// </summary>
        [RotaRotina("PRPRECCMSSPROP", "~/Pages/Proposta/ICRecalculoComissaoProposta")]
        RecalculoComissaoProposta,
        /// <summary>
        /// Unlike the other proposal pairs, the benefits-club pair lists only its listing page,
        /// with no tipo parameter and no pipeline pages. ICPropostaClubeDetalhes is reached only
        /// through the twelve long lists.
        /// </summary>
        [RotaRotina("PRPROPESTCLUBE", "~/Pages/Proposta/ICPropostaClubeBeneficios")]
        PropostaClubeBeneficios,
        /// <summary>
        /// The Finais partner adds ?modo=finais, starting with ? rather than &amp; because the base
        /// path has no query string.
        /// </summary>
        [RotaRotina("PRPROPESTCLUBEFIN", "~/Pages/Proposta/ICPropostaClubeBeneficios?modo=finais")]
        PropostaClubeBeneficiosFinais,
        /// <summary>
        /// The lookups from here through ConsultasRealizadas each carry one page under
        /// ~/Pages/Consultas. Their codes share the PRCNS prefix.
        /// </summary>
        [RotaRotina("PRCNSCPF", "~/Pages/Consultas/ICConsultaCPF")]
        ConsultaCpf,
        [RotaRotina("PRCNSTEL", "~/Pages/Consultas/ICConsultaTelefone")]
        ConsultaTelefone,
        [RotaRotina("PRCNSEMAIL", "~/Pages/Consultas/ICConsultaEmail")]
        ConsultaEmail,
        [RotaRotina("PRCNSCOM", "~/Pages/Consultas/ICConsultaComercial")]
        ConsultaComercial,
        [RotaRotina("PRCNSREA", "~/Pages/Consultas/ICConsultasRealizadas")]
        ConsultasRealizadas,
        /// <summary>
        /// Reports from here to the end of the region each carry one page under ~/Pages/Relatorios.
        /// Their codes begin with PRRL.
        /// </summary>
        [RotaRotina("PRRLPROPCAD", "~/Pages/Relatorios/ICRLPropostasCadastradas")]
        RelatorioPropostasCadastradas,
        [RotaRotina("PRRLPRODAN", "~/Pages/Relatorios/ICRLProducaoAnalitico")]
        RelatorioProducaoAnalitico,
        [RotaRotina("PRRLPRODST", "~/Pages/Relatorios/ICRLProducao")]
        RelatorioProducao,
        [RotaRotina("PRRLORGCAD", "~/Pages/Relatorios/ICRLOrigensCadastradas")]
        RelatorioOrigensCadastradas,
        [RotaRotina("PRRLLIB", "~/Pages/Relatorios/ICRLLiberacoes")]
        RelatorioLiberacoes,
        [RotaRotina("PRRLRET", "~/Pages/Relatorios/ICRLRetencao")]
        RelatorioRetencao,
        [RotaRotina("PRRLCMSS", "~/Pages/Relatorios/ICRLComissoes")]
        RelatorioComissoes,
        /// <summary>
        /// This code is PRRLCMSS2, the RelatorioComissoes code plus a trailing 2, yet it points to
        /// a different page, ICRLCmss. The two members are separate routines despite the
        /// near-identical codes.
        /// </summary>
        [RotaRotina("PRRLCMSS2", "~/Pages/Relatorios/ICRLCmss")]
        RelatorioCmss,
        [RotaRotina("PRRLCNSFGTS", "~/Pages/Relatorios/ICRLConsultaFGTS")]
        RelatorioConsultaFgts,
        [RotaRotina("PRRLCNSTABFIN", "~/Pages/Relatorios/ICRLTabFin")]
        RelatorioTabFin,
        [RotaRotina("PRRLCNSCLT", "~/Pages/Relatorios/ICRLConsultaCLT")]
        RelatorioConsultaCLT,
        /// <summary>
        /// The endregion that follows only groups lines in the editor. Numbering carries on, so the
        /// first parametrization member takes the value 53.
        /// </summary>
        [RotaRotina("PRRLCNSSOLVERA", "~/Pages/Relatorios/ICRLSolveraDecide")]
        RelatorioConsultaSolvera,
        #endregion propostas

        #region parametrizacao

        /// <summary>
        /// Registration routines here list a consult page plus detail and registration pages from
        /// one folder. The order of those extra paths varies, with Gerente and Operador listing the
        /// registration page before the detail page, so list position carries no meaning that the
        /// enum enforces.
        /// </summary>
        [RotaRotina("PRCADMATRIZ", "~/Pages/Matriz/ICMatrizConsulta", "~/Pages/Matriz/ICMatrizDetalhes", "~/Pages/Matriz/ICMatrizCadastro")]
        ConsultaMatriz,
        [RotaRotina("PRCADPROM", "~/Pages/Promotora/ICPromotoraConsulta", "~/Pages/Promotora/ICPromotoraDetalhes", "~/Pages/Promotora/ICPromotoraCadastro")]
        ConsultaPromotora,
        [RotaRotina("PRCADGER", "~/Pages/Gerente/ICGerenteConsulta", "~/Pages/Gerente/ICGerenteCadastro", "~/Pages/Gerente/ICGerenteDetalhes")]
        ConsultaGerente,
        [RotaRotina("PRCADOPE", "~/Pages/Operador/ICOperadorConsulta", "~/Pages/Operador/ICOperadorCadastro", "~/Pages/Operador/ICOperadorDetalhes")]
        ConsultaOperador,
        [RotaRotina("PRCADPV", "~/Pages/Loja/ICLojaConsulta", "~/Pages/Loja/ICLojaDetalhes", "~/Pages/Loja/ICLojaCadastro")]
        ConsultaLoja,
        [RotaRotina("PRCADESTEIRA", "~/Pages/EsteiraCadastro/ICEsteiraConsulta", "~/Pages/EsteiraCadastro/ICEsteiraDetalhes")]
        ParametrizacaoEsteira,
        [RotaRotina("PRCADFORMALIZ", "~/Pages/Formalizacao/ICFormalizacaoConsulta", "~/Pages/Formalizacao/ICFormalizacaoCadastro")]
        ParametrizacaoFormalizacao,
        [RotaRotina("PRCADCMPOBRIG", "~/Pages/CamposObrigatorios/ICCamposObrigatorios", "~/Pages/CamposObrigatorios/ICCamposObrigatoriosDetalhes", "~/Pages/CamposObrigatorios/ICCamposObrigatoriosCadastro")]
        ParametrizacaoCamposObrigatorios,
        [RotaRotina("PRCADSEG", "~/Pages/Seguradora/ICSeguradoraConsulta", "~/Pages/Seguradora/ICSeguradoraDetalhes")]
        ParametrizacaoSeguradora,
        [RotaRotina("PRCADPROD", "~/Pages/Produtos/ICProdutosConsulta", "~/Pages/Produtos/ICProdutosDetalhes", "~/Pages/Produtos/ICProdutosCadastro")]
        ParametrizacaoProdutos,
        /// <summary>
        /// The employer routine carries five pages, adding the employer organs and promoter pages
        /// to the usual consult, registration and detail trio.
        /// </summary>
        [RotaRotina("PRCADEMPR", "~/Pages/Empregador/ICEmpregadorConsulta", "~/Pages/Empregador/ICEmpregadorCadastro", "~/Pages/Empregador/ICEmpregadorDetalhes", "~/Pages/Empregador/ICEmpregadorOrgaos", "~/Pages/Empregador/ICEmpregadorPromotora")]
        ParametrizacaoEmpregador,
        [RotaRotina("PRCADCB", "~/Pages/ClubeBeneficios/ICClubeBeneficiosConsulta", "~/Pages/ClubeBeneficios/ICClubeBeneficiosDetalhes", "~/Pages/ClubeBeneficios/ICClubeBeneficiosCadastro")]
        ParametrizacaoClubeBeneficios,
        /// <summary>
        /// Employee capture is its own member with its own code, even though its page lives in the
        /// Empregador folder. Its path does not appear in the employer list above.
        /// </summary>
        [RotaRotina("PRCAPFUNC", "~/Pages/Empregador/ICCapturaFuncionarios")]
        ParametrizacaoCapturaFuncionarios,
        /// <summary>
        /// Both table-of-financing members list ICTabFinCadastro and ICTabFinPromotoras. The second
        /// member adds ICTabelaFinanciamento in front, and its code differs only by a trailing 2.
        /// Both pages therefore map to two members.
        /// </summary>
        [RotaRotina("PRCADTABFIN", "~/Pages/TabelaFinanciamento/ICTabFinCadastro", "~/Pages/TabelaFinanciamento/ICTabFinPromotoras")]
        ParametrizacaoTabFin,
        [RotaRotina("PRCADTABFIN2", "~/Pages/TabelaFinanciamento/ICTabelaFinanciamento", "~/Pages/TabelaFinanciamento/ICTabFinCadastro", "~/Pages/TabelaFinanciamento/ICTabFinPromotoras")]
        ParametrizacaoTabelaFinanciamento,
        [RotaRotina("PRCADTABLIB", "~/Pages/Liberacoes/ICCadastroLiberacoes")]
        ParametrizacaoCadastroLiberacoes,
        /// <summary>
        /// This code begins PRADM rather than the PRCAD prefix used by the surrounding
        /// parametrization entries.
        /// </summary>
        [RotaRotina("PRADMOTEST", "~/Pages/Motivos/ICMotivosRecusa")]
        ParametrizacaoMotivosRecusa,
        [RotaRotina("PRCADBANCOS", "~/Pages/Bancos/ICBancosConsulta", "~/Pages/Bancos/ICBancosCadastro")]
        ParametrizacaoBancos,
        [RotaRotina("PRCADFER", "~/Pages/Feriados/ICFeriadosConsulta", "~/Pages/Feriados/ICFeriados")]
        ParametrizacaoFeriados,
        [RotaRotina("PRLSTREST", "~/Pages/ListaRestritiva/ICLstRestritivaConsulta", "~/Pages/ListaRestritiva/ICLstRestritivaCadastro")]
        ParametrizacaoListaRestritiva,
        /// <summary>
        /// The FGTS error parameters page sits in the Parametros folder alongside the Parametros
        /// family further down, but it has its own member and code.
        /// </summary>
        [RotaRotina("PRERROSFGTS", "~/Pages/Parametros/ICParametrosErrosFGTS")]
        ParametrizacaoParametrosErrosFgts,
        [RotaRotina("PRQIREBATES", "~/Pages/QiRebates/ICQiRebatesConsulta", "~/Pages/QiRebates/ICQiRebatesCadastro")]
        ParametrizacaoQiRebates,
        [RotaRotina("PRREGRAELEG", "~/Pages/Elegibilidade/ICRegrasElegibilidade", "~/Pages/Elegibilidade/ICRegrasElegibilidadeCadastro")]
        ParametrizacaoRegrasElegibilidadeCLT,
        /// <summary>
        /// The four announcement members each cover distinct pages in ~/Pages/Comunicados: current
        /// announcements, announcement types, announcement registration with its consult and detail
        /// pages, and the announcement log.
        /// </summary>
        [RotaRotina("PRCOMUNICVIG", "~/Pages/Comunicados/ICComunicados")]
        ConsultaComunicados,
        [RotaRotina("PRCADTPCOMUNIC", "~/Pages/Comunicados/ICTiposComunicados")]
        ConsultaTiposComunicados,
        [RotaRotina("PRCADCOMUNIC", "~/Pages/Comunicados/ICComunicadosConsulta", "~/Pages/Comunicados/ICComunicadosCadastro", "~/Pages/Comunicados/ICComunicadosDetalhes")]
        CadastroComunicados,
        [RotaRotina("PRRLLOGCOMUNIC", "~/Pages/Comunicados/ICComunicadosLog")]
        ConsultaLogsComunicados,
        [RotaRotina("PRCONDICOM", "~/Pages/Comissoes/ICCondicoesComerciais")]
        CondicoesComerciais,
        /// <summary>
        /// The five do-not-disturb members, through RelatorioConsultaNaoPerturbe, each carry one
        /// page under ~/Pages/NaoPerturbe. Their codes share the PRNPERT prefix.
        /// </summary>
        [RotaRotina("PRNPERTCAPARQ", "~/Pages/NaoPerturbe/ICCapturarArquivo")]
        CapturarArquivo,
        [RotaRotina("PRNPERTCAD", "~/Pages/NaoPerturbe/ICNaoPerturbeCadastro")]
        CadastroNaoPerturbe,
        [RotaRotina("PRNPERTCNS", "~/Pages/NaoPerturbe/ICNaoPerturbeConsultar")]
        ConsultaNaoPerturbe,
        [RotaRotina("PRNPERTBASE", "~/Pages/NaoPerturbe/ICNaoPerturbeExtrairBase")]
        ExtrairNaoPerturbe,
        [RotaRotina("PRNPERTRL", "~/Pages/NaoPerturbe/ICRelatorioConsulta")]
        RelatorioConsultaNaoPerturbe,
        /// <summary>
        /// The general, IT, log, log-download, pipeline and pipeline-action parameter members each
        /// point to one page in ~/Pages/Parametros. The prefix PRPARAM alone does not mark
        /// membership, as PRDOWNLG shows.
        /// </summary>
        [RotaRotina("PRPARAM", "~/Pages/Parametros/ICParametros")]
        Parametros,
        [RotaRotina("PRPARAMTI", "~/Pages/Parametros/ICParametrosTI")]
        ParametrosTi,
        /// <summary>
        /// The Obsolete attribute on the next line has only a message argument, so any use of
        /// ParametrosLog compiles with a warning that shows this message, not an error. The member
        /// keeps its value of 88 and its RotaRotina data.
        /// </summary>
        [RotaRotina("PRPARAMLG", "~/Pages/Parametros/ICParametrosLog")]
        [System.Obsolete("Use a rotina Regras de Log API do WebAppAcesso.")]
        ParametrosLog,
        /// <summary>
        /// Obsolete applies only to the member it decorates, so DownloadLog carries no warning,
        /// even though its page sits beside the log parameters page.
        /// </summary>
        [RotaRotina("PRDOWNLG", "~/Pages/Parametros/ICDownloadLog")]
        DownloadLog,
        [RotaRotina("PRPARAMEST", "~/Pages/Parametros/ICParametrosEsteira")]
        ParametrosEsteira,
        [RotaRotina("PRPARAMACAOEST", "~/Pages/Parametros/ICParametrosAcaoEsteira")]
        ParametrosAcaoEsteira,
        /// <summary>
        /// The API-log and webhook-log consult members each have one page in ~/Pages/LogApi.
        /// </summary>
        [RotaRotina("PRLOGAPI", "~/Pages/LogApi/ICLogAPIConsulta")]
        LogApiConsulta,
        [RotaRotina("PRLOGWEBHOOK", "~/Pages/LogApi/ICLogWebHookConsulta")]
        LogWebHookConsulta,
        [RotaRotina("PRSERVICOS", "~/Pages/Servicos/ICServicosConsulta")]
        ServicosConsulta,
        /// <summary>
        /// The user-group, user and approval-level members each bundle a consult page with
        /// registration pages, and for users and levels a detail page as well.
        /// </summary>
        [RotaRotina("PRCADGRPUSU", "~/Pages/Usuario/ICGrupoConsulta", "~/Pages/Usuario/ICGrupoCadastro")]
        GrupoConsulta,
        [RotaRotina("PRCADUSU", "~/Pages/Usuario/ICUsuarioConsulta", "~/Pages/Usuario/ICUsuarioCadastro", "~/Pages/Usuario/ICUsuarioDetalhes")]
        UsuarioConsulta,
        [RotaRotina("PRCADALCEST", "~/Pages/AlcadasEsteira/ICAlcadasConsulta", "~/Pages/AlcadasEsteira/ICAlcadasCadastro", "~/Pages/AlcadasEsteira/ICAlcadasDetalhes")]
        AlcadasConsulta,

        #endregion parametrizacao

        #region login

        /// <summary>
        /// Logout is the last member, with the value 98, and it has no trailing comma, so adding a
        /// member after it requires one. Its path is under ~/Login rather than ~/Pages, the only
        /// such path in the enum.
        /// </summary>
        [RotaRotina("PRSAIR", "~/Login/ICLogout")]
        Logout

        #endregion login
    }
}
