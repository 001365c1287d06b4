using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Classe que representa a lista de Parcelas de uma Proposta Refin.
    /// </summary>
    [Serializable]
    public class PropostaRefinParcelas : List<PropostaRefinParcela>
    {
        /// <summary>
        /// Empty list of refinancing installments.
        /// </summary>
        public PropostaRefinParcelas() { }

        /// <summary>
        /// Copies the items of pList into this list, so later changes to pList do not affect it.
        /// </summary>
        public PropostaRefinParcelas(List<PropostaRefinParcela> pList) : base(pList) { }
    }
}
