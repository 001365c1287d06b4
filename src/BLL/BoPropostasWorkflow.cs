/*
 * Coordinates the payroll-loan proposal flow. It simulates a proposal and turns the simulation
 * into a result with an ordered list of releases (third party, refinancing, then client). It can
 * also include that proposal together with its disbursement calendar, and it answers margin,
 * authorization, table, bank-data and document requests. Employers with a private layout are sent
 * to BoPrivadoWorkflow. Other employers are routed by calculation type to the simulation gateway
 * or to LanlaLorSimulacao, and persistence goes to business objects created inside each call.
 * SimularProposta and IncluirProposta run the same steps: SimularConsignado,
 * ValidarCondicoesSolvera, calendar conversion, the TaxaTir check and the release split. Only
 * IncluirProposta persists anything, and the gateways fixed in the constructor are the only state
 * kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Calculos.DML;
using IXTEREN.Acesso.DML;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Consig.Interfaces.Services;
using IXTEREN.Back.DML;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Util;
using IXTEREN.Util.DML;
using Cliente = IXTEREN.Consig.DML.Cliente;
using Produto = IXTEREN.Consig.DML.Produto;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Orquestra o workflow de propostas de consignado reunindo regras de
    /// validação da proposta, simulação, integrações com provedores externos
    /// (QiTech, CelCoin, J17), inclusão de propostas e consulta de documentos.
    /// </summary>
    public sealed class BoPropostasWorkflow
    {
        /// <summary>
        /// Decides, from an employer's LayoutConsignacao, whether the private payroll path applies.
        /// AplicarRegrasElegibilidadePrivado and SimularConsignado both use it, and it is also
        /// handed to BoPrivadoWorkflow, so both classes follow the same layout rule.
        /// </summary>
        private readonly IConsignadoPrivadoIntegracaoGateway _privadoIntegracao;
        /// <summary>
        /// Runs the QiTech, CelCoin and J17 simulations that SimularConsignado selects by
        /// calculation type, and is also shared with the private workflow built in the constructor.
        /// </summary>
        private readonly IPrivadoSimulacaoGateway _privadoSimulacao;
        private readonly IJ17CltGateway _j17Gateway;
        /// <summary>
        /// Provides the file content for each attached document listed in
        /// ConsultarDocumentosAnexados, one download per document.
        /// </summary>
        private readonly IArquivoPropostaGateway _arquivos;
        /// <summary>
        /// Checks a user's access to the current pipeline activity and approves a proposal;
        /// AtualizarAdeProposta and AtualizarDadosBancarios depend on it.
        /// </summary>
        private readonly IEsteiraGateway _esteiraGateway;
        /// <summary>
        /// Answers the conventional margin query in ConsultarMargemConsignado and is also passed to
        /// BoPrivadoWorkflow.
        /// </summary>
        private readonly IMargemConsignadoGateway _margemGateway;
        /// <summary>
        /// Built once from three of the injected gateways; authorization, private margin and
        /// private simulation requests all pass through this single instance.
        /// </summary>
        private readonly BoPrivadoWorkflow _privadoWorkflow;
        /// <summary>
        /// Shared by all instances. The debug calls below are wrapped in IsDebugEnabled, so the log
        /// call is skipped entirely when debug logging is off.
        /// </summary>
        private static readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Cria o workflow injetando os gateways de integração necessários.
        /// </summary>
        public BoPropostasWorkflow(
            IConsignadoPrivadoIntegracaoGateway privadoIntegracao,
            IPrivadoSimulacaoGateway privadoSimulacao,
            IJ17CltGateway j17Gateway,
            IArquivoPropostaGateway arquivos,
            IEsteiraGateway esteiraGateway,
            IMargemConsignadoGateway margemGateway)
        {
            // Each gateway is required: a null one fails at construction with
            // ArgumentNullException naming the parameter, rather than later inside a business
            // call.
            _privadoIntegracao = privadoIntegracao ?? throw new ArgumentNullException(nameof(privadoIntegracao));
            _privadoSimulacao = privadoSimulacao ?? throw new ArgumentNullException(nameof(privadoSimulacao));
            _j17Gateway = j17Gateway ?? throw new ArgumentNullException(nameof(j17Gateway));
            _arquivos = arquivos ?? throw new ArgumentNullException(nameof(arquivos));
            _esteiraGateway = esteiraGateway ?? throw new ArgumentNullException(nameof(esteiraGateway));
            _margemGateway = margemGateway ?? throw new ArgumentNullException(nameof(margemGateway));
            // Created only after every null check has passed, so BoPrivadoWorkflow always receives
            // non-null gateways from this class.
            _privadoWorkflow = new BoPrivadoWorkflow(_privadoIntegracao, _privadoSimulacao, _margemGateway);
        }

        /// <summary>
        /// Consulta os documentos anexados a uma proposta e baixa o arquivo físico, reunindo-os em um DML pronto para devolução ao cliente.
        /// </summary>
        /// <param name="numeroProposta">Número da proposta proprietária dos documentos.</param>
        /// <param name="tipoDocumento">Tipo de documento a ser consultado e baixado.</param>
        /// <returns>Lista de documentos com o binário do arquivo preenchido.</returns>
        public List<DocumentoPropostaArquivo> ConsultarDocumentosAnexados(int numeroProposta, TiposConsig.TipoDocumento tipoDocumento)
        {
            // The document records for the proposal and type come from BoProposta; each one is
            // then completed with its file content from the gateway.
            var documentos = new BoProposta().ConsultarDocumentosProposta(numeroProposta, tipoDocumento);
            var retorno = new List<DocumentoPropostaArquivo>();

            // One download per record, in list order. If a download throws, the exception leaves
            // the method and no partial list is returned.
            foreach (var documento in documentos)
            {
                // The download uses the method's numeroProposta plus the record's NomeArquivo, so
                // every file is looked up under the requested proposal.
                retorno.Add(new DocumentoPropostaArquivo
                {
                    NumeroProposta = documento.NumeroProposta,
                    NomeArquivo = documento.NomeArquivo,
                    ExtensaoArquivo = documento.ExtensaoArquivo,
                    Tamanho = documento.Tamanho,
                    TipoDocumento = documento.TipoDocumento,
                    Arquivo = _arquivos.BaixarDocumentoProposta(numeroProposta, documento.NomeArquivo)
                });
            }

            // If the query returns no records, the caller gets an empty list rather than an error.
            return retorno;
        }

        /// <summary>
        /// Calcula uma proposta (cliente, tipo e produto informados) e monta o
        /// resultado consolidado da simulação: valores, taxas e calendário de
        /// desembolsos.
        /// </summary>
        public PropostaSimulacaoResultado SimularProposta(
            Cliente cliente,
            TiposConsig.TipoProposta tipoProposta,
            Empregador empregador,
            Produto produto,
            PropostaValidacaoDados validacao,
            double valorFinanciado,
            double valorParcela,
            int quantidadeParcelas,
            DateTime dataSimulacao,
            LiberacaoCliente? liberacaoCliente,
            PropostaTransfer? propTransfer,
            PropostasRefin? propsRefin)
        {
            // DateTime.MinValue stands for an unset date and is replaced by what
            // DiaUtil.ProximoDiaUtil returns for today's date.
            if (dataSimulacao == DateTime.MinValue)
            {
                dataSimulacao = DiaUtil.ProximoDiaUtil(DateTime.Now.Date);
            }

            // Checked after the default is applied, so only an explicit earlier date fails; today
            // itself passes, while yesterday throws.
            if (dataSimulacao < DateTime.Now.Date)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException($"pDataSimulacao não pode ser menor que a data de hoje!");
            }

            // Loaded by the validation's IDTabela. Unlike IncluirProposta, this method does not
            // test the result for null before passing it on.
            var tabelaFinanciamento = new BoTabelaFinanciamento().ConsultarTabelaFinanciamento(validacao.IDTabela);

            // SimularConsignado adds to this list only on the LanlaLor multi-date path; on every
            // other path it stays empty and the result's calendar is empty too.
            var simulacoesCalendarioDesembolsos = new List<Simulacao>();

            // The product code comes from the product when one is given, else from the validation.
            // The client's CPF, name and e-mail are null when absent, and the phone is an empty
            // string.
            var simulacao = SimularConsignado(
                empregador,
                produto,
                tabelaFinanciamento,
                tipoProposta,
                validacao.CodigoEmpregador,
                validacao.CodigoOrgao,
                validacao.CodigoPromotora,
                produto?.CodigoProduto ?? validacao.CodigoProduto,
                validacao.CodigoTabela,
                valorFinanciado,
                valorParcela,
                quantidadeParcelas,
                validacao.TaxaCliente_AM,
                dataSimulacao,
                liberacaoCliente,
                simulacoesCalendarioDesembolsos,
                cliente?.DadosCliente?.CPF,
                cliente?.DadosCliente?.NomeCliente,
                cliente?.DadosCliente?.Email,
                ObterCelularCliente(cliente));

            if (_logger.IsDebugEnabled)
            {
                _logger.Debug(
                    "SimularProposta - Cálculo de proposta para o CPF {cpf} resultou nas seguintes condições: Vlr. Financiado={vlrFinanciado}; Vlr. Parcela={vlrParcela}; Qtde. Parcelas={qtdParcelas}; Tx. Cl.={taxaCliente}",
                    cliente?.DadosCliente?.CPF,
                    simulacao.ValorFinanciado,
                    simulacao.ValorParcela,
                    simulacao.QuantidadeParcelas,
                    simulacao.TaxaCliente);
            }

            // Runs before any result is built, so a Solvera rejection ends the call with
            // MsgWarningException and no result is returned.
            ValidarCondicoesSolvera(validacao.CodigoPromotora, tabelaFinanciamento, cliente, simulacao);

            // Each collected simulation becomes one Desembolso, in the same order
            // SimularConsignado added them.
            var calendarioDesembolsos = simulacoesCalendarioDesembolsos
                .Select(ConverterSimulacaoParaDadosCalendario)
                .ToList();

            // Any TaxaTir at or below 0.1 is refused: 0.1 throws, 0.11 passes. The check comes
            // after the Solvera validation.
            if (simulacao.TaxaTir <= 0.1)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Taxa IRR Negativa! Favor rever as condições da Operação!");
            }

            // Codes and table identity come from the validation, while amounts, dates and rates
            // come from the simulation. ValorSolicitado takes simulacao.ValorFinanciado and
            // ValorFinanciado takes simulacao.ValorPrincipal. ValorSeguro sums the insurance
            // expenses, or is 0 when Despesas is null.
            var resultado = new PropostaSimulacaoResultado
            {
                IDTabela = validacao.IDTabela,
                CodigoTabela = validacao.CodigoTabela,
                CodigoProduto = produto?.CodigoProduto ?? validacao.CodigoProduto,
                CodigoMatriz = validacao.CodigoMatriz,
                CodigoPromotora = validacao.CodigoPromotora,
                CodigoGerente = validacao.CodigoGerente,
                CodigoOperador = validacao.CodigoOperador,
                CodigoLoja = validacao.CodigoLoja,
                CodigoEmpregador = validacao.CodigoEmpregador,
                CodigoOrgao = validacao.CodigoOrgao,
                DataBase = simulacao.DataBase,
                DataPrimeiroVencimento = simulacao.Vencimento1oData,
                DataUltimoVencimento = simulacao.VencimentoUltimoData,
                Prazo = simulacao.QuantidadeParcelas,
                TaxaAP_AM = simulacao.Taxa.Ap.Mes,
                TaxaCliente_AM = simulacao.Taxa.Cl.Mes,
                TaxaNominal_AM = simulacao.Taxa.Nominal.Mes,
                TaxaCET_AM = simulacao.Taxa.Cet.Mes,
                TaxaCET_AA = simulacao.Taxa.Cet.Ano,
                ValorBruto = simulacao.ValorBruto,
                ValorSolicitado = simulacao.ValorFinanciado,
                ValorIOC = simulacao.ValorIOC,
                ValorFinanciado = simulacao.ValorPrincipal,
                ValorParcela = simulacao.ValorParcela,
                ValorLiquidoCliente = simulacao.ValorLiquido,
                ValorSeguro = simulacao.Despesas?.Where(d => d.TipoCalculo == JDEnum.TipoCalculoDespesa.Seguro).Sum(d => d.Valor) ?? 0,
                Liberacoes = new Liberacoes(),
                CalendarioDesembolsos = calendarioDesembolsos,
                CodigoAutorizacao = simulacao.CodigoAutorizacao,
                IDExterno = string.Empty,
                Sucesso = true,
                MensagemErro = string.Empty
            };

            // A transfer always takes release number 1, for a third party with the boleto value,
            // and that value is deducted from the client's net amount.
            if (propTransfer != null)
            {
                resultado.Liberacoes.Add(new Liberacao
                {
                    NumeroLiberacao = 1,
                    NumeroContrato = propTransfer.NumeroContrato,
                    TipoBeneficiario = TiposConsig.TipoBeneficiarioProposta.Terceiro,
                    Valor = propTransfer.ValorBoleto
                });

                // Rounded to 2 places after subtracting. For example, net 5000.00 and boleto
                // 1234.567 give 3765.43.
                resultado.ValorLiquidoCliente = Math.Round(resultado.ValorLiquidoCliente - propTransfer.ValorBoleto, 2);
            }

            // Each refinancing is numbered after the releases already present, so numbering starts
            // at 2 when there is a transfer and at 1 otherwise.
            if (propsRefin != null && propsRefin.Count > 0)
            {
                foreach (var refin in propsRefin)
                {
                    resultado.Liberacoes.Add(new Liberacao
                    {
                        NumeroLiberacao = resultado.Liberacoes.Count + 1,
                        NumeroContrato = refin.NumeroContrato,
                        TipoBeneficiario = TiposConsig.TipoBeneficiarioProposta.Refin,
                        Valor = refin.Saldo
                    });

                    // Deducted one balance at a time, rounding after each step. For example,
                    // 3765.43 minus balances 1000 and 500 leaves 2265.43.
                    resultado.ValorLiquidoCliente = Math.Round(resultado.ValorLiquidoCliente - refin.Saldo, 2);
                }
            }

            // Checked after all deductions. If transfer and refinancing use up the whole net
            // amount or more, the operation is refused and no client release is added.
            if (resultado.ValorLiquidoCliente <= 0)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException($"Valor da Operação insuficiente!");
            }

            // The client's release always comes last and carries what remains. Transfer,
            // refinancing and client values therefore add back to the simulated net amount, apart
            // from rounding.
            resultado.Liberacoes.Add(new Liberacao
            {
                NumeroLiberacao = resultado.Liberacoes.Count + 1,
                NumeroContrato = string.Empty,
                TipoBeneficiario = TiposConsig.TipoBeneficiarioProposta.Cliente,
                Valor = resultado.ValorLiquidoCliente
            });

            return resultado;
        }

        /// <summary>
        /// Maps one simulation to a calendar entry. DataBase fills the release, base and simulation
        /// dates, and ValorTAC is the fee total from CalcularValorTotalTarifas. ValorLiberado takes
        /// ValorFinanciado, while ValorEmprestimo takes ValorPrincipal.
        /// </summary>
        private Desembolso ConverterSimulacaoParaDadosCalendario(Simulacao simulacao)
        {
            return new Desembolso
            {
                DataLiberacao = simulacao.DataBase,
                ValorEmprestimo = simulacao.ValorPrincipal,
                DataBase = simulacao.DataBase,
                DataSimulacao = simulacao.DataBase,
                ValorTAC = CalcularValorTotalTarifas(simulacao),
                ValorIOF = simulacao.ValorIOC,
                ValorLiberado = simulacao.ValorFinanciado,
                ValorParcela = simulacao.ValorParcela,
                TaxaCETAA = simulacao.Taxa.Cet.Ano,
                TaxaCETAM = simulacao.Taxa.Cet.Mes,
                DataPrimeiroVencimento = simulacao.Vencimento1oData,
                DataUltimoVencimento = simulacao.VencimentoUltimoData
            };
        }

        /// <summary>
        /// Sums only the expenses counted as fees: fixed and percentage registration fees, other
        /// fixed and percentage fees, and TACPercentual. Insurance and every other type are left
        /// out.
        /// </summary>
        private double CalcularValorTotalTarifas(Simulacao pSimulacao)
        {
            double valorTotalTarifas = 0;

            // A null or empty Despesas list gives a total of 0.
            if (pSimulacao.Despesas != null && pSimulacao.Despesas.Count > 0)
            {
                for (int i = 0; i < pSimulacao.Despesas.Count; i++)
                {
                    if (pSimulacao.Despesas[i].TipoCalculo == JDEnum.TipoCalculoDespesa.TarifaCadastroFixa
                        || pSimulacao.Despesas[i].TipoCalculo == JDEnum.TipoCalculoDespesa.TarifaCadastroPercentual
                        || pSimulacao.Despesas[i].TipoCalculo == JDEnum.TipoCalculoDespesa.OutrasTaxasFixas
                        || pSimulacao.Despesas[i].TipoCalculo == JDEnum.TipoCalculoDespesa.OutrasTaxasPercentuais
                        || pSimulacao.Despesas[i].TipoCalculo == JDEnum.TipoCalculoDespesa.TACPercentual)
                    {
                        // Each value is rounded to 2 places before it is added. For example,
                        // 12.344 and 3.333 add as 12.34 + 3.33 = 15.67, not 15.677.
                        valorTotalTarifas += Math.Round(pSimulacao.Despesas[i].Valor, 2);
                    }
                }
            }

            return valorTotalTarifas;
        }

        /// <summary>
        /// Aplica as regras de elegibilidade (margem/prazo) do consignado
        /// privado retornando a margem e a parcela ajustadas.
        /// </summary>
        public (double ValorParcela, double ValorMargemConsulta) AplicarRegrasElegibilidadePrivado(
            Empregador empregador,
            TiposConsig.TipoProposta tipoProposta,
            int codigoEmpregador,
            int codigoOrgao,
            int codigoPromotora,
            string cpf,
            string matricula,
            string cnpjEmpresa,
            DateTime? dataAdmissao,
            int quantidadeParcelas,
            double valorParcela, string pCodigoTabela)
        {
            // Only private-layout employers go through these rules. A null employer or any other
            // layout returns the requested installment unchanged with a margin of 0.
            if (empregador == null || !_privadoIntegracao.IsLayoutConsignadoPrivado(empregador.LayoutConsignacao))
            {
                return (valorParcela, 0);
            }

            // Gives null when the CPF or matricula is blank or the query returns nothing. When no
            // returned record matches, it gives a placeholder holding one critique.
            var dadosMargem = ObterDadosMargemPrivado(codigoEmpregador, codigoPromotora, cpf, matricula, cnpjEmpresa);
            // A null margin record or a record not flagged Elegivel refuses the operation with the
            // eligibility message.
            if (dadosMargem == null || !dadosMargem.Elegivel)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Matrícula não está Elegível para Empréstimo!");
            }

            // Only the first critique is raised, as the exception message.
            if (dadosMargem.Criticas != null && dadosMargem.Criticas.Count > 0)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException(dadosMargem.Criticas[0]);
            }

            // The admission date from the margin query takes priority; the dataAdmissao parameter
            // is only used when the query has none.
            var admissionDate = dadosMargem?.AdmissionDate ?? dataAdmissao;
            // Runs before the installment adjustment, so a term not allowed for the admission date
            // fails before any margin calculation.
            ValidarPrazoPrivadoPorAdmissao(quantidadeParcelas, admissionDate);
            // Gives the requested installment capped at the margin after the employer and
            // admission-date rules.
            var valorParcelaRetorno = AjustarParcelaPelaMargemPrivado(empregador, dadosMargem, quantidadeParcelas, admissionDate, valorParcela);

            // With the Solvera feature on and the table code found, the installment is lowered to
            // Solvera's restricted margin when that is smaller. For example, 450 against a
            // restricted margin of 380 becomes 380, while 300 stays 300.
            if (Funcionalidades.PossuiElegibilidadeSolvera())
            {
                BoTabFin boTabFin = new BoTabFin();
                var tabelaFin = boTabFin.ConsultarTabelaFinanciamento_Codigo(pCodigoTabela);
                if (tabelaFin != null)
                {
                    BoSolvera boSolvera = new BoSolvera();
                    var valorMargemSolvera = boSolvera.RestringirMargem(tabelaFin.IDTabela, cpf, matricula, quantidadeParcelas, codigoPromotora, valorParcelaRetorno, null);
                    if (valorParcelaRetorno > valorMargemSolvera) valorParcelaRetorno = valorMargemSolvera;
                }
            }

            // The second value is the queried ValorMargem, not the adjusted margin used for the
            // installment.
            return (valorParcelaRetorno, dadosMargem.ValorMargem);
        }

        /// <summary>
        /// Inclui efetivamente a proposta após validar condições, calendário e
        /// rateio de liberação. Retorna o número gerado.
        /// </summary>
        public int IncluirProposta(
            Cliente? dadosCliente,
            TiposConsig.TipoProposta tipoProposta,
            Empregador empregador,
            Produto produto,
            PropostaValidacaoDados validacao,
            double valorFinanciado,
            double valorParcela,
            int quantidadeParcelas,
            string idOriginador,
            string numeroContrato,
            LiberacaoCliente? liberacaoCliente,
            PropostaTransfer? propTransfer,
            PropostasRefin? propsRefin,
            int codigoUsuario, string loginUsuario)
        {
            // Unlike SimularProposta, this method requires validation data, a product and the
            // financing table, and fails with a message when any of them is missing.
            if (validacao == null)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Dados de validação da proposta não localizados!");
            }

            if (produto == null)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Produto não localizado para inclusão da proposta!");
            }

            var tabelaFinanciamento = new BoTabelaFinanciamento().ConsultarTabelaFinanciamento(validacao.IDTabela);

            if (tabelaFinanciamento == null)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException($"Tabela de financiamento {validacao.IDTabela} não localizada!");
            }

            // As in SimularProposta, this list is filled only on the LanlaLor multi-date path.
            var simulacoesCalendarioDesembolsos = new List<Simulacao>();

            // The simulation date here is always what DiaUtil.ProximoDiaUtil returns for today;
            // callers cannot choose a date for an inclusion.
            var simulacao = SimularConsignado(
                empregador,
                produto,
                tabelaFinanciamento,
                tipoProposta,
                validacao.CodigoEmpregador,
                validacao.CodigoOrgao,
                validacao.CodigoPromotora,
                produto.CodigoProduto,
                validacao.CodigoTabela,
                valorFinanciado,
                valorParcela,
                quantidadeParcelas,
                validacao.TaxaCliente_AM,
                DiaUtil.ProximoDiaUtil(DateTime.Now.Date),
                liberacaoCliente,
                simulacoesCalendarioDesembolsos,
                dadosCliente?.DadosCliente?.CPF,
                dadosCliente?.DadosCliente?.NomeCliente,
                dadosCliente?.DadosCliente?.Email,
                ObterCelularCliente(dadosCliente));

            // A null simulation stops the inclusion before anything is read from it.
            if (simulacao == null)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Não foi possível calcular a simulação da proposta com as condições informadas!");
            }

            // Every rate group is mapped below, monthly and yearly, so all four must be present
            // before the result is built.
            if (simulacao.Taxa == null || simulacao.Taxa.Cl == null || simulacao.Taxa.Ap == null
                || simulacao.Taxa.Nominal == null || simulacao.Taxa.Cet == null)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Resultado da simulação incompleto (taxas). Favor rever as condições da Operação!");
            }

            if (_logger.IsDebugEnabled)
            {
                _logger.Debug(
                    "IncluirProposta - Cálculo de proposta para o CPF {cpf} resultou nas seguintes condições: Vlr. Financiado={vlrFinanciado}; Vlr. Parcela={vlrParcela}; Qtde. Parcelas={qtdParcelas}; Tx. Cl.={taxaCliente}",
                    dadosCliente?.DadosCliente?.CPF,
                    simulacao.ValorFinanciado,
                    simulacao.ValorParcela,
                    simulacao.QuantidadeParcelas,
                    simulacao.TaxaCliente);
            }

            // Must run before the proposal is persisted, so a Solvera rejection leaves nothing
            // written.
            ValidarCondicoesSolvera(validacao.CodigoPromotora, tabelaFinanciamento, dadosCliente, simulacao);

            var calendarioDesembolsos = simulacoesCalendarioDesembolsos
                .Select(ConverterSimulacaoParaDadosCalendario)
                .ToList();

            // Same threshold as in SimularProposta: a TaxaTir of 0.1 or less is refused.
            if (simulacao.TaxaTir <= 0.1)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Taxa IRR Negativa! Favor rever as condições da Operação!");
            }

            // ValorTC totals only the fixed and percentage registration fees, and ValorSeguro
            // totals only insurance. Each value is rounded to 2 places before adding, and null
            // entries are skipped. The calendar's ValorTAC also counts other fees and
            // TACPercentual.
            var valorTC = 0.0;
            var valorSeguro = 0.0;

            if (simulacao.Despesas != null && simulacao.Despesas.Count > 0)
            {
                foreach (var d in simulacao.Despesas)
                {
                    if (d != null)
                    {
                        if (d.TipoCalculo == JDEnum.TipoCalculoDespesa.TarifaCadastroPercentual || d.TipoCalculo == JDEnum.TipoCalculoDespesa.TarifaCadastroFixa)
                        {
                            valorTC += Math.Round(d.Valor, 2);
                        }

                        if (d.TipoCalculo == JDEnum.TipoCalculoDespesa.Seguro)
                        {
                            valorSeguro += Math.Round(d.Valor, 2);
                        }
                    }
                }
            }

            // Same mapping as in SimularProposta, plus margin, yearly rates, ValorTC and
            // ValorSeguro. Sucesso and MensagemErro are not set here.
            var resultado = new PropostaSimulacaoResultado
            {
                DataBase = simulacao.DataBase,
                DataPrimeiroVencimento = simulacao.Vencimento1oData,
                DataUltimoVencimento = simulacao.VencimentoUltimoData,
                IDTabela = validacao.IDTabela,
                CodigoMatriz = validacao.CodigoMatriz,
                CodigoPromotora = validacao.CodigoPromotora,
                CodigoGerente = validacao.CodigoGerente,
                CodigoOperador = validacao.CodigoOperador,
                CodigoLoja = validacao.CodigoLoja,
                CodigoEmpregador = validacao.CodigoEmpregador,
                CodigoOrgao = validacao.CodigoOrgao,
                ValorMargem = validacao.ValorMargemDisponivel,
                ValorSolicitado = simulacao.ValorFinanciado,
                ValorIOC = simulacao.ValorIOC,
                ValorFinanciado = simulacao.ValorPrincipal,
                ValorLiquidoCliente = simulacao.ValorLiquido,
                ValorParcela = simulacao.ValorParcela,
                ValorBruto = simulacao.ValorBruto,
                ValorTC = valorTC,
                ValorSeguro = valorSeguro,
                TaxaCliente_AM = simulacao.Taxa.Cl.Mes,
                TaxaCliente_AA = simulacao.Taxa.Cl.Ano,
                TaxaAP_AM = simulacao.Taxa.Ap.Mes,
                TaxaAP_AA = simulacao.Taxa.Ap.Ano,
                TaxaNominal_AM = simulacao.Taxa.Nominal.Mes,
                TaxaNominal_AA = simulacao.Taxa.Nominal.Ano,
                TaxaCET_AM = simulacao.Taxa.Cet.Mes,
                TaxaCET_AA = simulacao.Taxa.Cet.Ano,
                Prazo = simulacao.QuantidadeParcelas,
                Liberacoes = new Liberacoes(),
                CalendarioDesembolsos = calendarioDesembolsos,
                CodigoAutorizacao = simulacao.CodigoAutorizacao,
                IDExterno = string.Empty
            };

            // The release split below matches SimularProposta: the transfer is number 1 and
            // reduces the net amount, rounded to 2 places.
            if (propTransfer != null)
            {
                resultado.Liberacoes.Add(new Liberacao
                {
                    NumeroLiberacao = 1,
                    NumeroContrato = propTransfer.NumeroContrato,
                    TipoBeneficiario = TiposConsig.TipoBeneficiarioProposta.Terceiro,
                    Valor = propTransfer.ValorBoleto
                });

                resultado.ValorLiquidoCliente = Math.Round(resultado.ValorLiquidoCliente - propTransfer.ValorBoleto, 2);
            }

            // Refinancing releases follow in list order, each deducted and rounded one at a time.
            if (propsRefin != null && propsRefin.Count > 0)
            {
                foreach (var refin in propsRefin)
                {
                    resultado.Liberacoes.Add(new Liberacao
                    {
                        NumeroLiberacao = resultado.Liberacoes.Count + 1,
                        NumeroContrato = refin.NumeroContrato,
                        TipoBeneficiario = TiposConsig.TipoBeneficiarioProposta.Refin,
                        Valor = refin.Saldo
                    });

                    resultado.ValorLiquidoCliente = Math.Round(resultado.ValorLiquidoCliente - refin.Saldo, 2);
                }
            }

            // A net amount of zero or less stops the inclusion before the proposal is persisted.
            if (resultado.ValorLiquidoCliente <= 0)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException($"Valor da Operação insuficiente!");
            }

            // The client's release is last and carries the remaining net amount.
            resultado.Liberacoes.Add(new Liberacao
            {
                NumeroLiberacao = resultado.Liberacoes.Count + 1,
                NumeroContrato = string.Empty,
                TipoBeneficiario = TiposConsig.TipoBeneficiarioProposta.Cliente,
                Valor = resultado.ValorLiquidoCliente
            });

            // Copies the result's dates, codes, amounts and rates into the shape that
            // IncluirPropostaConsignado accepts.
            var dados = new PropostaSimulacaoDados
            {
                DataBase = resultado.DataBase,
                DataPrimeiroVencimento = resultado.DataPrimeiroVencimento,
                DataUltimoVencimento = resultado.DataUltimoVencimento,
                IDTabela = resultado.IDTabela,
                CodigoMatriz = resultado.CodigoMatriz,
                CodigoPromotora = resultado.CodigoPromotora,
                CodigoGerente = resultado.CodigoGerente,
                CodigoOperador = resultado.CodigoOperador,
                CodigoLoja = resultado.CodigoLoja,
                CodigoEmpregador = resultado.CodigoEmpregador,
                CodigoOrgao = resultado.CodigoOrgao,
                ValorMargemDisponivel = resultado.ValorMargem,
                ValorSolicitado = resultado.ValorSolicitado,
                ValorIOC = resultado.ValorIOC,
                ValorFinanciado = resultado.ValorFinanciado,
                ValorLiquidoCliente = resultado.ValorLiquidoCliente,
                ValorParcela = resultado.ValorParcela,
                ValorBruto = resultado.ValorBruto,
                ValorTC = resultado.ValorTC,
                ValorSeguro = resultado.ValorSeguro,
                TaxaCliente_AM = resultado.TaxaCliente_AM,
                TaxaCliente_AA = resultado.TaxaCliente_AA,
                TaxaAP_AM = resultado.TaxaAP_AM,
                TaxaAP_AA = resultado.TaxaAP_AA,
                TaxaNominal_AM = resultado.TaxaNominal_AM,
                TaxaNominal_AA = resultado.TaxaNominal_AA,
                TaxaCET_AM = resultado.TaxaCET_AM,
                TaxaCET_AA = resultado.TaxaCET_AA,
                IDExterno = resultado.IDExterno,
                Prazo = resultado.Prazo
            };

            // Persists the proposal together with the simulation's installments, and returns the
            // number it was given.
            var numeroProposta = new BoPropostaWorkflow().IncluirPropostaConsignado(
                dadosCliente,
                tipoProposta,
                dados,
                numeroContrato,
                idOriginador,
                codigoUsuario,
                loginUsuario, simulacao.Parcelas);

            // The calendar is stored only when the multi-date path produced more than one
            // simulation; a single entry is not saved. It must run after inclusion because each
            // entry needs the new proposal number.
            if (calendarioDesembolsos.Count > 1)
            {
                calendarioDesembolsos.ForEach(cd => cd.NumeroProposta = numeroProposta);
                var boDesembolso = new BoDesembolso();
                boDesembolso.IncluirDesembolso(calendarioDesembolsos);
            }

            return numeroProposta;
        }

        /// <summary>
        /// Valida se a simulação respeita as regras Solvera quando a
        /// funcionalidade está habilitada. Lança exceção caso contrário.
        /// </summary>
        protected void ValidarCondicoesSolvera(
            int pCodPromotora,
            TabelaFinanciamento? tabelaFinanciamento,
            Cliente? dadosCliente,
            Simulacao simulacao)
        {
            // Returns at once when the Solvera eligibility feature is off, so no check is made.
            if (!Funcionalidades.PossuiElegibilidadeSolvera())
            {
                return;
            }

            var cpf = dadosCliente?.DadosCliente?.CPF;
            // The matricula sent to Solvera is the company data's NumeroBeneficio.
            var matricula = dadosCliente?.DadosCliente?.DadosEmpresa?.NumeroBeneficio;

            // A missing CPF or matricula only logs a warning, and the simulation goes on
            // unvalidated.
            if (string.IsNullOrWhiteSpace(cpf) || string.IsNullOrWhiteSpace(matricula))
            {
                _logger.Warn("Não há dados suficientes para efetuar a validação das condições Solvera para esta simulação. Valor financiado = {ValorFinanciado}; Valor da parcela = {ValorParcela}",
                    simulacao.ValorFinanciado, simulacao.ValorParcela);
                return;
            }

            var boSolvera = new BoSolvera();
            // Uses the table's IdTabela together with the principal, financed amount, installment
            // and term. mensagensErro is filled through the out parameter.
            var (validacaoExecutada, validoConformeSolvera) = boSolvera.ValidarProposta(
                tabelaFinanciamento.IdTabela,
                cpf,
                matricula,
                simulacao.ValorPrincipal,
                simulacao.ValorFinanciado,
                simulacao.ValorParcela,
                simulacao.QuantidadeParcelas,
                pCodPromotora,
                out List<string> mensagensErro);

            // The proposal is rejected unless the validation ran and Solvera reports it valid; the
            // messages are joined into one warning text.
            if (!validacaoExecutada || !validoConformeSolvera)
            {
                // For example, messages A and B become A, a semicolon, two line breaks, then B.
                throw new MsgWarningException(string.Join(";\n\n", mensagensErro));
            }
        }


        /// <summary>
        /// Solicita a autorização privada para o CPF informado, normalizando os
        /// parâmetros opcionais.
        /// </summary>
        public PrivadoAutorizacaoResultado SolicitarAutorizacaoPrivado(
            string cpf,
            string nome,
            string email,
            string ddd,
            string celular,
            string cpfRepresentanteLegal,
            string usuarioLogado)
        {
            // Delegates to the overload below with today's date in the birth-date position.
            return SolicitarAutorizacaoPrivado(cpf, nome, DateTime.Now.Date, email, ddd, celular, cpfRepresentanteLegal, usuarioLogado);
        }

        /// <summary>
        /// Solicita a autorização privada informando explicitamente a data de
        /// nascimento do cliente.
        /// </summary>
        public PrivadoAutorizacaoResultado SolicitarAutorizacaoPrivado(
            string cpf,
            string nome,
            DateTime dataNascimento,
            string email,
            string ddd,
            string celular,
            string cpfRepresentanteLegal,
            string usuarioLogado)
        {
            // Delegates straight to BoPrivadoWorkflow without changing any argument.
            return _privadoWorkflow.SolicitarAutorizacao(cpf, nome, dataNascimento, email, ddd, celular, cpfRepresentanteLegal, usuarioLogado);
        }

        /// <summary>
        /// Confere se o CPF informado está autorizado a operar com o empregador e promotora.
        /// </summary>
        public PrivadoAutorizacaoResultado ConsultarAutorizacaoPrivado(
            string cpf,
            int codigoPromotora,
            int codigoEmpregador,
            out bool autorizado)
        {
            // autorizado is whatever BoPrivadoWorkflow.ConsultarAutorizacao sets through its out
            // parameter.
            return _privadoWorkflow.ConsultarAutorizacao(cpf, codigoPromotora, codigoEmpregador, out autorizado);
        }

        /// <summary>
        /// Consulta a margem privada de um CPF/matrícula.
        /// </summary>
        public List<PrivadoMatriculaResultado> ConsultarMargemPrivado(
            string cpf,
            string matricula,
            string cnpjEmpresa,
            int codigoPromotora,
            int codigoEmpregador)
        {
            // Passes the CPF as received; unlike ObterDadosMargemPrivado, nothing is formatted
            // here.
            return _privadoWorkflow.ConsultarMargem(cpf, matricula, cnpjEmpresa, codigoPromotora, codigoEmpregador);
        }

        /// <summary>
        /// Consulta a margem de consignado tradicional respeitando o layout de consignação do empregador.
        /// </summary>
        public ConsultaMargem ConsultarMargemConsignado(
            TipoProposta tipoProposta,
            int codigoEmpregador,
            int codigoOrgao,
            string cpf,
            string matricula,
            string cnpjEmpresa,
            DateTime dataNascimento,
            string identificadorMargem1,
            string identificadorMargem2,
            string identificadorMargem3,
            string identificadorMargem4,
            string codigoAverbacao,
            int codigoPromotora,
            double minutosCache)
        {
            var boEmpregador = new BoEmpregador();
            // The employer supplies the LayoutConsignacao that the margin gateway needs, so a
            // missing employer stops the query.
            var empregador = boEmpregador.ConsultarEmpregador(codigoEmpregador);

            if (empregador == null)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Empregador nao localizado.");
            }

            // A blank CPF becomes an empty string; otherwise CpfCNPJ formats it as a
            // natural-person number.
            var cpfNormalizado = string.IsNullOrWhiteSpace(cpf) ? string.Empty : CpfCNPJ.FormataCpfCNPJ(cpf, CpfCNPJ.TipoCPFCNPJ.PessoaFisica);
            // Taken by ref by the gateway; this method does not use what comes back in it.
            object dadosConsulta = null;

            // Null margin identifiers and the averbação code become empty strings, and the birth
            // date is normalized before the call. The gateway's result is then wrapped in a
            // ConsultaMargem.
            return new ConsultaMargem(_margemGateway.ConsultarMargemConsignado(
                tipoProposta,
                empregador.LayoutConsignacao,
                codigoEmpregador,
                codigoOrgao,
                cpfNormalizado,
                matricula,
                cnpjEmpresa,
                NormalizarDataConsultaMargem(dataNascimento),
                identificadorMargem1 ?? string.Empty,
                identificadorMargem2 ?? string.Empty,
                identificadorMargem3 ?? string.Empty,
                identificadorMargem4 ?? string.Empty,
                codigoAverbacao ?? string.Empty,
                ref dadosConsulta,
                codigoPromotora,
                minutosCache));
        }

        /// <summary>
        /// Simula uma proposta do consignado privado e retorna o resultado consolidado.
        /// </summary>
        public PropostaSimulacaoResultado SimularPropostaPrivado(
            string cpf,
            int codigoPromotora,
            int codigoLoja,
            int codigoEmpregador,
            string codigoTabela,
            int codigoProduto,
            double valorSolicitado,
            double valorParcela,
            int quantidadeParcelas,
            double taxaCliente,
            string? nomeCliente = null,
            string? emailCliente = null,
            string? celularCliente = null)
        {
            var boEmpregador = new BoEmpregador();
            var boTabelaFinanciamento = new BoTabelaFinanciamento();
            var boProduto = new BoProduto();

            var empregador = boEmpregador.ConsultarEmpregador(codigoEmpregador);
            // codigoTabela is converted with Convert.ToInt32 and used as the table ID. A
            // non-numeric code throws FormatException, and null becomes 0.
            var tabelaFinanciamento = boTabelaFinanciamento.ConsultarTabelaFinanciamento(Convert.ToInt32(codigoTabela));
            var produto = boProduto.ConsultarProduto(codigoProduto);

            // Table and product must exist, but the employer is passed on even when the query
            // returns null.
            if (tabelaFinanciamento == null)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Tabela de financiamento nao localizada.");
            }

            if (produto == null)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Produto nao localizado.");
            }

            // Always goes through the private workflow, whatever the employer's layout, using
            // today's date.
            var simulacao = _privadoWorkflow.Simular(
                empregador,
                codigoEmpregador,
                valorSolicitado,
                valorParcela,
                quantidadeParcelas,
                taxaCliente,
                DateTimeOffset.Now.Date,
                tabelaFinanciamento,
                produto,
                codigoPromotora,
                cpf,
                nomeCliente,
                emailCliente,
                celularCliente);

            // A reduced result: TaxaCliente_AM takes simulacao.TaxaCliente, and no other rates,
            // releases or calendar are filled.
            return new PropostaSimulacaoResultado
            {
                IDTabela = tabelaFinanciamento.ID,
                CodigoTabela = tabelaFinanciamento.CodigoTabela,
                CodigoProduto = produto.CodigoProduto,
                CodigoPromotora = codigoPromotora,
                CodigoLoja = codigoLoja,
                CodigoEmpregador = codigoEmpregador,
                ValorSolicitado = simulacao.ValorFinanciado,
                ValorFinanciado = simulacao.ValorPrincipal,
                ValorBruto = simulacao.ValorBruto,
                ValorParcela = simulacao.ValorParcela,
                ValorLiquidoCliente = simulacao.ValorLiquido,
                TaxaCliente_AM = simulacao.TaxaCliente,
                CodigoAutorizacao = simulacao.CodigoAutorizacao,
                IDExterno = string.Empty,
                Prazo = simulacao.QuantidadeParcelas,
                DataPrimeiroVencimento = simulacao.Vencimento1oData,
                DataUltimoVencimento = simulacao.VencimentoUltimoData,
                Sucesso = true,
                MensagemErro = string.Empty
            };
        }

        /// <summary>
        /// Consulta o resultado de uma proposta validando se ela pertence ao usuário informado.
        /// </summary>
        public ConsultaPropostaResultado ConsultarPropostaUsuario(int numeroProposta, string loginUsuario, int codigoUsuario)
        {
            // Delegates to BoPropostaWorkflow, which receives both the login and the user code.
            return new BoPropostaWorkflow().ConsultarPropostaUsuario(numeroProposta, loginUsuario, codigoUsuario);
        }

        /// <summary>
        /// Consulta os empregadores disponíveis para uma promotora a partir do usuário autenticado.
        /// </summary>
        public EmpregadorPromotoras ListarEmpregadoresPromotora(Usuario usuario, int codigoPromotora)
        {
            // Delegates to BoPropostaWorkflow for the promotora's employer list.
            return new BoPropostaWorkflow().ListarEmpregadoresPromotora(usuario, codigoPromotora);
        }

        /// <summary>
        /// Consulta os órgãos disponíveis para a combinação de promotora e empregador do usuário autenticado.
        /// </summary>
        public EmpregadorOrgaos ListarOrgaosPromotora(Usuario usuario, int codigoPromotora, int codigoEmpregador)
        {
            // Delegates to BoPropostaWorkflow for the órgãos of the promotora and employer.
            return new BoPropostaWorkflow().ListarOrgaosPromotora(usuario, codigoPromotora, codigoEmpregador);
        }

        /// <summary>Atualiza o ADE de uma proposta registrando a averbação dentro do processo de esteira.</summary>
        public void AtualizarAdeProposta(int numeroProposta, string numeroAde, double valorAverbado, Usuario usuario)
        {
            BoEsteira boEsteira = new BoEsteira();
            // The current pipeline activity of the proposal decides whether this user may act on
            // it.
            AtividadeEsteira atividadeEsteira = boEsteira.ConsultarAtividadeEsteiraProposta(numeroProposta);

            // When the user has no access to that activity, the method returns without any change
            // or error.
            if (_esteiraGateway.ValidarAcessoUsuario(atividadeEsteira, usuario))
            {
                BoProposta boProposta = new BoProposta();
                // The proposal must also be found under the user's login.
                if (boProposta.ConsultarProposta_Usuario(numeroProposta, usuario.Login) == null)
                {
                    throw new IXTEREN.Padrao.Exceptions.MsgErroException("Número da proposta não localizado para este Usuário!");
                }

                BoBPO boBPO = new BoBPO();
                // First records the BPO situation Averbado with the averbed value and ADE, then
                // writes the ADE onto the proposal.
                boBPO.IncluirSituacaoPropostaBPO(numeroProposta, usuario.Login, TiposConsig.BPOSituacaoAverbacao.Averbado, valorAverbado, "Averbação Externa", "", numeroAde);
                boProposta.AtualizarPropostaOperacaoConsignada(numeroProposta, numeroAde);
            }
        }

        /// <summary>Atualiza os dados bancários do beneficiário (cliente) de uma proposta.</summary>
        public void AtualizarDadosBancarios(int numeroProposta, TiposConsig.TipoConta tipoConta, string numeroBanco, string numeroAgencia, string numeroConta, string numeroDvConta, Usuario usuario)
        {
            BoProposta boProposta = new BoProposta();
            Proposta proposta = boProposta.ConsultarProposta_Usuario(numeroProposta, usuario.Login);
            // A null proposal or a proposal number of 0 both count as not found.
            if (proposta == null || proposta.NumeroProposta == 0)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Proposta não localizada!");
            }

            BoEsteira boEsteira = new BoEsteira();
            AtividadeEsteira atividadeEsteira = boEsteira.ConsultarAtividadeEsteiraProposta(numeroProposta);
            // Only these three pipeline processes accept the change. Any other process raises
            // MsgErroException, while a user without access to an accepted process gets
            // UnauthorizedException.
            if (atividadeEsteira.ProcessoEsteira == TiposConsig.ProcessoEsteira.LanlaLorAguardaAprovacaoExterna ||
                atividadeEsteira.ProcessoEsteira == TiposConsig.ProcessoEsteira.LanlaLorPropostaAprovaAutomatico ||
                atividadeEsteira.ProcessoEsteira == TiposConsig.ProcessoEsteira.LanlaLorAtualizarDadosBancarios)
            {
                if (!_esteiraGateway.ValidarAcessoUsuario(atividadeEsteira, usuario))
                {
                    throw new IXTEREN.Padrao.Exceptions.UnauthorizedException("Usuário não pode atuar nesta Fase da Proposta!");
                }

                BoCliente boCliente = new BoCliente();
                // Runs in order: the proposal's client beneficiary, then the client's own bank
                // record, then approval of the current activity with its APR data.
                boProposta.AlterarBeneficiarioProposta(numeroProposta, TiposConsig.TipoBeneficiarioProposta.Cliente, "", "", tipoConta, numeroBanco, numeroAgencia, numeroConta, numeroDvConta, "", "");
                boCliente.AtualizarClienteDadosBancarios(proposta.CodigoCliente, tipoConta, numeroBanco, numeroAgencia, numeroConta, numeroDvConta, usuario.Login);
                _esteiraGateway.AprovarProposta(proposta.NumeroProposta, atividadeEsteira.AtividadeAPR, atividadeEsteira.SituacaoAPR, atividadeEsteira.ProcessoEsteira, atividadeEsteira.AcaoProcessoEsteira, usuario, true, string.Empty);
            }
            else
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Proposta não está disponível para Atualização de Dados Bancários!");
            }
        }

        /// <summary>Lista as tabelas de financiamento disponíveis para promotora/empregador/tipo/prazo informados.</summary>
        public TabelasFinanciamento ConsultarTabelasFinanciamento(int codigoPromotora, int codigoEmpregador, TiposConsig.TipoProposta tipoProposta, int prazo)
        {
            TabelasFinanciamento tabelasFinanciamento = new BoPropostaWorkflow().ConsultarTabelasFinanciamento(codigoPromotora, codigoEmpregador, tipoProposta, prazo);

            // A null or empty result raises NotFoundException rather than returning an empty
            // collection.
            if (tabelasFinanciamento == null || tabelasFinanciamento.Count == 0)
            {
                throw new IXTEREN.Padrao.Exceptions.NotFoundException("Não existe tabela de financiamento cadastrada nas condições informadas!");
            }

            return tabelasFinanciamento;
        }

        /// <summary>
        /// Consulta tabelas CLT aplicando regras de elegibilidade relativas à data de admissão do empregado e,
        /// quando aplicável, restrições adicionais provenientes da integração Solvera.
        /// </summary>
        public TabelasFinanciamento ConsultarTabelasFinanciamentoCLT(int codigoPromotora, int codigoEmpregador, TiposConsig.TipoProposta tipoProposta, int prazo, DateTime? dataAdmissao, string pCpf, string pMatricula, out double pValorParcelaMaximo)
        {
            // Set to 0 first, so it is defined on every exit and stays 0 unless the Solvera branch
            // changes it.
            pValorParcelaMaximo = 0;
            // The promotora code is passed as a string, and the proposal type is converted with
            // TiposConsig.ConverterTipoProposta.
            TabelasFinanciamento tabelasFinancimentoBase = new BoTabelaFinanciamento().ConsultarTabelasFinanciamentoConsignado(Convert.ToString(codigoPromotora), codigoEmpregador, TiposConsig.ConverterTipoProposta(tipoProposta), prazo, 0, false);

            if (tabelasFinancimentoBase == null || tabelasFinancimentoBase.Count == 0)
            {
                throw new IXTEREN.Padrao.Exceptions.NotFoundException("Não existe tabela de financiamento cadastrada nas condições informadas!");
            }

            // Dates that are missing or too old become null before the eligibility filter runs.
            var dataAdmissaoValida = NormalizarDataAdmissaoElegibilidade(dataAdmissao);

            // Filters the same list in place by the terms allowed for the admission date.
            new BoRegraElegibilidade().FiltrarTabelasFinanciamentoPorPrazoPermitido(tabelasFinancimentoBase, dataAdmissaoValida, null, null);

            // An empty list after filtering means no table fits the time at the company.
            if (tabelasFinancimentoBase == null || tabelasFinancimentoBase.Count == 0)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Analise de Credito: Tempo Minimo na Empresa");
            }

            // Solvera filtering runs only with the feature on and both CPF and matricula filled.
            if (Funcionalidades.PossuiElegibilidadeSolvera() && !String.IsNullOrWhiteSpace(pCpf) && !String.IsNullOrWhiteSpace(pMatricula))
            {
                var cpf = CpfCNPJ.FormataCpfCNPJ(pCpf, CpfCNPJ.TipoCPFCNPJ.PessoaFisica);
                BoSolvera boSolvera = new BoSolvera();
                // Works on the same list and sets the maximum installment through its out
                // parameter.
                boSolvera.FiltrarTabelas(cpf, pMatricula, codigoPromotora, tabelasFinancimentoBase, null, false, out pValorParcelaMaximo);

                if (pValorParcelaMaximo > 0)
                {
                    // The lowest positive employer installment limit among the remaining tables.
                    // For example, limits 0, 420 and 600 give 420.
                    var valorParcelaGlobalMaximo = tabelasFinancimentoBase
                        .Where(t => t.ValorMaximoParcelaEmpregador > 0) 
                        .Select(t => t.ValorMaximoParcelaEmpregador) 
                        .DefaultIfEmpty(0) 
                        .Min();

                    // When no table has a positive limit, DefaultIfEmpty yields 0 and the Solvera
                    // value is kept. For example, Solvera 500 against 420 gives 420.
                    if (valorParcelaGlobalMaximo > 0)
                    {
                        pValorParcelaMaximo = Math.Min(pValorParcelaMaximo, valorParcelaGlobalMaximo);
                    }

                }
            }

            return tabelasFinancimentoBase;
        }

        /// <summary>
        /// A missing date, MinValue, or any date on or before the first day of 1900 becomes null;
        /// any other date keeps only its date part.
        /// </summary>
        private static DateTime? NormalizarDataAdmissaoElegibilidade(DateTime? dataAdmissao)
        {
            if (!dataAdmissao.HasValue || dataAdmissao.Value == DateTime.MinValue || dataAdmissao.Value <= new DateTime(1900, 1, 1))
            {
                return null;
            }

            return dataAdmissao.Value.Date;
        }

        
        /// <summary>
        /// Birth dates that are unset or on or before the first day of 1900 become today's date;
        /// any other date keeps only its date part.
        /// </summary>
        private static DateTime NormalizarDataConsultaMargem(DateTime dataNascimento)
        {
            if (dataNascimento == DateTime.MinValue || dataNascimento <= new DateTime(1900, 1, 1))
            {
                return DateTime.Now.Date;
            }

            return dataNascimento.Date;
        }

        /// <summary>
        /// Finds the private margin record for one CPF and matricula, optionally narrowed by
        /// employer CNPJ.
        /// </summary>
        private PrivadoMatriculaResultado ObterDadosMargemPrivado(
            int codigoEmpregador,
            int codigoPromotora,
            string cpf,
            string matricula,
            string cnpjEmpresa)
        {
            var cpfNormalizado = string.IsNullOrWhiteSpace(cpf) ? string.Empty : CpfCNPJ.FormataCpfCNPJ(cpf, CpfCNPJ.TipoCPFCNPJ.PessoaFisica);

            // A blank CPF or matricula gives null without querying.
            if (string.IsNullOrWhiteSpace(cpfNormalizado) || string.IsNullOrWhiteSpace(matricula))
            {
                return null;
            }

            // Uses the formatted CPF, not the raw parameter.
            var dadosMargem = _privadoWorkflow.ConsultarMargem(cpfNormalizado, matricula, cnpjEmpresa, codigoPromotora, codigoEmpregador);

            if (dadosMargem == null || dadosMargem.Count == 0)
            {
                return null;
            }

            // CNPJs are compared as digits only, and a blank CNPJ matches any employer document.
            var cnpjNormalizado = Caracter.OnlyNr(cnpjEmpresa ?? string.Empty);
            // Takes the first record whose RegistrationNumber equals the matricula ignoring case;
            // for example, ab12 matches AB12.
            var consultaSelecionada = dadosMargem.FirstOrDefault(r =>
                string.Equals(r.RegistrationNumber, matricula, StringComparison.OrdinalIgnoreCase) &&
                (string.IsNullOrWhiteSpace(cnpjNormalizado) || Caracter.OnlyNr(r.EmployerDocumentNumber ?? string.Empty) == cnpjNormalizado));

            // No match, or a match with a blank RegistrationNumber, gives a placeholder whose only
            // content is one critique, instead of null.
            if (consultaSelecionada == null ||
                string.IsNullOrWhiteSpace(consultaSelecionada.RegistrationNumber))
            {
                consultaSelecionada = new PrivadoMatriculaResultado
                {
                    Criticas = new List<string>
                    {
                        "Não foi possível localizar a matrícula do cliente para consulta de margem. Verifique os dados informados e tente novamente."
                    }
                };
            }

            return consultaSelecionada;
        }

        private static void ValidarPrazoPrivadoPorAdmissao(int quantidadeParcelas, DateTime? dataAdmissao)
        {
            // A missing date, or one on or before the first day of 1900, skips the term check
            // entirely.
            if (!dataAdmissao.HasValue || dataAdmissao.Value <= new DateTime(1900, 1, 1))
            {
                return;
            }

            var boRegraElegibilidade = new BoRegraElegibilidade();
            var intervalos = boRegraElegibilidade.ObterIntervalosDePrazosPermitidos(dataAdmissao, null);

            // No allowed interval means the minimum time at the company has not been reached.
            if (intervalos.Count() == 0)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Analise de Credito: Tempo Minimo na Empresa");
            }

            // A term of 0 or less is not checked against the intervals.
            if (quantidadeParcelas > 0 && !BoRegraElegibilidade.PrazoEstaNosIntervalos(quantidadeParcelas, intervalos))
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException($"Prazo {quantidadeParcelas} não está elegível para a data de admissão informada.");
            }
        }

        /// <summary>
        /// Returns the installment capped by the margin, after employer and admission-date rules.
        /// </summary>
        private static double AjustarParcelaPelaMargemPrivado(
            Empregador? empregador,
            PrivadoMatriculaResultado? dadosMargem,
            int quantidadeParcelas,
            DateTime? dataAdmissao,
            double valorParcela)
        {
            // A non-positive installment is returned as given, with no margin checks.
            if (valorParcela <= 0)
            {
                return valorParcela;
            }

            if (dadosMargem == null)
            {
                return valorParcela;
            }

            // AvailableMarginAmount is used when positive, otherwise ValorMargem.
            var margemPrivada = (dadosMargem.AvailableMarginAmount > 0)
                ? dadosMargem.AvailableMarginAmount
                : dadosMargem.ValorMargem;

            if (margemPrivada <= 0)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Cliente não possui margem disponível para simulação.");
            }

            var boRegraElegibilidade = new BoRegraElegibilidade();
            // The raw margin first goes through the employer rule, then through the admission-date
            // and term adjustment.
            var margemInformada = boRegraElegibilidade.CalcularValorMargemDisponivel(margemPrivada, empregador);

            var margemAjustada = boRegraElegibilidade.ObterMargemAjustada(
                margemInformada,
                dataAdmissao,
                null,
                quantidadeParcelas,
                out _);

            // A null or non-positive adjusted margin fails with the same message as a zero raw
            // margin.
            if (margemAjustada <= 0)
            {
                throw new IXTEREN.Padrao.Exceptions.MsgErroException("Cliente não possui margem disponível para simulação.");
            }

            // The smaller value wins: installment 300 with margin 420 gives 300, while 500 with
            // margin 420 gives 420.
            if (valorParcela > 0 && valorParcela < margemAjustada)
            {
                margemAjustada = valorParcela;
            }

            return margemAjustada.GetValueOrDefault(0);
        }

        /// <summary>
        /// Picks the simulation engine and returns one Simulacao; only the LanlaLor multi-date path
        /// adds entries to simulacoesCalendarioDesembolsos.
        /// </summary>
        private Simulacao SimularConsignado(
            Empregador? empregador,
            Produto? produto,
            TabelaFinanciamento? tabelaFinanciamento,
            TiposConsig.TipoProposta tipoProposta,
            int codigoEmpregador,
            int codigoOrgao,
            int codigoPromotora,
            int codigoProduto,
            string codigoTabela,
            double valorFinanciado,
            double valorParcela,
            int quantidadeParcelas,
            double taxaCliente,
            DateTime dataSimulacao,
            LiberacaoCliente? liberacaoCliente,
            List<Simulacao> simulacoesCalendarioDesembolsos,
            string? cpfCliente = null,
            string? nomeCliente = null,
            string? emailCliente = null,
            string? celularCliente = null)
        {
            // The same default as in SimularProposta, kept here so every path receives a real
            // date.
            if (dataSimulacao == DateTime.MinValue)
            {
                dataSimulacao = DiaUtil.ProximoDiaUtil(DateTime.Now.Date);
            }

            // The table's calculation type overrides the product's, and LanlaLor is the default
            // when neither is known; private payroll employers bypass this choice entirely.
            var calculo = tabelaFinanciamento?.TipoCalculoSimulacao ?? produto?.TipoCalculoSimulacao ?? TiposConsig.TipoCalculoSimulacao.LanlaLor;

            // A private-layout employer always uses the private workflow, whatever calculation
            // type was chosen.
            if (empregador != null && _privadoIntegracao.IsLayoutConsignadoPrivado(empregador.LayoutConsignacao))
            {
                return _privadoWorkflow.Simular(
                    empregador,
                    codigoEmpregador,
                    valorFinanciado,
                    valorParcela,
                    quantidadeParcelas,
                    taxaCliente,
                    new DateTimeOffset(dataSimulacao),
                    tabelaFinanciamento,
                    produto,
                    codigoPromotora,
                    cpfCliente,
                    nomeCliente,
                    emailCliente,
                    celularCliente);
            }

            switch (calculo)
            {
                case TipoCalculoSimulacao.QiTech:
                    // QiTech receives only the date part and the CPF, without name, e-mail or
                    // phone.
                    return _privadoSimulacao.SimularQiTech(
                        empregador,
                        codigoEmpregador,
                        valorFinanciado,
                        valorParcela,
                        quantidadeParcelas,
                        taxaCliente,
                        dataSimulacao.Date,
                        produto,
                        tabelaFinanciamento,
                        codigoPromotora,
                        cpfCliente);

                case TipoCalculoSimulacao.CelCoin:
                    // CelCoin receives no client data and the full date value.
                    return _privadoSimulacao.SimularCelCoin(
                        empregador,
                        codigoEmpregador,
                        valorFinanciado,
                        valorParcela,
                        quantidadeParcelas,
                        taxaCliente,
                        dataSimulacao,
                        tabelaFinanciamento);

                case TipoCalculoSimulacao.J17:
                    // J17 receives the CPF, name, e-mail and phone.
                    return _privadoSimulacao.SimularJ17(
                        empregador,
                        codigoEmpregador,
                        valorFinanciado,
                        valorParcela,
                        quantidadeParcelas,
                        taxaCliente,
                        dataSimulacao,
                        tabelaFinanciamento,
                        cpfCliente,
                        nomeCliente,
                        emailCliente,
                        celularCliente);

                default:
                    // Any other type, LanlaLor included, needs a product.
                    if (produto == null)
                    {
                        throw new IXTEREN.Padrao.Exceptions.MsgErroException("Produto não localizado para simulação da proposta!");
                    }

                    // For LanlaLor products with payment days, one simulation is made per day from
                    // 1 to QtdeDiasPagto; all of them feed the disbursement calendar and the first
                    // becomes the returned simulation.
                    if (produto.TipoCalculoSimulacao == TipoCalculoSimulacao.LanlaLor && produto.QtdeDiasPagto > 0)
                    {
                        // For example, QtdeDiasPagto 3 gives days 1, 2 and 3. The branch tests the
                        // product's own type, not the combined choice made above.
                        var diasPagamento = Enumerable.Range(1, produto.QtdeDiasPagto).ToArray();

                        var simulacoesMultiData = LanlaLorSimulacao.SimularPropostaBPOMultiData(
                            diasPagamento,
                            tipoProposta,
                            codigoEmpregador,
                            codigoOrgao,
                            codigoPromotora,
                            Convert.ToString(codigoProduto),
                            tabelaFinanciamento,
                            codigoTabela,
                            valorFinanciado,
                            valorParcela,
                            quantidadeParcelas,
                            taxaCliente,
                            liberacaoCliente);

                        // Added before the empty check, so an empty result leaves the list
                        // unchanged and then throws.
                        simulacoesCalendarioDesembolsos.AddRange(simulacoesMultiData);

                        // The first simulation in the engine's order becomes the returned one.
                        var simulacaoMultiData = simulacoesMultiData.FirstOrDefault();
                        if (simulacaoMultiData == null)
                        {
                            throw new IXTEREN.Padrao.Exceptions.MsgErroException("Não foi possível calcular a simulação multi-data da proposta!");
                        }

                        return simulacaoMultiData;
                    }

                    // The single-date path passes only the date part of dataSimulacao.
                    return LanlaLorSimulacao.SimularPropostaBPO(
                        tipoProposta,
                        codigoEmpregador,
                        codigoOrgao,
                        codigoPromotora,
                        Convert.ToString(codigoProduto),
                        tabelaFinanciamento,
                        codigoTabela,
                        valorFinanciado,
                        valorParcela,
                        quantidadeParcelas,
                        taxaCliente,
                        dataSimulacao.Date,
                        liberacaoCliente);
            }
        }

        private static string ObterCelularCliente(Cliente? cliente)
        {
            // Takes the first phone whose number is not blank.
            var telefone = cliente?.DadosCliente?.Telefones?.Find(t => !string.IsNullOrWhiteSpace(t.NumeroTelefone));

            if (telefone == null)
            {
                return string.Empty;
            }

            // DDD followed by the number, for example 11 and 90000000 give 1190000000; a null DDD
            // adds nothing.
            return (telefone.DDD ?? string.Empty) + (telefone.NumeroTelefone ?? string.Empty);
        }
    }
}
