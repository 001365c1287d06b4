/*
 * Business layer for operators, built the same way as the matriz layer: every method creates a new
 * DispatcherOperador and forwards to it, so no state is shared between calls. Insert and update
 * assemble an Operador from individual arguments and upper-case name and address text. They turn
 * any dispatcher failure into an Exception with a Portuguese prefix. Paging and the CSV export
 * pass straight through.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Padrao.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Implements IExtrairDadosCSV through GetDataSetToCSV, which here returns the dispatcher's
    /// DataSet without removing any column.
    /// </summary>
    public class BoOperador : IExtrairDadosCSV
    {
        public Operador ConsultarOperador_Codigo(int pCodigoOperador)
        {
            DispatcherOperador _dispatchOperador = new DispatcherOperador();

            return _dispatchOperador.ConsultarOperador_Codigo(pCodigoOperador);
        }

        public string ConsultarDescricaoOperador(int pCodigoOperador)
        {
            DispatcherOperador _dispatchOperador = new DispatcherOperador();

            return _dispatchOperador.ConsultarDescricaoOperador(pCodigoOperador);
        }

        /// <summary>
        /// A CPF lookup returns an Operadores collection rather than a single Operador.
        /// </summary>
        public Operadores ConsultarOperador_CPF(string pCPF)
        {
            DispatcherOperador _dispatchOperador = new DispatcherOperador();

            return _dispatchOperador.ConsultarOperador_CPF(pCPF);
        }

        /// <summary>
        /// The manager code, login and situation are forwarded together; the dispatcher decides how
        /// they combine.
        /// </summary>
        public Operadores ConsultarOperador_Usuario(int pCodigoGerente, string pLoginUsuario, TiposConsig.TipoSituacao pSituacao)
        {
            DispatcherOperador _dispatchOperador = new DispatcherOperador();

            return _dispatchOperador.ConsultarOperador_Usuario(pCodigoGerente, pLoginUsuario, pSituacao);
        }

        /// <summary>
        /// pNomeOperador, pLogradouro, pComplemento, pBairro and pCidade must be non-null, because
        /// ToUpper is called on each before the dispatcher is reached.
        /// </summary>
        public int IncluirOperador(string pCodigoGerente, string pNomeOperador, string pCPF, string pNumeroCertificacao, DateTime pDataVencimentoCertificado, string pCEP, string pLogradouro, string pNumeroLogradouro, string pComplemento, string pBairro, string pCidade, string pUF, string pDDDCom, string pTelefoneCOM, string pDDDCel, string pTelefoneCEL, List<string> pEmail, bool pAtuaNaProposta, string pCodigoBanco, string pLoginCadastro)
        {
            DispatcherOperador _dispatcherOperador = new DispatcherOperador();

            Operador _operador = new Operador();
            // The manager code is stored as a string on GerenteOperador, which links the new
            // operator to that manager.
            _operador.GerenteOperador.Codigo = pCodigoGerente;
            _operador.NomeOperador = pNomeOperador.ToUpper();
            _operador.CPF = pCPF;
            _operador.NumeroCertificacao = pNumeroCertificacao;
            _operador.DataVencimentoCertificado = pDataVencimentoCertificado;
            _operador.EnderecoComercial.CEP = pCEP;
            _operador.EnderecoComercial.Logradouro = pLogradouro.ToUpper();
            _operador.EnderecoComercial.Numero = pNumeroLogradouro;
            _operador.EnderecoComercial.Complemento = pComplemento.ToUpper();
            _operador.EnderecoComercial.Bairro = pBairro.ToUpper();
            _operador.EnderecoComercial.Cidade = pCidade.ToUpper();
            _operador.EnderecoComercial.UF = pUF;
            _operador.TelefoneComercial.DDD = pDDDCom;
            _operador.TelefoneComercial.NumeroTelefone = pTelefoneCOM;
            _operador.TelefoneCelular.DDD = pDDDCel;
            _operador.TelefoneCelular.NumeroTelefone = pTelefoneCEL;
            // The e-mail list is assigned as given, so one operator can carry several addresses.
            _operador.Email = pEmail;
            _operador.DadosCadastro.UsuarioInclusao = pLoginCadastro;
            _operador.CodigoBanco = pCodigoBanco;

            // Stays 0 only until the dispatcher returns; a failure leaves through the rethrow
            // below and never through this return.
            int _codigoOperador = 0;

            try
            {
                _codigoOperador = _dispatcherOperador.IncluirOperador(_operador);
            }
            catch (Exception ex)
            {
                // Only the original message text is kept, after the prefix, so callers see a plain
                // Exception whatever the original type was.
                throw new Exception("Erro na inclusão do Operador. " + ex.Message);
            }

            return _codigoOperador;
        }

        /// <summary>
        /// Takes the operator code as a string and leaves the CPF unset, so the CPF is not part of
        /// an update. Text fields are upper-cased exactly as in IncluirOperador, and the same five
        /// must be non-null.
        /// </summary>
        public void AlterarOperador(string pCodigoOperador, string pCodigoGerente, string pNomeOperador, string pNumeroCertificacao, DateTime pDataVencimentoCertificado, string pCEP, string pLogradouro, string pNumeroLogradouro, string pComplemento, string pBairro, string pCidade, string pUF, string pDDDCom, string pTelefoneCOM, string pDDDCel, string pTelefoneCEL, List<string> pEmail, bool pAtuaNaProposta, string pCodigoBanco, string pLoginAlteracao)
        {
            DispatcherOperador _dispatcherOperador = new DispatcherOperador();

            Operador _operador = new Operador();
            _operador.Codigo = pCodigoOperador;
            _operador.GerenteOperador.Codigo = pCodigoGerente;
            _operador.NomeOperador = pNomeOperador.ToUpper();
            _operador.NumeroCertificacao = pNumeroCertificacao;
            _operador.DataVencimentoCertificado = pDataVencimentoCertificado;
            _operador.EnderecoComercial.CEP = pCEP;
            _operador.EnderecoComercial.Logradouro = pLogradouro.ToUpper();
            _operador.EnderecoComercial.Numero = pNumeroLogradouro;
            _operador.EnderecoComercial.Complemento = pComplemento.ToUpper();
            _operador.EnderecoComercial.Bairro = pBairro.ToUpper();
            _operador.EnderecoComercial.Cidade = pCidade.ToUpper();
            _operador.EnderecoComercial.UF = pUF;
            _operador.TelefoneComercial.DDD = pDDDCom;
            _operador.TelefoneComercial.NumeroTelefone = pTelefoneCOM;
            _operador.TelefoneCelular.DDD = pDDDCel;
            _operador.TelefoneCelular.NumeroTelefone = pTelefoneCEL;
            _operador.Email = pEmail;
            // Records who made the change; UsuarioInclusao is not set here.
            _operador.DadosCadastro.UsuarioAlteracao = pLoginAlteracao;
            _operador.CodigoBanco = pCodigoBanco;

            try
            {
                _dispatcherOperador.AlterarOperador(_operador);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na alteração do Operador. " + ex.Message);
            }
        }

        /// <summary>
        /// Not wrapped, so dispatcher exceptions reach the caller as thrown.
        /// </summary>
        public void AlterarStatus(int pCodigoOperador, TiposConsig.TipoSituacao pStatus)
        {
            DispatcherOperador _dispatcherOperador = new DispatcherOperador();

            _dispatcherOperador.AlterarStatus(pCodigoOperador, pStatus);
        }

        /// <summary>
        /// The matriz, promotora, manager and status filters are strings, unlike the int code.
        /// pStartRow and pMaxRows pick the page, while ConsultarOperador_QtdListaPaginada counts
        /// the full result for the same nine filters.
        /// </summary>
        public Operadores ConsultarOperador_ListaPaginada(string pLoginUsuario, int pCodigo, string pCpf, string pFiltroNome, string pFiltroCidade, string pCodigoMatriz, string pCodigoPromotora, string pCodigoGerente, string pStatus, int pStartRow, int pMaxRows)
        {
            DispatcherOperador _dispatcherOperador = new DispatcherOperador();

            return _dispatcherOperador.ConsultarOperador_ListaPaginada(pLoginUsuario, pCodigo, pCpf, pFiltroNome, pFiltroCidade, pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pStatus, pStartRow, pMaxRows);
        }

        public int ConsultarOperador_QtdListaPaginada(string pLoginUsuario, int pCodigo, string pCpf, string pFiltroNome, string pFiltroCidade, string pCodigoMatriz, string pCodigoPromotora, string pCodigoGerente, string pStatus)
        {
            DispatcherOperador _dispatcherOperador = new DispatcherOperador();

            return _dispatcherOperador.ConsultarOperador_QtdListaPaginada(pLoginUsuario, pCodigo, pCpf, pFiltroNome, pFiltroCidade, pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pStatus);
        }

        /// <summary>
        /// The dispatcher's DataSet is returned unchanged, with every column it contains.
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            DispatcherOperador _dispatcherOperador = new DispatcherOperador();

            return _dispatcherOperador.GetDataSetToCSV(pLoginUsuario);
        }
    }
}
