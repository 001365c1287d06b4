/*
 * Business-layer entry point for consignado loan proposals, where most methods create a
 * DispatcherProposta and pass their arguments to the dispatcher method of the same or a close
 * name. IncluirPropostaConsignado is the one place where several writes are grouped: the proposal
 * row, its first workflow entry and a margin credit run inside a transactional dispatcher and are
 * committed or rolled back together. A few methods add their own logic. AprovarProposta asks
 * BoEsteira for the approval rule before writing an observation and a workflow step, and the
 * document queries filter by document type in memory. ConsultaProposta_AutenticacaoFormalizacao
 * picks an integrated proposal with a usable formalization id, and AtualizarDadosMotorAprovador
 * takes the assignment number from the engine's eligibility rules. The only state kept between
 * calls is one DispatcherProposta field, used by just two methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Padrao;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util;
using TipoDocumento = IXTEREN.Consig.DML.TiposConsig.TipoDocumento;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Implements IPropostaService partly through its public methods and partly through two
    /// explicit interface members at the end, which adapt ConsultarParcelas and
    /// ConsultarPropostaIDFormalizacao to the interface's return types.
    /// </summary>
    public class BoProposta : IPropostaService
    {
        /// <summary>
        /// Static factory that returns a fresh instance, so each caller gets its own _dspProp
        /// dispatcher instead of sharing one across instances.
        /// </summary>
        public static BoProposta New()
        {
            return new BoProposta();
        }

        /// <summary>
        /// Shared dispatcher created with the instance; only AtualizarPropostaIdMotorCredito and
        /// ConsultarProposta use it (ConsultarDadosBasicosProposta through ConsultarProposta),
        /// while the other methods build a new DispatcherProposta on each call.
        /// </summary>
        private DispatcherProposta _dspProp = new DispatcherProposta();

        /// <summary>
        /// Creates a proposal and returns its number, or 0 when any step fails. Three writes must
        /// all succeed: the proposal insert, the first workflow entry and the margin-consultation
        /// credit. A failure in any of them rolls back the group and reports error 106 with the
        /// exception message.
        /// </summary>
        public Int32 IncluirPropostaConsignado(OrigemProposta pOrigemProposta, DateTime pDataBase, Int32 pCodigoCliente, Int32 pCodigoProponente, TipoProposta pTipoProposta, Int32 pCodigoTabelaFinanciamento, string pCodigoMatriz, string pCodigoPromotora, string pCodigoGerente, string pCodigoOperador, string pCodigoLoja, Int32 pCodigoEmpregador, Int32 pCodigoOrgao, string pNumeroContrato, Double pValorSolicitado, Double pValorIOF, Double pValorFinanciado, Double pValorLiquidoCliente, Double pValorCompra, Double pValorRefin, Double pValorTC, Double pValorSeguro, Double pTaxaCLAM, Double pTaxaCLAA, Double pTaxaAPAM, Double pTaxaAPAA, Double pTaxaNOMAM, Double pTaxaNOMAA, Double pTaxaCETAM, Double pTaxaCETAA, Int32 pPrazo, Double pValorParcela, Double pValorBruto, DateTime pData1Vcto, DateTime pDataUltVcto, TipoSituacaoProposta pSituacaoProposta, Boolean pSaqueTotalFGTS, string pIDExterno, Int32 pNumeroLote, Int32 pCodigoUsuario, Int32 pNrPropOrigTransferAcerto, string pNumeroCessao, int pCodigoClubeBeneficios, TipoAutenticacaoFormalizacao pAutenticacaoFormalizacao, string pIdOriginador)
        {
            // Starts at 0 so that the value returned on the failure path is 0, the same value used
            // to signal that no proposal was created.
            Int32 iNumeroProposta = 0;
            // Transaction coordinator local to this call; it is not shared with other methods of
            // the class.
            DispatcherTransacionalJD dspTransacional = new DispatcherTransacionalJD();

            DispatcherProposta dspProposta = new DispatcherProposta();
            // The proposal dispatcher is added to the transactional dispatcher before BeginTrans,
            // and all three writes below go through that same dispatcher instance, which are then
            // followed by either Commit or Rollback.
            dspTransacional.AddDispatcher(dspProposta);

            // BeginTrans is called outside the try block, so an exception thrown while opening the
            // transaction escapes this method directly, without the Rollback call or the 106
            // error.
            dspTransacional.BeginTrans();
            try
            {
                // The dispatcher takes the arguments in a different order from this method's
                // parameters (pTipoProposta comes before pDataBase, the rates precede the channel
                // codes, and the table code follows the employer and agency codes). Any edit here
                // must match by position, because many neighbouring arguments share the types
                // Double, string or Int32.
                iNumeroProposta = dspProposta.IncluirProposta(pOrigemProposta,pTipoProposta, pDataBase, pCodigoCliente, pValorSolicitado,
                                                            pValorIOF, pValorFinanciado, pPrazo, pValorParcela,
                                                            pValorBruto, pValorLiquidoCliente, pValorCompra, pValorRefin,
                                                            pValorTC, pValorSeguro, pTaxaCLAM, pTaxaCLAA, pTaxaAPAM, pTaxaAPAA,
                                                            pTaxaNOMAM, pTaxaNOMAA, pTaxaCETAM, pTaxaCETAA, pCodigoMatriz,
                                                            pCodigoPromotora, pCodigoGerente, pCodigoOperador, pCodigoLoja,
                                                            pCodigoEmpregador, pCodigoOrgao, pCodigoTabelaFinanciamento,
                                                            pData1Vcto, pDataUltVcto, pNumeroContrato, pCodigoProponente,
                                                            pSaqueTotalFGTS, pIDExterno, pNumeroLote, pCodigoUsuario, 
                                                            pNrPropOrigTransferAcerto, pNumeroCessao, 
                                                            pCodigoClubeBeneficios, pAutenticacaoFormalizacao, pIdOriginador.NullToString());

                // Must run after the insert because it needs the new number. It records the first
                // workflow step with the caller's situation, reason code 0, activity number 1,
                // action Aprovar and process NaoDefinido.
                dspProposta.IncluirEsteiraProposta(iNumeroProposta, pSituacaoProposta, 0, pCodigoUsuario, 1, TipoAcaoEsteira.Aprovar, ProcessoEsteira.NaoDefinido);

                // Third write in the same transaction, again keyed by the number just returned
                // from the insert.
                dspProposta.CreditarConsultaMargem(iNumeroProposta);

                // Reached only when the insert, the workflow entry and the margin credit all
                // complete without throwing.
                dspTransacional.Commit();
            }
            catch (Exception e)
            {
                // Any exception from the three writes or from Commit lands here, and the whole
                // group is rolled back through the transactional dispatcher.
                dspTransacional.Rollback();
                // Cleared so that the number of a proposal whose insert was rolled back is never
                // handed back to the caller.
                iNumeroProposta = 0;
                // Reports error code 106 with the caught message. If JDErro.GerarErro returns
                // instead of throwing, the method goes on to return 0.
                JDErro.GerarErro(106, e.Message);
            }

            return iNumeroProposta;
        }

        /// <summary>
        /// Atualiza uma proposta financeira do consignado.
        /// </summary>   
        /// <param name="pNumeroProposta">Número da Proposta.</param>
        /// <param name="pDataBase">Data de geração do contrato.</param>
        /// <param name="pValorSolicitado">Valor Financiado.</param>
        /// <param name="pValorIOF">IOF total estimado</param>
        /// <param name="pValorFinanciado">Valor total financiado pela operação.</param>
        /// <param name="pValorLiquido">Valor Liberado para o cliente.</param>
        /// <param name="pQtdParcelas">Quantidade de Parcelas.</param>
        /// <param name="pValorParcela">Valor de cada parcela.</param>
        /// <param name="pValorBruto">Valor Total do contrato + IOF.</param>
        /// <param name="pTaxaCLAA">Taxa cliente a/a.</param>
        /// <param name="pTaxaAPAA">Taxa anual a/a.</param>
        /// <param name="pTaxaNOMAA">Taxa mensal a/a.</param>
        /// <param name="pTaxaCETAA">CET a/a.</param>
        /// <param name="pData1Vcto">Primeiro vencimento.</param>
        /// <param name="pDataUltVcto">Último vencimento.</param>
        public void AtualizarProposta(Int32 pNumeroProposta, DateTime pDataBase, Double pValorSolicitado, Double pValorIOF, Double pValorFinanciado, Double pValorLiquido, Int32 pQtdParcelas, Double pValorParcela, Double pValorBruto, Double pTaxaCLAA, Double pTaxaAPAA, Double pTaxaNOMAA, Double pTaxaCETAA, DateTime pData1Vcto, DateTime pDataUltVcto, Int32 pCodigoUsuario)
        {
            // AtualizarProposta passes its sixteen arguments to the dispatcher in the same order
            // they are declared, with no check or conversion in this layer.
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.AtualizarProposta(pNumeroProposta, pDataBase, pValorSolicitado, pValorIOF, pValorFinanciado, pValorLiquido, pQtdParcelas, pValorParcela, pValorBruto, pTaxaCLAA, pTaxaAPAA, pTaxaNOMAA, pTaxaCETAA, pData1Vcto, pDataUltVcto, pCodigoUsuario);
        }

        /// <summary>
        /// Atualiza os registros de origem da proposta.
        /// </summary>   
        /// <param name="pNumeroProposta">Número da Proposta.</param>
        /// <param name="pCodigoOrgao">Código do órgão para qual a proposta foi condicionada.</param>
        public void AtualizarPropostaOrigens(int pNumeroProposta, int pCodigoOrgao, int pCodigoUsuario)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Passes the new organ code and the user code straight through; the XML comment above
            // does not cover pCodigoUsuario.
            dspProp.AtualizarPropostaOrigens(pNumeroProposta, pCodigoOrgao, pCodigoUsuario);
        }

        /// <summary>
        /// Atualiza o tipo de formalização que será utilizado pela proposta.
        /// </summary>   
        /// <param name="pNumeroProposta">Número da Proposta.</param>
        public void AtualizarPropostaTipoFormalizacao(int pNumeroProposta, TipoFormalizacao pTipoFormalizacao, Int32 pCodigoUsuario)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Forwards the formalization type unchanged for the given proposal, recording the
            // acting user code.
            dspProp.AtualizarPropostaTipoFormalizacao(pNumeroProposta, pTipoFormalizacao, pCodigoUsuario);
        }

        /// <summary>
        /// Callers that omit pAutenticacaoFormalizacao write TipoAutenticacaoFormalizacao.Padrao,
        /// the same value that ConsultaProposta_AutenticacaoFormalizacao later filters on.
        /// </summary>
        public void AtualizarPropostaKapMug(int pNumeroProposta, string pIDKapMug, Int32 pCodigoUsuario, TipoAutenticacaoFormalizacao pAutenticacaoFormalizacao = TipoAutenticacaoFormalizacao.Padrao)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.AtualizarPropostaKapMug(pNumeroProposta, pIDKapMug, pCodigoUsuario, pAutenticacaoFormalizacao);
        }

        public void AtualizarPropostaIDExterno(int pNumeroProposta, string pIDExterno, int pCodigoUsuario)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // The external id is forwarded as given, so an empty or null string reaches the
            // dispatcher unchanged.
            dspProp.AtualizarPropostaIDExterno(pNumeroProposta, pIDExterno, pCodigoUsuario);
        }

        /// <summary>
        /// Unlike the neighbouring update methods, this one reuses the instance field _dspProp
        /// instead of building a new dispatcher.
        /// </summary>
        public void AtualizarPropostaIdMotorCredito(int pNumeroProposta, string pIdMotorCredito, MotorCredito pMotorCredito)
        {
            _dspProp.AtualizarPropostaIdMotorCredito(pNumeroProposta, pIdMotorCredito, pMotorCredito);
        }

        public void AtualizarPropostaDataBase(int pNumeroProposta, DateTime pDataBase)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Only the base date is sent; the due dates are changed separately by
            // AtualizarPropostaDataVcto.
            dspProp.AtualizarPropostaDataBase(pNumeroProposta, pDataBase);
        }

        /// <summary>
        /// pAtualizarTabelaParcelas is passed on unchanged, and the dispatcher decides with it
        /// whether the instalment table follows the new first and last due dates.
        /// </summary>
        public void AtualizarPropostaDataVcto(int pNumeroProposta, DateTime pData1Vcto, DateTime pDataUltVcto, Boolean pAtualizarTabelaParcelas)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.AtualizarPropostaDataVcto(pNumeroProposta, pData1Vcto, pDataUltVcto, pAtualizarTabelaParcelas);
        }

        public void AtualizarPropostaOperacaoConsignada(int pNumeroProposta, string pNumeroOperacao)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Stores an operation number through AtualizarPropostaOperacaoConsignada.
            // AtualizarPropostaNROper further down calls a different dispatcher method with the
            // same pair of arguments.
            dspProp.AtualizarPropostaOperacaoConsignada(pNumeroProposta, pNumeroOperacao);
        }

        public void AtualizarPropostaValorComissao(int pNumeroProposta, Double pValorComissao)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // The commission value is a Double passed without rounding in this layer.
            dspProp.AtualizarPropostaValorComissao(pNumeroProposta, pValorComissao);
        }

        public void AtualizarPropostaValorCompra(int pNumeroProposta, Double pValorCompra)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.AtualizarPropostaValorCompra(pNumeroProposta, pValorCompra);
        }

        public void AtualizarPropostaADE(int pNumeroProposta, string pADE)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // The ADE string is forwarded as received, with no format check here.
            dspProp.AtualizarPropostaADE(pNumeroProposta, pADE);
        }

        public void AtualizarPropostaURLCCB(int pNumeroProposta, string pURL)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Writes the first CCB URL; AtualizarPropostaURLCCB2 below writes through a separate
            // dispatcher method.
            dspProp.AtualizarPropostaURLCCB(pNumeroProposta, pURL);
        }

        public void AtualizarPropostaURLCCB2(int pNumeroProposta, string pURL)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.AtualizarPropostaURLCCB2(pNumeroProposta, pURL);
        }

        public void AtualizarPropostaNRLOTE(int pNumeroProposta, int pNumeroLote, int pCodigoUsuario)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Sets the batch number together with the acting user code; ConsultarPropostasNRLote
            // reads proposals back by this same number.
            dspProp.AtualizarPropostaNRLOTE(pNumeroProposta, pNumeroLote, pCodigoUsuario);
        }

        public void AtualizarPropostaIDCCB(int pNumeroProposta, string pIDCCB)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // The CCB id written here is the key that ConsultarPropostaIDCCB searches by and that
            // AtualizarDadosMotorAprovador also sends.
            dspProp.AtualizarPropostaIDCCB(pNumeroProposta, pIDCCB);
        }

        public void AtualizarPropostaURLFormalizacao(int pNumeroProposta, string pURLFormalizacao)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.AtualizarPropostaURLFormalizacao(pNumeroProposta, pURLFormalizacao);
        }

        public void AtualizarPropostaTipoEnvioFormalizacao(int pNumeroProposta, TipoEnvioFormalizacao pTipoEnvioFormalizacao)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Forwards the enum value for how the formalization is delivered, for the given
            // proposal.
            dspProp.AtualizarPropostaTipoEnvioFormalizacao(pNumeroProposta, pTipoEnvioFormalizacao);
        }

        public void AtualizarPropostaAverbada(int pNumeroProposta, SituacaoAverbacao pAverbadoSN)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // The averbação state arrives as a SituacaoAverbacao enum value and is forwarded as
            // is.
            dspProp.AtualizarPropostaAverbada(pNumeroProposta, pAverbadoSN);
        }

        /// <summary>
        /// Inserts the transfer and boleto data for a refinancing or portability purchase; all
        /// arguments go to the dispatcher in declaration order. Unlike
        /// AtualizarPropostaTransfDadosBancarios, the CNPJ here is not passed through
        /// Caracter.OnlyNr first.
        /// </summary>
        public void IncluirPropostaDadosTransf(Int32 pNumeroProposta, TipoProposta pTipoProposta, string pCodigoBanco, string pCodigoDesconto,
                string pNumeroContrato, string pIDContrato, double pValorPMT, string pLinhaDigitavel, string pQRCode,
                DateTime pDataVencimentoBoleto, double pValorBoleto, string pCodigoHistorico, Int32 pPrazo,
                string pTransBanco, string pTransfAgencia, string pTransfConta, string pTransfDVConta, string pJSONConsulta, string pCnpjContaTransf)
        {
            DispatcherProposta dspProp = new DispatcherProposta();
            dspProp.IncluirPropostaDadosTransf(pNumeroProposta, pTipoProposta, pCodigoBanco, pCodigoDesconto,
                pNumeroContrato, pIDContrato, pValorPMT, pLinhaDigitavel, pQRCode,
                pDataVencimentoBoleto, pValorBoleto, pCodigoHistorico, pPrazo,
                pTransBanco, pTransfAgencia, pTransfConta, pTransfDVConta, pJSONConsulta, pCnpjContaTransf);
        }

        /// <summary>
        /// Update form of the transfer data, addressed by proposal number plus release number, and
        /// limited to the bank, contract, PMT and boleto due-date fields.
        /// </summary>
        public void AtualizarPropostaDadosTransf(Int32 pNumeroProposta, Int32 pNumeroLiberacao, string pCodigoBanco,
                            string pNumeroContrato, string pIDContrato, double pValorPMT, DateTime pDataVencimentoBoleto)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.AtualizarPropostaDadosTransf(pNumeroProposta, pNumeroLiberacao, pCodigoBanco,
                pNumeroContrato, pIDContrato, pValorPMT, pDataVencimentoBoleto);
        }

        /// <summary>
        /// Changes only the destination bank account of a transfer, addressed by proposal and
        /// release number, and records a login string rather than a numeric user code.
        /// </summary>
        public void AtualizarPropostaTransfDadosBancarios(Int32 pNumeroProposta, int pNumeroLiberacao, string pTransBanco, string pTransfAgencia,
                    string pTransfConta, string pTransfDVConta, string pCnpjContaTransf, string pLoginUsuario)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // The CNPJ goes through Caracter.OnlyNr before being forwarded, while the bank,
            // agency, account and check digit pass as received.
            dspProp.AtualizarPropostaTransfDadosBancarios(pNumeroProposta, pNumeroLiberacao,
                pTransBanco, pTransfAgencia, pTransfConta, pTransfDVConta, Caracter.OnlyNr(pCnpjContaTransf), pLoginUsuario);
        }

        public void AtualizarPropostaTransfQrCode(Int32 pNumeroProposta, int pNumeroLiberacao, string pQrCode, string pLoginUsuario)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Replaces the QR code of one release; the boleto's digitable line is set by the
            // sibling method below.
            dspProp.AtualizarPropostaTransfQrCode(pNumeroProposta, pNumeroLiberacao, pQrCode, pLoginUsuario);
        }

        public void AtualizarPropostaTransfBoleto(Int32 pNumeroProposta, int pNumeroLiberacao, string pLinhaDigitavel, string pLoginUsuario)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Replaces the digitable line of one release, keyed the same way as the QR-code
            // update.
            dspProp.AtualizarPropostaTransfBoleto(pNumeroProposta, pNumeroLiberacao, pLinhaDigitavel, pLoginUsuario);
        }

        public void AtualizarPropostaTaxaCessao(Int32 pNumeroProposta, Double pTaxaCessao)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Forwards the assignment rate as a Double with no range check in this layer.
            dspProp.AtualizarPropostaTaxaCessao(pNumeroProposta, pTaxaCessao);
        }

        public void AtualizarPropostaIdApolice(Int32 pNumeroProposta, string pIdApolice)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // The policy, quotation, insurance product and insurance proposal ids are set by four
            // separate one-field methods, each forwarding a single string.
            dspProp.AtualizarPropostaIdApolice(pNumeroProposta, pIdApolice);
        }

        public void AtualizarPropostaIdCotacao(Int32 pNumeroProposta, string pIdCotacao)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.AtualizarPropostaIdCotacao(pNumeroProposta, pIdCotacao);
        }

        public void AtualizarPropostaCodProdutoSeguro(Int32 pNumeroProposta, string pCodProdutoSeguro)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.AtualizarPropostaCodProdutoSeguro(pNumeroProposta, pCodProdutoSeguro);
        }

        public void AtualizarPropostaIdPropSeguro(Int32 pNumeroProposta, string pIdPropSeguro)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.AtualizarPropostaIdPropSeguro(pNumeroProposta, pIdPropSeguro);
        }

        public void ExcluirPropostaDadosRefin(Int32 pNumeroProposta, string pNumeroContrato)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Removes refinancing data for one contract of the proposal, keyed by the contract
            // number string.
            dspProp.ExcluirPropostaDadosRefin(pNumeroProposta, pNumeroContrato);
        }

        /// <summary>
        /// This overload does not pass a QR-code flag, so the dispatcher's own shorter overload
        /// decides that behaviour.
        /// </summary>
        public void IncluirPropostaDadosRefin(Int32 pNumeroProposta, string pCodigoCliente, string pCPF, string pMatricula, string pNumeroContrato, Double pSaldo, Double pValorParcela, int pPrazo,
            int pQtdParcAbertas, int pQtdParcVencidas, int pQtdParcAVencer, string pIDExterno, string pCodigoBanco, string pADE,
            PropostaRefinParcelas pParcelas)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.IncluirPropostaDadosRefin(pNumeroProposta, pCodigoCliente, pCPF, pMatricula, pNumeroContrato, pSaldo, pValorParcela, pPrazo, pQtdParcAbertas, pQtdParcVencidas, pQtdParcAVencer, pIDExterno, pCodigoBanco, pADE, pParcelas);
        }

        /// <summary>
        /// Same as the overload above, except that pGeraQrCode is forwarded so the caller decides.
        /// </summary>
        public void IncluirPropostaDadosRefin(Int32 pNumeroProposta, string pCodigoCliente, string pCPF, string pMatricula, string pNumeroContrato, Double pSaldo, Double pValorParcela, int pPrazo,
            int pQtdParcAbertas, int pQtdParcVencidas, int pQtdParcAVencer, string pIDExterno, string pCodigoBanco, string pADE,
            PropostaRefinParcelas pParcelas, bool pGeraQrCode)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.IncluirPropostaDadosRefin(pNumeroProposta, pCodigoCliente, pCPF, pMatricula, pNumeroContrato, pSaldo, pValorParcela, pPrazo, pQtdParcAbertas, pQtdParcVencidas, pQtdParcAVencer, pIDExterno, pCodigoBanco, pADE, pParcelas, pGeraQrCode);
        }

        public void AlterarPropostaDadosRefin(Int32 pNumeroProposta, string pNumeroContrato, Double pSaldoRefin, Double pValorParcela)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Changes only the balance and the instalment value of one refinanced contract,
            // located by proposal and contract number.
            dspProp.AlterarPropostaDadosRefin(pNumeroProposta, pNumeroContrato, pSaldoRefin, pValorParcela);
        }


        /// <summary>
        /// Replaces the beneficiary's name, tax id, account type and bank details, along with two
        /// external account keys, for the beneficiary type given.
        /// </summary>
        public void AlterarBeneficiarioProposta(Int32 pNumeroProposta, TipoBeneficiarioProposta pTipoBeneficiario, string pNomeBeneficiario, string pCGCBeneficiario, TipoConta pTipoConta,
            string pNrBanco, string pAgencia, string pConta, string pContaDV, String pChaveExternaConta, String pChaveExterna2Conta)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.AlterarBeneficiarioProposta(pNumeroProposta, pTipoBeneficiario, pNomeBeneficiario, pCGCBeneficiario, pTipoConta, pNrBanco, pAgencia, pConta, pContaDV, pChaveExternaConta, pChaveExterna2Conta);
        }

        public void AlterarBeneficiarioPropostaChaveExterna(Int32 pNumeroProposta, TipoBeneficiarioProposta pTipoBeneficiario, String pChaveExternaConta)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Updates only the first external account key; the second key has its own method
            // below.
            dspProp.AlterarBeneficiarioPropostaChaveExterna(pNumeroProposta, pTipoBeneficiario, pChaveExternaConta);
        }

        public void AlterarBeneficiarioPropostaChaveExterna2(Int32 pNumeroProposta, TipoBeneficiarioProposta pTipoBeneficiario, String pChaveExternaConta)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Note that the parameter is named pChaveExternaConta even though it is forwarded to
            // the dispatcher's second-key method.
            dspProp.AlterarBeneficiarioPropostaChaveExterna2(pNumeroProposta, pTipoBeneficiario, pChaveExternaConta);
        }

        public void AtualizarBeneficiarioLiberacao(Int32 pNumeroProposta, DateTime pDataLiberacao, Double pValor)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Records the release date and amount for the proposal's beneficiary.
            dspProp.AtualizarBeneficiarioLiberacao(pNumeroProposta, pDataLiberacao, pValor);
        }

        /// <summary>
        /// Public workflow-entry writer, with no transaction of its own. AprovarProposta calls this
        /// method, while IncluirPropostaConsignado calls the dispatcher directly so that its entry
        /// joins the transaction there.
        /// </summary>
        public void IncluirEsteiraProposta(Int32 pNumeroProposta, TipoSituacaoProposta pTipoSituacaoProposta, Int32 pCodigoMotivo,
            Int32 pCodigoUsuario, Int32 pNumeroAtividade, TipoAcaoEsteira pAcaoEsteira, ProcessoEsteira pProcessoEsteira)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();
            dspProposta.IncluirEsteiraProposta(pNumeroProposta, pTipoSituacaoProposta, pCodigoMotivo, pCodigoUsuario, pNumeroAtividade, pAcaoEsteira, pProcessoEsteira);
        }

        public void RetornarFluxoEsteira(Int32 pNumeroProposta, int pNumeroSequencial, Int32 pCodigoUsuario)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Takes the proposal back to the workflow step identified by pNumeroSequencial,
            // recording the user who did it.
            dspProposta.RetornarFluxoEsteira(pNumeroProposta, pNumeroSequencial, pCodigoUsuario);
        }

        public void IncluirObservacaoProposta(int pNumeroProposta, string pObservacao, Int32 pCodigoUsuario, Boolean pObservacaoInterna)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // pObservacaoInterna marks the note as internal; AprovarProposta always passes false.
            dspProposta.IncluirObservacaoProposta(pNumeroProposta, pObservacao, pCodigoUsuario, pObservacaoInterna);
        }

        public void IncluirDocumento(int pNumeroProposta, string pNomeArquivo, TipoDocumento pTipoDocumento, string pExtensao, int pTamanho, Boolean pDocumentoInterno, Int32 pCodigoUsuario)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Records document metadata (file name, type, extension, size, internal flag) against
            // the proposal; no file content passes through this method.
            dspProposta.IncluirDocumento(pNumeroProposta, pNomeArquivo, pTipoDocumento, pExtensao, pTamanho, pDocumentoInterno, pCodigoUsuario);
        }

        public void ExcluirDocumento(int pIDArquivo, Int32 pCodigoUsuario)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Deletes by file id rather than by proposal number, the same id that
            // ConsultarDocumentoProposta(Int32) looks up.
            dspProposta.ExcluirDocumento(pIDArquivo, pCodigoUsuario);
        }

        public void VincularClienteNaProposta(int pNumeroProposta, int pCodigoCliente)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();
            // Links a client code to an existing proposal without any check here that either
            // exists.
            dspProposta.VincularClienteNaProposta(pNumeroProposta, pCodigoCliente);
        }

        public void VincularRefinPortabilidade(int pNumeroProposta, int pNumeroPropostaRefinPort)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Links the proposal to its refinancing or portability counterpart;
            // ConsultarPropostaPortabilidade searches by that second number.
            dspProposta.VincularRefinPortabilidade(pNumeroProposta, pNumeroPropostaRefinPort);
        }

        public void IncluirBloqueioProposta(int pNumeroProposta, TipoBloqueioProposta pTipoBloqueioProposta, string pCPF, string pLogin, int pNumeroAtividade)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Adds a lock of the given type, tied to a CPF, a login and an activity number.
            dspProposta.IncluirBloqueioProposta(pNumeroProposta, pTipoBloqueioProposta, pCPF, pLogin, pNumeroAtividade);
        }

        public void ExcluirBloqueioProposta(int pNumeroProposta, string pLogin, TipoBloqueioProposta pTipoBloqueioProposta)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Removes one lock type held by a login on a single proposal.
            dspProposta.ExcluirBloqueioProposta(pNumeroProposta, pLogin, pTipoBloqueioProposta);
        }

        public void ExcluirBloqueioProposta(string pLoginUsuario)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Overload with only a login, which hands the login alone to the dispatcher's matching
            // overload, with no proposal number or lock type.
            dspProposta.ExcluirBloqueioProposta(pLoginUsuario);
        }

        public PropostaBloqueios ConsultarBloqueioProposta(Int32 pNumeroProposta)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Locks for a single proposal; ConsultarBloqueioLista below takes no filter.
            return dspProposta.ConsultarBloqueioProposta(pNumeroProposta);
        }

        public PropostaBloqueios ConsultarBloqueioLista()
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            return dspProposta.ConsultarBloqueioLista();
        }

        public PropostaBeneficiario ConsultarBeneficiarioProposta(Int32 pNumeroProposta)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Beneficiary lookup by proposal number; the overload below looks up by external id
            // instead.
            return dspProposta.ConsultarBeneficiarioProposta(pNumeroProposta);
        }

        public PropostaBeneficiario ConsultarBeneficiarioProposta(string pIDExterno)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            return dspProposta.ConsultarBeneficiarioProposta(pIDExterno);
        }

        public PropostaDocumentos ConsultarDocumentosProposta(Int32 pNumeroProposta)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Returns the dispatcher's full document collection for the proposal, unfiltered.
            return dspProposta.ConsultarDocumentosProposta(pNumeroProposta);
        }

        /// <summary>
        /// Filters the full document list in memory instead of in the query. With an empty
        /// pTiposDocumentos array the result is an empty list, because Contains never matches.
        /// </summary>
        public List<PropostaDocumento> ConsultarDocumentosProposta(Int32 pNumeroProposta, params TipoDocumento[] pTiposDocumentos)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // For example, with types {A, B} and stored documents of types A, C and A, the two
            // type-A documents come back in their original order.
            return dspProposta.ConsultarDocumentosProposta(pNumeroProposta).Where(d => pTiposDocumentos.Contains(d.TipoDocumento)).ToList();
        }

        public PropostaDocumento ConsultarDocumentoProposta(Int32 pNumeroProposta, TipoDocumento pTipoDocumento)
        {
            // Reuses the params overload with a single type, so at most the documents of that type
            // are loaded into the list.
            var documentos = ConsultarDocumentosProposta(pNumeroProposta, pTipoDocumento);
            // The list already holds only pTipoDocumento, so this returns the first document of
            // that type, or null when the proposal has none.
            return documentos?.FirstOrDefault(d => d.TipoDocumento == pTipoDocumento);
        }

        public PropostaDocumento ConsultarDocumentoProposta(Int32 pIDArquivo)
        {
            var dspPropDoc = new DispatcherProposta();
            // Lookup by file id, which is independent of the proposal number.
            return dspPropDoc.ConsultarDocumentoProposta(pIDArquivo);
        }

        public PropostaDocumentos ConsultarDocumentosProposta(Int32 pNumeroProposta, TipoDocumento pTipoDocumento)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Type filtering is done by the dispatcher here, unlike the params overload, which
            // filters in memory and returns a List.
            return dspProposta.ConsultarDocumentosProposta(pNumeroProposta, pTipoDocumento);
        }

        /// <summary>
        /// Consignado-workflow page query; it delegates to the overload below with the workflow
        /// type fixed to the literal "CSG".
        /// </summary>
        public PropostasEsteira ConsultarEsteiraConsignadoProposta(String pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, string pTiposProposta, Int32 pNumeroProposta,
            String pCPF, String pNomeCliente, Int32 pCodigoMatriz, Int32 pCodigoPromotora, Int32 pCodigoGerente, Int32 pCodigoOperador,
            Int32 pCodigoLoja, Int32 pCodigoEmpregador, String pSituacaoProposta, String pFase, String pEsteiraAtividade,
            DateTime pDataVencimentoBoleto, DateTime pDataLimiteFormalizacao, String pHistoricoLiberacao, int pNumeroLote,
            Double pValorFinanciado, Double pValorLiquidoCliente, Boolean pVisualizaClubeBeneficios,
            Int32 pStartRow, Int32 pMaxRows)
        {
            // The argument order matches the full overload, with "CSG" appended after pMaxRows as
            // pTipoEsteira.
            return ConsultarEsteiraConsignadoProposta(pLoginUsuario, pDataInicio, pDataFim, pTiposProposta, pNumeroProposta, pCPF,
                pNomeCliente, pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pCodigoOperador, pCodigoLoja, pCodigoEmpregador,
                pSituacaoProposta, pFase, pEsteiraAtividade, pDataVencimentoBoleto, pDataLimiteFormalizacao, pHistoricoLiberacao,
                pNumeroLote, pValorFinanciado, pValorLiquidoCliente, pVisualizaClubeBeneficios, pStartRow, pMaxRows, "CSG");
        }

        public PropostasEsteira ConsultarEsteiraConsignadoProposta(String pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, string pTiposProposta, Int32 pNumeroProposta,
            String pCPF, String pNomeCliente, Int32 pCodigoMatriz, Int32 pCodigoPromotora, Int32 pCodigoGerente, Int32 pCodigoOperador,
            Int32 pCodigoLoja, Int32 pCodigoEmpregador, String pSituacaoProposta, String pFase, String pEsteiraAtividade,
            DateTime pDataVencimentoBoleto, DateTime pDataLimiteFormalizacao, String pHistoricoLiberacao, int pNumeroLote,
            Double pValorFinanciado, Double pValorLiquidoCliente, Boolean pVisualizaClubeBeneficios,
            Int32 pStartRow, Int32 pMaxRows, String pTipoEsteira)
        {
            // Paged workflow listing for any workflow type given in pTipoEsteira.
            DispatcherProposta dspProposta = new DispatcherProposta();

            // The dispatcher expects pStartRow, pMaxRows and pTipoEsteira before
            // pVisualizaClubeBeneficios, so that flag moves from its declared place to the last
            // position.
            return dspProposta.ConsultarEsteiraConsignadoProposta(pLoginUsuario, pDataInicio, pDataFim, pTiposProposta, pNumeroProposta, pCPF, pNomeCliente, pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pCodigoOperador, pCodigoLoja, pCodigoEmpregador, pSituacaoProposta, pFase, pEsteiraAtividade, pDataVencimentoBoleto, pDataLimiteFormalizacao, pHistoricoLiberacao, pNumeroLote,
                pValorFinanciado, pValorLiquidoCliente, pStartRow, pMaxRows, pTipoEsteira, pVisualizaClubeBeneficios);
        }

        public PropostaEsteira ConsultarPropostaEsteira(Int32 pNumeroProposta)
        {
            var dsp = new DispatcherProposta();
            // Single-proposal workflow view, distinct from the four-filter overload that returns a
            // Propostas collection.
            return dsp.ConsultarPropostaEsteira(pNumeroProposta);
        }

        /// <summary>
        /// Count companion to the page query. It also returns, through the out parameters, the
        /// financed and client net values that the dispatcher reports for the same filters.
        /// </summary>
        public int ConsultarEsteiraConsignadoQtdProposta(String pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, string pTiposProposta, Int32 pNumeroProposta, String pCPF, String pNomeCliente,
            Int32 pCodigoMatriz, Int32 pCodigoPromotora,
            Int32 pCodigoGerente, Int32 pCodigoOperador, Int32 pCodigoLoja, Int32 pCodigoEmpregador,
            String pSituacaoProposta, String pFase, String pEsteiraAtividade,
            DateTime pDataVencimentoBoleto, DateTime pDataLimiteFormalizacao, String pHistoricoLiberacao, int pNumeroLote,
            Boolean pVisualizaClubeBeneficios, out Double pValorFinanciado, out Double pValorLiquidoCliente)
        {
            // Adds "CSG" as pTipoEsteira just before the out parameters.
            return ConsultarEsteiraConsignadoQtdProposta(pLoginUsuario, pDataInicio, pDataFim, pTiposProposta, pNumeroProposta, pCPF, pNomeCliente, pCodigoMatriz, pCodigoPromotora,
            pCodigoGerente, pCodigoOperador, pCodigoLoja, pCodigoEmpregador, pSituacaoProposta, pFase, pEsteiraAtividade, pDataVencimentoBoleto, pDataLimiteFormalizacao,
            pHistoricoLiberacao, pNumeroLote, pVisualizaClubeBeneficios, "CSG", out pValorFinanciado, out pValorLiquidoCliente);
        }

        public int ConsultarEsteiraConsignadoQtdProposta(String pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, string pTiposProposta, Int32 pNumeroProposta, String pCPF, String pNomeCliente,
            Int32 pCodigoMatriz, Int32 pCodigoPromotora,
            Int32 pCodigoGerente, Int32 pCodigoOperador, Int32 pCodigoLoja, Int32 pCodigoEmpregador,
            String pSituacaoProposta, String pFase, String pEsteiraAtividade,
            DateTime pDataVencimentoBoleto, DateTime pDataLimiteFormalizacao, String pHistoricoLiberacao, int pNumeroLote,
            Boolean pVisualizaClubeBeneficios, String pTipoEsteira, out Double pValorFinanciado, out Double pValorLiquidoCliente)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // The out values are assigned by the dispatcher call, so they are set only when that
            // call returns normally.
            return dspProposta.ConsultarEsteiraConsignadoQtdProposta(pLoginUsuario, pDataInicio, pDataFim, pTiposProposta, pNumeroProposta, pCPF, pNomeCliente, pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pCodigoOperador, pCodigoLoja, pCodigoEmpregador, pSituacaoProposta, pFase, pEsteiraAtividade, pDataVencimentoBoleto, pDataLimiteFormalizacao, pHistoricoLiberacao, pNumeroLote, pTipoEsteira,
                out pValorFinanciado, out pValorLiquidoCliente);
        }

        public PropostasEsteira ConsultarEsteiraClubeBeneficiosProposta(String pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, Int32 pNumeroProposta,
            String pCPF, String pNomeCliente, Int32 pCodigoMatriz, Int32 pCodigoPromotora, Int32 pCodigoGerente, Int32 pCodigoOperador,
            Int32 pCodigoLoja, Int32 pCodigoEmpregador, String pSituacaoProposta, String pFase, String pEsteiraAtividade,
            Int32 pCodClubeBeneficios, Int32 pStartRow, Int32 pMaxRows)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Benefit-club workflow page, filtered by club code; it has no proposal-type,
            // boleto-date or batch filters.
            return dspProposta.ConsultarEsteiraClubeBeneficiosProposta(pLoginUsuario, pDataInicio, pDataFim, pNumeroProposta, pCPF,
                         pNomeCliente, pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pCodigoOperador, pCodigoLoja, pCodigoEmpregador,
                         pSituacaoProposta, pFase, pEsteiraAtividade, pCodClubeBeneficios, pStartRow, pMaxRows);
        }

        public int ConsultarEsteiraClubeBeneficiosQtdProposta(String pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, Int32 pNumeroProposta,
            String pCPF, String pNomeCliente, Int32 pCodigoMatriz, Int32 pCodigoPromotora,
            Int32 pCodigoGerente, Int32 pCodigoOperador, Int32 pCodigoLoja, Int32 pCodigoEmpregador,
            String pSituacaoProposta, String pFase, String pEsteiraAtividade, Int32 pCodClubeBeneficios)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Row count for the same filters as the benefit-club page query above.
            return dspProposta.ConsultarEsteiraClubeBeneficiosQtdProposta(pLoginUsuario, pDataInicio, pDataFim, pNumeroProposta,
                pCPF, pNomeCliente, pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pCodigoOperador,
                pCodigoLoja, pCodigoEmpregador, pSituacaoProposta, pFase, pEsteiraAtividade, pCodClubeBeneficios);
        }

        public PropostasEsteira ConsultarEsteiraFGTSProposta(String pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, string pTiposProposta, Int32 pNumeroProposta,
            String pCPF, String pNomeCliente, Int32 pCodigoMatriz, Int32 pCodigoPromotora, Int32 pCodigoGerente, Int32 pCodigoOperador,
            Int32 pCodigoLoja, Int32 pCodigoEmpregador, String pSituacaoProposta, String pFase, String pEsteiraAtividade,
            DateTime pDataLimiteFormalizacao, Int32 pNumeroLote, String pNomeUsu,
            Double pValorFinanciado, Double pValorLiquidoCliente, Int32 pStartRow, Int32 pMaxRows)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // FGTS workflow page; it has a user-name filter, but no boleto-date or benefit-club
            // filters.
            return dspProposta.ConsultarEsteiraFGTSProposta(pLoginUsuario, pDataInicio, pDataFim, pTiposProposta, pNumeroProposta,
                pCPF, pNomeCliente, pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pCodigoOperador, pCodigoLoja, pCodigoEmpregador,
                pSituacaoProposta, pFase, pEsteiraAtividade, pDataLimiteFormalizacao, pNumeroLote, pNomeUsu,
                pValorFinanciado, pValorLiquidoCliente, pStartRow, pMaxRows);
        }

        public int ConsultarEsteiraFGTSQtdProposta(String pLoginUsuario, DateTime pDataInicio, DateTime pDataFim, string pTiposProposta, Int32 pNumeroProposta,
            String pCPF, String pNomeCliente, Int32 pCodigoMatriz, Int32 pCodigoPromotora,
            Int32 pCodigoGerente, Int32 pCodigoOperador, Int32 pCodigoLoja, Int32 pCodigoEmpregador,
            String pSituacaoProposta, String pFase, String pEsteiraAtividade, DateTime pDataLimiteFormalizacao,
            Int32 pNumeroLote, String pNomeUsu, out Double pValorFinanciado, out Double pValorLiquidoCliente)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // FGTS count; the totals come back through the out parameters, as in the consignado
            // count.
            return dspProposta.ConsultarEsteiraFGTSQtdProposta(pLoginUsuario, pDataInicio, pDataFim, pTiposProposta, pNumeroProposta, pCPF, pNomeCliente, pCodigoMatriz, pCodigoPromotora, pCodigoGerente, pCodigoOperador, pCodigoLoja, pCodigoEmpregador, pSituacaoProposta, pFase, pEsteiraAtividade,
                pDataLimiteFormalizacao, pNumeroLote, pNomeUsu, out pValorFinanciado, out pValorLiquidoCliente);
        }

        public PropostasSituacao ConsultarSituacaoProposta(Int32 pNumeroProposta)
        {
            // Defaults pUltimaPosicao to false.
            return ConsultarSituacaoProposta(pNumeroProposta, false);
        }

        public PropostasSituacao ConsultarSituacaoProposta(Int32 pNumeroProposta, Boolean pUltimaPosicao)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // pUltimaPosicao is passed on to the dispatcher unchanged.
            return dspProposta.ConsultarSituacaoProposta(pNumeroProposta, pUltimaPosicao);
        }

        public PropostasObservacao ConsultarObservacaoProposta(Int32 pNumeroProposta, Int32 pCodigoUsuario)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // The user code goes to the dispatcher with the proposal number, alongside it in the
            // observations query.
            return dspProposta.ConsultarObservacaoProposta(pNumeroProposta, pCodigoUsuario);
        }

        public Proposta ConsultarProposta(Int32 pNumeroProposta)
        {
            // Reads through the shared _dspProp field; ConsultarDadosBasicosProposta also comes
            // through here.
            return _dspProp.ConsultarProposta(pNumeroProposta);
        }

        public Propostas ConsultarPropostaIDFormalizacao(string pIDFormalizacao)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Can return several proposals for one formalization id; the IPropostaService version
            // below keeps only the first.
            return dspProposta.ConsultarPropostaIDFormalizacao(pIDFormalizacao);
        }

        public Proposta ConsultarPropostaIDExterno(string pIDExterno)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            return dspProp.ConsultarPropostaIDExterno(pIDExterno);
        }

        public Proposta ConsultarPropostaIDOriginador(string pIDOriginador, Int32 pCodigoPromotora)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // The originator id is looked up together with the promoter code, so the same id can
            // be searched under different promoters.
            return dspProp.ConsultarPropostaIDOriginador(pIDOriginador, pCodigoPromotora);
        }

        public Proposta ConsultarPropostaNrOper(string pNumeroOperacao)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            return dspProp.ConsultarPropostaNrOper(pNumeroOperacao);
        }

        public Proposta ConsultarPropostaIDCCB(string pIDCCB)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            return dspProp.ConsultarPropostaIDCCB(pIDCCB);
        }

        public Propostas ConsultarHistoricoProposta(Int32 pNumeroProposta, TipoMovimentoHistoricoProposta pTipoMovimentoHistorico)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // History rows come back as a Propostas collection, filtered by movement type.
            return dspProp.ConsultarHistoricoProposta(pNumeroProposta, pTipoMovimentoHistorico);
        }

        public Propostas ConsultarPropostaPortabilidade(Int32 pNumeroPropostaRefinPort)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            return dspProp.ConsultarPropostaPortabilidade(pNumeroPropostaRefinPort);
        }

        public Propostas ConsultarPropostaEsteira(Int32 pCodigoEmpregador,
            String pCPF, String pNumeroBeneficio, TipoSituacaoProposta pSituacaoProposta)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // An employer code of 0 and an empty benefit number are the values
            // ConsultaProposta_AutenticacaoFormalizacao uses when only the CPF and situation
            // matter.
            return dspProp.ConsultarPropostaEsteira(pCodigoEmpregador, pCPF, pNumeroBeneficio, pSituacaoProposta);
        }

        public Propostas ConsultarPropostasNaAtividade(Int32 pNumeroAtividade)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();
            // Lists the proposals at the given workflow activity number.
            return dspProposta.ConsultarPropostasNaAtividade(pNumeroAtividade);
        }

        public Propostas ConsultarPropostasNRLote(Int32 pNumeroLote)
        {
            // Batch numbers of zero or below return null without calling the dispatcher. For
            // example, 0 gives null, while 15 queries batch 15.
            if (pNumeroLote <= 0)
            {
                return null;
            }

            DispatcherProposta dspProposta = new DispatcherProposta();

            return dspProposta.ConsultarPropostasNRLote(pNumeroLote);
        }

        public Proposta ConsultarProposta_Usuario(Int32 pNumeroProposta, String pLoginUsuario)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            return dspProposta.ConsultarProposta_Usuario(pNumeroProposta, pLoginUsuario);
        }

        /// <summary>
        /// Regular instalments; FGTS instalments come from ConsultarFGTSParcelas below.
        /// </summary>
        public PropostaParcelas ConsultarParcelas(Int32 pNumeroProposta)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            return dspProposta.ConsultarParcelas(pNumeroProposta);
        }

        public PropostaParcelas ConsultarFGTSParcelas(Int32 pNumeroProposta)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            return dspProposta.ConsultarFGTSParcelas(pNumeroProposta);
        }

        /// <summary>
        /// ExcluirPropostaParcela and ExcluirPropostaParcelas below both call the same dispatcher
        /// method with the same arguments.
        /// </summary>
        public void ExcluirPropostaParcela(int pNumeroProposta, Int32 pNumeroParcela)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.ExcluirPropostaParcela(pNumeroProposta, pNumeroParcela);
        }

        /// <summary>
        /// The plural public name calls the singular dispatcher method IncluirPropostaParcela,
        /// which inserts one instalment per call.
        /// </summary>
        public void IncluirPropostaParcelas(int pNumeroProposta, Int32 pNumeroParcela, Double pValorPrincipal, Double pValorJuros, Double pValorIOC,
            DateTime pDataValidade, DateTime pDataVencimento, DateTime pData1Juros, DateTime pData2Juros)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.IncluirPropostaParcela(pNumeroProposta, pNumeroParcela, pValorPrincipal, pValorJuros, pValorIOC, pDataValidade, pDataVencimento, pData1Juros, pData2Juros);
        }

        /// <summary>
        /// FGTS instalments carry only a due date and a value, unlike the principal, interest and
        /// IOC split of regular instalments.
        /// </summary>
        public void IncluirPropostaFGTSParcelas(int pNumeroProposta, Int32 pNumeroParcela, DateTime pDataVencimento, double pValorParcela)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.IncluirPropostaFGTSParcela(pNumeroProposta, pNumeroParcela, pDataVencimento, pValorParcela);
        }

        public void ExcluirPropostaParcelas(int pNumeroProposta, Int32 pNumeroParcela)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            dspProp.ExcluirPropostaParcela(pNumeroProposta, pNumeroParcela);
        }

        public void AtualizarPropostaParcelasNrTit(Int32 pNumeroProposta, PropostaParcelas pParcelas)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Passes the whole instalment collection to have its title numbers stored.
            dspProposta.AtualizarPropostaParcelasNrTit(pNumeroProposta, pParcelas);
        }

        public void IntegrarPropostaNoBackOffice(int pNumeroProposta, int pCodigoUsuario)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Hands the proposal and user to the dispatcher's back-office integration;
            // ConsultaPropostaIntegrada reads the integrated state.
            dspProp.IntegrarPropostaNoBackOffice(pNumeroProposta, pCodigoUsuario);
        }

        public void AtualizarPropostaNROper(int pNumeroProposta, string pNumeroOperacao)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Uses AtualizarPropostaNROper, a separate dispatcher method from
            // AtualizarPropostaOperacaoConsignada even though both take an operation number.
            dspProposta.AtualizarPropostaNROper(pNumeroProposta, pNumeroOperacao);
        }

        public void AtualizarPropostaDtDesembolso(int pNumeroProposta, DateTime pDataDesembolso)
        {
            // Defaults pPropostaPaga to false.
            AtualizarPropostaDtDesembolso(pNumeroProposta, pDataDesembolso, false);
        }

        public void AtualizarPropostaDtDesembolso(int pNumeroProposta, DateTime pDataDesembolso, bool pPropostaPaga)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            dspProposta.AtualizarPropostaDtDesembolso(pNumeroProposta, pDataDesembolso, pPropostaPaga);
        }

        public void AtualizarPropostaDtLimiteFormalizacao(Int32 pNumeroProposta, DateTime pDataLimiteFormalizacao)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Sets the formalization deadline date, which the consignado and FGTS workflow queries
            // accept as a filter.
            dspProposta.AtualizarPropostaDtLimiteFormalizacao(pNumeroProposta, pDataLimiteFormalizacao);
        }

        public void AtualizarPropostaTCeSeguroeDespesas(int pNumeroProposta, double pValorTC, double pValorSeguro, double pValorDespesa)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Sets the fee, insurance and expense values in one call.
            dspProposta.AtualizarPropostaTCeSeguroeDespesas(pNumeroProposta, pValorTC, pValorSeguro, pValorDespesa);
        }

        public void AtualizarPropostaRefinIntencionarCompra(Int32 pNumeroProposta, string pNumeroContrato, Boolean pIntencionarCompra)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // The intention-to-buy flag applies to one refinanced contract, identified by its
            // number within the proposal.
            dspProposta.AtualizarPropostaRefinIntencionarCompra(pNumeroProposta, pNumeroContrato, pIntencionarCompra);
        }

        public void AtualizarCodMotorAprovador(int pNumeroProposta, MotorCredito pMotorCredito)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Stores only the approving engine. AtualizarDadosMotorAprovador also stores the CCB
            // id and assignment number.
            dspProposta.AtualizarCodMotorAprovador(pNumeroProposta, pMotorCredito);
        }

        public void AtualizarNumeroCessao(int pNumeroProposta, string pNumeroCessao)
        {
            DispatcherProposta dspProposta = new DispatcherProposta();

            // Assignment number supplied directly by the caller, unlike the rule-derived one in
            // AtualizarDadosMotorAprovador.
            dspProposta.AtualizarNumeroCessao(pNumeroProposta, pNumeroCessao);

        }

        public bool ConsultaPropostaIntegrada(Int32 pNumeroProposta)
        {
            // A fresh dispatcher is created inline for this single boolean query.
            return new DispatcherProposta().ConsultaPropostaIntegrada(pNumeroProposta);
        }

        /// <summary>
        /// Approves a proposal in three ordered steps. First BoEsteira checks the Aprovar action
        /// for this user and returns the rule; then an optional observation is written; finally the
        /// workflow entry is written, using the rule's approval situation and approval activity.
        /// </summary>
        public void AprovarProposta(Int32 pNumeroProposta, Acesso.DML.Usuario pUsuario, String pObservacao)
        {
            try
            {
                var boEsteira = new BoEsteira();
                // Called first, so an exception from the rule check stops the method before
                // anything is written. The trailing 0 is passed as BoEsteira's last argument.
                AtividadeEsteira pRegra = boEsteira.CriticarAcionamentoProposta(pNumeroProposta, TipoAcaoEsteira.Aprovar, pUsuario, 0);

                // Blank or whitespace-only observations are skipped, so " " creates no note.
                if (!String.IsNullOrWhiteSpace(pObservacao))
                {
                    IncluirObservacaoProposta(pNumeroProposta, pObservacao, pUsuario.CodigoUsuario, false);
                }

                // The situation comes from converting the rule's SituacaoAPR, and the activity
                // number from AtividadeAPR. The reason code is 0, the process is
                // LanlaLorPropostaAprovaAutomatico, and the call goes through this class's
                // IncluirEsteiraProposta, outside any transaction.
                IncluirEsteiraProposta(pNumeroProposta, ConverterTipoSituacaoProposta(pRegra.SituacaoAPR),
                    0, pUsuario.CodigoUsuario, pRegra.AtividadeAPR, TipoAcaoEsteira.Aprovar, ProcessoEsteira.LanlaLorPropostaAprovaAutomatico);
            }
            catch (Exception e)
            {
                // Exceptions from any of the steps are passed on to the caller.
                throw e;
            }
        }

        /// <summary>
        /// Finds an integrated proposal for a CPF whose formalization uses Padrao authentication
        /// and has a usable formalization id, returning the first match or null.
        /// </summary>
        public Proposta ConsultaProposta_AutenticacaoFormalizacao(string pCpfCliente, TipoAutenticacaoFormalizacao pTipoAutenticacaoFormalizacao)
        {
            // Employer 0 and an empty benefit number leave only the CPF and situation Integrado as
            // filters.
            var propostas = ConsultarPropostaEsteira(0,
                pCpfCliente, String.Empty, TipoSituacaoProposta.Integrado);

            // When the lookup returns null, the null-conditional operator makes propResult null as
            // well; otherwise Where gives a sequence, possibly empty.
            var propResult = propostas?.Where(proposta =>
                                                    proposta.AutenticacaoFormalizacao == TipoAutenticacaoFormalizacao.Padrao &&
                                                    !String.IsNullOrEmpty(proposta.IDFormalizacao) &&
                                                    proposta.IDFormalizacao != "0"); //A SITUACAO DO ID FORMALIZACAO = 0 ACONTECE SE A CHAMADA API PARA OBTER O DADO DER ERRO

            // Covers only the null lookup; an empty filtered sequence falls through to
            // FirstOrDefault, which then also yields null.
            if (propResult == null)
            {
                return null;
            }

            return propResult.FirstOrDefault();
        }

        public System.Data.DataSet ConsultarAjudaProposta(String pLoginUsuario, String pCPF, String pNomeCliente,
                String pNumeroContrato)
        {
            DispatcherProposta dspProp = new DispatcherProposta();

            // Returns a raw DataSet for the help search by login, CPF, name and contract number,
            // not a typed collection.
            return dspProp.ConsultarAjudaProposta(pLoginUsuario, pCPF, pNomeCliente, pNumeroContrato);
        }

        public void IncluirPropostaParametrosSimulacao(Int32 pNumeroProposta, PropostaParametrosSimulacao pPropostaParametrosSimulacao)
        {
            // Stores the simulation parameters object against the proposal number.
            new DispatcherProposta().IncluirPropostaParametrosSimulacao(pNumeroProposta, pPropostaParametrosSimulacao);
        }

        public IBaseProposta ConsultarDadosBasicosProposta(int pNumeroProposta)
        {
            // Satisfies the interface by returning the full Proposta as IBaseProposta, read
            // through the shared _dspProp.
            return ConsultarProposta(pNumeroProposta);
        }

        /// <summary>
        /// Looks up the eligibility rules for the approving engine and uses the first rule's
        /// NumeroCessao. It is null when the rule list is null or empty, or its first entry is null.
        /// </summary>
        public void AtualizarDadosMotorAprovador(Int32 pNumeroProposta, MotorCredito pMotorAprovador, string pIdCCB)
        {
            var boRegra = new BoRegraElegibilidade();
            // The engine enum is cast to its integer value to query the eligibility rules.
            var regras = boRegra.ConsultarRegrasPorCodMotor((int)pMotorAprovador);
            string numeroCessao = regras?.FirstOrDefault()?.NumeroCessao;
            // A null numeroCessao is forwarded as is, along with the engine and the CCB id.
            new DispatcherProposta().AtualizarDadosMotorAprovador(pNumeroProposta, pMotorAprovador, pIdCCB, numeroCessao);
        }

        /// <summary>
        /// Explicit interface member that returns the PropostaParcelas collection as
        /// IEnumerable&lt;IPropostaParcela&gt;.
        /// </summary>
        IEnumerable<IPropostaParcela> IPropostaService.ConsultarParcelas(int pNumeroProposta)
        {
            return ConsultarParcelas(pNumeroProposta);
        }

        /// <summary>
        /// Explicit interface member that narrows the Propostas result of the public method to a
        /// single proposal.
        /// </summary>
        IBaseProposta IPropostaService.ConsultarPropostaIDFormalizacao(string pIdFormalizacao)
        {
            var propostas = ConsultarPropostaIDFormalizacao(pIdFormalizacao);

            // A null collection gives null, the same result an empty collection gets from
            // FirstOrDefault.
            if (propostas == null)
            {
                return null;
            }

            // With several proposals sharing a formalization id, only the first one in the
            // returned order is kept.
            return propostas.FirstOrDefault();
        }
    }
}
