/*
 * Serializable collection and record types: a list of TabelaFinanciamento, and a record linking a
 * promoter and an employer to a proposal type and a history code, type and description, with its
 * own list type.
 */
using IXTEREN.Acesso.DML;
using IXTEREN.Back.DML;
using IXTEREN.Padrao.DML;
using IXTEREN.Util.DML;
using System;

namespace IXTEREN.Consig.DML {
    [Serializable]
    public class TabelasFinanciamento : System.Collections.Generic.List<TabelaFinanciamento> {
        #region constructors
        public TabelasFinanciamento() { }
        /// <summary>
        /// Both list types' second constructor copies the elements of pList into the new list;
        /// later changes to either list do not affect the other.
        /// </summary>
        public TabelasFinanciamento(System.Collections.Generic.List<TabelaFinanciamento> pList) : base(pList) { }
        #endregion
    }

    [Serializable]
    public class TabelaLiberacoes {
        public int CodigoPromotora { get; set; }
        public int CodigoEmpregador { get; set; }
        public TiposConsig.TipoProposta TipoProposta { get; set; }
        public string CodigoHistorico { get; set; }
        public TiposBack.TipoHistoricoLiberacao TipoHistorico { get; set; }
        public string DescricaoHistorico { get; set; }
    }

    [Serializable]
    public class TabelasLiberacoes : System.Collections.Generic.List<TabelaLiberacoes> {
        #region constructors
        public TabelasLiberacoes() { }
        public TabelasLiberacoes(System.Collections.Generic.List<TabelaLiberacoes> pList) : base(pList) { }
        #endregion
    }
}
