/*
 * Reads and stores Credilink CPF consultations by creating a fresh DispatcherConsultaCredilink for
 * each call and forwarding the argument to it.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.BLL
{
    public class BoConsultaCredilink
    {
        public ConsultaCredilink ConsultaCPF(string pCpf)
        {
            DispatcherConsultaCredilink DAL = new DispatcherConsultaCredilink();
            return DAL.ConsultaCPF(pCpf);
        }

        public void InserirConsulta(ConsultaCredilink pConsulta)
        {
            DispatcherConsultaCredilink DAL = new DispatcherConsultaCredilink();
            DAL.InserirConsulta(pConsulta);
        }
    }

}
