using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Classe que representa a lista de Parcelas da Proposta.
    /// </summary>
    [Serializable]
    public class PropostaParcelas : List<PropostaParcela>
    {
        /// <summary>
        /// Empty installment list.
        /// </summary>
        public PropostaParcelas() { }

        /// <summary>
        /// Copies the items of pList into this list, so later changes to pList do not reach it.
        /// </summary>
        public PropostaParcelas(List<PropostaParcela> pList) : base(pList) { }
    }
}
