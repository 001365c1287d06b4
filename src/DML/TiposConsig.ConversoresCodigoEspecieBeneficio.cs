/*
 * Translates enumeration values into integer codes, short text codes and display labels, and
 * translates codes back into enumeration values, through static overloads of the partial
 * TiposConsig class. Most conversions come as two overloads with the same name, one per direction.
 * Each chained converter starts from a fallback value and replaces it on the first equality match.
 * None of these chained converters can throw, because they only compare ints, enums or strings
 * with ==. Any input outside the listed cases yields the fallback, so a round trip from code to
 * enum and back is exact only for the listed values. The simulation-type pair instead delegates to
 * extension methods from IXTEREN.Util.Tipos, and only its text-to-enum direction catches
 * exceptions.
 */
namespace IXTEREN.Consig.DML
{
    using IXTEREN.Util.Tipos;

    public static partial class TiposConsig
    {
        #region Tipo Produto

        /// <summary>
        /// Produces a Portuguese display label for a product type; there is no reverse overload, so
        /// these labels are output only and are not parsed back anywhere in this class.
        /// </summary>
        public static string ConverterDescricaoTipoProduto(TipoProduto pTipo)
        {
            // The empty string is what the caller receives for any TipoProduto value not tested
            // below, so a blank label means an unmapped product type rather than an error.
            var T = string.Empty;

            // Enum values are compared one by one, and the first equal branch wins. Adding a new
            // TipoProduto member without a branch here silently yields the empty label.
            if (pTipo == TipoProduto.EmprestimoConsignado)
            {
                T = "Empréstimo Consignado";
            }
            else if (pTipo == TipoProduto.CartaoConsignado)
            {
                T = "Cartão Consignado";
            }
            else if (pTipo == TipoProduto.FGTS)
            {
                T = "FGTS";
            }
            else if (pTipo == TipoProduto.CreditoPessoal)
            {
                T = "Crédito Pessoal";
            }
            else if (pTipo == TipoProduto.Portabilidade)
            {
                T = "Portabilidade";
            }
            else if (pTipo == TipoProduto.ClubeBeneficios)
            {
                T = "Clube de Benefícios";
            }
            else if (pTipo == TipoProduto.CLT)
            {
                T = "CLT";
            }

            return T;
        }

        #endregion

        #region [Tipo Calculo Operação]

        /// <summary>
        /// Maps a stored integer to the calculation mode; only 1 through 4 are meaningful, and 0,
        /// negatives and values from 5 upward all fall through to NaoDefinido.
        /// </summary>
        public static TipoCalculoOperacao ConverterTipoCalculoOperacao(int pTipo)
        {
            // NaoDefinido is the result whenever no branch below matches, for example pTipo = 7
            // returns NaoDefinido.
            var T = TipoCalculoOperacao.NaoDefinido;
            // The numbering 1 to 4 here must stay aligned with the reverse overload below, or
            // values written with one would be read back as a different mode.
            if (pTipo == 1)
            {
                T = TipoCalculoOperacao.Taxa_E_VlrSol_OU_VlrParc;
            }
            else if (pTipo == 2)
            {
                T = TipoCalculoOperacao.VlrSol_E_VlrParc;
            }
            else if (pTipo == 3)
            {
                T = TipoCalculoOperacao.VlrSol_E_Taxa;
            }
            else if (pTipo == 4)
            {
                T = TipoCalculoOperacao.VlrParc_E_Taxa;
            }
            return T;
        }

        /// <summary>
        /// Inverse of the integer overload above: the four defined modes map to 1 to 4, and
        /// NaoDefinido or any other value maps to 0. Since 0 is not accepted on the way in, 7 goes
        /// to NaoDefinido and then to 0, not back to 7.
        /// </summary>
        public static int ConverterTipoCalculoOperacao(TipoCalculoOperacao pTipo)
        {
            // Zero serves as the code for any mode without a branch, and the int-to-enum overload
            // turns 0 back into NaoDefinido.
            var T = 0;
            if (pTipo == TipoCalculoOperacao.Taxa_E_VlrSol_OU_VlrParc)
            {
                T = 1;
            }
            else if (pTipo == TipoCalculoOperacao.VlrSol_E_VlrParc)
            {
                T = 2;
            }
            else if (pTipo == TipoCalculoOperacao.VlrSol_E_Taxa)
            {
                T = 3;
            }
            else if (pTipo == TipoCalculoOperacao.VlrParc_E_Taxa)
            {
                T = 4;
            }
            return T;
        }

