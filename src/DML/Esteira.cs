/*
 * Types built around an Esteira: the entity with a code, name and display label, its list type, an
 * exception for failed imports that carries a reason, and the options and result objects of an
 * import. OpcoesImportacaoEsteira carries the JSON content, file name and size, mode, destination
 * code, name, user login and available processes. ResultadoImportacaoEsteira reports the resulting
 * code, name and mode, the activity count, an audit note and the omitted processes.
 */
using IXTEREN.Consig.DML;
using IXTEREN.Util;
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class Esteira
    {
        public int CodigoEsteira { get; set; }

        public string NomeEsteira { get; set; }

        public string CodigoENomeEsteira
        {
            // Formats as code - name, so code 7 with name Padrao gives 7 - Padrao.
            get { return string.Format("{0} - {1}", Convert.ToString(CodigoEsteira), NomeEsteira); }
        }
    }

    [Serializable]
    public class Esteiras : List<Esteira>
    {
        public Esteiras() { }

        public Esteiras(List<Esteira> pList) : base(pList) { }
    }

    [Serializable]
    public class FalhaImportacaoEsteiraException : Padrao.Exceptions.MsgErroException
    {
        /// <summary>
        /// Message and arguments go to the MsgErroException base, and the reason is kept apart in
        /// the read-only Motivo.
        /// </summary>
        public FalhaImportacaoEsteiraException(MotivoFalhaImportacaoEsteira pMotivo, string pMensagem, params object[] pArgs) : base(pMensagem, pArgs)
        {
            Motivo = pMotivo;
        }

        public MotivoFalhaImportacaoEsteira Motivo { get; }
    }

    [Serializable]
    public class OpcoesImportacaoEsteira
    {
        /// <summary>
        /// This list and ProcessosOmitidos in the result start empty rather than null, so callers
        /// can add to them directly.
        /// </summary>
        public ICollection<String> ProcessosDisponiveis { get; set; } = new List<String>();
        public String Json { get; set; }
        public String NomeArquivo { get; set; }
        public Int64 TamanhoArquivo { get; set; }
        public ModoImportacaoEsteira Modo { get; set; }
        public Int32 CodigoDestino { get; set; }
        public String Nome { get; set; }
        public String LoginUsuario { get; set; }
    }

    [Serializable]
    public class ResultadoImportacaoEsteira
    {
        public Int32 CodigoEsteira { get; set; }
        public String Nome { get; set; }
        public ModoImportacaoEsteira Modo { get; set; }
        public Int32 QuantidadeAtividades { get; set; }
        public String ObservacaoAuditoria { get; set; }
        public IList<String> ProcessosOmitidos { get; set; } = new List<String>();
    }
}
