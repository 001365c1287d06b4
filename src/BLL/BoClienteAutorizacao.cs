/*
 * Forwards client authorization lookups and inserts to a DispatcherClienteAutorizacao data-access
 * object. Each method creates its own dispatcher per call, passes its arguments through unchanged
 * and returns whatever the dispatcher returns, so no state is shared between calls.
 */
using System;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Globais;
using IXTEREN.Acesso.DML;

namespace IXTEREN.Consig.BLL
{
    public class BoClienteAutorizacao
    {
        #region Clientes autorizacoes

        /// <summary>
        /// Looks up by CPF together with a consignment layout and returns a collection of
        /// authorizations, unlike the token overload below, which returns a single
        /// ClienteAutorizacao.
        /// </summary>
        public ClienteAutorizacoes ConsultarAutorizacao(string pCPF, IXTEREN.Padrao.Tipos.LayoutConsignacao pLayoutConsig)
        {
            DispatcherClienteAutorizacao DAL = new DispatcherClienteAutorizacao();
            return DAL.ConsultarAutorizacao(pCPF, pLayoutConsig);
        }

        public ClienteAutorizacao ConsultarAutorizacao(string pToken)
        {
            DispatcherClienteAutorizacao DAL = new DispatcherClienteAutorizacao();
            return DAL.ConsultarAutorizacao(pToken);
        }

        /// <summary>
        /// All twelve values are passed in the same order to the dispatcher, including the
        /// caller-supplied registration and expiration dates, and the int the dispatcher returns is
        /// handed back unchanged.
        /// </summary>
        public int IncluirAutorizacao(IXTEREN.Padrao.Tipos.LayoutConsignacao pLayoutConsig,
                                string pCPF,
                                string pNomeCliente,
                                DateTime pDataNascimento,
                                string pCPFRepresentanteLegal,
                                string pEmail,
                                string pDDD,
                                string pCelular,
                                string pToken,
                                DateTime pDataCadastro,
                                DateTime pDataExpiracao,
                                string pLogin)
        {
            DispatcherClienteAutorizacao DAL = new DispatcherClienteAutorizacao();
            return DAL.IncluirAutorizacao(pLayoutConsig, pCPF, pNomeCliente, pDataNascimento, pCPFRepresentanteLegal, pEmail, pDDD, pCelular, pToken, pDataCadastro, pDataExpiracao, pLogin);
        }

        /// <summary>
        /// Stores a JSON string against an integer ID through the dispatcher and returns nothing to
        /// the caller.
        /// </summary>
        public void IncluirAutorizacaoResponse(int pID, string pJSON)
        {
            DispatcherClienteAutorizacao DAL = new DispatcherClienteAutorizacao();
            DAL.IncluirAutorizacaoResponse(pID, pJSON);
        }
        #endregion
    }
}
