/*
 * Declares the enumerations nested in the partial static class TiposConsig for proposals,
 * products, pipelines, documents, bank accounts and integration statuses. Many members carry a
 * DefaultValue attribute holding a short code, and a Description attribute holding a label, so
 * each member pairs a number with a stored code and a text. Where members are unnumbered, C#
 * counts up from 0 or from the previous explicit value, so reordering or inserting members changes
 * their numbers. Several enums have no 0 member, which matters because default(T) is always 0.
 */
using System;
using System.ComponentModel;

namespace IXTEREN.Consig.DML
{
    public static partial class TiposConsig
    {
        /// <summary>
        /// Values run 1 to 10 with no 0 member, so default(TipoSituacaoProposta) matches no name.
        /// Each DefaultValue is a three-letter code unrelated to the number; for example, Pendente
        /// is 7 with code PEN.
        /// </summary>
        [Serializable]
        public enum TipoSituacaoProposta
        {
            [DefaultValue("CAD")]
            Cadastro = 1,
            [DefaultValue("AND")]
            Andamento = 2,
            [DefaultValue("APR")]
            Aprovado = 3,
            [DefaultValue("INT")]
            Integrado = 4,
            [DefaultValue("REP")]
            Reprovado = 5,
            [DefaultValue("CAN")]
            Cancelado = 6,
            [DefaultValue("PEN")]
            Pendente = 7,
            [DefaultValue("SIM")]
            Simulacao = 8,
            [DefaultValue("LIB")]
            Liberado = 9,
            [DefaultValue("TOT")]
            Total = 10
        }

        /// <summary>
        /// Each DefaultValue here is an int that repeats the member's own number, unlike the string
        /// codes in most other enums of this class.
        /// </summary>
        public enum TipoProduto
        {
            /// <summary>
            /// NÂO DEFINIDO.
            /// </summary>
            [DefaultValue(0)]
            NaoDefinido = 0,
            /// <summary>
            /// EMPRÉSTIMO CONSIGNADO.
            /// </summary>
            [DefaultValue(1)]
            EmprestimoConsignado = 1,
            /// <summary>
            /// CARTÃO CONSIGNADO DE CRÉDITO.
            /// </summary>
            [DefaultValue(2)]
            CartaoConsignado = 2,
            /// <summary>
            /// SAQUE COMPLEMENTAR FGTS.
            /// </summary>
            [DefaultValue(3)]
            FGTS = 3,
            /// <summary>
            /// CRÉDITO PESSOAL PARA CLT.
            /// </summary>
            [DefaultValue(4)]
            CreditoPessoal = 4,
            /// <summary>
            /// PORTABILIDADE.
            /// </summary>
            [DefaultValue(5)]
            Portabilidade = 5,
            /// <summary>
            /// Clube de Benefícios.
            /// </summary>
            [DefaultValue(6)]
            ClubeBeneficios = 6,
            /// <summary>
            /// CLT.
            /// </summary>
            [DefaultValue(7)]
            CLT = 7,
            /// <summary>
            /// Novo is declared equal to EmprestimoConsignado, so both are 1 and compare equal.
            /// ToString on that value can return either name, and parsing "Novo" yields
            /// EmprestimoConsignado's value.
            /// </summary>
            [DefaultValue(1)]
            Novo = EmprestimoConsignado
        }

        /// <summary>
        /// The members are unnumbered, so they take 0 to 5 in declaration order: NaoDefinido is 0
        /// and the last member is 5. Inserting a member shifts every member after it.
        /// </summary>
        public enum TipoAutenticacaoFormalizacao
        {
            [DefaultValue("NAODEFINIDO")]
            [Description("Não Definido")]
            NaoDefinido,
            [DefaultValue("PADRAO")]
            [Description("Padrao")]
            Padrao,
            [DefaultValue("TOKEN")]
            [Description("Token")]
            Token,
            [DefaultValue("UNICO_MESSAGE")]
            [Description("Unico_Message")]
            Unico_Message,
            [DefaultValue("UNICO_IDDOCSIGN")]
            [Description("Unico_IdDocSign")]
            Unico_IdDocSign,
            [DefaultValue("UNICO_IDTOKENSIGN")]
            [Description("Unico_IdTokenSign")]
            Unico_IdTokenSign
        }

