/*
 * Prepares and records a Pix payout for a proposal. PrepararPagamento loads the proposal into
 * instance state. It either skips payment for an already paid proposal or calls BuildRequest,
 * which resolves the destination bank from the matriz or the beneficiary by feature switch and
 * builds a RequestTransferManual. RegistrarResultadoPix then stores the transfer key, maps the
 * status through AvaliarResultadoPix and, on approval, marks the proposal paid. These steps share
 * _numeroProposta and _proposta, so one instance must run PrepararPagamento first.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Modelos.QITech.Pix;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Util;
using IXTEREN.Util.Tipos;
using NLog;
using System;

namespace IXTEREN.Consig.BLL
{
    internal class BoPagamentoPix
    {
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set by PrepararPagamento and read by BuildRequest and CreatePixRequestQiTechModel; it is
        /// protected so a subclass overriding BuildRequest can use it.
        /// </summary>
        protected Proposta _proposta;
        /// <summary>
        /// Filled by BuildRequest from ConsultaDadosBanco; CreatePixRequestQiTechModel takes the
        /// ispb from its CNPJ.
        /// </summary>
        protected MaximaBanco _bancoDestinatario;
        private readonly BoProposta _boProposta;
        private readonly BoBancoMaxima _boBancoMaxima;
        /// <summary>
        /// Kept from PrepararPagamento for RegistrarResultadoPix; it stays 0 if PrepararPagamento
        /// never ran on this instance.
        /// </summary>
        private int _numeroProposta;

        public BoPagamentoPix()
        {
            _logger.Info("Inicializando BoPagamentoPix com dependências padrão.");
            _boProposta = new BoProposta();
            _boBancoMaxima = new BoBancoMaxima();
        }

        public PagamentoPixResultado<TRequest> PrepararPagamento<TRequest>(int numeroProposta) where TRequest : class
        {
            _numeroProposta = numeroProposta;
            _logger.Info($"Preparando pagamento via Pix para a proposta {numeroProposta}.");
            _proposta = _boProposta.ConsultarProposta(numeroProposta);

            // A missing proposal stops here with NotFoundException, so no request is built.
            if (_proposta == null)
            {
                _logger.Error($"Proposta {numeroProposta} não encontrada na base de dados.");
                throw new NotFoundException($"Proposta {numeroProposta} não encontrada na base de dados.");
            }

            // An already paid proposal returns ExecutarPix false with Resultado Aprovar and no
            // Request, so no second transfer is prepared.
            if (_proposta.PropostaPaga)
            {
                _logger.Info($"Proposta {numeroProposta} já está paga. Ignorando pagamento via Pix.");
                return new PagamentoPixResultado<TRequest>
                {
                    ExecutarPix = false,
                    Resultado = ResultadoPagamentoPix.Aprovar,
                    Proposta = _proposta
                };
            }

            _logger.Debug("Construindo request para pagamento Pix.");
            var request = BuildRequest<TRequest>();
            _logger.Info("Request para pagamento Pix construído com sucesso.");
            // Resultado keeps its default, Nenhum, because the outcome is known only once
            // RegistrarResultadoPix evaluates the transfer status.
            return new PagamentoPixResultado<TRequest>
            {
                ExecutarPix = true,
                Request = request,
                Proposta = _proposta
            };
        }

        /// <summary>
        /// Return shape of PrepararPagamento: ExecutarPix says whether a transfer is still needed,
        /// and Proposta is the loaded proposal in both outcomes.
        /// </summary>
        public class PagamentoPixResultado<TRequest> where TRequest : class
        {
            public bool ExecutarPix { get; set; }
            public ResultadoPagamentoPix Resultado { get; set; }
            public TRequest Request { get; set; }
            public Proposta Proposta { get; set; }
        }

        public enum ResultadoPagamentoPix
        {
            Nenhum,
            Aprovar,
            AprovarFalso,
            Pendenciar,
            Reprovar
        }
        /// <summary>
        /// Reads _proposta, so PrepararPagamento must have run first. Either way the bank is
        /// chosen, a bank number unknown to ConsultaDadosBanco throws NotFoundException before any
        /// request is built.
        /// </summary>
        public virtual TRequest BuildRequest<TRequest>() where TRequest : class
        {
            string numeroBancoDestinatario;
            if (Funcionalidades.PagamentoPixContaMatriz())
            {
                _logger.Debug("Buscando dados bancários na matriz da proposta.");
                BoMatriz _boMatriz = new BoMatriz();
                Matriz matriz = _boMatriz.ConsultarMatriz_Codigo(_proposta.CodigoMatriz);
                if (matriz == null)
                {
                    throw new NotFoundException($"Matriz {_proposta.CodigoMatriz} não encontrada na base de dados!");
                }
                numeroBancoDestinatario = matriz.NumeroBanco;
            }
            else
            {
                _logger.Debug("Buscando dados bancários no beneficiário da proposta.");
                numeroBancoDestinatario = _proposta.Beneficiario.NumeroBanco;
            }
            _logger.Debug("Consultando número do banco na base de dados: " + numeroBancoDestinatario);
            _bancoDestinatario = _boBancoMaxima.ConsultaDadosBanco(numeroBancoDestinatario);
            if (_bancoDestinatario == null)
            {
                throw new NotFoundException("Banco " + numeroBancoDestinatario + " não encontrado na base de dados!");
            }

            // With PagamentoPixBradesco on, the bank is still resolved and checked, yet default
            // (null under the class constraint) is returned, so Request is null while ExecutarPix
            // is true.
            if (Funcionalidades.PagamentoPixBradesco())
            {
                _logger.Debug("Pagamento via Pix Bradesco não implementado.");
                return default;
            }
            else
            {
                _logger.Debug("Construindo request para pagamento via Pix QiTech.");
                // The as cast yields null instead of throwing when TRequest is neither
                // RequestTransferManual nor a base of it.
                return CreatePixRequestQiTechModel() as TRequest;
            }
        }

        /// <summary>
        /// Account fields always come from the beneficiary, while the ispb comes from the resolved
        /// bank, which with the matriz switch on may come from a different source. The ispb is the
        /// digits before '/' in the bank CNPJ: "12.345.678/0001-90" gives "12345678". A new GUID
        /// gives each built request its own control key.
        /// </summary>
        private RequestTransferManual CreatePixRequestQiTechModel()
        {
            return new RequestTransferManual
            {
                pix_message = "Pagamento da antecipação de saque aniversario",
                pix_transfer_type = TransferTypes.DICT.ToDefaultValue(),
                target_account = new RequestTransferManualTargetAccount
                {
                    account_type = TiposConsig.TipoContaQI(_proposta.Beneficiario.TipoConta),
                    account_branch = _proposta.Beneficiario.NumeroAgencia,
                    account_number = _proposta.Beneficiario.NumeroConta,
                    account_digit = _proposta.Beneficiario.NumeroDVConta,
                    owner_document_number = Caracter.OnlyNr(_proposta.CPFCliente),
                    owner_name = _proposta.NomeCliente,
                    ispb = Caracter.OnlyNr(_bancoDestinatario.CNPJ.Split('/')[0])
                },
                request_control_key = Guid.NewGuid().ToString(),
                transaction_amount = _proposta.ValorLiquidoCliente
            };
        }

        /// <summary>
        /// When the key is blank the method returns before writing anything, so
        /// resultadoPagamentoPix keeps the value the caller passed in.
        /// </summary>
        public void RegistrarResultadoPix(ref ResultadoPagamentoPix resultadoPagamentoPix, string chaveTransferenciaPix, string statusTransferencia)
        {
            if (string.IsNullOrWhiteSpace(chaveTransferenciaPix))
            {
                _logger.Warn("Chave de transferência Pix está vazia para a proposta {NumeroProposta}, não será possível alterar o beneficiario da proposta e a data de desembolso", _numeroProposta);
                return;
            }

            _logger.Info("Registrando chave Pix na proposta {NumeroProposta} e avaliando resultado da transferência.", _numeroProposta);
            // The key is saved before the status is evaluated, so a pending or failed transfer
            // still has its key recorded on the proposal.
            _boProposta.AlterarBeneficiarioPropostaChaveExterna(_numeroProposta, TipoBeneficiarioProposta.Cliente, chaveTransferenciaPix);
            resultadoPagamentoPix = AvaliarResultadoPix(statusTransferencia);
            // Only Aprovar updates the disbursement; Pendenciar and Reprovar reach the caller only
            // through the ref argument.
            if (resultadoPagamentoPix == ResultadoPagamentoPix.Aprovar)
            {
                _logger.Info("Atualizando data de desembolso da proposta {NumeroProposta} para a data atual.", _numeroProposta);
                // pPropostaPaga: true records the proposal as paid, with the disbursement date set to now.
                _boProposta.AtualizarPropostaDtDesembolso(_numeroProposta, DateTime.Now, pPropostaPaga: true);
            }
        }

        /// <summary>
        /// Only an empty or "pending" status, ignoring case, gives Pendenciar; "failed" or
        /// "rejected" gives Reprovar; any other text gives Aprovar.
        /// </summary>
        public ResultadoPagamentoPix AvaliarResultadoPix(string statusPix)
        {
            if (string.IsNullOrWhiteSpace(statusPix))
            {
                _logger.Warn("Status da transferência Pix está vazio, definindo resultado como Pendenciar.");
                return ResultadoPagamentoPix.Pendenciar;
            }
            // Comparisons ignore case, so "PENDING" or "Failed" match; a status such as
            // "completed" matches none of them and ends in Aprovar.
            if (statusPix.Equals("pending", StringComparison.OrdinalIgnoreCase))
            {
                _logger.Info("Status da transferência Pix é 'pending', definindo resultado como Pendenciar.");
                return ResultadoPagamentoPix.Pendenciar;
            }
            else if (statusPix.Equals("failed", StringComparison.OrdinalIgnoreCase) || statusPix.Equals("rejected", StringComparison.OrdinalIgnoreCase))
            {
                _logger.Warn("Status da transferência Pix é '{StatusPix}', definindo resultado como Reprovar.", statusPix);
                return ResultadoPagamentoPix.Reprovar;
            }
            else
            {
                _logger.Info("Status da transferência Pix é '{StatusPix}', definindo resultado como Aprovar.", statusPix);
                return ResultadoPagamentoPix.Aprovar;
            }
        }
    }
}
