/*
 * Declares, inside the static partial class TiposConsig, four enums used as fixed code lists: the
 * origin of a proposal, the benefit species, marital status and occupation nature. OrigemProposta
 * tags each member with a DefaultValue string. Two of its members, TelaFGTS and TelaINSS, carry
 * the same string, so that string alone does not pick out one member. EspecieBeneficio tags most
 * members with a custom attribute holding an English text key, and its integer values are
 * positions in the list rather than the species numbers in the names. The other two enums carry no
 * attributes, so their names and integers are all they supply.
 */
using System.ComponentModel;

namespace IXTEREN.Consig.DML
{
    public static partial class TiposConsig
    {

        #region Enums

        //OrigemProposta
        public enum OrigemProposta
        {
            /// <summary>
            /// Não Definido ByPass
            /// </summary>
            [DefaultValue("NAODEFINIDO")]
            NaoDefinido = 0,
            /// <summary>
            /// UCConsignado Gestor
            /// </summary>
            [DefaultValue("UCCONSIGNADO")]
            TelaConsignado = 1,
            /// <summary>
            /// UCCP Gestor
            /// </summary>
            [DefaultValue("UCCP")]
            TelaCP = 2,
            /// <summary>
            /// UCRetencao Gestor
            /// </summary>
            [DefaultValue("UCRETENCAO")]
            TelaRetencao = 3,
            /// <summary>
            /// UCFGTS Gestor
            /// </summary>
            [DefaultValue("UCFGTS")]
            TelaFGTS = 4,
            /// <summary>
            /// UCAuxilioBrasil Gestor
            /// </summary>
            [DefaultValue("UCAUXILIOBRASIL")]
            TelaAuxilioBrasil = 5,
            /// <summary>
            /// WS de Propostas de Consignado API IXTEREN
            /// </summary>
            [DefaultValue("WSPROPOSTACONSIG")]
            WsPropostaConsignado = 6,
            /// <summary>
            /// WS de Propostas de FGTS API IXTEREN
            /// </summary>
            [DefaultValue("WSPROPOSTAFGTS")]
            WsPropostaFGTS = 7,
            /// <summary>
            /// Tela de Renegociação de Parcelas Vencidas em Aberto
            /// </summary>
            [DefaultValue("RNPARCVENCAB")]
            RenegDeParcelasVencidasEmAberto = 8,
            /// <summary>
            /// UCFGTS Gestor INSS
            /// </summary>
            [DefaultValue("UCFGTS")]
            TelaINSS = 9
        }