        #endregion

        #region [Código Movimento]

        /// <summary>
        /// Only code 1 is recognized, mapping to RecalculoDePortabilidade; every other integer,
        /// including 0, becomes NaoDefinido.
        /// </summary>
        public static TipoMovimentoHistoricoProposta ConverterTipoMovimentoHistoricoProposta(int pCodigoMovimento)
        {
            // NaoDefinido stays as the result unless the single branch below matches.
            var T = TipoMovimentoHistoricoProposta.NaoDefinido;
            if (pCodigoMovimento == 1)
            {
                T = TipoMovimentoHistoricoProposta.RecalculoDePortabilidade;
            }
            return T;
        }

        /// <summary>
        /// Reverse of the movement conversion: RecalculoDePortabilidade gives 1, and every other
        /// enum value, NaoDefinido included, gives 0, which the int overload reads back as
        /// NaoDefinido.
        /// </summary>
        public static int ConverterTipoMovimentoHistoricoProposta(TipoMovimentoHistoricoProposta pCodigoMovimento)
        {
            var T = 0;
            if (pCodigoMovimento == TipoMovimentoHistoricoProposta.RecalculoDePortabilidade)
            {
                T = 1;
            }
            return T;
        }

        #endregion

        #region [Calculo Simulação]

        /// <summary>
        /// Parses a text into the simulation calculation type by delegating to the
        /// GetEnumValueFromDefaultValue extension, and turns any exception from that lookup into
        /// the LanlaLor value.
        /// </summary>
        public static TipoCalculoSimulacao ConverterTipoCalculoSimulacao(string pTipoCalculo)
        {
            try
            {
                // The generic argument fixes which enumeration the extension resolves against, so
                // this call and the ToDefaultValue call in the reverse overload work on the same
                // type.
                return pTipoCalculo.GetEnumValueFromDefaultValue<TipoCalculoSimulacao>();
            }
            catch
            {
                // Any exception from the lookup ends here. An unrecognized or failed text is
                // therefore indistinguishable from a genuine LanlaLor, and callers that must
                // reject bad input have to check it before calling.
                return TipoCalculoSimulacao.LanlaLor;
            }
        }

        /// <summary>
        /// Produces the text form of a simulation calculation type through the ToDefaultValue
        /// extension. There is no try block here, so any exception from that extension reaches the
        /// caller, unlike the text-to-enum overload above.
        /// </summary>
        public static string ConverterTipoCalculoSimulacao(TipoCalculoSimulacao pTipoCalculo)
        {
            // Whatever text this returns is what the string overload above expects to receive when
            // reading the value back.
            return pTipoCalculo.ToDefaultValue();
        }

        #endregion

        #region [Tipo IOC]

        /// <summary>
        /// Only the integer 1 selects Decreto2219; 0 and every other integer, including negatives
        /// and values such as 5, give Isento.
        /// </summary>
        public static TipoIOC ConverterTipoIOC(int pTipoIOC)
        {
            // Isento is the starting value, so the explicit 0 branch below leaves the result
            // unchanged, and unmatched integers also end as Isento.
            var T = TipoIOC.Isento;
            if (pTipoIOC == 0)
            {
                T = TipoIOC.Isento;
            }
            else if (pTipoIOC == 1)
            {
                T = TipoIOC.Decreto2219;
            }
            return T;
        }

        /// <summary>
        /// Reverse of the IOC conversion: Decreto2219 gives 1, and Isento gives 0. Any other enum
        /// value keeps the initial 0, so it reads back as Isento.
        /// </summary>
        public static int ConverterTipoIOC(TipoIOC pTipoIOC)
        {
            // Zero is both the code for Isento and the result for unmatched values, so 0 alone
            // cannot tell these two cases apart.
            var T = 0;
            if (pTipoIOC == TipoIOC.Isento)
            {
                T = 0;
            }
            else if (pTipoIOC == TipoIOC.Decreto2219)
            {
                T = 1;
            }
            return T;
        }

        #endregion

        #region [Tipo Integração Função Transfer]

