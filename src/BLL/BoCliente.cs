/*
 * Business layer for client records: it implements IClienteService by validating and normalizing
 * input and then handing it to DispatcherCliente, which performs the reads and writes. Most
 * methods pass their arguments straight through. The two IncluirCliente overloads and the obsolete
 * AlterarCliente build a full Cliente from dozens of parameters, uppercasing and stripping
 * characters from free-text names and, when no profession code is given, first creating a
 * profession through DispatcherProfissoes. AtualizarDadosCliente reads a proposal, checks its
 * workflow step, reloads the client and rewrites its mobile phone and e-mail. ValidarNomeProprio
 * guards the name on the include, alter, name-update and basic-data paths, and the static
 * LimpaString cleans birthplace and street text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML.Tipos;
using IXTEREN.Padrao.DML.Tipos;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// regras do negócio sobre entidade de clientes
    /// </summary>
    public class BoCliente : IClienteService
    {
        #region Objetos

        /// <summary>
        /// Dispatcher created once per BoCliente and used only by ObterListaClientes_Login,
        /// ConsultarCliente_CPF and ConsultarCliente_Codigo, and through those by the two
        /// ConsultarDadosBase methods. Every other method builds its own DispatcherCliente for the
        /// call, so changing how this field is created affects just those lookups.
        /// </summary>
        private readonly DispatcherCliente _dspCli;

        #endregion

        #region Construtores
        /// <summary>
        /// The only constructor takes no arguments, so each BoCliente always creates its own
        /// DispatcherCliente and no other data layer can be passed in.
        /// </summary>
        public BoCliente()
        {
            _dspCli = new DispatcherCliente();
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Returns the client list the data layer associates with the given login, unchanged, with
        /// no validation or null check on pLogin.
        /// </summary>
        public IXTEREN.Consig.DML.Clientes ObterListaClientes_Login(string pLogin) 
        {
            return _dspCli.ObterListaClientes_Login(pLogin);
        }

        /// <summary>
        /// Looks up one client by CPF through the shared dispatcher. The CPF string is passed
        /// exactly as received, with no formatting or digit stripping in this layer.
        /// </summary>
        public IXTEREN.Consig.DML.Cliente ConsultarCliente_CPF(string pCPF)
        {
            return _dspCli.ConsultarCliente_CPF(pCPF);
        }

        /// <summary>
        /// Looks up a client by benefit number using a fresh dispatcher rather than the shared
        /// field, and returns whatever the data layer gives back.
        /// </summary>
        public IXTEREN.Consig.DML.Cliente ConsultarCliente_Beneficio(string pNumeroBeneficio)
        {
            var dsp = new DAL.DispatcherCliente();

            return dsp.ConsultarCliente_Beneficio(pNumeroBeneficio);
        }

        /// <summary>
        /// Loads a client by its numeric code. AtualizarDadosCliente and ConsultarDadosBase_Codigo
        /// depend on this, and AtualizarDadosCliente treats a null result as client not found.
        /// </summary>
        public IXTEREN.Consig.DML.Cliente ConsultarCliente_Codigo(int pCodigoCliente)
        {
            return _dspCli.ConsultarCliente_Codigo(pCodigoCliente);
        }

        /// <summary>
        /// Returns the client linked to the given proposal number; the link is resolved entirely by
        /// the data layer.
        /// </summary>
        public IXTEREN.Consig.DML.Cliente ConsultarCliente_Proposta(int pNumeroProposta)
        {
            // busca dados do cliente pelo cliente da proposta
            var dsp = new DAL.DispatcherCliente();
            return dsp.ConsultarCliente_Proposta(pNumeroProposta);
        }

        /// <summary>
        /// Forwards all twelve arguments, in the same order, to
        /// DispatcherCliente.CopiarCadastroCliente and returns its integer result. Nothing is
        /// validated or normalized here, so the name reaches the data layer without the
        /// ValidarNomeProprio check or the uppercasing applied in IncluirCliente.
        /// </summary>
        public int CopiarCadastroCliente(int pCodigoCliente, string pNomeCliente, string pNumeroBeneficio, DateTime pDataNascimento, string pMesAnoContraCheque, string pIdentificadorMargem1, string pIdentificadorMargem2, string pIdentificadorMargem3, string pIdentificadorMargem4, string pCodigoAverbacao, string pMatriculaInstituidor, string pLoginUsuario)
        {
            var dsp = new DAL.DispatcherCliente();

            return dsp.CopiarCadastroCliente(pCodigoCliente,
                                             pNomeCliente,
                                             pNumeroBeneficio,
                                             pDataNascimento,
                                             pMesAnoContraCheque,
                                             pIdentificadorMargem1,
                                             pIdentificadorMargem2,
                                             pIdentificadorMargem3,
                                             pIdentificadorMargem4,
                                             pCodigoAverbacao,
                                             pMatriculaInstituidor,
                                             pLoginUsuario
                                             );
        }

        /// <summary>
        /// Same pattern keyed by a retention proposal number: the seven arguments go straight to
        /// the dispatcher and its integer result is returned, with no checks in this layer.
        /// </summary>
        public int CopiarCadastroClienteRetencao(int pNumeroPropostaRetencao, string pIdentificadorMargem1, string pIdentificadorMargem2, string pIdentificadorMargem3, string pIdentificadorMargem4, string pCodigoAverbacao, string pLoginUsuario)
        {
            var dsp = new DAL.DispatcherCliente();

            return dsp.CopiarCadastroClienteRetencao(pNumeroPropostaRetencao,
                                             pIdentificadorMargem1,
                                             pIdentificadorMargem2,
                                             pIdentificadorMargem3,
                                             pIdentificadorMargem4,
                                             pCodigoAverbacao,
                                             pLoginUsuario
                                             );
        }

        /// <summary>
        /// Forwards a combined update of name, birth date, RG, benefit, margin identifiers,
        /// paycheck month and bank account for a proposal's client. Unlike AtualizarClienteNome,
        /// the name does not go through ValidarNomeProprio and the check digit is not uppercased,
        /// so every value reaches the dispatcher exactly as received.
        /// </summary>
        public void AtualizarClienteSAA(int pNumeroProposta, int pCodigoCliente, string pNomeCliente, DateTime pDataNascimento, string pRG, string pNumeroBeneficio, string pIdentificadorMargem, string pIdentificadorMargem2, string pIdentificadorMargem3, string pIdentificadorMargem4, string pCodigoAverbacao, string pMesAnoContraCheque, IXTEREN.Consig.DML.TiposConsig.TipoConta pTipoConta, string pBanco, string pAgencia, string pConta, string pContaDV, string pUsuario)
        {
            var dsp = new DAL.DispatcherCliente();

            dsp.AtualizarClienteSAA(pNumeroProposta,
                                    pCodigoCliente,
                                    pNomeCliente,
                                    pDataNascimento,
                                    pRG,
                                    pNumeroBeneficio,
                                    pIdentificadorMargem,
                                    pIdentificadorMargem2,
                                    pIdentificadorMargem3,
                                    pIdentificadorMargem4,
                                    pCodigoAverbacao,
                                    pMesAnoContraCheque,
                                    pTipoConta,
                                    pBanco,
                                    pAgencia,
                                    pConta,
                                    pContaDV,
                                    pUsuario
                                    );
        }

        public void AtualizarClienteNome(int pCodigoCliente, string pNomeCliente, string pUsuario)
        {
            var dsp = new DAL.DispatcherCliente();
            // Validation runs before the write, so an invalid name throws
            // InvalidOperationException and the dispatcher is never called. A valid name is then
            // sent as typed, without the uppercasing and character removal that IncluirCliente
            // applies.
            ValidarNomeProprio(pNomeCliente);
            dsp.AtualizarClienteNome(pCodigoCliente,
                                    pNomeCliente,
                                    pUsuario);
        }

        /// <summary>
        /// Sets the client's external key through the dispatcher. The value is not checked, so null
        /// or empty strings are forwarded as they are.
        /// </summary>
        public void AtualizarClienteChaveExterna(int pCodigoCliente, string pChaveExterna)
        {
            var dsp = new DispatcherCliente();

            dsp.AtualizarClienteChaveExterna(pCodigoCliente,
                                             pChaveExterna);
        }

        /// <summary>
        /// Same as AtualizarClienteChaveExterna but for the external ID field, again with no checks
        /// in this layer.
        /// </summary>
        public void AtualizarClienteIDExterno(int pCodigoCliente, string pIDExterno)
        {
            var dsp = new DispatcherCliente();

            dsp.AtualizarClienteIDExterno(pCodigoCliente,
                                          pIDExterno);
        }

        /// <summary>
        /// Updates the registration number and passes pUsuario along with it. The number is
        /// forwarded without the ASCII filtering that IncluirCliente applies to
        /// MatriculaInstituidor.
        /// </summary>
        public void AtualizarClienteMatricula(int pCodigoCliente, string pNumeroMatricula, string pUsuario)
        {
            var dsp = new DAL.DispatcherCliente();

            dsp.AtualizarClienteMatricula(pCodigoCliente,
                                    pNumeroMatricula,
                                    pUsuario);
        }

        /// <summary>
        /// Updates the digital account fields. The two optional Pix parameters default to the
        /// enum's default value and an empty string, so callers that omit them still compile and
        /// send those defaults to the dispatcher.
        /// </summary>
        public void AtualizarClienteContaDigital(int pCodigoCliente,
                                                 IXTEREN.Consig.DML.TiposConsig.TipoConta pTipoConta,
                                                 string pBanco,
                                                 string pAgencia,
                                                 string pConta,
                                                 string pContaDV,
                                                 string pUsuario,
                                                 TipoChavePix pTipoChavePix = default(TipoChavePix),
                                                 string pChavePix = "")
        {
            var dsp = new DAL.DispatcherCliente();

            dsp.AtualizarClienteContaDigital(pCodigoCliente,
                                    pTipoConta,
                                    pBanco,
                                    pAgencia,
                                    pConta,
                                    pContaDV,
                                    pUsuario,
                                    pTipoChavePix,
                                    pChavePix);
        }

        /// <summary>
        /// Atualizar na base de dados do Cliente, os dados bancários fornecidos pelo usuário.
        /// </summary>
        public void AtualizarClienteDadosBancarios(int pCodigoCliente,
                                                 IXTEREN.Consig.DML.TiposConsig.TipoConta pTipoConta,
                                                 string pBanco,
                                                 string pAgencia,
                                                 string pConta,
                                                 string pContaDV,
                                                 string pUsuario,
                                                 TipoChavePix pTipoChavePix = default(TipoChavePix),
                                                 string pChavePix = "")
        {
            // Identical to AtualizarClienteContaDigital in parameters and Pix defaults, but it
            // calls the dispatcher's AtualizarClienteDadosBancarios rather than
            // AtualizarClienteContaDigital. Adding a field to one signature does not change the
            // other.
            var dsp = new DispatcherCliente();

            dsp.AtualizarClienteDadosBancarios(pCodigoCliente,
                                    pTipoConta,
                                    pBanco,
                                    pAgencia,
                                    pConta,
                                    pContaDV,
                                    pUsuario,
                                    pTipoChavePix,
                                    pChavePix);
        }


        /// <summary>
        /// Replaces the four margin identifiers and the endorsement code in a single dispatcher
        /// call. No argument is inspected, so a null identifier is sent as null for that field.
        /// </summary>
        public void AtualizarClienteIdentificadorMargem(int pCodigoCliente,
                                            string pIdentificadorMargem1,
                                            string pIdentificadorMargem2,
                                            string pIdentificadorMargem3,
                                            string pIdentificadorMargem4,
                                            string pCodigoAverbacao)
        {
            var dsp = new DispatcherCliente();

            dsp.AtualizarClienteIdentificadorMargem(pCodigoCliente,
                                                    pIdentificadorMargem1,
                                                    pIdentificadorMargem2,
                                                    pIdentificadorMargem3,
                                                    pIdentificadorMargem4,
                                                    pCodigoAverbacao);
        }

        /// <summary>
        /// Overload without share capital. It forwards every argument, in the same order, to the
        /// full overload and appends 0 as pCapitalSocialEmpresa, so clients created through it
        /// always have CapitalSocial set to 0 on the object sent to the data layer.
        /// </summary>
        public int IncluirCliente(string pNomeCliente, 
                                    TipoPessoa pTipoPessoa, 
                                    string pCPF, 
                                    DateTime pDataNascimento,
                                    string pRG,
                                    DateTime pDtEmissao,
                                    string pLocalEmissao,
                                    string pUFEmissao,
                                    string pCidadeNatal,
                                    string pUFNatal,
                                    IXTEREN.Consig.DML.TiposConsig.Sexo pSexo,
                                    IXTEREN.Consig.DML.TiposConsig.EstadoCivil pEstadoCivil,
                                    IXTEREN.Consig.DML.TiposConsig.TipoResidencia pTipoResidencia,
                                    string pTempoResidencia,
                                    bool pPossuiCNH,
                                    string pNomePai,
                                    string pNomeMae,
                                    IXTEREN.Consig.DML.TiposConsig.NaturezaOcupacao pNaturezaOcupacao,
                                    string pEmpresa,
                                    DateTime pDataAdmissao,
                                    int pCodigoProfissao,
                                    string pDescricaoProfissao,
                                    string pCargo,
                                    string pCNPJEmpresa,
                                    double pRenda,
                                    double pOutrasRendas,
                                    string pNumeroBeneficio,
                                    IXTEREN.Consig.DML.TiposConsig.EspecieBeneficio pEspecieBeneficio,
                                    string pMatriculaInstituidor,
                                    string pIdentificadorMargem,
                                    string pIdentificadorMargem2, 
                                    string pIdentificadorMargem3, 
                                    string pIdentificadorMargem4, 
                                    string pCodigoAverbacao, 
                                    string pMesAnoContraCheque,
                                    string pNomeRef1,
                                    string pDDDRef1,
                                    string pFoneRef1,
                                    string pNomeRef2,
                                    string pDDDRef2,
                                    string pFoneRef2,
                                    IXTEREN.Consig.DML.TiposConsig.TipoConta pTipoConta,
                                    string pBanco,
                                    string pAgencia,
                                    string pConta,
                                    string pContaDV,
                                    IXTEREN.Consig.DML.TiposConsig.TipoConta pTipoContaDigital,
                                    string pBancoDigital,
                                    string pAgenciaDigital,
                                    string pContaDigital,
                                    string pContaDVDigital,
                                    string pNomeConjuge,
                                    string pCPFConjuge,
                                    string pRGConjuge,
                                    DateTime pDtNascConjuge,
                                    double pRendaConjuge,
                                    string pEmail,
                                    string pRamoAtividade,
                                    IXTEREN.Consig.DML.TiposConsig.TipoInstalacao pTipoInstalacao,
                                    IXTEREN.Consig.DML.Enderecos pEnderecos,
                                    IXTEREN.Consig.DML.Telefones pTelefones,
                                    string pLoginCadastro)
        {
            return IncluirCliente(pNomeCliente, pTipoPessoa, pCPF, pDataNascimento, pRG, pDtEmissao, pLocalEmissao, pUFEmissao, pCidadeNatal, pUFNatal, pSexo, pEstadoCivil, pTipoResidencia, pTempoResidencia, pPossuiCNH, pNomePai, pNomeMae, pNaturezaOcupacao, pEmpresa, pDataAdmissao, pCodigoProfissao, pDescricaoProfissao, pCargo, pCNPJEmpresa, pRenda, pOutrasRendas, pNumeroBeneficio, pEspecieBeneficio, pMatriculaInstituidor, pIdentificadorMargem, pIdentificadorMargem2, pIdentificadorMargem3, pIdentificadorMargem4, pCodigoAverbacao, pMesAnoContraCheque, pNomeRef1, pDDDRef1, pFoneRef1, pNomeRef2, pDDDRef2, pFoneRef2, pTipoConta, pBanco, pAgencia, pConta, pContaDV, pTipoContaDigital, pBancoDigital, pAgenciaDigital, pContaDigital, pContaDVDigital, pNomeConjuge, pCPFConjuge, pRGConjuge, pDtNascConjuge, pRendaConjuge, pEmail, pRamoAtividade, pTipoInstalacao, pEnderecos, pTelefones, pLoginCadastro, 0);
        }

        /// <summary>
        /// Builds a new Cliente from the arguments, inserts it and returns the dispatcher's integer
        /// result. Client, parent and company names are uppercased and run through
        /// RemoverCaracteresEspeciais. Cargo, reference names and spouse name are uppercased and
        /// run through ManterCaracteresASCII. Null text in these fields becomes an empty string
        /// before cleaning; MatriculaInstituidor is passed to ManterCaracteresASCII as received.
        /// </summary>
        public int IncluirCliente(string pNomeCliente,
                                    TipoPessoa pTipoPessoa,
                                    string pCPF,
                                    DateTime pDataNascimento,
                                    string pRG,
                                    DateTime pDtEmissao,
                                    string pLocalEmissao,
                                    string pUFEmissao,
                                    string pCidadeNatal,
                                    string pUFNatal,
                                    IXTEREN.Consig.DML.TiposConsig.Sexo pSexo,
                                    IXTEREN.Consig.DML.TiposConsig.EstadoCivil pEstadoCivil,
                                    IXTEREN.Consig.DML.TiposConsig.TipoResidencia pTipoResidencia,
                                    string pTempoResidencia,
                                    bool pPossuiCNH,
                                    string pNomePai,
                                    string pNomeMae,
                                    IXTEREN.Consig.DML.TiposConsig.NaturezaOcupacao pNaturezaOcupacao,
                                    string pEmpresa,
                                    DateTime pDataAdmissao,
                                    int pCodigoProfissao,
                                    string pDescricaoProfissao,
                                    string pCargo,
                                    string pCNPJEmpresa,
                                    double pRenda,
                                    double pOutrasRendas,
                                    string pNumeroBeneficio,
                                    IXTEREN.Consig.DML.TiposConsig.EspecieBeneficio pEspecieBeneficio,
                                    string pMatriculaInstituidor,
                                    string pIdentificadorMargem,
                                    string pIdentificadorMargem2,
                                    string pIdentificadorMargem3,
                                    string pIdentificadorMargem4,
                                    string pCodigoAverbacao,
                                    string pMesAnoContraCheque,
                                    string pNomeRef1,
                                    string pDDDRef1,
                                    string pFoneRef1,
                                    string pNomeRef2,
                                    string pDDDRef2,
                                    string pFoneRef2,
                                    IXTEREN.Consig.DML.TiposConsig.TipoConta pTipoConta,
                                    string pBanco,
                                    string pAgencia,
                                    string pConta,
                                    string pContaDV,
                                    IXTEREN.Consig.DML.TiposConsig.TipoConta pTipoContaDigital,
                                    string pBancoDigital,
                                    string pAgenciaDigital,
                                    string pContaDigital,
                                    string pContaDVDigital,
                                    string pNomeConjuge,
                                    string pCPFConjuge,
                                    string pRGConjuge,
                                    DateTime pDtNascConjuge,
                                    double pRendaConjuge,
                                    string pEmail,
                                    string pRamoAtividade,
                                    IXTEREN.Consig.DML.TiposConsig.TipoInstalacao pTipoInstalacao,
                                    IXTEREN.Consig.DML.Enderecos pEnderecos,
                                    IXTEREN.Consig.DML.Telefones pTelefones,
                                    string pLoginCadastro,
                                    double pCapitalSocialEmpresa)
        {
            var dsp = new DAL.DispatcherCliente();

            var cliente = new IXTEREN.Consig.DML.Cliente();

            // Validation comes first, so a bad name throws before anything is written, including
            // the profession that may be created below. The raw name is checked, so it must pass
            // the letter-only rule before any uppercasing or character removal is applied.
            ValidarNomeProprio(pNomeCliente);
            cliente.DadosCliente.NomeCliente = IXTEREN.Util.Caracter.RemoverCaracteresEspeciais((pNomeCliente ?? "").ToUpper());
            cliente.DadosCliente.TipoPessoa = pTipoPessoa;
            cliente.DadosCliente.CPF = pCPF;
            cliente.DadosCliente.DataNascimento = pDataNascimento;
            cliente.DadosCliente.Registro.Numero = pRG;
            cliente.DadosCliente.Registro.DataEmissao = pDtEmissao;
            cliente.DadosCliente.Registro.LocalEmissao = pLocalEmissao;
            cliente.DadosCliente.Registro.UFEmissao = pUFEmissao;
            // Birthplace goes through LimpaString, which trims it and deletes carriage returns,
            // line feeds and tabs before the further cleanup. The obsolete AlterarCliente uses
            // ManterCaracteresASCII for this field instead.
            cliente.DadosCliente.CidadeNatal = IXTEREN.Consig.BLL.BoCliente.LimpaString(pCidadeNatal);
            cliente.DadosCliente.UFNatal = pUFNatal;
            cliente.DadosCliente.Sexo = pSexo;
            cliente.DadosCliente.EstadoCivil = pEstadoCivil;
            cliente.DadosCliente.TipoResidencia = pTipoResidencia;
            cliente.DadosCliente.TempoResidencia = pTempoResidencia;
            cliente.DadosCliente.NomePai = IXTEREN.Util.Caracter.RemoverCaracteresEspeciais((pNomePai ?? "").ToUpper());
            cliente.DadosCliente.NomeMae = IXTEREN.Util.Caracter.RemoverCaracteresEspeciais((pNomeMae ?? "").ToUpper());
            cliente.DadosCliente.PossuiCNH = pPossuiCNH;
            cliente.DadosCliente.DadosEmpresa.NaturezaOcupacao = pNaturezaOcupacao;
            cliente.DadosCliente.DadosEmpresa.NomeEmpresa = IXTEREN.Util.Caracter.RemoverCaracteresEspeciais((pEmpresa ?? "").ToUpper());
            cliente.DadosCliente.DadosEmpresa.DataAdmissao = pDataAdmissao;

            // A profession code of 0 with a non-blank description means the profession is inserted
            // first, keyed by the occupation nature converted with
            // TiposConsig.ConverterNaturezaOcupacao, and the code it returns is stored on the
            // client. A code of 0 with a null or blank description falls to the else branch and
            // stores 0. Example: code 0 with description PEDREIRO inserts a profession and uses
            // its new code; code 15 stores 15 and ignores any description.
            if (pCodigoProfissao == 0 && !String.IsNullOrWhiteSpace(pDescricaoProfissao))
            {
                var dspProfissao = new DAL.DispatcherProfissoes();

                // The last two arguments of IncluirProfissao are empty strings. This method does
                // not look for an existing profession with the same description before inserting.
                int codigoProfissao = dspProfissao.IncluirProfissao(IXTEREN.Consig.DML.TiposConsig.ConverterNaturezaOcupacao(pNaturezaOcupacao), pDescricaoProfissao, "", "");

                cliente.DadosCliente.DadosEmpresa.CodigoProfissao = codigoProfissao;
                // DescricaoProfissao is set only in this branch; when a code is supplied, the
                // description is left unset on the client.
                cliente.DadosCliente.DadosEmpresa.DescricaoProfissao = pDescricaoProfissao;
                cliente.DadosCliente.DadosEmpresa.Cargo = IXTEREN.Util.Caracter.ManterCaracteresASCII((pCargo ?? "").ToUpper());
            }
            else
            {
                cliente.DadosCliente.DadosEmpresa.CodigoProfissao = pCodigoProfissao;
                cliente.DadosCliente.DadosEmpresa.Cargo = IXTEREN.Util.Caracter.ManterCaracteresASCII((pCargo ?? "").ToUpper());
            }

            cliente.DadosCliente.DadosEmpresa.CNPJ = pCNPJEmpresa;
            cliente.DadosCliente.DadosEmpresa.Renda = pRenda;
            cliente.DadosCliente.DadosEmpresa.OutrasRendas = pOutrasRendas;
            cliente.DadosCliente.DadosEmpresa.NumeroBeneficio = pNumeroBeneficio;
            cliente.DadosCliente.DadosEmpresa.EspecieBeneficio = pEspecieBeneficio;
            // MatriculaInstituidor is filtered to ASCII without the null-to-empty step and without
            // the uppercasing used for the neighbouring text fields.
            cliente.DadosCliente.DadosEmpresa.MatriculaInstituidor = IXTEREN.Util.Caracter.ManterCaracteresASCII(pMatriculaInstituidor);
            cliente.DadosCliente.DadosEmpresa.IdentificadorMargem = pIdentificadorMargem;
            cliente.DadosCliente.DadosEmpresa.IdentificadorMargem2 = pIdentificadorMargem2;
            cliente.DadosCliente.DadosEmpresa.IdentificadorMargem3 = pIdentificadorMargem3;
            cliente.DadosCliente.DadosEmpresa.IdentificadorMargem4 = pIdentificadorMargem4;
            cliente.DadosCliente.DadosEmpresa.CodigoAverbacao = pCodigoAverbacao;
            cliente.DadosCliente.DadosEmpresa.MesAno_ContraCheque = pMesAnoContraCheque;
            // Only this overload sets CapitalSocial; calls from the short overload arrive here
            // with 0.
            cliente.DadosCliente.DadosEmpresa.CapitalSocial = pCapitalSocialEmpresa;

            // Reference names are uppercased and reduced to ASCII; their DDD and phone numbers are
            // kept exactly as given.
            cliente.NomeRef1 = IXTEREN.Util.Caracter.ManterCaracteresASCII((pNomeRef1 ?? "").ToUpper());
            cliente.DDDRef1 = pDDDRef1;
            cliente.FoneRef1 = pFoneRef1;
            cliente.NomeRef2 = IXTEREN.Util.Caracter.ManterCaracteresASCII((pNomeRef2 ?? "").ToUpper());
            cliente.DDDRef2 = pDDDRef2;
            cliente.FoneRef2 = pFoneRef2;

            cliente.ReferenciaBancaria.TipoConta = pTipoConta;
            cliente.ReferenciaBancaria.NumeroBanco = pBanco;
            cliente.ReferenciaBancaria.Agencia = pAgencia;
            cliente.ReferenciaBancaria.Conta = pConta;
            // The check digit is uppercased, so a letter digit such as x is stored as X. Null,
            // empty or whitespace-only input becomes String.Empty rather than null.
            cliente.ReferenciaBancaria.DVConta = !String.IsNullOrWhiteSpace(pContaDV) ? pContaDV.ToUpper() : String.Empty;

            cliente.ContaDigital.TipoConta = pTipoContaDigital;
            cliente.ContaDigital.NumeroBanco = pBancoDigital;
            cliente.ContaDigital.Agencia = pAgenciaDigital;
            cliente.ContaDigital.Conta = pContaDigital;
            // The same normalization is applied to the digital account's check digit,
            // independently of the regular account.
            cliente.ContaDigital.DVConta = !String.IsNullOrWhiteSpace(pContaDVDigital) ? pContaDVDigital.ToUpper() : String.Empty;

            // Spouse name gets the same uppercase and ASCII treatment; spouse CPF, RG, birth date
            // and income are stored unchanged.
            cliente.DadosConjuge.NomeConjuge = IXTEREN.Util.Caracter.ManterCaracteresASCII((pNomeConjuge ?? "").ToUpper());
            cliente.DadosConjuge.CPFConjuge = pCPFConjuge;
            cliente.DadosConjuge.RGConjuge = pRGConjuge;
            cliente.DadosConjuge.DataNascimentoConjuge = pDtNascConjuge;
            cliente.DadosConjuge.RendaConjuge = pRendaConjuge;

            cliente.DadosCliente.Email = pEmail;
            cliente.DadosCliente.RamoAtividade = pRamoAtividade;
            cliente.DadosCliente.TipoInstalacao = pTipoInstalacao;

            // Only the inclusion user is recorded here; the alteration user is set on the update
            // paths.
            cliente.DadosCliente.DadosCadastro.UsuarioInclusao = pLoginCadastro;

            // Each address's Logradouro is cleaned in place through LimpaString. The address items
            // are objects shared with the caller, so the caller's pEnderecos sees the cleaned text
            // too. A null collection is skipped and stored as null.
            if (pEnderecos != null)
                pEnderecos.ToList().ForEach(end => { end.Logradouro = IXTEREN.Consig.BLL.BoCliente.LimpaString(end.Logradouro); });

            // The same collection instance the caller passed is assigned. Telephones are attached
            // without any cleanup.
            cliente.DadosCliente.Enderecos = pEnderecos;
            cliente.DadosCliente.Telefones = pTelefones;

            // The dispatcher receives the fully built object, and its integer return value is
            // returned unchanged.
            return dsp.IncluirCliente(cliente);
        }

        /// <summary>
        /// Updates a proposal client's mobile phone and e-mail after three checks: the proposal
        /// exists for this login, its current workflow activity allows client changes, and its
        /// client can be loaded. Each failed check throws ArgumentException with the relevant
        /// number in the message, and nothing is written until all checks pass. pEmail is assigned
        /// unconditionally, so null or empty replaces the stored value on the object. The final
        /// write calls the dispatcher directly, not this class's AlterarCliente, so
        /// ValidarNomeProprio is not applied here.
        /// </summary>
        public void AtualizarDadosCliente(string pLoginUsuario, int pNumeroProposta, string pDDDCelular, string pNumeroCelular, string pEmail)
        {
            var boProposta = new BoProposta();
            var dsp = new DAL.DispatcherCliente();

            // Carregar proposta pelo Número da proposta
            var proposta = boProposta.ConsultarProposta_Usuario(pNumeroProposta, pLoginUsuario);

            // A null result and a proposal whose NumeroProposta is 0 are both treated as not
            // found, so an empty object from the lookup is rejected the same way as null.
            if (proposta == null || proposta.NumeroProposta == 0)
                throw new ArgumentException(String.Format("Proposta ({0}) não localizada !", pNumeroProposta));
                        
            // Valida se é possivel alterar os dados baseado na esteira
            var processoEsteira = new BoEsteira().ConsultarAtividadeEsteiraProposta(proposta.NumeroProposta).ProcessoEsteira;

            // Whether changes are allowed is decided by the process attached to the proposal's
            // current workflow activity, through PermiteAlteracaoDadosClientes.
            if (!processoEsteira.PermiteAlteracaoDadosClientes())
                throw new ArgumentException(String.Format("Proposta {0} não se encontra em atividade que permite alteração dos dados do cliente.", pNumeroProposta));

            // Carregar dados do Cliente da Proposta Corrente
            var cliente = ConsultarCliente_Codigo(proposta.CodigoCliente);

            // The client is reloaded by the code stored on the proposal, so the update always
            // targets that proposal's own client rather than one chosen by the caller.
            if (cliente == null)
                throw new ArgumentException(String.Format("Cliente ({0}) não localizado!", proposta.CodigoCliente));

            // Verificar se o telefone de celular já está cadastrado e efetua a alteração com os novos dados informados
            Boolean jaPossuiCelular = false;

            // When Telefones is null, Count is a null int?, and i < null evaluates to false. The
            // loop then does not run, and the null list is handled below.
            for (int i = 0; i < cliente.DadosCliente.Telefones?.Count; i++)
            {
                // Only the first Celular entry is overwritten, because the break ends the search
                // there. Example: with phones [residencial, celular A, celular B], celular A
                // receives the new DDD and number, and celular B keeps its old values.
                if (cliente.DadosCliente.Telefones[i].TipoTelefone == Padrao.Tipos.TipoTelefone.Celular)
                {
                    cliente.DadosCliente.Telefones[i].DDD = pDDDCelular;
                    cliente.DadosCliente.Telefones[i].NumeroTelefone = pNumeroCelular;

                    jaPossuiCelular = true;

                    break;
                }
            }

            // Caso o cliente não possua telefone do tipo celular, cadastra o celular informado
            if (!jaPossuiCelular)
            {
                // Reached when the client has no phones at all or none of type Celular. A null
                // list is replaced by an empty Telefones before the new mobile is added.
                if (cliente.DadosCliente.Telefones == null)
                    cliente.DadosCliente.Telefones = new IXTEREN.Consig.DML.Telefones();

                // The new entry sets only DDD, number and type; any other Telefone properties keep
                // their defaults.
                cliente.DadosCliente.Telefones.Add(new IXTEREN.Consig.DML.Telefone { DDD = pDDDCelular, NumeroTelefone = pNumeroCelular, TipoTelefone = Padrao.Tipos.TipoTelefone.Celular });
            }

            // Carregar Email
            cliente.DadosCliente.Email = pEmail;

            // Realiza a alteração dos dados do cliente na base de dados
            dsp.AlterarCliente(cliente);
        }

        /// <summary>
        /// Older full-update entry point, marked Obsolete so callers get a compiler warning. It
        /// builds a fresh Cliente from the arguments instead of loading the stored one. TipoPessoa,
        /// CPF and CapitalSocial are not assigned on this path.
        /// </summary>
        [Obsolete]
        public void AlterarCliente(int pCodigoCliente, 
                                    string pNomeCliente, 
                                    DateTime pDataNascimento, 
                                    string pRG, 
                                    DateTime pDtEmissao, 
                                    string pLocalEmissao,
                                    string pUFEmissao,
                                    string pCidadeNatal,
                                    string pUFNatal,
                                    IXTEREN.Consig.DML.TiposConsig.Sexo pSexo,
                                    IXTEREN.Consig.DML.TiposConsig.EstadoCivil pEstadoCivil,
                                    IXTEREN.Consig.DML.TiposConsig.TipoResidencia pTipoResidencia,
                                    string pTempoResidencia,
                                    bool pPossuiCNH,
                                    string pNomePai,
                                    string pNomeMae,
                                    IXTEREN.Consig.DML.TiposConsig.NaturezaOcupacao pNaturezaOcupacao,
                                    string pEmpresa,
                                    DateTime pDataAdmissao,
                                    int pCodigoProfissao,
                                    string pDescricaoProfissao,
                                    string pCargo,
                                    string pCNPJEmpresa,
                                    double pRenda,
                                    double pOutrasRendas,
                                    string pNumeroBeneficio,
                                    IXTEREN.Consig.DML.TiposConsig.EspecieBeneficio pEspecieBeneficio,
                                    string pMatriculaInstituidor,
                                    string pIdentificadorMargem,
                                    string pIdentificadorMargem2,
                                    string pIdentificadorMargem3,
                                    string pIdentificadorMargem4,
                                    string pCodigoAverbacao,
                                    string pMesAnoContraCheque,
                                    string pNomeRef1,
                                    string pDDDRef1,
                                    string pFoneRef1,
                                    string pNomeRef2,
                                    string pDDDRef2,
                                    string pFoneRef2,
                                    IXTEREN.Consig.DML.TiposConsig.TipoConta pTipoConta,
                                    string pBanco,
                                    string pAgencia,
                                    string pConta,
                                    string pContaDV,
                                    IXTEREN.Consig.DML.TiposConsig.TipoConta pTipoContaDigital,
                                    string pBancoDigital,
                                    string pAgenciaDigital,
                                    string pContaDigital,
                                    string pContaDVDigital,
                                    string pNomeConjuge,
                                    string pCPFConjuge,
                                    string pRGConjuge,
                                    DateTime pDtNascConjuge,
                                    double pRendaConjuge,
                                    string pEmail,
                                    string pRamoAtividade,
                                    IXTEREN.Consig.DML.TiposConsig.TipoInstalacao pTipoInstalacao,
                                    IXTEREN.Consig.DML.Enderecos pEnderecos,
                                    IXTEREN.Consig.DML.Telefones pTelefones,
                                    string pLoginAlteracao)
        {
            var dsp = new DAL.DispatcherCliente();
            var cliente = new IXTEREN.Consig.DML.Cliente();

            // As in IncluirCliente, the raw name is validated before the profession insert below,
            // so an invalid name writes nothing.
            ValidarNomeProprio(pNomeCliente);
            // The client code identifies which record the dispatcher updates; it is the only
            // identifying value set on this new object.
            cliente.CodigoCliente = pCodigoCliente;

            cliente.DadosCliente.NomeCliente = IXTEREN.Util.Caracter.RemoverCaracteresEspeciais((pNomeCliente ?? "").ToUpper());

            cliente.DadosCliente.DataNascimento = pDataNascimento;
            cliente.DadosCliente.Registro.Numero = pRG;
            cliente.DadosCliente.Registro.DataEmissao = pDtEmissao;
            cliente.DadosCliente.Registro.LocalEmissao = pLocalEmissao;
            cliente.DadosCliente.Registro.UFEmissao = pUFEmissao;
            // Differs from IncluirCliente: birthplace is uppercased and reduced to ASCII instead
            // of going through LimpaString, so there is no separate step that deletes line breaks
            // and tabs.
            cliente.DadosCliente.CidadeNatal = IXTEREN.Util.Caracter.ManterCaracteresASCII((pCidadeNatal ?? "").ToUpper());
            cliente.DadosCliente.UFNatal = pUFNatal;
            cliente.DadosCliente.Sexo = pSexo;
            cliente.DadosCliente.EstadoCivil = pEstadoCivil;
            cliente.DadosCliente.TipoResidencia = pTipoResidencia;
            cliente.DadosCliente.TempoResidencia = pTempoResidencia;
            cliente.DadosCliente.NomePai = IXTEREN.Util.Caracter.RemoverCaracteresEspeciais((pNomePai ?? "").ToUpper());
            cliente.DadosCliente.NomeMae = IXTEREN.Util.Caracter.RemoverCaracteresEspeciais((pNomeMae ?? "").ToUpper());
            cliente.DadosCliente.PossuiCNH = pPossuiCNH;
            cliente.DadosCliente.DadosEmpresa.NaturezaOcupacao = pNaturezaOcupacao;
            // Company name also differs from IncluirCliente, using ManterCaracteresASCII rather
            // than RemoverCaracteresEspeciais.
            cliente.DadosCliente.DadosEmpresa.NomeEmpresa = IXTEREN.Util.Caracter.ManterCaracteresASCII((pEmpresa ?? "").ToUpper());
            cliente.DadosCliente.DadosEmpresa.DataAdmissao = pDataAdmissao;

            // Same profession rule as IncluirCliente: code 0 with a non-blank description inserts
            // a new profession and stores its returned code; otherwise the given code is stored.
            if (pCodigoProfissao == 0 && !String.IsNullOrWhiteSpace(pDescricaoProfissao))
            {
                var dspProfissao = new DAL.DispatcherProfissoes();

                int codigoProfissao = dspProfissao.IncluirProfissao(IXTEREN.Consig.DML.TiposConsig.ConverterNaturezaOcupacao(pNaturezaOcupacao), pDescricaoProfissao, "", "");

                cliente.DadosCliente.DadosEmpresa.CodigoProfissao = codigoProfissao;
                cliente.DadosCliente.DadosEmpresa.DescricaoProfissao = pDescricaoProfissao;
                cliente.DadosCliente.DadosEmpresa.Cargo = IXTEREN.Util.Caracter.ManterCaracteresASCII((pCargo ?? "").ToUpper());
            }
            else
            {
                cliente.DadosCliente.DadosEmpresa.CodigoProfissao = pCodigoProfissao;
                cliente.DadosCliente.DadosEmpresa.Cargo = IXTEREN.Util.Caracter.ManterCaracteresASCII((pCargo ?? "").ToUpper());
            }

            cliente.DadosCliente.DadosEmpresa.CNPJ = pCNPJEmpresa;
            cliente.DadosCliente.DadosEmpresa.Renda = pRenda;
            cliente.DadosCliente.DadosEmpresa.OutrasRendas = pOutrasRendas;
            cliente.DadosCliente.DadosEmpresa.NumeroBeneficio = pNumeroBeneficio;
            cliente.DadosCliente.DadosEmpresa.EspecieBeneficio = pEspecieBeneficio;
            cliente.DadosCliente.DadosEmpresa.MatriculaInstituidor = IXTEREN.Util.Caracter.ManterCaracteresASCII(pMatriculaInstituidor);
            cliente.DadosCliente.DadosEmpresa.IdentificadorMargem = pIdentificadorMargem;
            cliente.DadosCliente.DadosEmpresa.IdentificadorMargem2 = pIdentificadorMargem2;
            cliente.DadosCliente.DadosEmpresa.IdentificadorMargem3 = pIdentificadorMargem3;
            cliente.DadosCliente.DadosEmpresa.IdentificadorMargem4 = pIdentificadorMargem4;
            cliente.DadosCliente.DadosEmpresa.CodigoAverbacao = pCodigoAverbacao;
            cliente.DadosCliente.DadosEmpresa.MesAno_ContraCheque = pMesAnoContraCheque;

            cliente.NomeRef1 = IXTEREN.Util.Caracter.ManterCaracteresASCII((pNomeRef1 ?? "").ToUpper());
            cliente.DDDRef1 = pDDDRef1;
            cliente.FoneRef1 = pFoneRef1;
            cliente.NomeRef2 = IXTEREN.Util.Caracter.ManterCaracteresASCII((pNomeRef2 ?? "").ToUpper());
            cliente.DDDRef2 = pDDDRef2;
            cliente.FoneRef2 = pFoneRef2;

            cliente.ReferenciaBancaria.TipoConta = pTipoConta;
            cliente.ReferenciaBancaria.NumeroBanco = pBanco;
            cliente.ReferenciaBancaria.Agencia = pAgencia;
            cliente.ReferenciaBancaria.Conta = pConta;
            cliente.ReferenciaBancaria.DVConta = !String.IsNullOrWhiteSpace(pContaDV) ? pContaDV.ToUpper() : String.Empty;

            cliente.ContaDigital.TipoConta = pTipoContaDigital;
            cliente.ContaDigital.NumeroBanco = pBancoDigital;
            cliente.ContaDigital.Agencia = pAgenciaDigital;
            cliente.ContaDigital.Conta = pContaDigital;
            cliente.ContaDigital.DVConta = !String.IsNullOrWhiteSpace(pContaDVDigital) ? pContaDVDigital.ToUpper() : String.Empty;

            cliente.DadosConjuge.NomeConjuge = IXTEREN.Util.Caracter.ManterCaracteresASCII((pNomeConjuge ?? "").ToUpper());
            cliente.DadosConjuge.CPFConjuge = pCPFConjuge;
            cliente.DadosConjuge.RGConjuge = pRGConjuge;
            cliente.DadosConjuge.DataNascimentoConjuge = pDtNascConjuge;
            cliente.DadosConjuge.RendaConjuge = pRendaConjuge;

            cliente.DadosCliente.Email = pEmail;
            cliente.DadosCliente.RamoAtividade = pRamoAtividade;
            cliente.DadosCliente.TipoInstalacao = pTipoInstalacao;

            // Records the alteration user; UsuarioInclusao stays unset on this new object.
            cliente.DadosCliente.DadosCadastro.UsuarioAlteracao = pLoginAlteracao;

            // Addresses are cleaned in place with LimpaString, which changes the caller's objects.
            // Assigning a property through the foreach variable compiles only because the elements
            // are reference types.
            if (pEnderecos != null)
                foreach (var end in pEnderecos)
                    end.Logradouro = IXTEREN.Consig.BLL.BoCliente.LimpaString(end.Logradouro);

            cliente.DadosCliente.Enderecos = pEnderecos;
            cliente.DadosCliente.Telefones = pTelefones;

            // Unlike the inclusion path, the dispatcher call returns nothing to the caller.
            dsp.AlterarCliente(cliente);
        }

        /// <summary>
        /// Persists a Cliente the caller has already assembled. Only the name is validated, and it
        /// is read from DadosCliente, so a null cliente or DadosCliente throws
        /// NullReferenceException before validation. No uppercasing, address cleanup or profession
        /// creation happens here.
        /// </summary>
        public void AlterarCliente(IXTEREN.Consig.DML.Cliente cliente)
        {
            ValidarNomeProprio(cliente.DadosCliente.NomeCliente);
            var dsp = new DAL.DispatcherCliente();
            dsp.AlterarCliente(cliente);
        }

        /// <summary>
        /// Updates name, birth date, sex and both parents' names in one dispatcher call.
        /// </summary>
        public void AtualizarClienteDadosBasicos(int pCodigoCliente, 
                                                    string pNomeCliente, 
                                                    DateTime pDataNascimento,
                                                    IXTEREN.Consig.DML.TiposConsig.Sexo pSexo,
                                                    string pNomePai,
                                                    string pNomeMae,
                                                    string pUsuario)
        {
            var dsp = new DAL.DispatcherCliente();
            // Only the client name is validated before the write; parents' names are neither
            // validated nor cleaned and reach the dispatcher as given.
            ValidarNomeProprio(pNomeCliente);
            dsp.AtualizarClienteDadosBasicos(pCodigoCliente,
                                                pNomeCliente,
                                                pDataNascimento,
                                                pSexo,
                                                pNomePai,
                                                pNomeMae,
                                                pUsuario);
        }

        /// <summary>
        /// Inclusão de endereço do cliente.
        /// Sempre exclui endereço do cliente, antes de incluir o endereço.
        /// Não permite cliente com dois endereços do mesmo tipo.
        /// </summary>
        public void IncluirEnderecoCliente(int pCodigoCliente, IXTEREN.Consig.DML.TiposConsig.TipoEndereco pTipoEndereco, string pCEP, string pLogradouro,
                                           string pNumero, string pComplemento, string pBairro, string pCidade, string pUF, string pLatitude, string pLongitude)
        {
            var dsp = new DAL.DispatcherCliente();
            // The delete always runs first, keyed by client and address type, and the insert
            // follows, so at most one address of that type remains. These are separate dispatcher
            // calls, so if the insert throws, the earlier delete has already run.
            dsp.ExcluirEnderecoCliente(pCodigoCliente, pTipoEndereco);
            dsp.IncluirEnderecoCliente(pCodigoCliente, pTipoEndereco, pCEP, pLogradouro, pNumero, pComplemento, pBairro, pCidade, pUF, pLatitude, pLongitude);
        }

        /// <summary>
        /// Updates latitude and longitude for the address identified by client code, CEP and
        /// number; matching the address is left to the data layer.
        /// </summary>
        public void AlterarEnderecoLatLgn(int pCodigoCliente, string pCep, string pNumero, string pLatitude, string pLongitude)
        {
            var dsp = new DAL.DispatcherCliente();
            dsp.AlterarEnderecoLatLgn(pCodigoCliente, pCep, pNumero, pLatitude, pLongitude);
        }

        /// <summary>
        /// Consulta de Profissões do cliente.
        /// </summary>
        public IXTEREN.Consig.Interfaces.Models.IProfissao ConsultarProfissao(int pCodigoProfissao)
        {
            // Uses a fresh dispatcher and returns the IProfissao it finds for the code, unchanged.
            var dsp = new DAL.DispatcherCliente();
            return dsp.ConsultarProfissao(pCodigoProfissao);
        }

        /// <summary>
        /// Forwards validation of a client in the context of a proposal and a user. Nothing is
        /// returned, so any outcome is decided and reported by the dispatcher.
        /// </summary>
        public void ValidarCadastroCliente(int pCodigoCliente, int pNumeroProposta, int pCodigoUsuario)
        {
            var dsp = new DispatcherCliente();
            dsp.ValidarCadastroCliente(pCodigoCliente, pNumeroProposta, pCodigoUsuario);
        }

        /// <summary>
        /// Returns the dispatcher's answer for the CPF together with the given DDD, mobile and
        /// e-mail; this class adds no rule of its own.
        /// </summary>
        public Boolean PermiteAlterarCliente(string pCPF, string pDDD, string pCelular, string pEmail)
        {
            var dsp = new DAL.DispatcherCliente();
            return dsp.PermiteAlterarCliente(pCPF, pDDD, pCelular, pEmail);
        }

        /// <summary>
        /// Records a history entry for the client together with the given user code, passing both
        /// values straight through.
        /// </summary>
        public void IncluirHistoricoCliente(int pCodigoCliente, int CodigoUsuario)
        {
            var dsp = new DAL.DispatcherCliente();
            dsp.IncluirHistoricoCliente(pCodigoCliente, CodigoUsuario);
        }

        /// <summary>
        /// Returns a Cliente read from the client's history, exactly as the data layer provides it.
        /// </summary>
        public IXTEREN.Consig.DML.Cliente ConsultarHistoricoCliente(int pCodigoCliente)
        {
            var dsp = new DAL.DispatcherCliente();
            return dsp.ConsultarHistoricoCliente(pCodigoCliente);
        }

        /// <summary>
        /// Conta existência de celular em propostas ainda ativas no sistema
        /// </summary>
        public int ConsultarQtdePropostasAtivasCelular(string pCelular)
        {
            // The mobile number is passed unformatted, and the count comes straight from the
            // dispatcher.
            var dsp = new DAL.DispatcherCliente();
            return dsp.ConsultarQtdePropostasAtivasCelular(pCelular);
        }

        /// <summary>
        /// Static text cleanup used by the inclusion path for birthplace and street names and by
        /// the alteration path for street names. Null or empty input returns String.Empty instead
        /// of null, so callers can store the result directly.
        /// </summary>
        public static String LimpaString(String input)
        {
            if (String.IsNullOrEmpty(input))
            {
                return String.Empty;
            }

            // Order matters: Trim runs before the control characters are deleted, and line breaks
            // are removed rather than turned into spaces. Example: Rua followed by a CR LF pair
            // and then Central becomes RuaCentral before Converter.NullToStringUpper and
            // Caracter.RetiraCharEspecial finish the cleanup.
            return IXTEREN.Util.Caracter.RetiraCharEspecial(
                        Converter.NullToStringUpper(
                            input.Trim().Replace("\r", "")
                                        .Replace("\n", "")
                                        .Replace("\t", "")
                        )
                    );
        }

        /// <summary>
        /// Valida um nome próprio: obrigatoriedade, formato (somente letras com acento, espaço e hífen),
        /// e pelo menos duas palavras válidas (evita apenas primeiro nome simples).
        /// </summary>
        public void ValidarNomeProprio(string nome)
        {
            // Null, empty and whitespace-only names fail here with InvalidOperationException,
            // which every caller in this class lets propagate.
            if (string.IsNullOrWhiteSpace(nome))
                throw new InvalidOperationException("Nome não pode estar em branco.");

            // Permitir letras (com acentos), espaço, hífen e apóstrofo (caso fonético raro).
            var nomeRegex = new Regex("^[A-Za-zÀ-ÿ'\\s\\-]+$");
            // The pattern must match the whole string and accepts only ASCII letters, characters
            // from À to ÿ, apostrophe, whitespace and hyphen, so digits, periods and commas fail.
            // Example: José S. Silva is rejected for the period, while Ana-Maria d'Ávila passes
            // this step.
            if (!nomeRegex.IsMatch(nome))
                throw new InvalidOperationException("Nome possui caracteres inválidos. Use apenas letras, espaços e acentos.");

            // Conjunto de partículas comuns que podem aparecer sozinhas (em pt-BR):
            var particulas = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "da", "de", "do", "das", "dos", "a", "e", "o", "d'", "du", "la", "le", "van", "von", "del", "di"
            };

            // Words are split on the space character only, so a hyphenated name such as Ana-Maria
            // counts as a single word.
            var palavras = nome.Trim().Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);

            // verificar tamanho individual (regra: mínimo relevante de 2 caracteres, com exceções de partículas)
            foreach (var p in palavras)
            {
                // A one-letter word is allowed only if it is a listed particle, compared without
                // regard to case. Example: Maria E Souza passes because E matches e, while Ana B
                // Costa fails on B.
                if (p.Length < 2 && !particulas.Contains(p.ToLower()))
                    throw new InvalidOperationException($"A palavra '{p}' no nome é muito curta ou inválida.");
            }

            // contar palavras 'válidas' — aceitamos partículas como não-significativas para o total mínimo
            var qtdPalavrasSignificativas = palavras.Count(p => p.Length >= 2 && !particulas.Contains(p));
            // Particles and one-letter words are left out of the count, and the set ignores case.
            // Example: Maria da Silva counts Maria and Silva and passes, while Maria da or Maria
            // Do counts only Maria and throws.
            if (qtdPalavrasSignificativas < 2)
                throw new InvalidOperationException("Informe nome e sobrenome (pelo menos duas palavras válidas).");
        }
        #endregion
        /// <summary>
        /// Exposes the client lookup under the IBaseCliente contract. The Cliente from
        /// ConsultarCliente_Codigo is returned as is, including null.
        /// </summary>
        public IBaseCliente ConsultarDadosBase_Codigo(int codigoCliente)
        {
            return ConsultarCliente_Codigo(codigoCliente);
        }
        /// <summary>
        /// CPF counterpart of ConsultarDadosBase_Codigo, returning ConsultarCliente_CPF's result as
        /// IBaseCliente.
        /// </summary>
        public IBaseCliente ConsultarDadosBase_CPF(string cpfCliente)
        {
            return ConsultarCliente_CPF(cpfCliente);
        }
    }

}
