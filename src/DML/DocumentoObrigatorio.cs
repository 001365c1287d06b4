/*
 * Serializable named document rule set with registration date and registering user, whose Detalhes
 * holds DocumentoDetalhe rows, plus a list type for several sets.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class DocumentoObrigatorio
    {
        public int ID { get; set; }
        public string Nome { get; set; }
        public DateTime DataCadastro { get; set; }
        public int CodigoUsuarioCadastro { get; set; }
        /// <summary>
        /// Stays null until assigned, so an unloaded set has no details rather than an empty list.
        /// </summary>
        public DocumentoDetalhes Detalhes { get; set; }
    }

    [Serializable]
    public class DocumentosObrigatorios : List<DocumentoObrigatorio>
    {
        public DocumentosObrigatorios() { }

        public DocumentosObrigatorios(List<DocumentoObrigatorio> pList) : base(pList) { }
    }
}
