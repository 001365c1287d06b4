using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Métodos da camada de Negócio para o módulo de Proponentes.
    /// </summary>
    public  class BoProponente
    {
        /// <summary>
        /// Método para inclusão do proponente
        /// </summary>
        /// <param name="pCodigoCliente">Codigo do Cliente</param>
        /// <param name="pNomeCliente">Nome do cliente</param>
        /// <param name="pCPF">CPF</param>
        /// <param name="pDataNascimento">Data de nascimento</param>
        /// <param name="pNumeroBeneficio">Numero Beneficio</param>
        /// <param name="pEmail">E-mail</param>
        /// <param name="pTelefones">Telefones</param>
        /// <param name="pLoginCadastro">Usuario que está realizando o cadastro</param>
        /// <returns>Retorna a matricula do Cliente</returns>
        public int IncluirProponente(int pCodigoCliente, string pNomeCliente, string pCPF, System.DateTime pDataNascimento, string pNumeroBeneficio, string pEmail, Telefones pTelefones, string pLoginCadastro)
        {
            // The whole client is built here and saved in one dispatcher call; its returned value
            // is passed back as the client's matricula.
            DispatcherProponente dspCliente = new DispatcherProponente();

            Cliente cli = new Cliente();
            cli.CodigoCliente = pCodigoCliente;
            // Only the name is upper-cased, and it must not be null; the CPF, e-mail and phone
            // numbers are stored as given.
            cli.DadosCliente.NomeCliente = pNomeCliente.ToUpper();
            cli.DadosCliente.CPF = pCPF;
            cli.DadosCliente.DataNascimento = pDataNascimento;
            cli.DadosCliente.DadosEmpresa.NumeroBeneficio = pNumeroBeneficio;
            cli.DadosCliente.Email = pEmail;
            cli.DadosCliente.DadosCadastro.UsuarioInclusao = pLoginCadastro;
            cli.DadosCliente.Telefones = pTelefones;

            // No validation is done in this layer, so any rule on CPF, birth date or duplicates is
            // left to the dispatcher.
            return dspCliente.IncluirProponente(cli);

        }

        /// <summary>
        /// Método para retornar o Proponente
        /// </summary>
        /// <param name="pCodigoProponente">Codigo do proponente</param>
        /// <returns>O cliente do tipo proponente</returns>
        public Cliente ConsultarProponente_Codigo(int pCodigoProponente)
        {
            DispatcherProponente dspCliente = new DispatcherProponente();

            return dspCliente.ConsultarProponente_Codigo(pCodigoProponente);
        }
    }
}
