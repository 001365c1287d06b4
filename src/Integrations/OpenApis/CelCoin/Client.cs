#pragma warning disable // Disable all warnings

#nullable enable
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin {
    
    
    /// <summary>
    /// Enum de Parcela Formapagamento
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum ParcelaFormapagamento {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="NaoDefinido")]
        NaoDefinido = 0,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Outros")]
        Outros = 1,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="BloquetoDoProposta")]
        BloquetoDoProposta = 2,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="BloquetoDoBackOffice")]
        BloquetoDoBackOffice = 3,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Cheques")]
        Cheques = 4,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="DescontoEmFolha")]
        DescontoEmFolha = 5,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="DescFolha_DebitoCC_Empregador")]
        DescFolha_DebitoCC_Empregador = 6,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="DescFolha_DebitoCC_Cliente")]
        DescFolha_DebitoCC_Cliente = 7,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="DebitoAutomatico")]
        DebitoAutomatico = 8,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="DebitoCC_Condicional")]
        DebitoCC_Condicional = 9,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="DebitoCC_incondicional")]
        DebitoCC_incondicional = 10,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="CarneCobranca")]
        CarneCobranca = 11,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="DebitoAutomaticoCC")]
        DebitoAutomaticoCC = 12,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="CartaoCredito")]
        CartaoCredito = 13,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="FaturaComBloqueto")]
        FaturaComBloqueto = 14,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="BoletoSemRegistro")]
        BoletoSemRegistro = 15,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="BaixaPeloDCV")]
        BaixaPeloDCV = 16,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Especie")]
        Especie = 17,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="BoletoComRegistro")]
        BoletoComRegistro = 18,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="TransferenciaEletronica")]
        TransferenciaEletronica = 19,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="CreditoEmConta")]
        CreditoEmConta = 20,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="DebitoCC_Condicional_Total")]
        DebitoCC_Condicional_Total = 21,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="DebitoCC_Condicional_Parcial")]
        DebitoCC_Condicional_Parcial = 22,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="DebitoCC_Condicional_Total_Com_Limite")]
        DebitoCC_Condicional_Total_Com_Limite = 23,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="DebitoCC_Condicional_Parcial_Com_Limite")]
        DebitoCC_Condicional_Parcial_Com_Limite = 24,
    }
    
    /// <summary>
    /// Enum de Regra Comissao Tipo Calculo
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum RegraComissaoTipoCalculo {

        [System.Runtime.Serialization.EnumMemberAttribute(Value="NaoDefinido")]
        NaoDefinido = 0,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Financiado")]
        Financiado = 1,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Seguro")]
        Seguro = 2,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="TAC")]
        TAC = 3,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="ValorFixoPorTAC")]
        ValorFixoPorTAC = 4,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Flat2")]
        Flat2 = 5,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="EqualizacaoPorTAC")]
        EqualizacaoPorTAC = 6,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="BonusPorOperacao")]
        BonusPorOperacao = 7,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="LiberadoConformeTaxaOperacao")]
        LiberadoConformeTaxaOperacao = 8,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="FaixaDeTaxa")]
        FaixaDeTaxa = 9,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="LiberadoPorFaixaDeIdade")]
        LiberadoPorFaixaDeIdade = 10,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="PercentualDeTACComissionamento")]
        PercentualDeTACComissionamento = 11,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="DiferencialTACMinima")]
        DiferencialTACMinima = 12,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Perc_VlrLiberadoConfQtdeParcTaxa")]
        Perc_VlrLiberadoConfQtdeParcTaxa = 13,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="PercentSobreVlrLib_e_TxCusto")]
        PercentSobreVlrLib_e_TxCusto = 14,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="PercentSobreVlrFinanc_Conf_PrazoDiferenciado")]
        PercentSobreVlrFinanc_Conf_PrazoDiferenciado = 15,
    }
    
    /// <summary>
    /// Enum de Regra Comissao Tipo Valor Base Calculo
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum RegraComissaoTipoValorBaseCalculo {

        [System.Runtime.Serialization.EnumMemberAttribute(Value="NaoDefinido")]
        NaoDefinido = 0,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Isento")]
        Isento = 1,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="ValorFinanciado")]
        ValorFinanciado = 2,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="HistoricoFinanceiro")]
        HistoricoFinanceiro = 3,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="ValorLiberadoTotal")]
        ValorLiberadoTotal = 4,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="ValorLiberadoNovo")]
        ValorLiberadoNovo = 5,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="ValorTac")]
        ValorTac = 6,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="ValorFixo")]
        ValorFixo = 7,
    }
    
    /// <summary>
    /// Enum de Regra Refin Reneg Criterio Calculo Tp Taxa Clc Saldo Devedor
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum RegraRefinRenegCriterioCalculoTpTaxaClcSaldoDevedorAntes3516 {

        [System.Runtime.Serialization.EnumMemberAttribute(Value="NaoDefinido")]
        NaoDefinido = 0,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="TaxaJurosApropriacao_AP")]
        TaxaJurosApropriacao_AP = 1,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="TaxaJurosCet")]
        TaxaJurosCet = 2,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="TaxaJurosNominal")]
        TaxaJurosNominal = 3,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="TaxaJurosCliente_CL")]
        TaxaJurosCliente_CL = 4,
    }
    
    /// <summary>
    /// Enum de Regra Refin Reneg Criterio Calculo Tp Taxa Clc Saldo Devedor
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum RegraRefinRenegCriterioCalculoTpTaxaClcSaldoDevedorPos3516 {

        [System.Runtime.Serialization.EnumMemberAttribute(Value="NaoDefinido")]
        NaoDefinido = 0,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="TaxaJurosApropriacao_AP")]
        TaxaJurosApropriacao_AP = 1,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="TaxaJurosCet")]
        TaxaJurosCet = 2,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="TaxaJurosNominal")]
        TaxaJurosNominal = 3,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="TaxaJurosCliente_CL")]
        TaxaJurosCliente_CL = 4,
    }
    
    /// <summary>
    /// Enum de Simulacao Periodicidade
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum SimulacaoPeriodicidade {

        [System.Runtime.Serialization.EnumMemberAttribute(Value="C_Mensal")]
        C_Mensal = 0,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="C_30Dias")]
        C_30Dias = 1,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="C_Semanal")]
        C_Semanal = 2,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="C_Bimestral")]
        C_Bimestral = 3,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="C_Trimestral")]
        C_Trimestral = 4,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="C_Semestral")]
        C_Semestral = 5,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="C_Anual")]
        C_Anual = 6,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="C_Mensal_DU")]
        C_Mensal_DU = 7,
    }

    /// <summary>
    /// Enum de Simulacao Tipo De Operacao Proposta
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum SimulacaoTipoDeOperacaoProposta {

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Emprestimo_Financiamento")]
        Emprestimo_Financiamento = 0,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Refinanciamento")]
        Refinanciamento = 1,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Renegociacao")]
        Renegociacao = 2,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Refinanciamento_Recompra")]
        Refinanciamento_Recompra = 3,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Saldo_Remanescente_de_BNDU")]
        Saldo_Remanescente_de_BNDU = 4,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Cartao")]
        Cartao = 5,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Operacao_Originada_Recompra")]
        Operacao_Originada_Recompra = 6,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Emprestimo_Privado")]
        Emprestimo_Privado = 7,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Operacao_Originada_Liquidacao_Antecipada")]
        Operacao_Originada_Liquidacao_Antecipada = 8,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Compra_Divida")]
        Compra_Divida = 9,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Compra_Divida_Com_Liberacao")]
        Compra_Divida_Com_Liberacao = 10,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Venda_A_Vista")]
        Venda_A_Vista = 11,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Saque_cartao")]
        Saque_cartao = 12,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Lancamento_CNI")]
        Lancamento_CNI = 13,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="NaoDefinido")]
        NaoDefinido = 14,
    }

    /// <summary>
    /// Enum de Simulacao Tipo Regra Operacao
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum SimulacaoTipoRegraOperacao {

        [System.Runtime.Serialization.EnumMemberAttribute(Value="NaoDefinido")]
        NaoDefinido = 0,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Nova")]
        Nova = 1,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Refinancimento")]
        Refinancimento = 2,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Renegociacao")]
        Renegociacao = 3,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="Compra")]
        Compra = 4,

        [System.Runtime.Serialization.EnumMemberAttribute(Value="PermiteCartao")]
        PermiteCartao = 5,
    }
}