        /// <summary>
        /// NaoDefinido through CreditoPessoal are implicit and take 0 to 10 in order, matching
        /// their DefaultValue strings; for example, Retencao is 7 with code "7". The last two are
        /// pinned out of order at 51 and 24, so a member appended after ClubeBeneficios would take
        /// 25.
        /// </summary>
        public enum TipoProposta
        {
            [DefaultValue("0")]
            [Description("Não Definido")]
            NaoDefinido,
            /// <summary>
            /// EMPRÉSTIMO NOVO.
            /// </summary>
            [DefaultValue("1")]
            [Description("Empréstimo Novo")]
            Nova,
            /// <summary>
            /// REFINANCIAMENTO DE CONTRATO.
            /// </summary>
            [DefaultValue("2")]
            [Description("Refinanciamento")]
            Refinanciamento,
            /// <summary>
            /// PORTABILIDADE DE CONTRATO.
            /// </summary>
            [DefaultValue("3")]
            [Description("Portabilidade")]
            Portabilidade,
            /// <summary>
            /// PORTABILIDADE COM REFINANCIAMENTO.
            /// </summary>
            [DefaultValue("4")]
            [Description("Portabilidade com Refin")]
            RefinPortabilidade,
            /// <summary>
            /// TRANSFER DE CONTRATO.
            /// </summary>
            [DefaultValue("5")]
            [Description("Transfer")]
            Transfer,
            /// <summary>
            /// TRANSFER COM REFINANCIAMENTO
            /// </summary>
            [DefaultValue("6")]
            [Description("Transfer com Refin")]
            RefinTransfer,
            /// <summary>
            /// RETENÇÃO DE CONTRATO
            /// </summary>
            [DefaultValue("7")]
            [Description("Retenção")]
            Retencao,
            /// <summary>
            /// REFINANCIAMENTO DE PORTABILIDADE - PÓS
            /// </summary>
            [DefaultValue("8")]
            [Description("Refinanciamento de Portabilidade - Pós")]
            RefinPortabilidadePos,
            /// <summary>
            /// REFIN TRANSFER PÓS
            /// </summary>
            [DefaultValue("9")]
            [Description("Refin Transfer Pós")]
            RefinTransferPos,
            /// <summary>
            /// CRÉDITO PESSOAL PARA CLT.
            /// </summary>
            [DefaultValue("10")]
            [Description("Crédito Pessoal")]
            CreditoPessoal,
            /// <summary>
            /// TRANSFER ESPECIAL - PÓS
            /// </summary>
            [DefaultValue("51")]
            [Description("Transfer Especial - Pós")]
            TransferEspecialPos = 51,
            /// <summary>
            ///  Clube de Benefícios
            /// </summary>
            [DefaultValue("24")]
            [Description("Clube de Benefícios")]
            ClubeBeneficios = 24
        }

        /// <summary>
        /// Loja is 0, so an unset value of this type reads as Loja.
        /// </summary>
        public enum TipoBeneficiarioProposta
        {
            /// <summary>
            /// Loja.
            /// </summary>
            Loja = 0,
            /// <summary>
            /// Terceiro.
            /// </summary>
            Terceiro = 1,
            /// <summary>
            /// Cliente.
            /// </summary>
            Cliente = 2,
            /// <summary>
            /// Refin.
            /// </summary>
            Refin = 3
        }

        /// <summary>
        /// BPO is 0, so an unset value of this type reads as BPO. The other four members take 1 to
        /// 4.
        /// </summary>
        public enum TipoCliente
        {
            /// <summary>
            /// Atendimento BPO Telefônico
            /// </summary>
            BPO = 0,
            EVVOVIK = 1,
            MAXIMA = 2,
            MASTER = 3,
            CALSATIA = 4

        }

        public enum TipoRetencaoLoja
        {
            /// <summary>
            /// Não Definido.
            /// </summary>
            NaoDefinido = 0,
            /// <summary>
            /// Própria.
            /// </summary>
            Propria = 1,
            /// <summary>
            /// Terceiro.
            /// </summary>
            Terceiro = 2
        }

        /// <summary>
        /// This enum shares names with SAASituacaoAverbacao but not numbers: Cancelado is 3 here
        /// and 6 there. Converting between the two must go by name, not by casting the integer.
        /// </summary>
        public enum SituacaoAverbacao
        {
            Nao_Definido = 0,
            Averbado = 1,
            Registrado = 2,
            Cancelado = 3
        }

