using IXTEREN.Consig.DML;
using System.Collections.Generic;
using Produto = IXTEREN.Consig.DML.Produto;

namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// FGTS rebate calculation (implemented by ConsigFgtsRebateGateway).
    /// </summary>
    public interface IFgtsRebateGateway
    {
        /// <summary>
        /// numeroCessao is by ref so the implementation can assign or change it; the list element
        /// type is object, as the partner requests take it.
        /// </summary>
        List<object> CalcularRebateFgts(
            Produto produto,
            TabelaFinanciamento tabelaFinanciamento,
            double valorPrincipal,
            int codigoPromotora,
            Empregador empregador,
            string cpf,
            ref string numeroCessao);
    }
}
