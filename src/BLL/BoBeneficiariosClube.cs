using System;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Beneficiaries of the benefit clubs. Each method sends its request to a new
    /// DispatcherBeneficiariosClube.
    /// </summary>
    public class BoBeneficiariosClube
    {
        public BeneficiariosClube ConsultarListaBeneficiariosClubePorCpf(String pCpf)
        {
            DispatcherBeneficiariosClube myDispatcher = new DispatcherBeneficiariosClube();
            return myDispatcher.ConsultarListaBeneficiariosClubePorCpf(pCpf);
        }
    }
}