        public enum SAASituacaoAverbacao
        {
            Nao_Definido = 0,
            Averbado = 1,
            Nao_Averbado = 2,
            Averbado_Parcialmente = 3,
            Aguardando_Liberacao_Margem = 4,
            Excluido_E_Nao_Averbado = 5,
            Cancelado = 6,
            Erro_Monitoramento_Margem = 7,
            Monitoramento_Suspenso = 8,
            Erro_Exclusao_Emprestimo = 9,
            Aguardando_Processamento = 10,
            Aguardando_Liberacao_Portabilidade = 11
        }

        public enum TipoSituacao
        {
            Ativo = 0,
            Inativo = 1,
            Pendente = 2,
            Todos = 3
        }

        /// <summary>
        /// The first four members are pinned at 0 to 3, and the rest continue implicitly from BPO,
        /// so the member after BPO is 4 and the final member is 13. DefaultValue codes do not
        /// always echo the Description; the member at 2 has a code unlike its label.
        /// </summary>
        public enum TipoCalculoSimulacao
        {
            [Description("Não Definido")]
            [DefaultValue("ND")]
            Nao_Definido = 0,
            [Description("WS Função Sistemas")]
            [DefaultValue("FS")]
            WSFuncaoSistemas = 1,
            [Description("LanlaLor")]
            [DefaultValue("IXTEREN")]
            LanlaLor = 2,
            [Description("BPO")]
            [DefaultValue("BPO")]
            BPO = 3,
            [Description("Cartos")]
            [DefaultValue("CRS")]
            Cartos,
            [Description("Caixa")]
            [DefaultValue("CX")]
            Caixa,
            [Description("QiTech")]
            [DefaultValue("QIT")]
            QiTech,
            [Description("J17")]
            [DefaultValue("J17")]
            J17,
            [Description("WS LanlaLor FGTS")]
            [DefaultValue("BKF")]
            WsLanlaLorFGTS,
            [Description("Peak")]
            [DefaultValue("PEK")]
            Peak,
            [Description("UY3")]
            [DefaultValue("UY3")]
            UY3,
            [Description("Peak 2")]
            [DefaultValue("PK2")]
            Peak2,
            [Description("Peak Primeiro Vencimento")]
            [DefaultValue("PKV")]
            Peak_Primeiro_Vencimento,
            [Description("Celcoin")]
            [DefaultValue("CLN")]
            CelCoin
        }

        public enum TipoMovimentoHistoricoProposta
        {
            NaoDefinido = 0,
            RecalculoDePortabilidade = 1,
        }

        public enum TipoIntegracaoFuncaoTransfer
        {
            Margem = 0,
            Transfer = 1
        }

        public enum TipoMotivo
        {
            NaoDefinido = 0,
            Recusa = 1,
            Pendencia = 2
        }

        public enum StatusFormalizacao
        {
            NaoDefinido = 0,
            Aprovada = 1,
            ComPendencia = 2,
            Reprovada = 3,
            Entrada = 4
        }

        public enum TipoAcaoEsteira
        {
            NaoDefinido = 0,
            Aprovar = 1,
            Reprovar = 2,
            Pendenciar = 3,
            RetornarFluxo = 4,
            AprovarFalso = 5
        }

        public enum TipoAcaoRetencao
        {
            NaoDefinido = 0,
            InformarSaldo = 1,
            ReterContrato = 2
        }

        /// <summary>
        /// Each pipeline has a text code in DefaultValue. The numbers differ from TipoFiltro's for
        /// the same pipeline: Fgts is 2 here while PropostasEsteiraFGTS is 4, and ClubeBeneficios
        /// is 6 here against 7 there, so one enum cannot be cast into the other.
        /// </summary>
        public enum TipoEsteiraConsignado
        {
            [DefaultValue("")]
            None = 0,

            [DefaultValue("CSG")]
            Consignado = 1,

            [DefaultValue("FGTS")]
            Fgts = 2,

            [DefaultValue("FGTSSI")]
            FgtsSimplificada = 3,

            [DefaultValue("RET")]
            Retencao = 4,

            [DefaultValue("CP")]
            CreditoPessoal = 5,

            [DefaultValue("CLB")]
            ClubeBeneficios = 6,

            [DefaultValue("INSS")]
            Inss = 7,

            [DefaultValue("PRIVD")]
            Privado = 8
        }

