/*
 * Serializable row stating, for one document type, whether it is mandatory and for which
 * SituacaoEsteira, plus a list type; DocumentoObrigatorio holds such a list as its Detalhes.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class DocumentoDetalhe
    {
        public int ID { get; set; }
        public TiposConsig.TipoDocumento TipoDocumento { get; set; }
        public bool Obrigatorio { get; set; }
        public string SituacaoEsteira { get; set; }
    }

    [Serializable]
    public class DocumentoDetalhes : List<DocumentoDetalhe>
    {
        public DocumentoDetalhes() { }

        public DocumentoDetalhes(List<DocumentoDetalhe> pList) : base(pList) { }
    }
}
