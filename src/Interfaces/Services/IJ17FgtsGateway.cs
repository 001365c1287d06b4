using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// J17 FGTS simulation (implemented by ConsigJ17FgtsGateway).
    /// </summary>
    public interface IJ17FgtsGateway
    {
        J17ResponseSimulationFgts CriarSimulacaoFgts(int codigoMatriz, J17RequestSimulationFgts request);
    }
}
