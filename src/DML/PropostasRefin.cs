using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Classe que representa a lista de Propostas Refin.
    /// </summary>
    [Serializable]
    public class PropostasRefin : List<PropostaRefin>
    {
        /// <summary>
        /// Empty list of refinancing proposals.
        /// </summary>
        public PropostasRefin() { }

        /// <summary>
        /// Copies the items of pList into this list; the two lists stay independent afterwards.
        /// </summary>
        public PropostasRefin(List<PropostaRefin> pList) : base(pList) { }
    }
}
