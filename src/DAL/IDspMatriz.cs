/*
 * Reads one Matriz by its integer code.
 */
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.DAL
{
    public interface IDspMatriz
    {
        Matriz ConsultarMatriz_Codigo(int pCodigoMatriz);
    }
}
