using System;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Endorsement status of BPO proposals. Each method sends its request to a new DispatcherBPO.
    /// </summary>
    public class BoBPO
    {
        public PropostasBPO ConsultarPropostaBPO(String pCodigoEmprestimo)
        {
            DispatcherBPO myDispatcher = new DispatcherBPO();
            return myDispatcher.ConsultarPropostaBPO(pCodigoEmprestimo);
        }

        public void IncluirSituacaoPropostaBPO(Int32 pNumeroProposta, String pLogin, BPOSituacaoAverbacao pSituacaoAverbacao, Double pValorAverbado, String pMensagem, String pCodigoEmprestimo, String pADE)
        {
            DispatcherBPO myDispatcher = new DispatcherBPO();
            myDispatcher.IncluirSituacaoPropostaBPO(pNumeroProposta, pLogin, pSituacaoAverbacao, pValorAverbado, pMensagem, pCodigoEmprestimo, pADE);
        }
    }
}