        /// <summary>
        /// Reads a one-letter integration code: "M" selects Margem, and anything else becomes
        /// Transfer, including "T", lowercase "m", an empty string and null.
        /// </summary>
        public static TipoIntegracaoFuncaoTransfer ConverterTipoIntegracaoFuncaoTransfer(string pTipoIntegracaoFuncaoTransfer)
        {
            // Transfer doubles as the fallback, so an unexpected code is never reported and is
            // treated as Transfer.
            var T = TipoIntegracaoFuncaoTransfer.Transfer;
            // C# string == compares ordinally and case-sensitively and returns false for null, so
            // only the exact uppercase letters match and a null input cannot throw here.
            if (pTipoIntegracaoFuncaoTransfer == "T")
            {
                T = TipoIntegracaoFuncaoTransfer.Transfer;
            }
            else if (pTipoIntegracaoFuncaoTransfer == "M")
            {
                T = TipoIntegracaoFuncaoTransfer.Margem;
            }
            return T;
        }

        /// <summary>
        /// Writes the one-letter code read by the overload above: Margem gives "M", and Transfer or
        /// any other enum value gives "T".
        /// </summary>
        public static string ConverterTipoIntegracaoFuncaoTransfer(TipoIntegracaoFuncaoTransfer pTipoIntegracaoFuncaoTransfer)
        {
            // "T" is the initial result, so an enum value without a branch is written as
            // Transfer's code.
            var T = "T";
            if (pTipoIntegracaoFuncaoTransfer == TipoIntegracaoFuncaoTransfer.Transfer)
            {
                T = "T";
            }
            else if (pTipoIntegracaoFuncaoTransfer == TipoIntegracaoFuncaoTransfer.Margem)
            {
                T = "M";
            }
            return T;
        }

        #endregion

        #region [BPOSituacaoAverbacao]

        /// <summary>
        /// Recognizes only 0, as Averbado; every other integer, such as 1 or 5, becomes
        /// Nao_Definido.
        /// </summary>
        public static BPOSituacaoAverbacao ConverterBPOSituacaoAverbacao(int pSitAverbacao)
        {
            // Nao_Definido remains the result for any code other than 0.
            var T = BPOSituacaoAverbacao.Nao_Definido;
            if (pSitAverbacao == 0)
                T = BPOSituacaoAverbacao.Averbado;
            return T;
        }

        /// <summary>
        /// Encodes Averbado as 0 and every other value, Nao_Definido included, as 1. Unlike the
        /// other pairs in this class, the undefined case here is written as 1 rather than 0. A
        /// round trip therefore gives 1 to Nao_Definido to 1, while 5 also ends as 1.
        /// </summary>
        public static int ConverterBPOSituacaoAverbacao(BPOSituacaoAverbacao pSitAverbacao)
        {
            // Starting from 1 means any enum value other than Averbado is written as 1, which the
            // reverse overload reads as Nao_Definido.
            var T = 1;
            if (pSitAverbacao == BPOSituacaoAverbacao.Averbado)
                T = 0;
            return T;
        }

        #endregion

        #region [EspecieBeneficio]

