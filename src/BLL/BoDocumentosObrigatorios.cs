using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using NLog;

namespace IXTEREN.Consig.BLL
{
    /// <summary>BO de Documentos Obrigatórios (Configuração de documentos obrigatórios por produto).</summary>
    public class BoDocumentosObrigatorios
    {
        private readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>Consulta documento obrigatório por ID.</summary>
        public DocumentoObrigatorio ConsultarDocumentoObrigatorio(int pID)
        {
            return new DispatcherDocumentosObrigatorios().ConsultarDocumentoObrigatorio(pID);
        }

        /// <summary>Consulta lista de documentos obrigatórios.</summary>
        public DML.DocumentosObrigatorios ConsultarListaDocumentosObrigatorios(string pNome)
        {
            return new DispatcherDocumentosObrigatorios().ConsultarListaDocumentosObrigatorios(pNome);
        }

        /// <summary>Inclui documento obrigatório.</summary>
        public int IncluirDocumentosObrigatorios(string pNome, int pLoginUsuario)
        {
            return new DispatcherDocumentosObrigatorios().IncluirDocumentosObrigatorios(pNome, pLoginUsuario);
        }

        /// <summary>Altera documento obrigatório e grava histórico.</summary>
        public int AlterarDocumentosObrigatorios(int pID, string pNome, int pUsuarioAlteracao)
        {
            // The history row and the rename share one transaction, so a failed rename leaves no
            // history entry behind.
            DispatcherDocumentosObrigatorios dispatcher = new DispatcherDocumentosObrigatorios();
            DispatcherTransacionalJD transacionalJD = new DispatcherTransacionalJD();
            transacionalJD.AddDispatcher(dispatcher);
            transacionalJD.BeginTrans();

            try
            {
                // The history is written before the rename, which lets it capture the record as it
                // was before the change. The sequence number it returns is what the caller passes
                // on to AtualizarDocumentosObrigatoriosDetalhes.
                int nrSequencia = dispatcher.IncluirHistoricoDocumentosObrigatorios(pID, pUsuarioAlteracao);
                dispatcher.AlterarDocumentosObrigatorios(pID, pNome);
                transacionalJD.Commit();
                return nrSequencia;
            }
            catch (Exception exc)
            {
                transacionalJD.Rollback();
                throw new Exception("Erro na alteração de Documentos Obrigatórios: " + exc.Message);
            }
        }

        /// <summary>Atualiza detalhes (checklist) do documento obrigatório.</summary>
        public void AtualizarDocumentosObrigatoriosDetalhes(DocumentoDetalhes pDocumentoDetalhes, int pNrSeq)
        {
            DispatcherDocumentosObrigatorios dispatcher = new DispatcherDocumentosObrigatorios();
            DispatcherTransacionalJD transacionalJD = new DispatcherTransacionalJD();
            transacionalJD.AddDispatcher(dispatcher);
            transacionalJD.BeginTrans();

            try
            {
                // The list must contain at least one item. Every row is stored under the ID of the
                // first item, so all items are expected to belong to the same configuration.
                dispatcher.IncluirHistoricoDocumentosObrigatoriosDetalhes(pDocumentoDetalhes[0].ID, pNrSeq);
                // The old checklist is saved to history and then deleted before the new rows are
                // inserted. The checklist is always replaced whole, and inside one transaction.
                dispatcher.ExcluirDocumentosObrigatoriosDetalhes(pDocumentoDetalhes[0].ID);

                foreach (DocumentoDetalhe documentoDetalhe in pDocumentoDetalhes)
                    dispatcher.IncluirDocumentosObrigatoriosDetalhes(pDocumentoDetalhes[0].ID, documentoDetalhe.TipoDocumento, documentoDetalhe.Obrigatorio, documentoDetalhe.SituacaoEsteira);

                transacionalJD.Commit();
            }
            catch (Exception exc)
            {
                transacionalJD.Rollback();
                throw new Exception("Erro na atualização de Documentos Obrigatórios Detalhes: " + exc.Message);
            }
        }

        /// <summary>Consulta detalhes (checklist) do documento obrigatório.</summary>
        public DocumentoDetalhes ConsultarDocumentoDetalhes(int pID)
        {
            return new DispatcherDocumentosObrigatorios().ConsultarDocumentoDetalhes(pID);
        }

