/*
 * Enumerations whose attribute text is the form kept in the database or history: DefaultValue
 * holds stored codes and Description holds stored names. EnumExtensions reads these attributes and
 * maps stored text back to a member. It searches case-insensitively in the order Enum.GetValues
 * returns the members, so the attribute strings, not the names or numeric values, are the contract
 * with stored data. Aliases reuse the numeric value of an earlier member.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    /// <summary>
    /// Payroll-loan layouts. The DefaultValue is the code stored in the database (EMLAYOUT).
    /// </summary>
    public enum LayoutConsignacao
    {
        /// <summary>
        /// Value 0, so it is default(LayoutConsignacao) and the member
        /// EnumUtil.GetEnumByDefaultValue falls back to when no DefaultValue matches.
        /// </summary>
        [DefaultValue("0")] Nenhuma,
        /// <summary>
        /// A member's numeric value is not its layout code: _38 is 1 and _68 is 2. Converting to or
        /// from EMLAYOUT must therefore go through the DefaultValue text, not an int cast.
        /// </summary>
        [DefaultValue("38")] _38,
        [DefaultValue("68")] _68,
        [DefaultValue("133")] _133,
        [DefaultValue("152")] _152,
        [DefaultValue("154")] _154,
        [DefaultValue("157")] _157,
        [DefaultValue("158")] _158,
        [DefaultValue("159")] _159,
        [DefaultValue("161")] _161,
        [DefaultValue("B_C_Inss")] B_C_Inss,
        [DefaultValue("BanrisulSint")] BanrisulSint,
        [DefaultValue("CSV")] CSV,
        [DefaultValue("CSVCaixa")] CSVCaixa,
        [DefaultValue("CSVImportacaoPlan")] CSVImportacaoPlan,
        [DefaultValue("CSVRest")] CSVRest,
        [DefaultValue("CSVRestV2")] CSVRestV2,
        [DefaultValue("CSVRest_Config_2")] CSVRest_Config_2,
        [DefaultValue("CSVRest_Config_3")] CSVRest_Config_3,
        [DefaultValue("CSVRest_Config_Email")] CSVRest_Config_Email,
        [DefaultValue("CSVRest_Config_Latin")] CSVRest_Config_Latin,
        [DefaultValue("CSV_Config")] CSV_Config,
        [DefaultValue("CSV_Config_Email")] CSV_Config_Email,
        [DefaultValue("CSV_Geracao_Localpag")] CSV_Geracao_Localpag,
        [DefaultValue("CSV_Imp_Localpag")] CSV_Imp_Localpag,
        [DefaultValue("CaixaNova")] CaixaNova,
        [DefaultValue("CaixaNovaImportacaoGarterex")] CaixaNovaImportacaoGarterex,
        [DefaultValue("CaixaTermoBSB")] CaixaTermoBSB,
        [DefaultValue("CelCoinConsigPrivado")] CelCoinConsigPrivado,
        [DefaultValue("CelCoinCreditoPessoal")] CelCoinCreditoPessoal,
        [DefaultValue("CelCoin_J17_ConsignadoPrivado")] CelCoin_J17_ConsignadoPrivado,
        [DefaultValue("CooperadoCentralVboLANRIRIX")] CooperadoCentralVboLANRIRIX,
        [DefaultValue("CourierSecuritizadoraConsignadoPrivado")] CourierSecuritizadoraConsignadoPrivado,
        [DefaultValue("DataPrev_v152")] DataPrev_v152,
        [DefaultValue("DataPrev_v154")] DataPrev_v154,
        [DefaultValue("DataPrev_v38")] DataPrev_v38,
        [DefaultValue("DrataVikSecuritizadoraConsignadoPrivado")] DrataVikSecuritizadoraConsignadoPrivado,
        [DefaultValue("Exercito")] Exercito,
        [DefaultValue("ExercitoQiTech")] ExercitoQiTech,
        [DefaultValue("ExercitoUY3")] ExercitoUY3,
        [DefaultValue("ExercitoVariante")] ExercitoVariante,
        [DefaultValue("FacilitaBeneficioJA")] FacilitaBeneficioJA,
        [DefaultValue("Generico")] Generico,
        [DefaultValue("Gringo")] Gringo,
        [DefaultValue("IXTEREN")] IXTEREN,
        [DefaultValue("IXTEREN_Federal")] IXTEREN_Federal,
        [DefaultValue("J17ConsigPrivado")] J17ConsigPrivado,
        [DefaultValue("MargemFGTS")] MargemFGTS,
        [DefaultValue("Outro0")] Outro0,
        [DefaultValue("Outro1")] Outro1,
        [DefaultValue("PostBanco")] PostBanco,
        [DefaultValue("PostBancoQiTech")] PostBancoQiTech,
        [DefaultValue("PostBancoQrCode")] PostBancoQrCode,
        [DefaultValue("QiTechConsigINSS")] QiTechConsigINSS,
        [DefaultValue("QiTechConsigPrivado")] QiTechConsigPrivado,
        [DefaultValue("QiTech_EB")] QiTech_EB,
        [DefaultValue("QiTech_INSS")] QiTech_INSS,
        [DefaultValue("Seg_Criptografada")] Seg_Criptografada,
        [DefaultValue("Seg_Criptografada_V2")] Seg_Criptografada_V2,
        [DefaultValue("Siape")] Siape,

        // The private-payroll layouts of QiTech and CelCoin go by four names in the code (bridge,
        // helper, gateway, private workflow): each set is one layout with one stored code.
        [DefaultValue("QiTechConsigPrivado")] QiTech_Privado = QiTechConsigPrivado,
        /// <summary>
        /// ToDefaultValue finds the attribute through the member's name, and Enum.ToString may
        /// return any of the names sharing a value. Because every alias repeats its target's
        /// DefaultValue, the stored code is the same whichever name comes back.
        /// </summary>
        [DefaultValue("QiTechConsigPrivado")] ConsQiTechPrivado = QiTechConsigPrivado,
        [DefaultValue("QiTechConsigPrivado")] DrataVikSecuritizadoraConsignadoPrivadoQiTech = QiTechConsigPrivado,
        [DefaultValue("CelCoinConsigPrivado")] CelCoin = CelCoinConsigPrivado,
        [DefaultValue("CelCoinConsigPrivado")] ConsCelCoinPrivado = CelCoinConsigPrivado,
        [DefaultValue("CelCoinConsigPrivado")] DrataVikSecuritizadoraConsignadoPrivadoCelcoin = CelCoinConsigPrivado
    }

    public enum TipoConsignataria : byte
    {
        Publica,
        Privada
    }

    public enum MetodosAPI
    {
        Outros
    }

    /// <summary>Margin processors; the Description is the name stored in the history.</summary>
    public enum ProcessadoraMargem
    {
        /// <summary>
        /// Each Description equals its member name, so ToDescription and ToString give the same
        /// text. GetEnumValueFromDescription maps a history entry back to a member.
        /// </summary>
        [Description("NaoSeAplica")] NaoSeAplica,
        [Description("InterSystems")] InterSystems,
        [Description("CicloSISPAG")] CicloSISPAG,
        [Description("Sistema28")] Sistema28,
        [Description("Sistema34")] Sistema34,
        [Description("Sistema37")] Sistema37,
        [Description("Sistema48")] Sistema48,
        [Description("Sistema50")] Sistema50,
        [Description("Sistema54")] Sistema54,
        [Description("Sistema56")] Sistema56,
        [Description("Ade")] Ade
    }

    public enum TipoAcaoProcessoEsteira
    {
        /// <summary>
        /// Codes are compared ignoring case, so a stored "n" also maps to Nenhum.
        /// </summary>
        [DefaultValue("N")] Nenhum,
        [DefaultValue("")] Nenhuma,
        [DefaultValue("A")] Aprovar
    }

    public enum TipoChavePix
    {
        [DefaultValue("cpf")] Cpf
    }

    public enum TipoServicoGestora
    {
        [Description("Consultar")] Consultar
    }

    public enum TipoStatusMargem
    {
        /// <summary>
        /// Pendente is 0, so a new BaseGestoraMargem starts as pending. The stored codes P, S and L
        /// map back case-insensitively.
        /// </summary>
        [DefaultValue("P")] Pendente,
        [DefaultValue("S")] Sucesso,
        [DefaultValue("L")] LIBERADA
    }

    /// <summary>
    /// No attributes here, so ToDefaultValue and ToDescription both return the member name, such as
    /// "Claro".
    /// </summary>
    public enum TipoOperadora
    {
        Outros, Claro, Vivo, Tim, Oi, Nextel
    }

    public enum TipoTelefone
    {
        Residencial, Comercial, Celular, Recado, Referencia
    }
}

namespace IXTEREN.Padrao.DML.Tipos
{
    public enum TipoPessoa
    {
        NaoDefinado,
        Fisica,
        Juridica,
        Invalido,
        /// <summary>
        /// An alias of Fisica (value 1). The two compare equal, and a switch cannot use both as
        /// case labels.
        /// </summary>
        PessoaFisica = Fisica
    }
}
