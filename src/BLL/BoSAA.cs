/*
 * Thin business wrapper for a proposal's SAA averbação records: every method creates a new
 * DispatcherSAA and returns or performs its call with unchanged arguments, with no validation or
 * shared state. The write stores a situation with the averbado value, message, SAA id and ADE. The
 * reads return the current situation, the history, a proposal found by SAA id, or a yes/no result
 * for a discount code.
 */
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Consig.DAL;

namespace IXTEREN.Consig.BLL
{
    public class BoSAA
    {
        /// <summary>
        /// Arguments are forwarded in exactly the order received, including the SAA id before the
        /// ADE.
        /// </summary>
        public void IncluirSituacaoPropostaSAA(int pNumeroProposta, string pLogin, SAASituacaoAverbacao pSituacaoAverbacao, double pValorAverbado, string pMensagem,string pIDSaa, string pADE)
        {
            DispatcherSAA myDispatcher = new DispatcherSAA();
            myDispatcher.IncluirSituacaoPropostaSAA(pNumeroProposta, pLogin, pSituacaoAverbacao, pValorAverbado, pMensagem,pIDSaa, pADE);
        }

        public PropostaSAA ConsultarSituacaoPropostaSAA(int pNumeroProposta)
        {
            DispatcherSAA myDispatcher = new DispatcherSAA();
            return myDispatcher.ConsultarSituacaoPropostaSAA(pNumeroProposta);
        }

        public PropostasSAA ConsultarHistoricoPropostaSAA(int pNumeroProposta)
        {
            DispatcherSAA myDispatcher = new DispatcherSAA();
            return myDispatcher.ConsultarHistoricoPropostaSAA(pNumeroProposta);
        }

        public PropostaSAA ConsultarIDPropostaSAA(string pIDSAA)
        {
            DispatcherSAA myDispatcher = new DispatcherSAA();
            return myDispatcher.ConsultarIDPropostaSAA(pIDSAA);
        }

        public bool ConsultarCodigoDesconto(string pCodigoDesconto)
        {
            DispatcherSAA myDispatcher = new DispatcherSAA();
            return myDispatcher.ConsultarCodigoDesconto(pCodigoDesconto);
        }
    }
}
