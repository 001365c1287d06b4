/*
 * Business layer for matriz records. Each public method creates a new DispatcherMatriz and passes
 * its arguments on, so the class keeps no state and its methods can be called in any order. Insert
 * and update first build a Matriz object from separate parameters. They turn any dispatcher
 * failure into an Exception with a Portuguese prefix. The CSV export has logic of its own: it
 * drops two J17 columns from the exported table depending on the configured client.
 */
using IXTEREN.Clientes;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using System;
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Implements Padrao.Interfaces.IExtrairDadosCSV through GetDataSetToCSV; it has no instance
    /// fields, so one instance can serve any number of calls.
    /// </summary>
    public class BoMatriz : Padrao.Interfaces.IExtrairDadosCSV
    {
        /// <summary>
        /// Returns one matriz by its numeric code; the lookups by operator and by promotora below
        /// also return a single Matriz, while the lookups by CNPJ and by user return a Matrizes
        /// collection.
        /// </summary>
        public Matriz ConsultarMatriz_Codigo(int pCodigoMatriz)
        {
            DispatcherMatriz _dispatcher = new DispatcherMatriz();

            return _dispatcher.ConsultarMatriz_Codigo(pCodigoMatriz);
        }

        public string ConsultarDescricaoMatriz(int pCodigoMatriz)
        {
            DispatcherMatriz _dispatcher = new DispatcherMatriz();

            return _dispatcher.ConsultarDescricaoMatriz(pCodigoMatriz);
        }

        public Matriz ConsultarMatriz_Operador(int pCodigoOperador)
        {
            DispatcherMatriz _dispatcher = new DispatcherMatriz();

            return _dispatcher.ConsultarMatriz_Operador(pCodigoOperador);
        }

        public Matriz ConsultarMatriz_Promotora(int pCodigoPromotora)
        {
            DispatcherMatriz _dispatcher = new DispatcherMatriz();

            return _dispatcher.ConsultarMatriz_Promotora(pCodigoPromotora);
        }

        public Matrizes ConsultarMatriz_CNPJ(string pCNPJ)
        {
            DispatcherMatriz _dispatcher = new DispatcherMatriz();

            return _dispatcher.ConsultarMatriz_CNPJ(pCNPJ);
        }

        /// <summary>
        /// pSituacao is forwarded together with the login; how it narrows the result is decided by
        /// the dispatcher.
        /// </summary>
        public Matrizes ConsultarMatriz_Usuario(string pLoginUsuario, TiposConsig.TipoSituacao pSituacao)
        {
            DispatcherMatriz _dispatcher = new DispatcherMatriz();

            return _dispatcher.ConsultarMatriz_Usuario(pLoginUsuario, pSituacao);
        }

        /// <summary>
        /// Name, street, complement, district and city are upper-cased, so these five arguments
        /// must not be null, since ToUpper on a null string throws NullReferenceException before
        /// the dispatcher is reached. CNPJ, CEP, UF, phones, e-mail, bank data and J17 credentials
        /// are stored as passed.
        /// </summary>
        public int IncluirMatriz(string pNomeMatriz, string pCNPJ, string pCEP, string pLogradouro, string pNumeroLogradouro, string pComplemento, string pBairro, string pCidade, string pUF, string pDDDCom, string pTelefoneCOM, string pDDDCel, string pTelefoneCEL, string pEmail, bool pSeparaProdutosPorLoja, string pBanco, string pAgencia, string pConta, string pContaDV, string pJ17Usuario, string pJ17Senha, string pJ17CompanyID, string pLoginCadastro)
        {
            DispatcherMatriz _dispatcherMatriz = new DispatcherMatriz();
            DispatcherProdutos _dispatcherProdutos = new DispatcherProdutos();

            Matriz _matriz = new Matriz();
            _matriz.NomeMatriz = pNomeMatriz.ToUpper();
            _matriz.CNPJ = pCNPJ;
            _matriz.EnderecoComercial.CEP = pCEP;
            _matriz.EnderecoComercial.Logradouro = pLogradouro.ToUpper();
            _matriz.EnderecoComercial.Numero = pNumeroLogradouro;
            _matriz.EnderecoComercial.Complemento = pComplemento.ToUpper();
            _matriz.EnderecoComercial.Bairro = pBairro.ToUpper();
            _matriz.EnderecoComercial.Cidade = pCidade.ToUpper();
            _matriz.EnderecoComercial.UF = pUF;
            _matriz.TelefoneComercial.DDD = pDDDCom;
            _matriz.TelefoneComercial.NumeroTelefone = pTelefoneCOM;
            _matriz.TelefoneCelular.DDD = pDDDCel;
            _matriz.TelefoneCelular.NumeroTelefone = pTelefoneCEL;
            _matriz.Email = pEmail;
            _matriz.SeparaProdutosPorLoja = pSeparaProdutosPorLoja;
            _matriz.NumeroBanco = pBanco;
            _matriz.NumeroAgencia = pAgencia;
            _matriz.NumeroConta = pConta;
            _matriz.DVConta = pContaDV;
            _matriz.J17Usuario = pJ17Usuario;
            _matriz.J17Senha = pJ17Senha;
            _matriz.J17IDCompany = pJ17CompanyID;

            _matriz.DadosCadastro.UsuarioInclusao = pLoginCadastro;

            // The 0 default is never returned after a failure, because the catch block rethrows;
            // on success the value is whatever DispatcherMatriz.IncluirMatriz produced.
            int _codigoMatriz = 0;

            try
            {
                _codigoMatriz = _dispatcherMatriz.IncluirMatriz(_matriz);
            }
            catch (Exception ex)
            {
                // Callers get a plain Exception whose message is this prefix followed by the
                // original message text, whatever the original exception type was.
                throw new Exception("Erro na inclusão da Matriz. " + ex.Message);
            }

            return _codigoMatriz;
        }

        /// <summary>
        /// Unlike IncluirMatriz, the code arrives as a string and text fields are passed without
        /// upper-casing, so they are stored in the caller's casing; no CNPJ is set on the object
        /// sent to the dispatcher.
        /// </summary>
        public void AlterarMatriz(string pCodigoMatriz, string pNomeMatriz, string pCEP, string pLogradouro, string pNumeroLogradouro, string pComplemento, string pBairro, string pCidade, string pUF, string pDDDCom, string pTelefoneCOM, string pDDDCel, string pTelefoneCEL, string pEmail, bool pSeparaProdutosPorLoja, string pBanco, string pAgencia, string pConta, string pContaDV, string pJ17Usuario, string pJ17Senha, string pJ17CompanyID, string pLoginAlteracao)
        {
            DispatcherMatriz _dispatcherMatriz = new DispatcherMatriz();
            DispatcherProdutos _dispatcherProdutos = new DispatcherProdutos();

            Matriz _matriz = new Matriz();
            _matriz.Codigo = pCodigoMatriz;
            _matriz.NomeMatriz = pNomeMatriz;
            _matriz.EnderecoComercial.CEP = pCEP;
            _matriz.EnderecoComercial.Logradouro = pLogradouro;
            _matriz.EnderecoComercial.Numero = pNumeroLogradouro;
            _matriz.EnderecoComercial.Complemento = pComplemento;
            _matriz.EnderecoComercial.Bairro = pBairro;
            _matriz.EnderecoComercial.Cidade = pCidade;
            _matriz.EnderecoComercial.UF = pUF;
            _matriz.TelefoneComercial.DDD = pDDDCom;
            _matriz.TelefoneComercial.NumeroTelefone = pTelefoneCOM;
            _matriz.TelefoneCelular.DDD = pDDDCel;
            _matriz.TelefoneCelular.NumeroTelefone = pTelefoneCEL;
            _matriz.Email = pEmail;
            _matriz.SeparaProdutosPorLoja = pSeparaProdutosPorLoja;
            _matriz.DadosCadastro.UsuarioAlteracao = pLoginAlteracao;
            _matriz.NumeroBanco = pBanco;
            _matriz.NumeroAgencia = pAgencia;
            _matriz.NumeroConta = pConta;
            _matriz.DVConta = pContaDV;
            _matriz.J17Usuario = pJ17Usuario;
            _matriz.J17Senha = pJ17Senha;
            _matriz.J17IDCompany = pJ17CompanyID;

            try
            {
                _dispatcherMatriz.AlterarMatriz(_matriz);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na alteração da Matriz. " + ex.Message);
            }
        }

        /// <summary>
        /// Not wrapped in try/catch, so any dispatcher exception reaches the caller as thrown.
        /// </summary>
        public void AlterarStatus(int pCodigoMatriz, TiposConsig.TipoSituacao pStatus)
        {
            DispatcherMatriz _dispatcherMatriz = new DispatcherMatriz();

            _dispatcherMatriz.AlterarStatus(pCodigoMatriz, pStatus);
        }

        /// <summary>
        /// pStartRow and pMaxRows select one page; ConsultarMatriz_QtdListaPaginada takes the same
        /// four filters without them and returns the total, so a pager calls both with identical
        /// filter values.
        /// </summary>
        public Matrizes ConsultarMatriz_ListaPaginada(string pLoginUsuario, int pCodigo, string pFiltroNome, string pFiltroCidade, int pStartRow, int pMaxRows)
        {
            DispatcherMatriz _dispatcher = new DispatcherMatriz();

            return _dispatcher.ConsultarMatriz_ListaPaginada(pLoginUsuario, pCodigo, pFiltroNome, pFiltroCidade, pStartRow, pMaxRows);
        }

        public int ConsultarMatriz_QtdListaPaginada(string pLoginUsuario, int pCodigo, string pFiltroNome, string pFiltroCidade)
        {
            DispatcherMatriz _dispatcher = new DispatcherMatriz();

            return _dispatcher.ConsultarMatriz_QtdListaPaginada(pLoginUsuario, pCodigo, pFiltroNome, pFiltroCidade);
        }

        /// <summary>
        /// Tables[0] of the dispatcher result is treated as the exported table; the same DataSet
        /// instance is returned after any column removal.
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            DispatcherMatriz _dispatcher = new DispatcherMatriz();

            var _dataSet = _dispatcher.GetDataSetToCSV(pLoginUsuario);

            // The J17 user and company columns are kept in the export only for the Quarelio client;
            // for every other client they are removed.
            if (Sigla.Cliente != Sigla.Clientes.Quarelio)
            {
                // The Columns indexer returns null for a missing name and Remove throws
                // ArgumentException for one, so each column is checked before it is removed.
                if (_dataSet.Tables[0].Columns["MAJ17USER"] != null)
                    _dataSet.Tables[0].Columns.Remove("MAJ17USER");
                if (_dataSet.Tables[0].Columns["MAJ17IDCOMP"] != null)
                    _dataSet.Tables[0].Columns.Remove("MAJ17IDCOMP");
            }
            return _dataSet;
        }

    }
}
