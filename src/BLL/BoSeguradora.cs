using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Insurance company register. Each method sends its request to a new DispatcherSeguradora.
    /// </summary>
    public class BoSeguradora
    {
        public Seguradora ConsultarSeguradora(int pCodigoSeguradora)
        {
            DispatcherSeguradora myDispatcher = new DispatcherSeguradora();
            return myDispatcher.ConsultarSeguradora(pCodigoSeguradora);
        }

        public Seguradoras ConsultarListaSeguradora()
        {
            DispatcherSeguradora myDispatcher = new DispatcherSeguradora();
            return myDispatcher.ConsultarListaSeguradora();
        }


        /// <summary>
        /// Retorna a Lista de Seguradoras cadastradas para o Sistema Key.
        /// </summary>
        /// <returns>Seguradoras</returns>
        public Seguradoras ConsultarSeguradora_ListaPaginada(int pStartRow, int pMaxRows)
        {
            DispatcherSeguradora myDispatcher = new DispatcherSeguradora();
            return myDispatcher.ConsultarSeguradora_ListaPaginada(pStartRow, pMaxRows);

        }
        /// <summary>
        /// Excui uma seguradora com base no seu Código.
        /// </summary>
        /// <param name="indexCodSeg">index(Código) da Seguradora.</param>

        public void ExcluirSeguradora(int indexCodSeg)
        {
            DispatcherSeguradora myDispatcher = new DispatcherSeguradora();
            myDispatcher.ExcluirSeguradora(indexCodSeg);
        }

        /// <summary>
        /// Realiza a Alteração da Seguradora, podendo Alterar os seguintes campos: CNPJ, IE, IM, Nome, Nome Fantasia, Endereço, 
        /// Número, Complemento, Bairro, Cidade, UF, CEP, DDD e Telefone.
        /// </summary>
        /// <param name="seguradora">Seguradora com campos alterados.</param>

        public void AlterarSeguradora(Seguradora seguradora)
        {
            DispatcherSeguradora myDispatcher = new DispatcherSeguradora();
            myDispatcher.AlterarSeguradora(seguradora);
        }

        /// <summary>
        /// Realiza a inclusão de uma nova seguradora no Key, inclui as seguintes informações: CNPJ, IE, IM, Nome, Nome Fantasia, Endereço, 
        /// Número, Complemento, Bairro, Cidade, UF, CEP, DDD, Telefone.
        /// </summary>
        /// <param name="seguradora">Informações que serão inseridas no sistema.</param>

        public void IncluirSeguradora(Seguradora seguradora)
        {
            DispatcherSeguradora myDispatcher = new DispatcherSeguradora();
            myDispatcher.IncluirSeguradora(seguradora);
        }

        /// <summary>
        /// Consulta uma seguradora com base no código da seguradora.
        /// </summary>
        /// <param name="pCodigoSeguradora">Código da seguradora</param>
        /// <returns> Retorna a Seguradora correspondente do Código informado</returns>
        public Seguradora ConsultarSeguradoraCod(int pCodigoSeguradora)
        {
            DispatcherSeguradora myDispatcher = new DispatcherSeguradora();
            return myDispatcher.ConsultarSeguradoraCod(pCodigoSeguradora);
        }
    }
}
