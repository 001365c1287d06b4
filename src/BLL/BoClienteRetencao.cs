using IXTEREN.Consig.DML;
using IXTEREN.Consig.DAL;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Classe de integração com a camada de BO para realizar
    /// operações de insert,select e demais operações no Banco de Dados 
    /// com a camada de Data Access  DAL
    /// </summary>
    public class BoClienteRetencao
    {
        /// <summary>
        /// Returns the int produced by the dispatcher for the inserted retention record.
        /// </summary>
        public int IncluirClienteRetencao(ClienteRetencao pCli)
        {
            DispatcherClienteRetencao DAL = new DispatcherClienteRetencao();
            return DAL.IncluirClienteRetencao(pCli);
        }

        /// <summary>
        /// Retorno dos dados das operações Retidas
        /// </summary>
        /// <param name="pNumeroPropostaRetencao">Numero da proposta (Integer)</param>
        /// <returns name="Clientes">Retorna os clientes correspondentes id proposta retencao</returns>
        public ClientesRetencao ConsultarClientesRetencao(int pNumeroPropostaRetencao)
        {
            // A sequence of 0 is passed through to the dispatcher for the whole-proposal lookup;
            // what 0 selects is decided there.
            return ConsultarClienteRetencao(pNumeroPropostaRetencao, 0);
        }

        /// <summary>
        /// Retorno dos dados das operações Retidas pelo ID do cliente
        /// </summary>
        /// <param name="pNumeroPropostaRetencao">Numero da proposta (Integer)</param>
        /// <param name="pSequencial">Sequência(Inteiro)</param>
        /// <returns name="Contratos">Retorna os clientes correspondentes id proposta retencao</returns>
        public ClientesRetencao ConsultarClienteRetencao(int pNumeroPropostaRetencao, int pSequencial)
        {
            DispatcherClienteRetencao DAL = new DispatcherClienteRetencao();
            return DAL.ConsultarClienteRetencao(pNumeroPropostaRetencao, pSequencial);
        }
    }
}