        /// <summary>
        /// PropostasEsteira, with no pipeline suffix, is 1. The pipeline-specific filters follow
        /// from 2 in an order that does not match TipoEsteiraConsignado.
        /// </summary>
        public enum TipoFiltro
        {
            NaoDefinido = 0,
            PropostasEsteira = 1,
            PropostasEsteiraConsignado = 2,
            PropostasEsteiraINSS = 3,
            PropostasEsteiraFGTS = 4,
            PropostasEsteiraPrivado = 5,
            PropostasEsteiraCreditoPessoal = 6,
            PropostasEsteiraClubeBeneficios = 7
        }

        /// <summary>
        /// Numbering starts at 1 with no 0 member, so default(TipoConta) matches no name.
        /// </summary>
        public enum TipoConta
        {
            CCIndividual = 1,
            CPIndividual = 2,
            ContaSalario = 3,
            CCConjunta = 4,
            CPConjunta = 5,
            ContaInvestimento = 6,
            CCIndividual_TED = 7,
            CPIndividual_TED = 8,
            ContaCorrenteSimples = 9,
            ContaCupom = 10,
            ContaDeposito = 11
        }

        /// <summary>
        /// The DefaultValue strings repeat the numbers 0 to 2.
        /// </summary>
        public enum TipoCalculoRegrasSaldoValorParcela
        {
            [Description("Não Definido")]
            [DefaultValue("0")]
            NaoDefinido = 0,
            [Description("Saldo Devedor")]
            [DefaultValue("1")]
            SaldoDevedor = 1,
            [Description("Valor Parcela")]
            [DefaultValue("2")]
            ValorParcela = 2
        }

        /// <summary>
        /// The members are unnumbered, so PDF is 0 and Outros is 9; an unset value reads as PDF,
        /// not Outros. The member names are upper-case extensions without the dot.
        /// </summary>
        public enum TipoExtensaoArquivo
        {
            PDF,
            JPG,
            JPEG,
            GIF,
            MP3,
            MP4,
            XLSX,
            PNG,
            GSM,
            Outros
        }

        /// <summary>
        /// Nao_Definido is 0 and the following members count up one by one, so RG is 1, CCB is 11
        /// and PropostaGarantia is 56; Outros is pinned at 99. Inserting a member before the end
        /// shifts every later number, and appending 43 more would reach 99 and share Outros's
        /// value.
        /// </summary>
        public enum TipoDocumento
        {
            Nao_Definido = 0,
            RG,
            CPF,
            CNH,
            Comprovante_Endereco,
            Comprovante_Renda,
            Peculio,
            Extrato_Bancario,
            Comprovante_Averbacao,
            Boleto_Bancario,
            TermoDePortabilidade,
            CCB,
            Carta_TED,
            Audio_Gravacao,
            Texto_Cliente,
            Selfie,
            VideoCliente,
            TermoDeAdesao,
            FichaCadastral,
            AutorizacaoDescontoFolha,
            AutorizacaoSaqueViaCartao,
            RGFrente,
            RGVerso,
            CNHFrente,
            CNHVerso,
            CalculoManual,
            ExtratoConsignacoes,
            Comprovante_Pagamento,
            RNEFrente,
            RNEVerso,
            CORENFrente,
            CORENVerso,
            /// <summary>
            /// Only this member and CIN carry a Description, so reading that attribute from any
            /// other member of this enum finds none.
            /// </summary>
            [Description("CCB - Não Assinada")]
            CCB_NaoAssinada,
            [Description("CIN - Carteira de Identidade Nacional")]
            CIN,
            CNHDigital,
            CRMFrente,
            CRMVerso,
            IdentidadeMilitarFrente,
            IdentidadeMilitarVerso,
            Comprovante_Imposto_Renda,
            CertidaoCasamento,
            CertidaoObito,
            Passaporte,
            CartaoCNPJ,
            ContratoSocial,
            CarteiraTrabalho,
            Pac,
            CTPS,
            IdentidadeClasse,
            CertidaoNascimento,
            AssinaturaDigital,
            TAD,
            TermoConsentimento,
            Voucher,
            PropostaContrato,
            PropostaSeguro,
            PropostaGarantia,

            Outros = 99
        }

        public enum TipoEnvioFormalizacao
        {
            NaoDefinido = 0,
            SMS = 1,
            WhatsApp = 2
        }

