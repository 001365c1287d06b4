/*
 * Links formalization IDs to proposals and handles documents sent back for them.
 * IniciarFormalizacaoDigital stores the ID that AnexarDocumentos later searches by, so it must run
 * first for the proposal path to be taken. Document intake checks and decodes the files and
 * attaches them through IArquivoPropostaGateway. It then moves the proposal through
 * IEsteiraGateway according to the formalization status. IFormalizacaoGateway is used only to
 * forward documents for the card product when no proposal matches.
 */
using System;
using System.Collections.Generic;
using IXTEREN.Acesso.DML;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Consig.Interfaces.Services;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Fachada BLL para fluxos de Formalização que delega ao IFormalizacaoGateway
    /// e orquestra operações de esteira/arquivos nas próprias BLLs.
    /// </summary>
    public class BoFormalizacaoWorkflow
    {
        /// <summary>
        /// All three gateways are required, are set once in the constructor and never change.
        /// </summary>
        private readonly IFormalizacaoGateway _gateway;
        private readonly IArquivoPropostaGateway _arquivos;
        private readonly IEsteiraGateway _esteiraGateway;

        public BoFormalizacaoWorkflow(IFormalizacaoGateway gateway, IArquivoPropostaGateway arquivos, IEsteiraGateway esteiraGateway)
        {
            _gateway = gateway ?? throw new ArgumentNullException(nameof(gateway));
            _arquivos = arquivos ?? throw new ArgumentNullException(nameof(arquivos));
            _esteiraGateway = esteiraGateway ?? throw new ArgumentNullException(nameof(esteiraGateway));
        }

        /// <summary>
        /// Looks up proposals by the formalization ID in its string form. With no match, documents
        /// go to the card service only when Sigla.HasProduct reports ProductLanlaLorCartao and a
        /// URL is given; otherwise the ID is reported as not found.
        /// </summary>
        public void AnexarDocumentos(string loginUsuario, string senha, int numeroPropostaKapMug, StatusFormalizacao statusFormalizacao, string observacao, IList<DocumentoPropostaArquivo> documentos, Usuario usuario, int codigoUsuario, string urlWsFormalizacaoCartao)
        {
            BoProposta boProposta = new BoProposta();
            Propostas listaProposta = boProposta.ConsultarPropostaIDFormalizacao(Convert.ToString(numeroPropostaKapMug));
            if (listaProposta == null || listaProposta.Count == 0)
            {
                if (IXTEREN.Clientes.Sigla.HasProduct(IXTEREN.Clientes.ProdutoIXTEREN.ProductLanlaLorCartao))
                {
                    if (!string.IsNullOrWhiteSpace(urlWsFormalizacaoCartao))
                    {
                        var retorno = _gateway.AnexarDocumentosCartao(urlWsFormalizacaoCartao, loginUsuario, senha, numeroPropostaKapMug, statusFormalizacao, observacao, documentos);
                        // A failed card response becomes a MsgErroException, with a default
                        // message when the service returns none.
                        if (!retorno.Status)
                        {
                            throw new MsgErroException(retorno.MensagemErro ?? "Erro ao anexar documentos no Cartão.");
                        }
                    }
                    else
                    {
                        throw new MsgErroException($"Número da Proposta {Convert.ToString(numeroPropostaKapMug)} não localizado!");
                    }
                }
                else
                {
                    throw new MsgErroException($"Número da Proposta {Convert.ToString(numeroPropostaKapMug)} não localizado!");
                }
            }
            else
            {
                // CriticarDocumentos throws on any invalid file and otherwise returns false, so
                // this branch runs whenever validation passes.
                if (!CriticarDocumentos(numeroPropostaKapMug, documentos, usuario.TipoUsuario))
                {
                    BoEsteira boEsteira = new BoEsteira();
                    Proposta proposta = listaProposta[0];
                    AtividadeEsteira atividadeEsteira = boEsteira.ConsultarAtividadeEsteiraProposta(proposta.NumeroProposta);
                    BoLogAPI boLogAPI = new BoLogAPI();
                    string logObservacao = $"ID Formalizacao: {numeroPropostaKapMug}; Numero Proposta: {proposta.NumeroProposta}; StatusFormalizacao: {Convert.ToString(statusFormalizacao)}";
                    // The log entry is written before the availability and access checks, so it
                    // exists even for calls rejected below.
                    boLogAPI.IncluirLogAPI(proposta.NumeroProposta, MetodosAPI.Outros, usuario.Login, "BoFormalizacaoWorkflow", logObservacao);

                    // Entrada is accepted in any process; every other status requires
                    // LanlaLorAguardaAprovacaoExterna. Example: Aprovada in another process
                    // throws, while Entrada in that process does not.
                    if (statusFormalizacao != StatusFormalizacao.Entrada && atividadeEsteira.ProcessoEsteira != ProcessoEsteira.LanlaLorAguardaAprovacaoExterna)
                    {
                        throw new MsgErroException("Proposta não está disponível para formalização!");
                    }
                    // Without access, nothing is attached and no error is raised.
                    if (_esteiraGateway.ValidarAcessoUsuario(atividadeEsteira, usuario))
                    {
                        for (int i = 0; i < documentos.Count; i++)
                        {
                            DocumentoPropostaArquivo arquivo = documentos[i];
                            // Every file is stored with the extension "pdf" whatever its own
                            // extension is. The bytes used may have been decoded from Base64 by
                            // CriticarDocumentos.
                            _arquivos.AnexarDocumentoProposta(proposta.NumeroProposta, arquivo.Arquivo, arquivo.NomeArquivo, arquivo.TipoDocumento, "pdf", false, codigoUsuario);
                        }
                        if (!string.IsNullOrWhiteSpace(observacao))
                        {
                            boProposta.IncluirObservacaoProposta(proposta.NumeroProposta, observacao, codigoUsuario, false);
                        }
                        // Entrada, or any status not listed here, attaches the documents and the
                        // note but makes no pipeline transition.
                        if (statusFormalizacao == StatusFormalizacao.Aprovada)
                        {
                            _esteiraGateway.AprovarProposta(proposta.NumeroProposta, atividadeEsteira.AtividadeAPR, atividadeEsteira.SituacaoAPR, atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoProcessoEsteira, usuario, true, string.Empty);
                        }
                        else if (statusFormalizacao == StatusFormalizacao.Reprovada)
                        {
                            _esteiraGateway.ReprovarProposta(proposta.NumeroProposta, atividadeEsteira.CodigoEsteira, atividadeEsteira.AtividadeREP, atividadeEsteira.SituacaoREP, 0, "", atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoRepProcessoEsteira, usuario, true);
                        }
                        else if (statusFormalizacao == StatusFormalizacao.ComPendencia)
                        {
                            _esteiraGateway.PendenciarProposta(proposta.NumeroProposta, atividadeEsteira.CodigoEsteira, atividadeEsteira.AtividadePenDefault, atividadeEsteira.SituacaoPEN, 0, "", atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoPenProcessoEsteira, usuario, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks that the user can see the proposal, that the ID is not linked to a different
        /// proposal and that the process is LanlaLorAguardaAprovacaoExterna, then stores the ID.
        /// Example: an ID already on proposal 10 fails for proposal 12 but passes again for 10.
        /// </summary>
        public void IniciarFormalizacaoDigital(int numeroProposta, int idFormalizacao, Usuario usuario)
        {
            BoProposta boProposta = new BoProposta();
            Proposta propostaConsulta = boProposta.ConsultarProposta_Usuario(numeroProposta, usuario.Login);
            if (propostaConsulta == null || propostaConsulta.NumeroProposta == 0)
            {
                throw new MsgErroException($"Número da proposta {numeroProposta} não localizado ou o usuário não tem permissão de visualização!");
            }

            Propostas listaProposta = boProposta.ConsultarPropostaIDFormalizacao(Convert.ToString(idFormalizacao));
            // Only the first match is compared, and a match whose number is 0 is ignored.
            if (listaProposta != null && listaProposta.Count > 0 && listaProposta[0].NumeroProposta > 0 && listaProposta[0].NumeroProposta != numeroProposta)
            {
                throw new MsgErroException($"IDFormalizacao {idFormalizacao} já registrado em outra proposta. Favor gerar um novo ID de Formalização!");
            }

            BoEsteira boEsteira = new BoEsteira();
            AtividadeEsteira atividadeEsteira = boEsteira.ConsultarAtividadeEsteiraProposta(propostaConsulta.NumeroProposta);
            if (atividadeEsteira.ProcessoEsteira != ProcessoEsteira.LanlaLorAguardaAprovacaoExterna)
            {
                throw new MsgErroException($"Proposta {numeroProposta} não está disponível para formalização!");
            }

            boProposta.AtualizarPropostaKapMug(numeroProposta, Convert.ToString(idFormalizacao), usuario.CodigoUsuario);
        }

        /// <summary>
        /// Checks each document in order and stops at the first bad one with an exception. A file
        /// counts as blank only when both the byte array and the Base64 text are empty. When the
        /// bytes are missing and Base64 is present, the decoded bytes are written back into the
        /// document, so the list is changed in place.
        /// </summary>
        private static bool CriticarDocumentos(int numeroProposta, IList<DocumentoPropostaArquivo> documentos, TiposAcesso.TipoUsuario tipoUsuario)
        {
            bool bCritica = false;
            for (int i = 0; i < documentos.Count; i++)
            {
                if (!ExtensaoPermitida(TiposConsig.ConverterTipoExtensaoArquivo(documentos[i].ExtensaoArquivo), tipoUsuario))
                {
                    throw new MsgErroException("A lista de documentos possui arquivos com extensões não permitidas!");
                }

                if (documentos[i].Arquivo == null || documentos[i].Arquivo.Length == 0)
                {
                    if (String.IsNullOrWhiteSpace(documentos[i].ArquivoBase64))
                    {
                        throw new MsgErroException("A lista de documentos possui arquivos em branco!");
                    }
                }

                if (!string.IsNullOrWhiteSpace(documentos[i].ArquivoBase64))
                {
                    if (documentos[i].Arquivo == null || documentos[i].Arquivo.Length == 0)
                    {
                        // Convert.FromBase64String throws FormatException on malformed text, and
                        // that exception is not turned into a MsgErroException.
                        documentos[i].Arquivo = Convert.FromBase64String(documentos[i].ArquivoBase64);
                    }
                }
            }
            return bCritica;
        }

        /// <summary>
        /// Any recognised extension passes; Outros passes only for users of type Teste.
        /// </summary>
        private static bool ExtensaoPermitida(string extensao, TiposAcesso.TipoUsuario tipoUsuario)
        {
            return TiposConsig.ConverterTipoExtensaoArquivo(extensao) != TiposConsig.TipoExtensaoArquivo.Outros || tipoUsuario == TiposAcesso.TipoUsuario.Teste;
        }
    }
}
