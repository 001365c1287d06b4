using IXTEREN.Clientes;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Tipos;
using System.Linq;

namespace IXTEREN.Consig
{
    /// <summary>
    /// Classe para tratamento de funcionalidades por cliente
    /// </summary>
    public abstract class Funcionalidades
    {
        /// <summary>
        /// Verifica se Possui Controle de controle por sigla
        /// </summary>
        public static bool PossuiControleConsultaMargem()
        {
            // True for the listed customer codes; Clientes.Sigla.Any is used here while some
            // checks call Sigla directly, so both must resolve to the same current-customer check.
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.QiTech, Clientes.Sigla.Clientes.CalmeVio);
        }

        /// <summary>
        /// Verifica se Funcionalidades de formalização do whatsApp para usar QISign é verdadeira
        /// </summary>
        public static bool FormalizacaoWhatsAppQiSign()
        {
            // Only MiteTia gets the WhatsApp formalization through QISign; Default is not included
            // here, unlike most other checks.
            return Sigla.Is(Clientes.Sigla.Clientes.MiteTia);
        }

        /// <summary>
        /// Regra para lançar comissão da operação após a integração
        /// </summary>
        public static bool LancaComissaoOperacaoPosIntegracao()
        {
            // Decided by the contracted product rather than by customer code, so any customer
            // holding Consignado_QiTech gets it.
            return Sigla.HasProduct(ProdutoIXTEREN.Consignado_QiTech);
        }

        /// <summary>
        /// Verifica se Possui funcao da regra de Produto ou Tabela Financeira
        /// </summary>
        public static bool RegraProdutoOuTabFin => Sigla.Any(Clientes.Sigla.Clientes.Vetor);