        /// <summary>
        /// Writes a benefit species as its three-digit zero-padded code, with the digits taken from
        /// the member name. For example, Especie001 gives "001" and Especie099 gives "099".
        /// </summary>
        public static string ConverterEspecieBeneficio(EspecieBeneficio pEspecieBeneficio)
        {
            // The "000" fallback covers NaoDefinido and any member without a branch, and the
            // string overload below turns "000" back into NaoDefinido.
            var T = "000";
           
            // The chain checks members in ascending code order, and the first equal one wins.
            // Numbers with no member in this list, such as 014 or 035, cannot be produced. A new
            // enum member needs its own branch here and in the reverse overload, or it is written
            // as "000".
            if (pEspecieBeneficio == EspecieBeneficio.Especie001)
                T = "001";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie002)
                T = "002";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie003)
                T = "003";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie004)
                T = "004";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie005)
                T = "005";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie006)
                T = "006";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie007)
                T = "007";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie008)
                T = "008";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie009)
                T = "009";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie010)
                T = "010";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie011)
                T = "011";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie012)
                T = "012";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie013)
                T = "013";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie015)
                T = "015";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie020)
                T = "020";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie021)
                T = "021";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie022)
                T = "022";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie023)
                T = "023";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie024)
                T = "024";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie025)
                T = "025";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie026)
                T = "026";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie027)
                T = "027";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie028)
                T = "028";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie029)
                T = "029";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie030)
                T = "030";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie031)
                T = "031";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie032)
                T = "032";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie033)
                T = "033";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie034)
                T = "034";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie036)
                T = "036";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie037)
                T = "037";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie038)
                T = "038";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie040)
                T = "040";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie041)
                T = "041";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie042)
                T = "042";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie043)
                T = "043";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie044)
                T = "044";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie045)
                T = "045";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie046)
                T = "046";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie047)
                T = "047";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie048)
                T = "048";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie049)
                T = "049";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie051)
                T = "051";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie052)
                T = "052";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie055)
                T = "055";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie056)
                T = "056";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie057)
                T = "057";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie058)
                T = "058";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie059)
                T = "059";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie068)
                T = "068";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie072)
                T = "072";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie076)
                T = "076";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie078)
                T = "078";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie079)
                T = "079";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie080)
                T = "080";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie081)
                T = "081";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie082)
                T = "082";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie083)
                T = "083";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie084)
                T = "084";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie085)
                T = "085";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie086)
                T = "086";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie087)
                T = "087";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie088)
                T = "088";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie092)
                T = "092";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie093)
                T = "093";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie094)
                T = "094";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie095)
                T = "095";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie096)
                T = "096";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie097)
                T = "097";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie098)
                T = "098";
            else if (pEspecieBeneficio == EspecieBeneficio.Especie099)
                T = "099";

           // At this point T holds either the three-digit code of the first matching member or the
           // initial "000".
           return T;
        }

        /// <summary>
        /// Parses a three-digit code back into a benefit species by exact string equality. Padding
        /// and whitespace matter: "1", "01", " 001" and "001 " all give NaoDefinido, and only "001"
        /// gives Especie001.
        /// </summary>
        public static EspecieBeneficio ConverterEspecieBeneficio(string pEspecieBeneficio)
        {
            // NaoDefinido is returned for null, empty, "000" and any code without a branch below,
            // so an unparsable code is not distinguished from an unset one.
            var T = EspecieBeneficio.NaoDefinido;

            // Each string literal here must match the literal in the enum-to-string overload above
            // for the same member, so that a listed species survives a round trip unchanged.
            if (pEspecieBeneficio == "001")
                T = EspecieBeneficio.Especie001;
            else if (pEspecieBeneficio == "002")
                T = EspecieBeneficio.Especie002;
            else if (pEspecieBeneficio == "003")
                T = EspecieBeneficio.Especie003;
            else if (pEspecieBeneficio == "004")
                T = EspecieBeneficio.Especie004;
            else if (pEspecieBeneficio == "005")
                T = EspecieBeneficio.Especie005;
            else if (pEspecieBeneficio == "006")
                T = EspecieBeneficio.Especie006;
            else if (pEspecieBeneficio == "007")
                T = EspecieBeneficio.Especie007;
            else if (pEspecieBeneficio == "008")
                T = EspecieBeneficio.Especie008;
            else if (pEspecieBeneficio == "009")
                T = EspecieBeneficio.Especie009;
            else if (pEspecieBeneficio == "010")
                T = EspecieBeneficio.Especie010;
            else if (pEspecieBeneficio == "011")
                T = EspecieBeneficio.Especie011;
            else if (pEspecieBeneficio == "012")
                T = EspecieBeneficio.Especie012;
            else if (pEspecieBeneficio == "013")
                T = EspecieBeneficio.Especie013;
            else if (pEspecieBeneficio == "015")
                T = EspecieBeneficio.Especie015;
            else if (pEspecieBeneficio == "020")
                T = EspecieBeneficio.Especie020;
            else if (pEspecieBeneficio == "021")
                T = EspecieBeneficio.Especie021;
            else if (pEspecieBeneficio == "022")
                T = EspecieBeneficio.Especie022;
            else if (pEspecieBeneficio == "023")
                T = EspecieBeneficio.Especie023;
            else if (pEspecieBeneficio == "024")
                T = EspecieBeneficio.Especie024;
            else if (pEspecieBeneficio == "025")
                T = EspecieBeneficio.Especie025;
            else if (pEspecieBeneficio == "026")
                T = EspecieBeneficio.Especie026;
            else if (pEspecieBeneficio == "027")
                T = EspecieBeneficio.Especie027;
            else if (pEspecieBeneficio == "028")
                T = EspecieBeneficio.Especie028;
            else if (pEspecieBeneficio == "029")
                T = EspecieBeneficio.Especie029;
            else if (pEspecieBeneficio == "030")
                T = EspecieBeneficio.Especie030;
            else if (pEspecieBeneficio == "031")
                T = EspecieBeneficio.Especie031;
            else if (pEspecieBeneficio == "032")
                T = EspecieBeneficio.Especie032;
            else if (pEspecieBeneficio == "033")
                T = EspecieBeneficio.Especie033;
            else if (pEspecieBeneficio == "034")
                T = EspecieBeneficio.Especie034;
            else if (pEspecieBeneficio == "036")
                T = EspecieBeneficio.Especie036;
            else if (pEspecieBeneficio == "037")
                T = EspecieBeneficio.Especie037;
            else if (pEspecieBeneficio == "038")
                T = EspecieBeneficio.Especie038;
            else if (pEspecieBeneficio == "040")
                T = EspecieBeneficio.Especie040;
            else if (pEspecieBeneficio == "041")
                T = EspecieBeneficio.Especie041;
            else if (pEspecieBeneficio == "042")
                T = EspecieBeneficio.Especie042;
            else if (pEspecieBeneficio == "043")
                T = EspecieBeneficio.Especie043;
            else if (pEspecieBeneficio == "044")
                T = EspecieBeneficio.Especie044;
            else if (pEspecieBeneficio == "045")
                T = EspecieBeneficio.Especie045;
            else if (pEspecieBeneficio == "046")
                T = EspecieBeneficio.Especie046;
            else if (pEspecieBeneficio == "047")
                T = EspecieBeneficio.Especie047;
            else if (pEspecieBeneficio == "048")
                T = EspecieBeneficio.Especie048;
            else if (pEspecieBeneficio == "049")
                T = EspecieBeneficio.Especie049;
            else if (pEspecieBeneficio == "051")
                T = EspecieBeneficio.Especie051;
            else if (pEspecieBeneficio == "052")
                T = EspecieBeneficio.Especie052;
            else if (pEspecieBeneficio == "055")
                T = EspecieBeneficio.Especie055;
            else if (pEspecieBeneficio == "056")
                T = EspecieBeneficio.Especie056;
            else if (pEspecieBeneficio == "057")
                T = EspecieBeneficio.Especie057;
            else if (pEspecieBeneficio == "058")
                T = EspecieBeneficio.Especie058;
            else if (pEspecieBeneficio == "059")
                T = EspecieBeneficio.Especie059;
            else if (pEspecieBeneficio == "068")
                T = EspecieBeneficio.Especie068;
            else if (pEspecieBeneficio == "072")
                T = EspecieBeneficio.Especie072;
            else if (pEspecieBeneficio == "076")
                T = EspecieBeneficio.Especie076;
            else if (pEspecieBeneficio == "078")
                T = EspecieBeneficio.Especie078;
            else if (pEspecieBeneficio == "079")
                T = EspecieBeneficio.Especie079;
            else if (pEspecieBeneficio == "080")
                T = EspecieBeneficio.Especie080;
            else if (pEspecieBeneficio == "081")
                T = EspecieBeneficio.Especie081;
            else if (pEspecieBeneficio == "082")
                T = EspecieBeneficio.Especie082;
            else if (pEspecieBeneficio == "083")
                T = EspecieBeneficio.Especie083;
            else if (pEspecieBeneficio == "084")
                T = EspecieBeneficio.Especie084;
            else if (pEspecieBeneficio == "085")
                T = EspecieBeneficio.Especie085;
            else if (pEspecieBeneficio == "086")
                T = EspecieBeneficio.Especie086;
            else if (pEspecieBeneficio == "087")
                T = EspecieBeneficio.Especie087;
            else if (pEspecieBeneficio == "088")
                T = EspecieBeneficio.Especie088;
            else if (pEspecieBeneficio == "092")
                T = EspecieBeneficio.Especie092;
            else if (pEspecieBeneficio == "093")
                T = EspecieBeneficio.Especie093;
            else if (pEspecieBeneficio == "094")
                T = EspecieBeneficio.Especie094;
            else if (pEspecieBeneficio == "095")
                T = EspecieBeneficio.Especie095;
            else if (pEspecieBeneficio == "096")
                T = EspecieBeneficio.Especie096;
            else if (pEspecieBeneficio == "097")
                T = EspecieBeneficio.Especie097;
            else if (pEspecieBeneficio == "098")
                T = EspecieBeneficio.Especie098;
            else if (pEspecieBeneficio == "099")
                T = EspecieBeneficio.Especie099;

            // T holds either the first member whose code matched exactly or NaoDefinido. No input
            // reaching this point can have thrown, since only string equality was used.
            return T;
        }

        #endregion

    }
}
