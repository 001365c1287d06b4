/*
 * Business-layer entry point for manager records. Each method creates its own
 * DAL.DispatcherGerente and passes its arguments on, so no connection, cache or other state is
 * kept between calls. Lookups by code, CPF, user and filtered page return the dispatcher's result
 * unchanged. The include and alter methods first build a DML.Gerente from loose string arguments,
 * storing the name and the free-text address parts in upper case. They rewrap any failure of the
 * dispatcher call in an exception with a Portuguese prefix. The paged list and its count take the
 * same filter arguments, so a page and its total can be fetched with identical values.
 */
using IXTEREN.Padrao.Interfaces;
using System.Data;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Implements IExtrairDadosCSV through GetDataSetToCSV; every other member is a plain wrapper
    /// around the dispatcher.
    /// </summary>
    public class BoGerente : IExtrairDadosCSV
    {
        /// <summary>
        /// Returns a single manager, while the CPF and user lookups below return the DML.Gerentes
        /// collection.
        /// </summary>
        public DML.Gerente ConsultarGerente_Codigo(int pCodigoGerente)
        {
            DAL.DispatcherGerente dsp = new DAL.DispatcherGerente();

            return dsp.ConsultarGerente_Codigo(pCodigoGerente);
        }

        public string ConsultarDescricaoGerente(int pCodigoGerente)
        {
            DAL.DispatcherGerente dsp = new DAL.DispatcherGerente();

            return dsp.ConsultarDescricaoGerente(pCodigoGerente);
        }

        public DML.Gerentes ConsultarGerente_CPF(string pCPF)
        {
            DAL.DispatcherGerente dsp = new DAL.DispatcherGerente();

            return dsp.ConsultarGerente_CPF(pCPF);
        }

        /// <summary>
        /// The situation argument is forwarded as given, so the dispatcher decides which statuses
        /// are included in the result.
        /// </summary>
        public DML.Gerentes ConsultarGerente_Usuario(int pCodigoPromotora, string pLoginUsuario, DML.TiposConsig.TipoSituacao pSituacao)
        {
            DAL.DispatcherGerente dsp = new DAL.DispatcherGerente();

            return dsp.ConsultarGerente_Usuario(pCodigoPromotora, pLoginUsuario, pSituacao);
        }

        /// <summary>
        /// Returns the code the dispatcher reports for the new manager. The name, street,
        /// complement, district and city arguments must not be null, because ToUpper runs on them
        /// before the try block, so a null raises NullReferenceException unwrapped and nothing is
        /// saved.
        /// </summary>
        public int IncluirGerente(string pCodigoPromotora, string pNomeGerente, string pCPF, bool pAtuaNaProposta, string pNumeroCertificacao, string pCEP, string pLogradouro, string pNumeroLogradouro, string pComplemento, string pBairro, string pCidade, string pUF, string pDDDCom, string pTelefoneCOM, string pDDDCel, string pTelefoneCEL, string pEmail, string pLoginCadastro)
        {
            DAL.DispatcherGerente dspGerente = new DAL.DispatcherGerente();
            DML.Gerente gerente = new DML.Gerente();
            int CodigoGerente = 0;

            gerente.PromotoraGerente.Codigo = pCodigoPromotora;
            // Only the name and the free-text address parts are upper-cased, e.g. "Rua das Flores"
            // is stored as "RUA DAS FLORES"; CEP, number, UF, phones and e-mail keep their
            // original form.
            gerente.NomeGerente = pNomeGerente.ToUpper();
            gerente.CPF = pCPF;
            gerente.NumeroCertificacao = pNumeroCertificacao;
            gerente.EnderecoComercial.CEP = pCEP;
            gerente.EnderecoComercial.Logradouro = pLogradouro.ToUpper();
            gerente.EnderecoComercial.Numero = pNumeroLogradouro;
            gerente.EnderecoComercial.Complemento = pComplemento.ToUpper();
            gerente.EnderecoComercial.Bairro = pBairro.ToUpper();
            gerente.EnderecoComercial.Cidade = pCidade.ToUpper();
            gerente.EnderecoComercial.UF = pUF;
            gerente.TelefoneComercial.DDD = pDDDCom;
            gerente.TelefoneComercial.NumeroTelefone = pTelefoneCOM;
            gerente.TelefoneCelular.DDD = pDDDCel;
            gerente.TelefoneCelular.NumeroTelefone = pTelefoneCEL;
            gerente.Email = pEmail;
            // Inclusion records the creating login in UsuarioInclusao, whereas AlterarGerente
            // fills UsuarioAlteracao instead.
            gerente.DadosCadastro.UsuarioInclusao = pLoginCadastro;

            // Only the dispatcher call is guarded. The new exception carries the inner message
            // after the prefix, e.g. "Erro na inclusão do Gerente. " plus the data-layer text, but
            // not the original exception object or its stack trace.
            try
            {
                CodigoGerente = dspGerente.IncluirGerente(gerente);
            }
            catch (System.Exception e)
            {
                throw new System.Exception("Erro na inclusão do Gerente. " + e.Message);
            }

            return CodigoGerente;
        }

        /// <summary>
        /// Builds the same object as IncluirGerente, but with the manager code set and without a
        /// CPF, since no CPF is among the arguments. The same non-null rule applies to the
        /// upper-cased arguments.
        /// </summary>
        public void AlterarGerente(string pCodigoGerente, string pCodigoPromotora, string pNomeGerente, bool pAtuaNaProposta, string pNumeroCertificacao, string pCEP, string pLogradouro, string pNumeroLogradouro, string pComplemento, string pBairro, string pCidade, string pUF, string pDDDCom, string pTelefoneCOM, string pDDDCel, string pTelefoneCEL, string pEmail, string pLoginAlteracao)
        {
            DAL.DispatcherGerente dspGerente = new DAL.DispatcherGerente();
            DML.Gerente gerente = new DML.Gerente();

            gerente.Codigo = pCodigoGerente;
            gerente.PromotoraGerente.Codigo = pCodigoPromotora;
            gerente.NomeGerente = pNomeGerente.ToUpper();
            gerente.NumeroCertificacao = pNumeroCertificacao;
            gerente.EnderecoComercial.CEP = pCEP;
            gerente.EnderecoComercial.Logradouro = pLogradouro.ToUpper();
            gerente.EnderecoComercial.Numero = pNumeroLogradouro;
            gerente.EnderecoComercial.Complemento = pComplemento.ToUpper();
            gerente.EnderecoComercial.Bairro = pBairro.ToUpper();
            gerente.EnderecoComercial.Cidade = pCidade.ToUpper();
            gerente.EnderecoComercial.UF = pUF;
            gerente.TelefoneComercial.DDD = pDDDCom;
            gerente.TelefoneComercial.NumeroTelefone = pTelefoneCOM;
            gerente.TelefoneCelular.DDD = pDDDCel;
            gerente.TelefoneCelular.NumeroTelefone = pTelefoneCEL;
            gerente.Email = pEmail;
            gerente.DadosCadastro.UsuarioAlteracao = pLoginAlteracao;

            try
            {
                // A failure here reaches the caller as a new Exception prefixed "Erro na alteração
                // do Gerente. " with only the inner message kept.
                dspGerente.AlterarGerente(gerente);
            }
            catch (System.Exception e)
            {
                throw new System.Exception("Erro na alteração do Gerente. " + e.Message);
            }
        }

        /// <summary>
        /// Unlike the include and alter methods, any exception from the dispatcher propagates here
        /// without being wrapped.
        /// </summary>
        public void AlterarStatus(int pCodigoGerente, DML.TiposConsig.TipoSituacao pStatus)
        {
            DAL.DispatcherGerente dsp = new DAL.DispatcherGerente();
            dsp.AlterarStatus(pCodigoGerente, pStatus);
        }

        /// <summary>
        /// Paging values pStartRow and pMaxRows are passed unchanged, so their meaning is decided
        /// in the dispatcher; matrix and promoter codes are ints here.
        /// </summary>
        public DML.Gerentes ConsultarGerente_ListaPaginada(string pLoginUsuario, int pCodigo, string pFiltroNome, string pFiltroCidade, int pCodigoMatriz, int pCodigoPromotora, string pStatus, int pStartRow, int pMaxRows)
        {
            DAL.DispatcherGerente dsp = new DAL.DispatcherGerente();

            return dsp.ConsultarGerente_ListaPaginada(pLoginUsuario, pCodigo, pFiltroNome, pFiltroCidade, pCodigoMatriz, pCodigoPromotora, pStatus, pStartRow, pMaxRows);
        }

        /// <summary>
        /// Takes the same filters as the paged list, minus the paging values, for computing the
        /// total behind a page.
        /// </summary>
        public int ConsultarGerente_QtdListaPaginada(string pLoginUsuario, int pCodigo, string pFiltroNome, string pFiltroCidade, int pCodigoMatriz, int pCodigoPromotora, string pStatus)
        {
            DAL.DispatcherGerente dsp = new DAL.DispatcherGerente();

            return dsp.ConsultarGerente_QtdListaPaginada(pLoginUsuario, pCodigo, pFiltroNome, pFiltroCidade, pCodigoMatriz, pCodigoPromotora, pStatus);
        }

        /// <summary>
        /// Returns the dispatcher's DataSet for the given login; turning it into CSV happens
        /// outside this class.
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            var dispatcher = new DAL.DispatcherGerente();
            return dispatcher.GetDataSetToCSV(pLoginUsuario);
        }
    }
}