        /// <summary>
        /// Verificar se deve utilizar as funcionalidade do clube mas respeitando as configurações do cliente
        /// </summary>
        public static bool ClubeBeneficiosFuncional()
        {
            // Kept identical to ClubeBeneficiosVisivel; if only one changes, a customer could see
            // the club without it working, or the reverse.
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.MiteTia, Clientes.Sigla.Clientes.Default);
        }

        /// <summary>
        /// Verificar se deve visualizar a funcionalidade do clube as respeitando as configurações do cliente
        /// </summary>
        public static bool ClubeBeneficiosVisivel()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.MiteTia, Clientes.Sigla.Clientes.Default);
        }

        /// <summary>
        /// Verificar se deve visualizar a funcionalidade do clube respeitando as configurações do cliente e do usuário
        /// </summary>
        public static bool ClubeBeneficiosVisivelUsuario(ClubeBeneficios? pClubeBeneficios, Acesso.DML.Usuario? usuario)
        {
            // Per-user visibility is left wholly to ClubeBeneficiosHelper; either argument may be
            // null.
            return ClubeBeneficiosHelper.ClubeBeneficiosVisivelUsuario(pClubeBeneficios, usuario);
        }

        /// <summary>
        /// Verifica se Possui Profissão Externa
        /// </summary>
        public static bool PossuiProfissaoExterna()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Orbital);
        }

        /// <summary>
        /// Verifica se Possui função do Não Perturbe
        /// </summary>
        public static bool PossuiNaoPerturbe()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.Random);
        }

        /// <summary>
        /// Verifica se Possui função de Retenção
        /// </summary>
        public static bool PossuiRetencao()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.MiteTia, Clientes.Sigla.Clientes.Random);
        }

        /// <summary>
        /// Verifica se Possui Consignado Privado Via Integração QiTech
        /// </summary>
        public static bool PossuiConsignadoPrivadoQiTech()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.QiTech);
        }

        /// <summary>
        /// Verifica se Possui Consignado Privado Via Integração J17
        /// </summary>
        public static bool PossuiConsignadoPrivadoJ17()
        {
            // Same customer list as PossuiConsignadoPrivadoQiTech, so both private payroll
            // integrations switch on and off together.
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.QiTech);
        }

        /// <summary>
        /// Verifica se Possui Consignado Privado Via Integração CelCoin
        /// </summary>
        public static bool PossuiConsignadoPrivadoCelCoin()
        {
            // Requires both the CelCoin integration and the customer code; either one alone
            // returns false.
            return Clientes.Sigla.HasIntegration(IntegracaoAPI.CelCoin) && Clientes.Sigla.Any(Clientes.Sigla.Clientes.CalmeVio);
        }

        /// <summary>
        /// Verifica se Possui Crédito Pessoal Via Integração CelCoin
        /// </summary>
        public static bool PossuiCreditoPessoalCelCoin()
        {
            // Same two-part rule as PossuiConsignadoPrivadoCelCoin, with a different customer
            // list.
            return Clientes.Sigla.HasIntegration(IntegracaoAPI.CelCoin) && Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.Dornenia);
        }

        /// <summary>
        /// Verifica se Possui Consignado INSS Via Integração QiTech
        /// </summary>
        public static bool PossuiConsignadoINSSQiTech()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.VelmeVel);
        }

        /// <summary>
        /// Verifica se Possui Se esteira é MiteTia
        /// </summary>
        public static bool PossuiMiteTia()
        {
            // The result rests on the Default and Random codes, not on MiteTia, whatever the
            // method name suggests.
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.Random);
        }

        /// <summary>
        /// Verifica se Possui Se esteira é Safeweb
        /// </summary>
        public static bool PossuiSafeweb()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.MiteTia);
        }

        /// <summary>
        /// Verifica se Possui funcionalidade SAAS SIAPE
        /// </summary>
        public static bool PossuiSaaSiape()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.Caldetra);
        }

        /// <summary>
        /// Verifica se Possui Se esteira é Credilink
        /// </summary>
        public static bool PossuiCredilink()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.Caldetra, Clientes.Sigla.Clientes.VelmeVel);
        }

        /// <summary>
        /// Verificar se deve fazer integração com a API de averbação IXTEREN
        /// </summary>
        public static bool IntegracaoApiAverbacaoIXTEREN => Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.Renromex);

        /// <summary>
        /// Verificar se cliente possui integração com a API Grandino.
        /// </summary>
        public static bool IntegracaoApiGrandino => Clientes.Sigla.Any(Clientes.Sigla.Clientes.QiTech, Clientes.Sigla.Clientes.Default);

        /// <summary>
        /// Verificar se cliente possui integração com a API Solvera.
        /// </summary>
        public static bool IntegracaoApiSolvera => Clientes.Sigla.Any(Clientes.Sigla.Clientes.QiTech, Clientes.Sigla.Clientes.Default);

        /// <summary>
        /// Verificar se cliente possui integração com a API HeadInvest.
        /// </summary>
        public static bool IntegracaoApiHeadInvest => Clientes.Sigla.Any(Clientes.Sigla.Clientes.QiTech, Clientes.Sigla.Clientes.Default);

        /// <summary>
        /// Verificar se a processadora de margem integra com a API de averbação IXTEREN.
        /// </summary>
        public static bool ProcessadoraIntegraApiAverbacaoIXTEREN(ProcessadoraMargem pProcessadoraMargem)
        {
            // NaoSeAplica is turned away before the switch, so it returns false even if it is
            // later added to the case list.
            if (pProcessadoraMargem == ProcessadoraMargem.NaoSeAplica)
            {
                return false;
            }

            // Only the processors listed return true; a new processor value falls to default and
            // does not integrate until it is added here.
            switch (pProcessadoraMargem)
            {
                case ProcessadoraMargem.InterSystems:
                case ProcessadoraMargem.CicloSISPAG:
                case ProcessadoraMargem.Sistema28:
                case ProcessadoraMargem.Sistema34:
                case ProcessadoraMargem.Sistema37:
                case ProcessadoraMargem.Sistema50:
                case ProcessadoraMargem.Sistema48:
                case ProcessadoraMargem.Sistema54:
                case ProcessadoraMargem.Sistema56:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Verificar se possui a funcionalidade Pagamento via Pix Bradesco
        /// </summary>
        public static bool PagamentoPixBradesco()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.Dornenia);
        }

        /// <summary>
        /// Verificar se possui a funcionalidade Pagamento via Pix Conta Matriz
        /// </summary>
        public static bool PagamentoPixContaMatriz()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.Dornenia);
        }

        /// <summary>
        /// Verificar se Possui a funcionalidade de Buscar Dados Bancários de Desembolso na matriz da proposta
        /// </summary>
        public static bool BuscarDadosBancariosDesembolsoNaMatrizDaProposta()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.Dornenia);
        }

        /// <summary>
        /// Verificar se a regra do limite de desembolso depende da data de corte por empregador.
        /// </summary>
        public static bool LimiteDesembolsoComDataCorteEmpregador()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.MiteTia, Clientes.Sigla.Clientes.Dornenia);
        }


        /// <summary>
        /// Verificar se possui regra do percentual de aumento.
        /// </summary>
        public static bool PossuiRegraPercentualAumento()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.MiteTia, Clientes.Sigla.Clientes.Default);
        }

        /// <summary>
        /// Verificar se possui regra saldo valor parcela nas operações de refin e compra.
        /// </summary>
        public static bool PossuiRegraSaldoValorParcelaRefinCompra()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.MiteTia, Clientes.Sigla.Clientes.Default);
        }


        /// <summary>
        /// Verifica se usuário cadastrado já nasce ativo 
        /// </summary>
        public static bool UsuarioNasceAtivo()
        {
            // Users of these customers start active on registration; all others start inactive.
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Solvivia, Clientes.Sigla.Clientes.Influenza);
        }

        /// <summary>
        /// Verificar se o cliente possui inclusão de órgão em lote.
        /// </summary>
        internal static bool PossuiInclusaoOrgaoLote()
        {
            // Internal, so only this assembly can check batch inclusion of agencies.
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.Solvivia, Clientes.Sigla.Clientes.Influenza);
        }

        /// <summary>
        /// Verificar se possui validação por prazo vínculo do promotor
        /// </summary>
        public static bool PossuiValidacaoPrazoVinculo()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.Renromex);
        }

        /// <summary>
        /// Verificar se deve copiar vínculo entre promotores (Inativar Promotor e Trocar Vínculo)
        /// </summary>
        public static bool PossuiCopiaVinculoPromotor()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.QiTech);
        }

        /// <summary>
        /// Verifica se Possui função para pegar Matricula e Margem Manual do INSS
        /// </summary>
        public static bool PossuiMatriculaEMargemManualINSS()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.VelmeVel);
        }

        /// <summary>
        /// Verifica se a consulta de benefício exige aprovação manual do gestor/financeiro
        /// antes de incluir o benefício no cálculo (realizada off-line em paralelo à finalização do cálculo).
        /// </summary>
        public static bool PossuiAprovacaoConsultaBeneficioOffline()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.QiTech);
        }

        /// <summary>
        /// Verifica se a funcionalidade de visualizar a aba Status da Consulta está ativada.
        /// </summary>
        public static bool PossuiTelaConsultaWebhook()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Default, Clientes.Sigla.Clientes.MiteTia);
        }

        /// <summary>
        /// Verifica se Possui limite de 1 proposta em aberto por número de celular
        /// </summary>
        public static bool PossuiLimitePropostasAbertoMesmoCelular()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.QiTech, Clientes.Sigla.Clientes.Default);
        }

        /// <summary>
        /// Verifica se Possui Multi Motor de Crédito
        /// </summary>
        public static bool PossuiMultiMotorCredito()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.QiTech, Clientes.Sigla.Clientes.Default);
        }

        /// <summary>
        /// Verifica se valida a elegibilidade do CPF à cobrança de TC em tabelas QiTech
        /// </summary>
        public static bool PossuiValidacaoTCQiTech()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.QiTech, Clientes.Sigla.Clientes.Default);
        }
        /// <summary>
        /// Only QiTech has configurable eligibility; Default is not included here.
        /// </summary>
        public static bool PossuiElegibilidadeConfiguravel()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.QiTech);
        }

        /// <summary>
        /// Verifica se Possui elegibilidade autmomarizada Solvera
        /// </summary>
        public static bool PossuiElegibilidadeSolvera()
        {
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.QiTech);
        }

        /// <summary>
        /// Verifica se cliente deve desativar a integração com o BackOffice.
        /// </summary>
        public static bool NaoIntegrarBackOffice()
        {
            // Reversed meaning: true turns the BackOffice integration off for this customer.
            return Clientes.Sigla.Any(Clientes.Sigla.Clientes.Dornenia);
        }

        /// <summary>
        /// Verifica se possui a funcionalidade de integração do modulo "Esteira de Separação de Financeiros".
        /// </summary>
        public static bool PossuiEsteiraSeparacaoFinais()
        {
            return Sigla.Any(Clientes.Sigla.Clientes.Default);
        }
    }
}