        /// <summary>
        /// Each member's integer is its place in the list, not the species code in its name. The
        /// values run without gaps from 0 to 71, while the names skip codes such as 014, 016 to
        /// 019, 035 and 039. A plain cast of a species number therefore lands on a different member
        /// once the first gap is passed, and only the member name carries the code. Every value is
        /// written out, so adding a species means picking a number, and reusing or shifting an
        /// existing one changes what any stored integer of this type means.
        /// </summary>
        public enum EspecieBeneficio
        {
            /// <summary>
            /// Zero is the enum's default, so an unset field of this type reads as NaoDefinido.
            /// Like Especie010, it has no text key attribute, so a lookup of that attribute on it
            /// finds nothing.
            /// </summary>
            NaoDefinido = 0,
            /// <summary>
            /// The attribute argument is an English key for the species; ToString still yields the
            /// C# name, here "Especie001", not this key.
            /// </summary>
            [EspecieBeneficioINSS_QiTech("pension_by_death_rural_worker")]
            Especie001 = 1,
            [EspecieBeneficioINSS_QiTech("pension_by_death_accident_rural_worker")]
            Especie002 = 2,
            [EspecieBeneficioINSS_QiTech("pension_by_death_rural_employer")]
            Especie003 = 3,
            [EspecieBeneficioINSS_QiTech("retirement_invalidity_rural_emploee")]
            Especie004 = 4,
            [EspecieBeneficioINSS_QiTech("retirement_invalidity_accident_rural_worker")]
            Especie005 = 5,
            [EspecieBeneficioINSS_QiTech("retirement_invalidity_rural_employer")]
            Especie006 = 6,
            [EspecieBeneficioINSS_QiTech("retirement_by_eldness_rural_worker")]
            Especie007 = 7,
            [EspecieBeneficioINSS_QiTech("retirement_by_age_rural_employer")]
            Especie008 = 8,
            [EspecieBeneficioINSS_QiTech("complement_by_work_accident_rural_worker")]
            Especie009 = 9,
            /// <summary>
            /// Especie010 is one of two members, with NaoDefinido, that carry no text key, so code
            /// reading the attribute meets its absence for this value.
            /// </summary>
            Especie010 = 10,
            [EspecieBeneficioINSS_QiTech("support_invalidity_rural_worker")]
            Especie011 = 11,
            [EspecieBeneficioINSS_QiTech("support_by_age_rural_worker")]
            Especie012 = 12,
            [EspecieBeneficioINSS_QiTech("aid_sickness_rural_worker")]
            Especie013 = 13,
            /// <summary>
            /// Here name and value first part ways: Especie015 holds 14, so casting the species
            /// number 15 gives Especie020 (value 15), and casting 21 gives Especie026.
            /// </summary>
            [EspecieBeneficioINSS_QiTech("aid_time_off_rural_worker")]
            Especie015 = 14,
            [EspecieBeneficioINSS_QiTech("pension_by_death_diplomat")]
            Especie020 = 15,
            [EspecieBeneficioINSS_QiTech("pension_by_death")]
            Especie021 = 16,
            [EspecieBeneficioINSS_QiTech("pension_by_death_statute")]
            Especie022 = 17,
            [EspecieBeneficioINSS_QiTech("pension_by_death_veteran")]
            Especie023 = 18,
            [EspecieBeneficioINSS_QiTech("pension_special_institutional_act")]
            Especie024 = 19,
            [EspecieBeneficioINSS_QiTech("aid_time_off")]
            Especie025 = 20,
            [EspecieBeneficioINSS_QiTech("pension_by_death_special_law593")]
            Especie026 = 21,
            [EspecieBeneficioINSS_QiTech("pension_by_death_federal_emploee")]
            Especie027 = 22,
            [EspecieBeneficioINSS_QiTech("pension_by_death_general_regime_law20465")]
            Especie028 = 23,
            [EspecieBeneficioINSS_QiTech("pension_by_death_marine_veteran")]
            Especie029 = 24,
            [EspecieBeneficioINSS_QiTech("monthly_income_lifetime_invalidity")]
            Especie030 = 25,
            [EspecieBeneficioINSS_QiTech("aid_sickness")]
            Especie031 = 26,
            [EspecieBeneficioINSS_QiTech("retirement_invalidity_social_security")]
            Especie032 = 27,
            [EspecieBeneficioINSS_QiTech("retirement_invalidity_aeronautic")]
            Especie033 = 28,
            [EspecieBeneficioINSS_QiTech("retirement_invalidity_marine_law1756")]
            Especie034 = 29,
            [EspecieBeneficioINSS_QiTech("aid_social_security_accident")]
            Especie036 = 30,
            [EspecieBeneficioINSS_QiTech("retirement_capin_extra_emploee")]
            Especie037 = 31,
            [EspecieBeneficioINSS_QiTech("retirement_federal_extra_emploee")]
            Especie038 = 32,
            [EspecieBeneficioINSS_QiTech("monthly_income_lifetime_by_age_upper70_law6179")]
            Especie040 = 33,
            [EspecieBeneficioINSS_QiTech("retirement_by_age")]
            Especie041 = 34,
            [EspecieBeneficioINSS_QiTech("retirement_by_contribution_time")]
            Especie042 = 35,
            [EspecieBeneficioINSS_QiTech("retirement_by_time_of_service_veteran")]
            Especie043 = 36,
            [EspecieBeneficioINSS_QiTech("retirement_special_aeronautic")]
            Especie044 = 37,
            [EspecieBeneficioINSS_QiTech("retirement_by_time_of_service_journalist")]
            Especie045 = 38,
            [EspecieBeneficioINSS_QiTech("retirement_special")]
            Especie046 = 39,
            [EspecieBeneficioINSS_QiTech("allowance_25")]
            Especie047 = 40,
            [EspecieBeneficioINSS_QiTech("allowance_20")]
            Especie048 = 41,
            [EspecieBeneficioINSS_QiTech("retirement_ordinary")]
            Especie049 = 42,
            [EspecieBeneficioINSS_QiTech("retirement_invalidity_extinct_basic_plan")]
            Especie051 = 43,
            [EspecieBeneficioINSS_QiTech("retirement_by_age_extinct_basic_plan")]
            Especie052 = 44,
            [EspecieBeneficioINSS_QiTech("pension_by_death_extinct_basic_plan")]
            Especie055 = 45,
            [EspecieBeneficioINSS_QiTech("pension_lifetime_syndrome_thalidomide")]
            Especie056 = 46,
            [EspecieBeneficioINSS_QiTech("retirement_by_teacher_labor_time")]
            Especie057 = 47,
            [EspecieBeneficioINSS_QiTech("retirement_anisty")]
            Especie058 = 48,
            [EspecieBeneficioINSS_QiTech("pension_by_death_amnesty")]
            Especie059 = 49,
            [EspecieBeneficioINSS_QiTech("savings_special_retirement_ps_affiliated_upper60")]
            Especie068 = 50,
            [EspecieBeneficioINSS_QiTech("retirement_by_time_of_service_law1756")]
            Especie072 = 51,
            [EspecieBeneficioINSS_QiTech("monthly_income_statute")]
            Especie076 = 52,
            [EspecieBeneficioINSS_QiTech("retirement_by_age_law1756")]
            Especie078 = 53,
            [EspecieBeneficioINSS_QiTech("advantage")]
            Especie079 = 54,
            [EspecieBeneficioINSS_QiTech("monthly_income_maternity")]
            Especie080 = 55,
            [EspecieBeneficioINSS_QiTech("compulsory_retirement")]
            Especie081 = 56,
            [EspecieBeneficioINSS_QiTech("retirement_by_time_of_service_sasse")]
            Especie082 = 57,
            [EspecieBeneficioINSS_QiTech("retirement_invalidity_ex_sasse")]
            Especie083 = 58,
            [EspecieBeneficioINSS_QiTech("pension_by_death_sasse")]
            Especie084 = 59,
            [EspecieBeneficioINSS_QiTech("pension_lifetime_rubber_tapper_law7986")]
            Especie085 = 60,
            [EspecieBeneficioINSS_QiTech("pension_lifetime_rubber_tapper_dependent_law7986")]
            Especie086 = 61,
            [EspecieBeneficioINSS_QiTech("continuous_aid_physical_disabilities")]
            Especie087 = 62,
            [EspecieBeneficioINSS_QiTech("continuous_aid_eldness")]
            Especie088 = 63,
            [EspecieBeneficioINSS_QiTech("retirement_invalidity_work_accident")]
            Especie092 = 64,
            [EspecieBeneficioINSS_QiTech("pension_by_death_work_accident")]
            Especie093 = 65,
            [EspecieBeneficioINSS_QiTech("aid_work_accident")]
            Especie094 = 66,
            [EspecieBeneficioINSS_QiTech("aid_additional_work_accident")]
            Especie095 = 67,
            [EspecieBeneficioINSS_QiTech("pension_special_leprosy_law11520")]
            Especie096 = 68,
            [EspecieBeneficioINSS_QiTech("savings_by_death_work_accident")]
            Especie097 = 69,
            [EspecieBeneficioINSS_QiTech("aid_longshoreman")]
            Especie098 = 70,
            /// <summary>
            /// Last member, with value 71, which makes 72 members in all counting NaoDefinido. A
            /// value above 71 cast to this enum is not a named member, and Enum.IsDefined reports
            /// false for it.
            /// </summary>
            [EspecieBeneficioINSS_QiTech("time_off_15")]
            Especie099 = 71,

        }

