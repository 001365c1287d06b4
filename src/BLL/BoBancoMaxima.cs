using System;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Bank register. Each method sends its request to a new DispatcherBancoMaxima.
    /// </summary>
    public class BoBancoMaxima
    {
        public MaximaBanco ConsultaDadosBanco(String pNumeroBanco)
        {
            DispatcherBancoMaxima myDispatcher = new DispatcherBancoMaxima();
            return myDispatcher.ConsultaDadosBanco(pNumeroBanco);
        }
    }
}
