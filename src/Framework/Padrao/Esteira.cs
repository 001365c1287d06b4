/*
 * Models a pipeline interchange file and converts it to and from indented JSON. The file wraps one
 * model, with its origin code, name and list of activities, together with the version, product,
 * generation time and source environment. Each activity carries its approval, pending and
 * rejection routes and its flags as named fields. Reading rejects empty text, malformed JSON and a
 * file without activities with MsgErroException, so callers get one exception type for every
 * rejected file.
 */
using System;
using System.Collections.Generic;
using IXTEREN.Padrao.Exceptions;
using Newtonsoft.Json;

namespace IXTEREN.Padrao.Modelos.Esteira
{
    /// <summary>The interchange file of a pipeline model.</summary>
    public class EsteiraModeloArquivo
    {
        /// <summary>
        /// Versao is nullable, so a file without a version still reads, and nothing here checks it.
        /// </summary>
        public int? Versao { get; set; }
        public string Produto { get; set; }
        public DateTime GeradoEm { get; set; }
        public string AmbienteOrigem { get; set; }
        public EsteiraModelo Modelo { get; set; }
    }

    public class EsteiraModelo
    {
        public int CodigoOrigem { get; set; }
        public string Nome { get; set; }
        public List<EsteiraAtividadeArquivo> Atividades { get; set; }
    }

    /// <summary>One activity of the pipeline, with named fields instead of the table's columns.</summary>
    public class EsteiraAtividadeArquivo
    {
        public int NumeroAtividade { get; set; }
        public int Fase { get; set; }
        public string Processo { get; set; }
        public string HoraMaximaAprovacao { get; set; }
        public string Descricao { get; set; }
        public string DescricaoExterna { get; set; }
        public bool OcultaUsuarioExterno { get; set; }
        public string Acao { get; set; }
        public string SituacaoApr { get; set; }
        public string AtividadeApr { get; set; }
        public string AtividadeAprf { get; set; }
        public string SituacaoPen { get; set; }
        public string AtividadePen { get; set; }
        public string AcaoPen { get; set; }
        public string SituacaoRep { get; set; }
        public string AtividadeRep { get; set; }
        public string AcaoRep { get; set; }
        public bool ValidaFase { get; set; }
        public bool ValidaAlcada { get; set; }
        public bool PermiteAprovacaoConsecutiva { get; set; }
        public bool PermiteRetornoFluxo { get; set; }
        public bool PermiteProcessamentoEmLote { get; set; }
        public string ScriptAprovacao { get; set; }
    }
}

namespace IXTEREN.Padrao.Servicos.Esteira
{
    using IXTEREN.Padrao.Modelos.Esteira;

    /// <summary>Writes and reads the pipeline interchange file (JSON).</summary>
    public static class EsteiraImportExportService
    {
        /// <summary>
        /// Indented output keeps the file readable. A null argument is written as the JSON literal
        /// null.
        /// </summary>
        public static string Serializar(EsteiraModeloArquivo pArquivo)
            => JsonConvert.SerializeObject(pArquivo, Formatting.Indented);

        /// <summary>Reads the file; text that is not a pipeline model with activities is rejected.</summary>
        public static EsteiraModeloArquivo DesserializarValidar(string pJson)
        {
            // Text made only of whitespace counts as empty and is rejected before parsing.
            if (string.IsNullOrWhiteSpace(pJson))
                throw new MsgErroException("O arquivo do modelo de esteira está vazio.");

            EsteiraModeloArquivo arquivo;
            try
            {
                arquivo = JsonConvert.DeserializeObject<EsteiraModeloArquivo>(pJson);
            }
            catch (JsonException ex)
            {
                // Only JsonException is turned into MsgErroException here, with the parser's
                // message passed as the argument after the format text.
                throw new MsgErroException("O arquivo não é um modelo de esteira válido: {0}", ex.Message);
            }

            // A JSON null literal deserializes to a null file, which the null-conditional catches.
            // A model whose Atividades is missing or is an empty list is rejected the same way.
            // Other fields, such as Versao or Produto, are not checked.
            if (arquivo?.Modelo == null || arquivo.Modelo.Atividades == null || arquivo.Modelo.Atividades.Count == 0)
                throw new MsgErroException("O arquivo não contém um modelo de esteira com atividades.");

            return arquivo;
        }

        /// <summary>Cuts the text to the size; null gives an empty string.</summary>
        public static string Truncar(string pTexto, int pTamanho)
            => string.IsNullOrEmpty(pTexto) ? string.Empty : pTexto.Length > pTamanho ? pTexto.Substring(0, pTamanho) : pTexto;
    }
}