        public enum StatusConsultaMargemQiTech
        {
            [Description("Todos")]
            [DefaultValue("T")]
            Todos = 0,
            [Description("Aguardando retorno")]
            [DefaultValue("A")]
            Aguardando = 1,
            [Description("Sucesso")]
            [DefaultValue("S")]
            Sucesso = 2,
            [Description("Proposta Digitada")]
            [DefaultValue("P")]
            PropostaDigitada = 3,
            [Description("Erro")]
            [DefaultValue("E")]
            Erro = 4,
            [Description("Excluído")]
            [DefaultValue("X")]
            Excluido = 5
        }

        /// <summary>
        /// Starts at 1 with no 0 member, so default(TipoEndereco) matches no name.
        /// </summary>
        public enum TipoEndereco
        {
            Residencial = 1,
            Comercial = 2,
            Cobranca = 3
        }

        public enum TipoEmail
        {
            Proposta_Cadastro = 0,
            Proposta_Integracao_DUT_Cliente = 1,
            Proposta_Integracao_DUT_Loja = 2,
            Cliente_DUT_Enviado = 3,
            Promotora_DUT_Reprovado_Cliente = 4,
            Promotora_DUT_Reprovado_Loja = 5,
            Promotora_DUT_Aprovado_ClienteLoja = 6
        }

        /// <summary>
        /// The members are unnumbered: NaoDefinido is 0, Masculino 1 and Feminino 2, each with a
        /// one-letter code in DefaultValue.
        /// </summary>
        public enum Sexo
        {
            [DefaultValue("N")]
            NaoDefinido,
            [DefaultValue("M")]
            Masculino,
            [DefaultValue("F")]
            Feminino
        }

        /// <summary>
        /// NaoDefinido is implicitly 0. Nenhum is declared equal to it with the same attributes, so
        /// both names denote 0 and cannot be told apart once stored. Only Fixo and Percentual carry
        /// non-zero values.
        /// </summary>
        public enum TipoValor
        {
            [Description("Não Definido")]
            [DefaultValue("N")]
            NaoDefinido,
            /// <summary>
            /// VALORES DEFINIDOS EM VALORES MONETÁRIOS.
            /// </summary>
            Fixo = 1,
            /// <summary>
            /// VALORES DEFINIDOS EM PERCENTUAIS.
            /// </summary>
            Percentual = 2,
            [Description("Não Definido")]
            [DefaultValue("N")]
            Nenhum = NaoDefinido
        }

        /// <summary>
        /// Description holds a lowercase English word and DefaultValue a one-letter code; for
        /// example, Percentage is 0, described as "percentage" and coded P.
        /// </summary>
        public enum QiTechRebateAmountType
        {
            [Description("percentage")]
            [DefaultValue("P")]
            Percentage = 0,
            [Description("absolute")]
            [DefaultValue("A")]
            Absolute = 1,
        }

        /// <summary>
        /// Each member is coded by its initial except Manual, which uses X.
        /// </summary>
        public enum QiTechRebateDestination
        {
            [Description("Matriz")]
            [DefaultValue("M")]
            Matriz = 0,
            [Description("Banco")]
            [DefaultValue("B")]
            Banco = 1,
            [Description("Conta Seguro")]
            [DefaultValue("S")]
            ContaSeguro = 2,
            [Description("Manual")]
            [DefaultValue("X")]
            Manual = 3,
        }

        public enum QiTechRebateFeeType
        {
            [Description("tac")]
            [DefaultValue("T")]
            Tac = 0,
            [Description("spread")]
            [DefaultValue("S")]
            Spread = 1,
            [Description("insurance_premium")]
            [DefaultValue("I")]
            Seguro = 2,
            [Description("insurance_premium_qi")]
            [DefaultValue("Q")]
            Seguro_QI = 3,
        }

        public enum QiTechRebateStatus
        {
            [Description("Nenhum")]
            [DefaultValue("N")]
            Nenhum = 0,
            [Description("Desativado")]
            [DefaultValue("D")]
            Desativado = 1,
            [Description("Ativo")]
            [DefaultValue("A")]
            Ativo = 2,
        }

        public enum TipoFormalizacao
        {
            NaoDefinido = 0,
            Fisica = 1,
            Digital = 2
        }