        /// <summary>
        /// Values start at 1 and there is no zero member. So default(EstadoCivil), as in a new
        /// object or an array slot, is 0, which matches no name: Enum.IsDefined returns false and
        /// ToString returns "0".
        /// </summary>
        public enum EstadoCivil
        {
            /// <summary>
            /// The six values run 1 to 6 without gaps, so checking a raw integer against that range
            /// tells whether it names a member.
            /// </summary>
            Casado = 1,
            Solteiro = 2,
            Divorciado = 3,
            Viuvo = 4,
            Desquitado = 5,
            Companheiro = 6
        }

        /// <summary>
        /// Unlike EstadoCivil, zero is named here as NaoDefinido, so an unset value reads as
        /// undefined rather than as a nameless number. The values run 0 to 10 without gaps.
        /// </summary>
        public enum NaturezaOcupacao
        {
            NaoDefinido = 0,
            Assalariado = 1,
            Autonomo = 2,
            /// <summary>
            /// The underscore is part of the name, as in Funcionario_Publico, so ToString gives
            /// "Profissional_Liberal" and a case-sensitive Enum.Parse needs that exact spelling,
            /// underscore included.
            /// </summary>
            Profissional_Liberal = 3,
            Aposentado = 4,
            Pensionista = 5,
            Empresario = 6,
            Funcionario_Publico = 7,
            Agricultores = 8,
            Sacerdote = 9,
            /// <summary>
            /// Capitalista is the highest value, 10; any integer above it cast to this enum matches
            /// no member.
            /// </summary>
            Capitalista = 10
        }
        #endregion
    }
}
