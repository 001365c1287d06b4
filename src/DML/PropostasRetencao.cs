using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Classe que representa a lista de Propostas de Retenção.
    /// </summary>
    [Serializable]
    public class PropostasRetencao : List<PropostaRetencao>
    {
        /// <summary>
        /// Empty list of retention proposals.
        /// </summary>
        public PropostasRetencao() { }

        /// <summary>
        /// Copies the items of pList into this list, so later changes to pList do not affect it.
        /// </summary>
        public PropostasRetencao(List<PropostaRetencao> pList) : base(pList) { }
    }
}