        /// <summary>
        /// Outros is listed last but pinned at 0, so default(TipoResidencia) is Outros, while the
        /// named kinds take 1 to 6.
        /// </summary>
        public enum TipoResidencia
        {
            Propria = 1,
            Alugada = 2,
            De_Familiares = 3,
            Da_Empresa = 4,
            Financiada = 5,
            Hotel = 6,
            Outros = 0
        }

        /// <summary>
        /// Outros is 4 here and there is no 0 member, unlike TipoResidencia, where Outros is 0.
        /// </summary>
        public enum TipoInstalacao
        {
            Industrial = 1,
            Comercial = 2,
            Residencial = 3,
            Outros = 4
        }

        /// <summary>
        /// Reuses the codes PEN, APR and REP of TipoSituacaoProposta with other numbers: Pendente
        /// is 1 here but 7 there, Aprovado is 2 against 3, and Recusado is 3 while Reprovado there
        /// is 5. Description holds an English status phrase.
        /// </summary>
        [Serializable]
        public enum TipoSituacaoPropostaRetencao
        {
            [DefaultValue("PEN")]
            [Description("pending")]
            Pendente = 1,

            [DefaultValue("APR")]
            [Description("processed")]
            Aprovado = 2,

            [DefaultValue("REP")]
            [Description("recused")]
            Recusado = 3,

            [DefaultValue("EXP")]
            [Description("expired")]
            Expirado = 4,

            [DefaultValue("ATD")]
            [Description("report pv balance")]
            InformarSaldo_PV = 5
        }

        /// <summary>
        /// The DefaultValue strings repeat each number from 0 to 3.
        /// </summary>
        public enum TipoVinculoEspecial
        {
            [Description("Não Definido")]
            [DefaultValue("0")]
            NaoDefinido = 0,
            [Description("CPF")]
            [DefaultValue("1")]
            CPF = 1,
            [Description("Contrato")]
            [DefaultValue("2")]
            Contrato = 2,
            [Description("Fundo")]
            [DefaultValue("3")]
            Fundo = 3
        }

        /// <summary>
        /// DefaultValue here holds an int rather than a string as in TipoProposta, so code reading
        /// the attribute gets a boxed int. The same holds for the next two enums.
        /// </summary>
        public enum TipoBaseCalculoClubeBeneficios
        {
            [Description("Não Definido")]
            [DefaultValue(0)]
            NaoDefinido = 0,
            [Description("Valor Solicitado")]
            [DefaultValue(1)]
            ValorSolicitado = 1,
            [Description("Valor Principal")]
            [DefaultValue(2)]
            ValorPrincipal = 2,
            [Description("Valor Líquido")]
            [DefaultValue(3)]
            ValorLiquido = 3,
        }

        public enum TipoCalculoClubeBeneficios
        {
            [Description("Não Definido")]
            [DefaultValue(0)]
            NaoDefinido = 0,
            [Description("Valor Fixo")]
            [DefaultValue(1)]
            ValorFixo = 1,
            [Description("Percentual")]
            [DefaultValue(2)]
            Percentual = 2,
        }

        public enum TipoClubeBeneficios
        {
            [Description("Não Definido")]
            [DefaultValue(0)]
            NaoDefinido = 0,
            [Description("Consignado")]
            [DefaultValue(1)]
            Consignado = 1,
            [Description("Empresarial")]
            [DefaultValue(2)]
            Empresarial = 2,
            [Description("Temporário")]
            [DefaultValue(3)]
            Temporario = 3,
        }

        public enum TipoBloqueioProposta
        {
            NaoDefinido = 0,
            Consignado = 1,
            Retencao = 2,
        }

        public enum TipoCalculoOperacao
        {
            NaoDefinido = 0,
            Taxa_E_VlrSol_OU_VlrParc = 1,
            VlrSol_E_VlrParc = 2,
            VlrSol_E_Taxa = 3,
            VlrParc_E_Taxa = 4,
        }

        /// <summary>
        /// Starts at 1 with no 0 member, so default(TipoConsultaEmpregadorPromotora) matches no
        /// name.
        /// </summary>
        public enum TipoConsultaEmpregadorPromotora
        {
            Empregador = 1,
            Promotora = 2,
        }
        /// <summary>
        /// Isento is 0, so an unset value of this type reads as Isento.
        /// </summary>
        public enum TipoIOC
        {
            Isento = 0,
            Decreto2219 = 1
        }
    }
}
