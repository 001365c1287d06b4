using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Item do checklist de documentos (GED) do Banco Máxima por tipo de proposta.
    /// </summary>
    [Serializable]
    public class MaximaGED
    {
        public TiposConsig.TipoProposta TipoProposta { get; set; }

        public TiposConsig.TipoDocumento TipoDocumento { get; set; }

        public int SequencialBanco { get; set; }
    }

    /// <summary>
    /// Checklist de documentos (GED) do Banco Máxima.
    /// </summary>
    [Serializable]
    public class MaximaGEDLista : List<MaximaGED>
    {
        public MaximaGEDLista() { }
    }
}
