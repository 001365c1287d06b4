/*
 * Converts between the program's enums and the strings or integer codes used to store or exchange
 * them, and builds lists of enum values for selection controls. Most converters come in pairs: one
 * maps an enum to its code, and an overload maps the code back. The string-based ones fall back to
 * an empty string, a fixed code or the enum's NaoDefinido member when nothing matches.
 * GetListaComboxEspecieBeneficio combines the species description converter with a code converter
 * to build combo box entries, and GetProcessosComIntegracao finds processes by reading an
 * attribute on enum fields through reflection. No method keeps shared state, so they can be called
 * in any order.
 */
using IXTEREN.Clientes;
using IXTEREN.Clientes.Atributos;
using IXTEREN.Padrao.Modelos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Classe para centralizar tipos personalizados no consigbackup
    /// </summary>
    public static partial class TiposConsig
    {
        /// <summary>
        /// Converter enum com especies de beneficio, para descrição
        /// </summary>
        public static string ConverterDescricaoEspecieBeneficio(EspecieBeneficio pEspecieBeneficio)
        {
            // Starts as an empty string so that any member with no branch below yields an empty
            // description instead of null. GetListaComboxEspecieBeneficio can therefore show an
            // entry with an empty description after its code.
            string retorno = string.Empty;
            // Each branch tests a different member, so at most one matches and the order of the
            // chain does not change the result. A new species needs its own branch here, or its
            // description stays empty.
            if (pEspecieBeneficio == EspecieBeneficio.Especie001) { retorno = "Por morte do trabalhador rural"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie002) { retorno = "Pensão por morte por acidente do trabalho do trabalhador rural"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie003) { retorno = "Pensão por morte do empregador rural"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie004) { retorno = "Por invalidez do trabalhador rural"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie005) { retorno = "Aposentadoria por invalidez, por acidente do trabalhador rural"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie006) { retorno = "Por invalidez do empregador rural"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie007) { retorno = "Por trabalhador rural da idade"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie008) { retorno = "Por idade empregador rural"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie009) { retorno = "Complemento por acidente de trabalho trabalhador rural"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie010) { retorno = "Auxílio-doença por acidente do trabalho do trabalhador rural"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie011) { retorno = "Renda mensal vitalícia por invalidez do trabalhador rural (Lei 6179/74)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie012) { retorno = "Renda mensal vitalícia por idade do trabalhador rural (Lei 6179/74)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie013) { retorno = "Auxílio-doença do trabalhador rural"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie015) { retorno = "Auxílio-reclusão do trabalhador rural"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie020) { retorno = "Diplomata pensão por morte"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie021) { retorno = "Por morte previdenciária (LOPS)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie022) { retorno = "Por morte de ex-combatente"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie023) { retorno = "Veterano pensão por morte"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie024) { retorno = "Ato institucional especial de pensão"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie025) { retorno = "Auxílio-reclusão (LOPS)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie026) { retorno = "Pensão por morte especial"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie027) { retorno = "Por morte do de servidor público federal com dupla aposentadoria"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie028) { retorno = "Por morte, do Regime Geral (Decreto 20465/31)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie029) { retorno = "Por morte de ex-combatente marítimo (Lei 1756/52)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie030) { retorno = "Renda mensal vitalícia por invalidez (Lei 6179/74)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie031) { retorno = "Auxílio-doença previdenciário (LOPS)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie032) { retorno = "Por invalidez previdenciária (LOPS)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie033) { retorno = "Por invalidez de aeronauta"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie034) { retorno = "Por invalidez de ex-combatente marítimo (Lei 1.756/52)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie036) { retorno = "Auxílio-acidente"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie037) { retorno = "Aposentadoria capin extra empregador"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie038) { retorno = "Aposentadoria federal funcionário extra"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie040) { retorno = "Renda mensal vitalícia por idade (Lei 6179/74)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie041) { retorno = "Aposentadoria por idade"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie042) { retorno = "Por tempo de contribuição previdenciária"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie043) { retorno = "Por tempo de contribuição de ex-combatente"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie044) { retorno = "Por tempo de contribuição de aeronauta"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie045) { retorno = "Por tempo de contribuição de jornalista profissional"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie046) { retorno = "Por tempo de contribuição especial"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie047) { retorno = "Abono de permanência em serviço 25%"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie048) { retorno = "Abono de permanência em serviço 20%"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie049) { retorno = "Por tempo de contribuição ordinária"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie051) { retorno = "Aposentadoria por invalidez (Extinto Plano Básico)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie052) { retorno = "Aposentadoria por Idade plano básico extinto"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie055) { retorno = "Por morte (Extinto Plano Básico)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie056) { retorno = "Síndrome da pensão vitalícia"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie057) { retorno = "Por tempo de contribuição de professores (EC/CF 18/81)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie058) { retorno = "Aposentadoria anistia"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie059) { retorno = "Pensão por morte anistia"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie068) { retorno = "Pecúlio especial de aposentado"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie072) { retorno = "Por tempo de contribuição de ex-combatente marítimo (Lei 1756/52)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie076) { retorno = "Salário-família estatutário da RFFSA (Lei 956/69)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie078) { retorno = "Aposentadoria por Idade"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie079) { retorno = "Abono de servidor aposentado pela autarquia empregadora (Lei 1756/52)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie080) { retorno = "Salário-maternidade"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie081) { retorno = "Aposentadoria compulsória"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie082) { retorno = "Por tempo de contribuição (Ex-SASSE)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie083) { retorno = "Aposentadoria por invalidez (Ex-SASSE)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie084) { retorno = "Por morte (Ex-SASSE)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie085) { retorno = "Pensão mensal vitalícia do seringueiro (Lei 7986/89)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie086) { retorno = "Pensão mensal vitalícia do dependente do seringueiro (Lei 7986/89)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie087) { retorno = "Amparo Assistencial ao portador de deficiência (LOAS)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie088) { retorno = "Amparo Assistencial ao idoso (LOAS)"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie092) { retorno = "Aposentadoria por invalidez por acidente do trabalho"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie093) { retorno = "Pensão por morte por acidente do trabalho"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie094) { retorno = "Auxílio acidente de trabalho"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie095) { retorno = "Auxílio acidente de trabalho adicional"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie096) { retorno = "Pensão especial lepra"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie097) { retorno = "Poupança por acidente de trabalho com morte"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie098) { retorno = "Ajuda estivador"; }
            else if (pEspecieBeneficio == EspecieBeneficio.Especie099) { retorno = "Tempo desligado"; }
            // Returns the description that matched, or the initial empty string.
            return retorno;
        }

        /// <summary>
        /// Atributo utilizado para identificar o código da espécie do benefício INSS na API da QiTech
        /// </summary>
        [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
        public sealed class EspecieBeneficioINSS_QiTechAttribute : Attribute
        {
            /// <summary>
            /// Descrição que consta no banco de dados
            /// </summary>
            public string Descricao { get; }
            /// <summary>
            /// Takes the text identifying the species on an enum field. AllowMultiple is false, so
            /// a field can carry only one of these attributes and that single text is its whole
            /// mapping.
            /// </summary>
            public EspecieBeneficioINSS_QiTechAttribute(string descricao)
            {
                // The value is set only here and has no setter, so it stays fixed after
                // construction.
                Descricao = descricao;
            }
        }


        /// <summary>
        /// Retorna o código do enum do tipo de autenticação na formalização
        /// </summary>
        public static string ConverterTipoAutenticacaoFormalizacao(TipoAutenticacaoFormalizacao pEnum)
        {
            // "N" is the result for NaoDefinido and for any member without a branch below. The
            // reverse overload has no branch for "N", so "N" converts back to NaoDefinido through
            // its default.
            string retorno = "N"; // Nenhum
            // These codes must match the strings tested in the string overload exactly, so that a
            // value converted to text and back returns the same member.
            if (pEnum == TipoAutenticacaoFormalizacao.Token) { retorno = "TOKEN"; }
            else if (pEnum == TipoAutenticacaoFormalizacao.Padrao) { retorno = "PADRAO"; }
            else if (pEnum == TipoAutenticacaoFormalizacao.Unico_Message) { retorno = "UNICO_MESSAGE"; }
            else if (pEnum == TipoAutenticacaoFormalizacao.Unico_IdDocSign) { retorno = "UNICO_IDDOCSIGN"; }
            else if (pEnum == TipoAutenticacaoFormalizacao.Unico_IdTokenSign) { retorno = "UNICO_IDTOKENSIGN"; }
            // Returns the matched code, or "N" when nothing matched.
            return retorno;
        }

        /// <summary>
        /// Retorna o enum do tipo de autenticação na formalização
        /// </summary>
        public static TipoAutenticacaoFormalizacao ConverterTipoAutenticacaoFormalizacao(string pTipo)
        {
            // NaoDefinido is kept for null, empty, unknown or differently cased input, because the
            // == comparisons below are ordinal and case-sensitive. For example, "token" stays
            // NaoDefinido, while "TOKEN" gives Token.
            TipoAutenticacaoFormalizacao retorno = TipoAutenticacaoFormalizacao.NaoDefinido;
            // Only the exact upper-case codes produced by the enum overload are recognised here.
            if (pTipo == "TOKEN") { retorno = TipoAutenticacaoFormalizacao.Token; }
            else if (pTipo == "PADRAO") { retorno = TipoAutenticacaoFormalizacao.Padrao; }
            else if (pTipo == "UNICO_MESSAGE") { retorno = TipoAutenticacaoFormalizacao.Unico_Message; }
            else if (pTipo == "UNICO_IDDOCSIGN") { retorno = TipoAutenticacaoFormalizacao.Unico_IdDocSign; }
            else if (pTipo == "UNICO_IDTOKENSIGN") { retorno = TipoAutenticacaoFormalizacao.Unico_IdTokenSign; }
            // Returns the member that matched, or NaoDefinido.
            return retorno;
        }
    
        /// <summary>
        /// Retorna o enum do tipo do clube de benefícios
        /// </summary>
        public static TipoClubeBeneficios ConverterTipoClubeBeneficios(int pTipo)
        {
            // A C# cast from int to an enum does not check that the value is defined, so an
            // integer with no named member comes back as that raw value rather than as
            // NaoDefinido.
            try { return (TipoClubeBeneficios)pTipo; }
            catch { return TipoClubeBeneficios.NaoDefinido; }
        }

        /// <summary>
        /// Retorna o código do tipo do clube de benefícios
        /// </summary>
        public static int ConverterTipoClubeBeneficios(TipoClubeBeneficios pTipo)
        {
            // Gives the underlying integer of the member, so converting with the int overload and
            // back returns the same member.
            try { return (int)pTipo; }
            catch { return 0; }
        }

        /// <summary>
        /// Retorna o enum do tipo do cálculo do clube de benefícios
        /// </summary>
        public static TipoCalculoClubeBeneficios ConverterTipoCalculoClubeBeneficios(int pTipo)
        {
            // As with the club type, the cast keeps any integer as is. Callers that need only
            // named members must check for them separately.
            try { return (TipoCalculoClubeBeneficios)pTipo; }
            catch { return TipoCalculoClubeBeneficios.NaoDefinido; }
        }

        /// <summary>
        /// Retorna o código do tipo do cálculo do clube de benefícios
        /// </summary>
        public static int ConverterTipoCalculoClubeBeneficios(TipoCalculoClubeBeneficios pTipo)
        {
            // Returns the underlying integer of the member for storage or transfer.
            try { return (int)pTipo; }
            catch { return 0; }
        }

        /// <summary>
        /// Retorna o enum do tipo da base cálculo do clube de benefícios
        /// </summary>
        public static TipoBaseCalculoClubeBeneficios ConverterTipoBaseCalculoClubeBeneficios(int pTipo)
        {
            // The cast keeps the integer unchanged even when no member of the base enum has that
            // value.
            try { return (TipoBaseCalculoClubeBeneficios)pTipo; }
            catch { return TipoBaseCalculoClubeBeneficios.NaoDefinido; }
        }

        /// <summary>
        /// Retorna o código do tipo da base cálculo do clube de benefícios
        /// </summary>
        public static int ConverterTipoBaseCalculoClubeBeneficios(TipoBaseCalculoClubeBeneficios pTipo)
        {
            // Mirrors the int-to-enum overload, so the pair round-trips any value.
            try { return (int)pTipo; }
            catch { return 0; }
        }

        /// <summary>
        /// Retorna a lista de processos que utilizam a integração API passada por parâmetro
        /// </summary>
        public static List<ProcessoEsteira> GetProcessosComIntegracao(IntegracaoAPI integracaoAPI)
        {
            // A reflection failure inside the filter lands in the catch below, which returns an
            // empty list instead of passing the exception to the caller.
            try
            {
                // A new list is built on each call, so callers may change the result freely.
                List<ProcessoEsteira> listaOpcoes = new List<ProcessoEsteira>();
                // Walks every value of ProcessoEsteira in the order Enum.GetValues returns it and
                // keeps only those whose field is linked to the given integration.
                listaOpcoes.AddRange(Enum.GetValues(typeof(ProcessoEsteira)).Cast<ProcessoEsteira>().Where(processo =>
                {
                    // GetField: Obtém informações de campo para um campo específico que pertence a uma enumeração
                    FieldInfo info = typeof(ProcessoEsteira).GetField(processo.ToString());
                    // GetField looks up the field by the name ToString returned, and a value with
                    // no named field gives null. That value is skipped instead of causing an
                    // error.
                    if (info == null) { return false; }
                    // Verifica se algum dos atributos já existentes na enum, é um Integração de API Vinculado
                    return info.GetCustomAttributes(typeof(IntegracaoAPIVinculadoAttribute), false).OfType<IntegracaoAPIVinculadoAttribute>().Any(atributo => atributo.Integracoes?.Contains(integracaoAPI) == true);
                }));
                // The list may be empty when no process is linked to the integration.
                return listaOpcoes;
            }
            catch { return new List<ProcessoEsteira>(); }
        }

        /// <summary>
        ///  Retorna o parâmetro informado no formato string
        /// </summary>
        /// <param name="pEnum"></param>
        /// <returns></returns>
        public static string ConverterTipoVinculoEspecial(TipoVinculoEspecial pEnum)
        {
            // The digit returned here is the code that ConverterTipoVinculoEspecial(string) reads
            // back, so the two methods round-trip.
            switch (pEnum)
            {
                // NaoDefinido and the default share "0", so an unnamed value also becomes "0".
                case TipoVinculoEspecial.NaoDefinido: return "0";
                case TipoVinculoEspecial.CPF: return "1";
                case TipoVinculoEspecial.Contrato: return "2";
                case TipoVinculoEspecial.Fundo: return "3";
                // Any value without a case, such as an integer cast to the enum, is written as
                // "0".
                default: return "0";
            }
        }

        /// <summary>
        ///  Retorna o parâmetro informado no formato int
        /// </summary>
        /// <param name="pEnum"></param>
        /// <returns></returns>
        public static int ConverterTipoVinculoEspecialInt(TipoVinculoEspecial pEnum)
        {
            // Gives the same codes as the string version, but as integers, so both forms stay
            // consistent.
            switch (pEnum)
            {
                case TipoVinculoEspecial.NaoDefinido: return 0;
                case TipoVinculoEspecial.CPF: return 1;
                case TipoVinculoEspecial.Contrato: return 2;
                case TipoVinculoEspecial.Fundo: return 3;
                // An unnamed value falls back to 0, the same as NaoDefinido.
                default: return 0;
            }
        }

        /// <summary>
        ///  Retorna o parâmetro informado no formato TipoVinculoEspecial
        /// </summary>
        /// <param name="pValor"></param>
        /// <returns></returns>
        public static TipoVinculoEspecial ConverterTipoVinculoEspecial(string pValor)
        {
            // Accepts either the digit code or the member name. For example, both "2" and
            // "Contrato" give Contrato. The switch on a string is case-sensitive and sends null to
            // default.
            switch (pValor)
            {
                // "0" is listed only to make the NaoDefinido mapping explicit, since default
                // returns the same member.
                case "0": return TipoVinculoEspecial.NaoDefinido;
                // The member name is accepted alongside the digit, so text stored either way
                // converts to the same value.
                case "CPF": 
                case "1": return TipoVinculoEspecial.CPF;
                case "Contrato":
                case "2": return TipoVinculoEspecial.Contrato;
                case "Fundo":
                case "3": return TipoVinculoEspecial.Fundo;
                // Unknown text, differently cased names such as "cpf", and null all give
                // NaoDefinido.
                default: return TipoVinculoEspecial.NaoDefinido;
            }
        }

        /// <summary>
        /// Turns a stored value into the calculation type, accepting either the digit or the member
        /// name. For example, "1" and "SaldoDevedor" both give SaldoDevedor. Anything else,
        /// including null and other casings, gives NaoDefinido.
        /// </summary>
        public static TipoCalculoRegrasSaldoValorParcela ConverterTipoCalculoRegrasSaldoValorParcela(string pValor)
        {
            // The switch compares strings exactly, so whitespace around a code prevents a match.
            switch (pValor)
            {
                // Kept to make "0" visible as NaoDefinido, even though default returns the same
                // member.
                case "0": return TipoCalculoRegrasSaldoValorParcela.NaoDefinido;
                case "1":
                case "SaldoDevedor": return TipoCalculoRegrasSaldoValorParcela.SaldoDevedor;
                case "2":
                case "ValorParcela": return TipoCalculoRegrasSaldoValorParcela.ValorParcela;
                default: return TipoCalculoRegrasSaldoValorParcela.NaoDefinido;
            }
        }

        /// <summary>
        /// Retorna o código do tipo de conta
        /// </summary>
        public static string TipoContaQI(this TipoConta tipoConta)
        {
            // Reduces the many account types to four account category strings. Because it is an
            // extension method, it can be called as tipoConta.TipoContaQI().
            switch (tipoConta)
            {
                // Both kinds of this account type map to the same category, so the string alone
                // cannot tell them apart.
                case TipoConta.CPIndividual:
                case TipoConta.CPConjunta:
                    return "saving_account";

                case TipoConta.ContaSalario:
                    return "salary_account";

                case TipoConta.ContaInvestimento:
                    return "payment_account";

                // These members are listed only for readability. Default already sends them, and
                // any other member or unnamed value, to "checking_account".
                case TipoConta.ContaDeposito:
                case TipoConta.ContaCorrenteSimples:
                case TipoConta.ContaCupom:
                default:
                    return "checking_account";
            }
        }

        /// <summary>
        /// Retorna a lista ComboxboxItemModel para espécies do benefício
        /// </summary>
        public static List<ComboBoxItemModel<string>> GetListaComboxEspecieBeneficio()
        {
            // A new list is built on each call, so callers may change it.
            List<ComboBoxItemModel<string>> listaItens = new List<ComboBoxItemModel<string>>();
            // For each species it pairs the code with the description and drops pairs whose code
            // is null or whitespace. It keeps the first pair per code in enum order and sorts by
            // the code as a string, so "10" sorts before "9" unless codes are padded. Each entry
            // shows the code, " - " and the description, and carries the code as its value.
            listaItens.AddRange(Enum.GetValues(typeof(EspecieBeneficio)).Cast<EspecieBeneficio>().Select(e => new { Codigo = ConverterEspecieBeneficio(e), Descricao = ConverterDescricaoEspecieBeneficio(e) }).Where(x => !string.IsNullOrWhiteSpace(x.Codigo)).GroupBy(x => x.Codigo).Select(g => g.First()).OrderBy(x => x.Codigo).Select(x => new ComboBoxItemModel<string>((x.Codigo + " - " + x.Descricao), x.Codigo)));
            return listaItens;
        }

        /// <summary>
        /// Situação de averbação
        /// </summary>
        public enum BPOSituacaoAverbacao
        {
            /// <summary>
            /// Zero is the default value of the enum, so an unset field reads as Nao_Definido.
            /// </summary>
            Nao_Definido = 0,
            Averbado = 1,
            Nao_Averbado = 2
        }
        /// <summary>
        /// Status distribuição de cessão
        /// </summary>
        public enum DistribuicaoCessaoStatus
        {
            /// <summary>
            /// Each member carries a display text in Description and a one-letter code in
            /// DefaultValue. These are read through reflection, as GetProcessosComIntegracao does
            /// with its attribute. Nenhum is 0, so it is also what an uninitialised field holds.
            /// </summary>
            [Description("Nenhum"), DefaultValue("N")] Nenhum = 0, // Valor padrão
            /// <summary>
            /// The letter in DefaultValue must stay unique among members, or two states would share
            /// one code.
            /// </summary>
            [Description("Desativado"), DefaultValue("D")] Desativado = 1,
            [Description("Ativo"), DefaultValue("A")] Ativo = 2
        }
    }
}
