namespace IXTEREN.Consig.Services
{
    using IXTEREN.Consig.BLL;
    using IXTEREN.Consig.DML;
    using IXTEREN.Consig.Interfaces.Services;
    using IXTEREN.Padrao.Exceptions;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// The proposal's document rows are kept by BoProposta (IncluirDocumento,
    /// ConsultarDocumentosProposta); the rows hold no content, so the bytes are kept here as
    /// files under diretorioArquivos, one folder per proposal number, named after the document.
    /// Attaching the same name twice to a proposal replaces the stored content.
    /// </summary>
    public sealed class ConsigArquivoPropostaGateway : IArquivoPropostaGateway
    {
        private readonly string _diretorioArquivos;

        public ConsigArquivoPropostaGateway(string diretorioArquivos)
        {
            if (string.IsNullOrWhiteSpace(diretorioArquivos))
            {
                throw new ArgumentException("Diretório dos arquivos de proposta não informado.", nameof(diretorioArquivos));
            }

            _diretorioArquivos = diretorioArquivos;
        }

        public string BaixarDocumentoPropostaBase64(int numeroProposta, string nomeArquivo)
        {
            return Convert.ToBase64String(BaixarDocumentoProposta(numeroProposta, nomeArquivo));
        }

        /// <summary>
        /// Only a document still listed on the proposal is served, so one removed with
        /// BoProposta.ExcluirDocumento is not found even if its file remains.
        /// </summary>
        public byte[] BaixarDocumentoProposta(int numeroProposta, string nomeArquivo)
        {
            string caminho = CaminhoArquivo(numeroProposta, nomeArquivo);
            PropostaDocumentos documentos = new BoProposta().ConsultarDocumentosProposta(numeroProposta);
            if (documentos == null || !documentos.Any(d => d.NomeArquivo == nomeArquivo) || !File.Exists(caminho))
            {
                throw new NotFoundException($"Documento {nomeArquivo} da proposta {numeroProposta} não localizado!");
            }

            return File.ReadAllBytes(caminho);
        }

        /// <summary>
        /// The file is written before the document row, so a row never points at missing content.
        /// </summary>
        public void AnexarDocumentoProposta(int numeroProposta, byte[] arquivo, string nomeArquivo, TiposConsig.TipoDocumento tipoDocumento,
            string extensao, bool documentoInterno, int codigoUsuario)
        {
            if (arquivo == null)
            {
                throw new ArgumentNullException(nameof(arquivo));
            }

            string caminho = CaminhoArquivo(numeroProposta, nomeArquivo);
            Directory.CreateDirectory(Path.GetDirectoryName(caminho));
            File.WriteAllBytes(caminho, arquivo);

            new BoProposta().IncluirDocumento(numeroProposta, nomeArquivo, tipoDocumento, extensao, arquivo.Length, documentoInterno, codigoUsuario);
        }

        /// <summary>
        /// Any folder part of the name is dropped, so a name cannot reach outside the proposal's
        /// folder.
        /// </summary>
        private string CaminhoArquivo(int numeroProposta, string nomeArquivo)
        {
            string nome = Path.GetFileName(nomeArquivo ?? string.Empty);
            if (string.IsNullOrWhiteSpace(nome) || nome == "." || nome == "..")
            {
                throw new ArgumentException("Nome do arquivo não informado.", nameof(nomeArquivo));
            }

            return Path.Combine(_diretorioArquivos, numeroProposta.ToString(CultureInfo.InvariantCulture), nome);
        }
    }
}
