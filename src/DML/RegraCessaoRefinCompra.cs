/*
 * Describes one cession rule of the refin-purchase policy, with RegraCessaoRefinCompraLista as its
 * list type. Every numeric field is nullable, so an unset value stays distinct from zero.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class RegraCessaoRefinCompra
    {
        public int? Codigo { get; set; }

        public int? CodigoFidc { get; set; }


        public int? CodigoEmpregador { get; set; }

        /// <summary>
        /// QtdParcelasPagasDe and QtdParcelasPagasAte bound a count of paid installments, and
        /// nothing in this class compares the two.
        /// </summary>
        public int? QtdParcelasPagasDe { get; set; }

        public int? QtdParcelasPagasAte { get; set; }

        public double? PercentualAumentoParcela { get; set; }

        public string CodigoDescricaoFidc { get; set; }
    }

    /// <summary>
    /// Classe que representa a lista de Cessões da Política de Refin Compra.
    /// </summary>
    [Serializable]
    public class RegraCessaoRefinCompraLista : List<RegraCessaoRefinCompra>
    {
        public RegraCessaoRefinCompraLista() { }

        public RegraCessaoRefinCompraLista(List<RegraCessaoRefinCompra> pList) : base(pList) { }
    }
}
