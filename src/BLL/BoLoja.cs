/*
 * Business-layer entry point for store records. Every method makes its own DAL.DispatcherLoja, so
 * nothing is shared between calls. Queries by code, CNPJ, retention, operator, user and filtered
 * page return the dispatcher's results as they are. IncluirLoja and AlterarLoja assemble a
 * DML.Loja from many loose arguments and upper-case the name, the beneficiary and the free-text
 * address parts. They then call the dispatcher and rewrap any failure in an Exception whose
 * message starts with a Portuguese prefix. The paged list and its count share the same filters,
 * and GetDataSetToCSV meets the IExtrairDadosCSV contract.
 */
using IXTEREN.Padrao.DML.Tipos;
using IXTEREN.Padrao.Interfaces;
using System;
using System.Data;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Each method is independent and can be called in any order; there is no instance state.
    /// </summary>
    public class BoLoja : IExtrairDadosCSV
    {
        /// <summary>
        /// Returns one store, while the CNPJ, retention, user and product queries return the
        /// DML.Lojas collection.
        /// </summary>
        public DML.Loja ConsultarLoja_Codigo(int pCodigoLoja)
        {
            DAL.DispatcherLoja dsp = new DAL.DispatcherLoja();

            return dsp.ConsultarLoja_Codigo(pCodigoLoja);
        }

        public string ConsultarDescricaoLoja(int pCodigoLoja)
        {
            DAL.DispatcherLoja dsp = new DAL.DispatcherLoja();

            return dsp.ConsultarDescricaoLoja(pCodigoLoja);
        }

        public DML.Lojas ConsultarLoja_CNPJ(string pCNPJ)
        {
            DAL.DispatcherLoja dsp = new DAL.DispatcherLoja();

            return dsp.ConsultarLoja_CNPJ(pCNPJ);
        }

        /// <summary>
        /// Selects stores by promoter code only; which stores count as self-retaining is decided by
        /// the dispatcher.
        /// </summary>
        public DML.Lojas ConsultarLojasRetencaoPropria(int pCodigoPromotora)
        {
            DAL.DispatcherLoja dsp = new DAL.DispatcherLoja();

            return dsp.ConsultarLojasRetencaoPropria(pCodigoPromotora);
        }

        /// <summary>
        /// The situation argument is forwarded as given, so the dispatcher decides which statuses
        /// appear.
        /// </summary>
        public DML.Lojas ConsultarLoja_Usuario(int pCodigoOperador, string pLoginUsuario, DML.TiposConsig.TipoSituacao pSituacao)
        {
            DAL.DispatcherLoja dsp = new DAL.DispatcherLoja();

            return dsp.ConsultarLoja_Usuario(pCodigoOperador, pLoginUsuario, pSituacao);
        }

        public DML.Lojas ConsultarLojaProdutos_Operador(int pCodigoOperador, string pLoginUsuario)
        {
            DAL.DispatcherLoja dsp = new DAL.DispatcherLoja();

            return dsp.ConsultarLojaProdutos_Operador(pCodigoOperador, pLoginUsuario);
        }

        /// <summary>
        /// Takes the login first and the promoter code second, the reverse of the operator-based
        /// overload's argument order above.
        /// </summary>
        public DML.Lojas ConsultarLojaProdutos_Usuario(string pLoginUsuario, int pCodigoPromotora)
        {
            DAL.DispatcherLoja dsp = new DAL.DispatcherLoja();

            return dsp.ConsultarLojaProdutos_Usuario(pLoginUsuario, pCodigoPromotora);
        }

        /// <summary>
        /// Returns the code the dispatcher reports for the new store. The store name, street,
        /// complement, district, city and beneficiary name must not be null. ToUpper runs on them
        /// before the try block, so a null throws NullReferenceException unwrapped and the
        /// dispatcher is never called.
        /// </summary>
        public int IncluirLoja(string pCodigoOperador, string pNomeLoja, TipoPessoa pTipoPessoa, string pCNPJ, string pPorte, string pSituacaoCadastral, string pObservacao, string pCEP, string pLogradouro, string pNumeroLogradouro, string pComplemento, string pBairro, string pCidade, string pUF, string pDDDCom, string pTelefoneCOM, string pDDDCel, string pTelefoneCEL, string pEmail, string pNomeBeneficiario, string pCGCBeneficiario, string pNumeroBanco, string pNumeroAgencia, string pNumeroDVAgencia, string pNumeroConta, string pNumeroDVConta, bool pLojaBalcao, bool pBloqueiaNaoPerturbe, DML.TiposConsig.TipoRetencaoLoja pTipoRetencaoLoja, int pCodigoLojaRetencao, int pCRECI, string pLoginCadastro)
        {
            DAL.DispatcherLoja dspLoja = new DAL.DispatcherLoja();
            DAL.DispatcherProdutos dependency = new DAL.DispatcherProdutos();
            DML.Loja loja = new DML.Loja();
            int CodigoLoja = 0;

            loja.OperadorLoja.Codigo = pCodigoOperador;
            // Upper-casing turns e.g. "Loja Centro" into "LOJA CENTRO"; CNPJ, size, registration
            // status and notes are stored as given.
            loja.NomeLoja = pNomeLoja.ToUpper();
            // Person type and CNPJ are only set on inclusion; AlterarLoja does not take them.
            loja.TipoPessoa = pTipoPessoa;
            loja.CNPJ = pCNPJ;
            loja.Porte = pPorte;
            loja.SituacaoCadastral = pSituacaoCadastral;
            loja.Observacao = pObservacao;
            loja.EnderecoComercial.CEP = pCEP;
            loja.EnderecoComercial.Logradouro = pLogradouro.ToUpper();
            loja.EnderecoComercial.Numero = pNumeroLogradouro;
            loja.EnderecoComercial.Complemento = pComplemento.ToUpper();
            loja.EnderecoComercial.Bairro = pBairro.ToUpper();
            loja.EnderecoComercial.Cidade = pCidade.ToUpper();
            loja.EnderecoComercial.UF = pUF;
            loja.TelefoneComercial.DDD = pDDDCom;
            loja.TelefoneComercial.NumeroTelefone = pTelefoneCOM;
            loja.TelefoneCelular.DDD = pDDDCel;
            loja.TelefoneCelular.NumeroTelefone = pTelefoneCEL;
            loja.Email = pEmail;
            // Only the beneficiary name is upper-cased; the beneficiary document and all bank,
            // branch, account and check-digit values are copied verbatim.
            loja.NomeBeneficiario = pNomeBeneficiario.ToUpper();
            loja.CGCBeneficiario = pCGCBeneficiario;
            loja.NumeroBanco = pNumeroBanco;
            loja.NumeroAgencia = pNumeroAgencia;
            loja.NumeroDVAgencia = pNumeroDVAgencia;
            loja.NumeroConta = pNumeroConta;
            loja.NumeroDVConta = pNumeroDVConta;
            // The creating login goes to UsuarioInclusao; AlterarLoja fills UsuarioAlteracao
            // instead.
            loja.DadosCadastro.UsuarioInclusao = pLoginCadastro;
            loja.LojaBalcao = pLojaBalcao;
            loja.BloqueiaNaoPerturbe = pBloqueiaNaoPerturbe;
            // Retention type and retention store code are copied side by side with no consistency
            // check at this layer.
            loja.TipoRetencao = pTipoRetencaoLoja;
            loja.CodigoLojaRetencao = pCodigoLojaRetencao;
            loja.CRECI = pCRECI;

            // Only the dispatcher call is guarded. The thrown Exception holds "Erro na inclusão da
            // Loja. " followed by the inner message, without the original exception or its stack
            // trace.
            try
            {
                CodigoLoja = dspLoja.IncluirLoja(loja);
            }
            catch (Exception e)
            {
                throw new Exception("Erro na inclusão da Loja. " + e.Message);
            }

            return CodigoLoja;
        }

        /// <summary>
        /// Fills the same object as IncluirLoja, plus the store code, the score-access flag and the
        /// plan code, but without person type or CNPJ. The same non-null rule applies to the
        /// upper-cased arguments.
        /// </summary>
        public void AlterarLoja(string pCodigoLoja, string pCodigoOperador, string pNomeLoja, string pPorte, string pSituacaoCadastral, string pObservacao, string pCEP, string pLogradouro, string pNumeroLogradouro, string pComplemento, string pBairro, string pCidade, string pUF, string pDDDCom, string pTelefoneCOM, string pDDDCel, string pTelefoneCEL, string pEmail, string pNomeBeneficiario, string pCGCBeneficiario, string pNumeroBanco, string pNumeroAgencia, string pNumeroDVAgencia, string pNumeroConta, string pNumeroDVConta, bool pConsultaScore, int pCodigoPlano, bool pLojaBalcao, bool pBloqueiaNaoPerturbe, DML.TiposConsig.TipoRetencaoLoja pTipoRetencaoLoja, int pCodigoLojaRetencao, int pCRECI, string pLoginAlteracao)
        {
            DAL.DispatcherLoja dspLoja = new DAL.DispatcherLoja();
            DAL.DispatcherProdutos dependency = new DAL.DispatcherProdutos();
            DML.Loja loja = new DML.Loja();

            loja.Codigo = pCodigoLoja;
            loja.OperadorLoja.Codigo = pCodigoOperador;
            loja.NomeLoja = pNomeLoja.ToUpper();
            loja.Porte = pPorte;
            loja.SituacaoCadastral = pSituacaoCadastral;
            loja.Observacao = pObservacao;
            loja.EnderecoComercial.CEP = pCEP;
            loja.EnderecoComercial.Logradouro = pLogradouro.ToUpper();
            loja.EnderecoComercial.Numero = pNumeroLogradouro;
            loja.EnderecoComercial.Complemento = pComplemento.ToUpper();
            loja.EnderecoComercial.Bairro = pBairro.ToUpper();
            loja.EnderecoComercial.Cidade = pCidade.ToUpper();
            loja.EnderecoComercial.UF = pUF;
            loja.TelefoneComercial.DDD = pDDDCom;
            loja.TelefoneComercial.NumeroTelefone = pTelefoneCOM;
            loja.TelefoneCelular.DDD = pDDDCel;
            loja.TelefoneCelular.NumeroTelefone = pTelefoneCEL;
            loja.Email = pEmail;
            loja.NomeBeneficiario = pNomeBeneficiario.ToUpper();
            loja.CGCBeneficiario = pCGCBeneficiario;
            loja.NumeroBanco = pNumeroBanco;
            loja.NumeroAgencia = pNumeroAgencia;
            loja.NumeroDVAgencia = pNumeroDVAgencia;
            loja.NumeroConta = pNumeroConta;
            loja.NumeroDVConta = pNumeroDVConta;
            // The pConsultaScore argument is stored as PossuiAcessoScore.
            loja.PossuiAcessoScore = pConsultaScore;
            loja.CodigoPlano = pCodigoPlano;
            // Alteration records the login in UsuarioAlteracao and leaves UsuarioInclusao unset on
            // this object.
            loja.DadosCadastro.UsuarioAlteracao = pLoginAlteracao;
            loja.LojaBalcao = pLojaBalcao;
            loja.BloqueiaNaoPerturbe = pBloqueiaNaoPerturbe;
            loja.TipoRetencao = pTipoRetencaoLoja;
            loja.CodigoLojaRetencao = pCodigoLojaRetencao;
            loja.CRECI = pCRECI;

            // A failure becomes an Exception prefixed "Erro na alteração da Loja. " that keeps
            // only the inner message.
            try
            {
                dspLoja.AlterarLoja(loja);
            }
            catch (Exception e)
            {
                throw new Exception("Erro na alteração da Loja. " + e.Message);
            }
        }

        /// <summary>
        /// Exceptions from the status change propagate unwrapped, unlike the include and alter
        /// paths.
        /// </summary>
        public void AlterarStatus(int pCodigoLoja, DML.TiposConsig.TipoSituacao pStatus)
        {
            DAL.DispatcherLoja dspLoja = new DAL.DispatcherLoja();
            dspLoja.AlterarStatus(pCodigoLoja, pStatus);
        }

        /// <summary>
        /// Matrix, promoter, manager and operator codes are strings here, and there is also a
        /// CPF/CNPJ filter. Paging values are forwarded to the dispatcher unchanged.
        /// </summary>
        public DML.Lojas ConsultarLoja_ListaPaginada(string pLoginUsuario, int pCodigo, string pCpfCnpj, string pFiltroNome, string pFiltroCidade, string pCodigoMatriz, string pCodigoPromotora, string pCodigoGerente, string pCodigoOperador, string pStatus, int pStartRow, int pMaxRows)
        {
            DAL.DispatcherLoja dsp = new DAL.DispatcherLoja();

            return dsp.ConsultarLoja_ListaPaginada(pLoginUsuario, pCodigo, pCpfCnpj, pFiltroNome, pFiltroCidade, pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pCodigoOperador, pStatus, pStartRow, pMaxRows);
        }

        /// <summary>
        /// Same filters as the paged list without the paging values, so the total matches the pages
        /// it describes.
        /// </summary>
        public int ConsultarLoja_QtdListaPaginada(string pLoginUsuario, int pCodigo, string pCpfCnpj, string pFiltroNome, string pFiltroCidade, string pCodigoMatriz, string pCodigoPromotora, string pCodigoGerente, string pCodigoOperador,
        string pStatus)
        {
            DAL.DispatcherLoja dsp = new DAL.DispatcherLoja();

            return dsp.ConsultarLoja_QtdListaPaginada(pLoginUsuario, pCodigo, pCpfCnpj, pFiltroNome, pFiltroCidade, pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pCodigoOperador, pStatus);
        }

        /// <summary>
        /// Returns the dispatcher's DataSet for the login; CSV formatting happens outside this
        /// class.
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            var dispatcher = new DAL.DispatcherLoja();

            return dispatcher.GetDataSetToCSV(pLoginUsuario);
        }
    }
}
