using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Classe que representa a lista de Mapa de Erros Cache da QITech.
    /// </summary>
    [Serializable]
    public class QiTechMapaErrosCache : List<QiTechMapaErroCache>
    {
        /// <summary>
        /// Empty error cache map list.
        /// </summary>
        public QiTechMapaErrosCache() { }

        /// <summary>
        /// Copies the items of pList into this list, so later changes to pList do not affect it.
        /// </summary>
        public QiTechMapaErrosCache(List<QiTechMapaErroCache> pList) : base(pList) { }
    }
}
