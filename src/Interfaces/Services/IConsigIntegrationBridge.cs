/*
 * Declares one abstraction over several consignment-credit integrations, grouped as authorization
 * terms, margin and company lookups, per-provider loan simulations, proposal and signature
 * handling, and FGTS balance and simulation calls. Several results match the parameter types of
 * other members, so callers can chain them. The periods list from ConsultarSaldoFgts is the type
 * SimularPropostaFgts takes, BaseToQiTechFGTSSimulacao builds the object SimularPropostaFGTSTotal
 * consumes, and CriarPropostaExterna returns a string like the proposalId the signature methods
 * take. Several members take ref arguments, so an implementation may write values back into the
 * caller's variables.
 */
using IXTEREN.Calculos.DML;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Padrao.Tipos;
using Produto = IXTEREN.Consig.DML.Produto;
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// Interface para bridge com integrações de credenciais
    /// Abstrai a complexidade de QiTech e CelCoin
    /// </summary>
    public interface IConsigIntegrationBridge
    {
        // === TERMOS DE AUTORIZAÇÃO (QITECH PRIVADO) ===

        string ObterTermoAutorizacaoPath(LayoutConsignacao layoutConsignacao);
        string SolicitarTermoAutorizacao(LayoutConsignacao layoutConsignacao, string cpf, string nome, DateTime dataNascimento, string email, string ddd, string telefone);
        /// <summary>
        /// The token arrives as a plain string, and the layout is passed again so one method can
        /// serve every layout.
        /// </summary>
        void EnviarEmailAutorizacao(string token, string nome, string email, string templatePath, LayoutConsignacao layoutConsignacao);
        void ValidarAutorizacaoCelcoin(string cpf);

        // === CONSULTAS DE MARGEM (MULTI-LAYOUT) ===

        bool TryConsultarMargem(LayoutConsignacao layoutConsignacao, string cpf, string matricula, string cnpjEmpresa, ref object dadosAdicionais, int codigoPromotora, int codigoEmpregador, double minutosCache, out double valorMargem);

        // === CONSULTAS DE EMPRESAS (PRIVADO) ===

        QiTechPrivadoWebHookAuthorizationTerm ConsultarEmpresasPrivado(ClienteAutorizacao autorizacao, int codigoPromotora, int codigoEmpregador, double minutosCache);

        // === SIMULAÇÕES MULTI-LAYOUT ===

        // QiTech
        Simulacao SimularQiTech(Empregador empregador, int codigoEmpregador, double valorSolicitado, double valorParcela, int quantidadeParcelas, double taxaCliente, DateTime dataDesembolso);
        // CelCoin
        Simulacao SimularCelCoin(Empregador empregador, int codigoEmpregador, double valorSolicitado, double valorParcela, int quantidadeParcelas, double taxaCliente, DateTimeOffset dataDesembolso, TabelaFinanciamento tabelaFinanciamento);
        // J17
        Simulacao SimularJ17(Empregador empregador, int codigoEmpregador, double valorSolicitado, double valorParcela, int quantidadeParcelas, double taxaCliente, DateTimeOffset dataDesembolso, TabelaFinanciamento tabelaFinanciamento, string cpfCliente, string nomeCliente, string emailCliente, string celularCliente);

        // === GESTÃO DE PROPOSTAS ===

        string CriarPropostaExterna(int numeroProposta, string cpfCliente, string nomeCliente, string emailCliente, string celularCliente);

        // Gerenciamento assinaturas


        string ObterTermoHtml(string proposalId);
        /// <summary>
        /// Takes the string proposal id, while AvancarStatusProposta on the next member takes the
        /// int proposal number. Callers must keep both identifiers for the same proposal.
        /// </summary>
        void AssinarTermos(string proposalId);
        void AvancarStatusProposta(int numeroProposta);

        // === CONSULTAS DE MARGEM ===

        double ConsultarMargemConsignado(TipoProposta tipoProposta, LayoutConsignacao layoutConsignacao, int codigoEmpregador, int codigoOrgao, string cpf, string matricula, string cnpjEmpresa, DateTime dataNascimento, string identificadorMargem1, string identificadorMargem2, string identificadorMargem3, string identificadorMargem4, string codigoAverbacao, ref object dadosAdicionais, int codigoPromotora, double minutosCache);

        #region FGTS

        /// <summary>
        /// The idConsultaMargem argument is passed by ref, so the caller must supply an initialized
        /// variable, and the implementation may overwrite it with a new value.
        /// </summary>
        List<FuncaoFGTSRequestListaPeriodoSaque> ConsultarSaldoFgts(
            bool consultaWebService,
            string cpf,
            DateTime dataNascimento,
            bool forcarConsulta,
            int codigoMatriz,
            int codigoPromotora,
            int timeout,
            ref int idConsultaMargem);

        /// <summary>
        /// Same as the previous overload, plus an explicit TipoCalculoSimulacao chosen by the
        /// caller.
        /// </summary>
        List<FuncaoFGTSRequestListaPeriodoSaque> ConsultarSaldoFgts(
            bool consultaWebService,
            TipoCalculoSimulacao sistemaConsultaSaldo,
            string cpf,
            DateTime dataNascimento,
            bool forcarConsulta,
            int codigoMatriz,
            int codigoPromotora,
            int timeout,
            ref int idConsultaMargem);

        /// <summary>
        /// Define se deve consultar a elegibilidade do cliente no TC
        /// </summary>
        bool DefineConsultaCobrancaTC(string cpf);

        /// <summary>
        /// Returns an untyped List&lt;object&gt;, so callers must cast each element. The
        /// numeroCessao argument is passed by ref and may be updated by the implementation.
        /// </summary>
        List<object> CalcularRebateFgts(
            Produto produto,
            TabelaFinanciamento tabelaFinanciamento,
            double valorPrincipal,
            int codigoPromotora,
            Empregador empregador,
            string cpf,
            ref string numeroCessao);

        bool ConsultarElegibilidadeTC(string cpf);

        /// <summary>
        /// Builds a QiTechFGTSSimulacaoParcial from the proposal installments and a count, the
        /// input that SimularPropostaFGTSTotal expects.
        /// </summary>
        QiTechFGTSSimulacaoParcial BaseToQiTechFGTSSimulacao(PropostaParcelas parcelasFgts, int quantidadeParcelas);

        Simulacao SimularPropostaFGTSTotal(QiTechFGTSSimulacaoParcial simulacao);

        /// <summary>
        /// The parcelas argument has the same element type that ConsultarSaldoFgts returns, so a
        /// balance lookup can feed this call directly.
        /// </summary>
        FuncaoFGTSResponseSimulacao SimularPropostaFgts(
            bool consultaWebService,
            string cpf,
            DateTime dataNascimento,
            int codigoEmpregador,
            int codigoOrgao,
            int codigoPromotora,
            int codigoLoja,
            int idTabela,
            string codigoTabela,
            double valorFinanciado,
            bool simularValorZero,
            int quantidadeParcelas,
            List<FuncaoFGTSRequestListaPeriodoSaque> parcelas);

        /// <summary>
        /// Passes a J17-shaped request through unchanged, keyed by the matrix code, and returns the
        /// J17 response type rather than a Simulacao.
        /// </summary>
        J17ResponseSimulationFgts CriarSimulacaoFgts(int codigoMatriz, J17RequestSimulationFgts request);

        /// <summary>
        /// Needs only the CPF, birth date, table code, product code and installment count, and
        /// returns its own result type.
        /// </summary>
        FgtsWsSimulacaoResultado SimularPropostaWsFgts(
            string cpf,
            DateTime dataNascimento,
            string codigoTabela,
            int codigoProduto,
            int quantidadeParcelas);
        #endregion
    }
}