        /// <summary>
        /// Valida se a proposta possui todos os documentos obrigatórios anexados para a situação atual.
        /// Retorna true se a validação passa (pode prosseguir).
        /// </summary>
        public bool ValidarCheckListDocumentosObrigatorios(int pNumeroProposta)
        {
            BoProposta boProposta = new BoProposta();
            
            // Obter o produto da proposta
            Produto produto = new BoProduto().ConsultarProdutoProposta(pNumeroProposta);

            // The missing-data cases are not treated alike. No product, configuration, situation
            // or checklist lets the proposal pass, but a missing document list blocks it.
            if (produto == null || produto.IDDocumentosObrigatorios == 0)
            {
                _logger.Info($"Proposta {pNumeroProposta}: produto não encontrado ou sem documentos obrigatórios configurados.");
                return true; // Sem configuração de documentos obrigatórios
            }

            // Obter a situação atual da proposta
            PropostasSituacao situacaoProposta = boProposta.ConsultarSituacaoProposta(pNumeroProposta, true);
            if (situacaoProposta == null || situacaoProposta.Count == 0)
            {
                _logger.Info($"Proposta {pNumeroProposta}: situação da proposta não encontrada.");
                return true; // Sem situação registrada
            }

            // Obter documentos da proposta
            PropostaDocumentos documentosProposta = boProposta.ConsultarDocumentosProposta(pNumeroProposta);
            // Only null blocks here. An empty document list still goes on to the check and passes
            // only if nothing is required for the current situation.
            if (documentosProposta == null)
            {
                _logger.Info($"Proposta {pNumeroProposta}: documentos da proposta não encontrados.");
                return false; // Sem documentos anexados
            }

            // Obter a configuração de documentos obrigatórios
            DocumentoDetalhes documentoDetalhes = ConsultarDocumentoDetalhes(produto.IDDocumentosObrigatorios);

            if (documentoDetalhes == null || documentoDetalhes.Count == 0)
            {
                _logger.Info($"Proposta {pNumeroProposta}: checklist de documentos obrigatórios não encontrado.");
                return true; // Sem checklist configurado
            }

            // Obter a situação atual
            TipoSituacaoProposta situacaoAtual = situacaoProposta[0].SituacaoProposta;

            _logger.Debug($"Proposta {pNumeroProposta}: validando documentos obrigatórios para situação {situacaoAtual}.");

            // Filtrar documentos obrigatórios para a situação atual
            List<TipoDocumento> documentosObrigatoriosParaSituacao = documentoDetalhes
                .Where(d => d.Obrigatorio && situacaoAtual == ConverterTipoSituacaoProposta(d.SituacaoEsteira))
                .Select(d => d.TipoDocumento)
                .ToList();

            _logger.Debug($"Proposta {pNumeroProposta}: documentos obrigatórios exigidos: {string.Join(", ", documentosObrigatoriosParaSituacao)}");

            IEnumerable<TipoDocumento> documentosAnexados = documentosProposta.Select(d => d.TipoDocumento);
            return ValidarObrigatoriosComRegraIdentificacao(documentosObrigatoriosParaSituacao, documentosAnexados);
        }

        /// <summary>
        /// Valida se todos os documentos obrigatórios foram anexados, entendendo a identificação
        /// (RG, CNH) como o tipo de documento: basta UMA identificação (RG ou CNH) completa.
        /// Quando o cadastro também exige um verso, a identificação só conta com frente E verso anexados.
        /// Os tipos "Verso" sozinhos nunca são exigidos.
        /// Internal visibility para testabilidade.
        /// </summary>
        internal static bool ValidarObrigatoriosComRegraIdentificacao(
            IEnumerable<TipoDocumento> obrigatorios,
            IEnumerable<TipoDocumento> anexados)
        {
            // Every ID type, including the back sides, is left out of the item-by-item loop below.
            // They are judged only through identificacaoOk.
            bool EhIdent(TipoDocumento t) => t == TipoDocumento.RG
                || t == TipoDocumento.RGFrente || t == TipoDocumento.RGVerso
                || t == TipoDocumento.CNH
                || t == TipoDocumento.CNHFrente || t == TipoDocumento.CNHVerso || t == TipoDocumento.CNHDigital;

            // Null inputs are treated as empty, so a null required list passes and a null attached
            // list fails any requirement. Duplicates in the attached list have no effect.
            var obr = (obrigatorios ?? Enumerable.Empty<TipoDocumento>()).ToList();
            var anex = new HashSet<TipoDocumento>(anexados ?? Enumerable.Empty<TipoDocumento>());

            // A required back side alone (RGVerso or CNHVerso) does not trigger the ID rule, so in
            // that case identificacaoOk stays true.
            bool exigeIdentificacao = obr.Contains(TipoDocumento.RG) || obr.Contains(TipoDocumento.RGFrente)
                || obr.Contains(TipoDocumento.CNH) || obr.Contains(TipoDocumento.CNHFrente) || obr.Contains(TipoDocumento.CNHDigital);

            // Exige frente+verso quando o cadastro exige a identificação e também um verso
            bool exigeFrenteEVerso = exigeIdentificacao
                && (obr.Contains(TipoDocumento.RGVerso) || obr.Contains(TipoDocumento.CNHVerso));
            // A plain RG and an RG front are interchangeable as the front of the RG.
            bool anexouRG = anex.Contains(TipoDocumento.RG) || anex.Contains(TipoDocumento.RGFrente);
            bool anexouRGVerso = anex.Contains(TipoDocumento.RGVerso);
            bool anexouCNH = anex.Contains(TipoDocumento.CNH) || anex.Contains(TipoDocumento.CNHFrente) || anex.Contains(TipoDocumento.CNHDigital);
            // A digital CNH counts as both the front and the back of the CNH. Attaching only
            // CNHDigital therefore satisfies even a front-and-back requirement.
            bool anexouCNHVerso = anex.Contains(TipoDocumento.CNHVerso) || anex.Contains(TipoDocumento.CNHDigital);

            // Example: RG and RGVerso are required and RG plus CNHDigital are attached. rgOk is
            // false because the back is missing, cnhOk is true, and the ID rule passes.
            bool rgOk = (!exigeIdentificacao || anexouRG) && (!exigeFrenteEVerso || anexouRGVerso);
            bool cnhOk = (!exigeIdentificacao || anexouCNH) && (!exigeFrenteEVerso || anexouCNHVerso);

            // Either complete card is enough, whichever card type the configuration named. A
            // required RG can be met by a CNH.
            bool identificacaoOk = !exigeIdentificacao || rgOk || cnhOk;

            foreach (TipoDocumento obrigatorio in obr)
            {
                // Every other required type must be present exactly. The first one missing ends
                // the check with false.
                if (EhIdent(obrigatorio))
                    continue;
                if (!anex.Contains(obrigatorio))
                    return false;
            }

            return identificacaoOk;
        }
    }
}
