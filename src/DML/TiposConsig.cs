/*
 * Converts between the TiposConsig enums (plus TipoTelefone and TipoOperadora) and the short
 * codes, integers and display texts that stand for them, mostly as overload pairs, one per
 * direction, with a third method for display text in some cases. Nearly all of them are
 * hand-written if/else or switch chains, so any input that matches no branch falls back to a fixed
 * default, and that default differs from method to method. Two lookups work differently: one reads
 * a custom attribute on each enum field by reflection, and one matches against a dictionary built
 * from extension methods. The account-description method also reads a global client setting, so
 * its output can vary between runs.
 */
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util.Tipos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXTEREN.Consig.DML
{
    public static partial class TiposConsig
    {
        /// <summary>
        /// Finds the EspecieBeneficio member whose EspecieBeneficioINSS_QiTechAttribute has a
        /// Descricao equal to pQiTechDescription. pEnumTipo must be the EspecieBeneficio type
        /// itself, because each of its values is cast to EspecieBeneficio and its field is then
        /// fetched by name. Returns NaoDefinido when nothing matches, and also when
        /// pQiTechDescription is null.
        /// </summary>
        public static TiposConsig.EspecieBeneficio GetEspecieBeneficioEnumByQiTechValue(string pQiTechDescription, Type pEnumTipo)
        {
            // Enum.GetValues returns the members sorted by numeric value, so if two members carry
            // the same description, the one with the lower value is returned.
            var values = Enum.GetValues(pEnumTipo);

            foreach (TiposConsig.EspecieBeneficio enumItem in values)
            {
                // ToString gives the member's name, and that name is how the FieldInfo holding the
                // attribute is reached; the attribute sits on the field, not on the boxed value.
                var memInfo = pEnumTipo.GetField(enumItem.ToString());

                // Inherited attributes are not searched, and only the first attribute in the
                // returned array is compared below.
                var attr = (TiposConsig.EspecieBeneficioINSS_QiTechAttribute[])memInfo.GetCustomAttributes(typeof(TiposConsig.EspecieBeneficioINSS_QiTechAttribute), false);

                // The Length check skips members that carry no attribute. string.Equals is ordinal
                // and case-sensitive here, so a Descricao of "ABC" does not match "abc", and extra
                // spaces also prevent a match.
                if (attr.Length > 0 && attr[0].Descricao.Equals(pQiTechDescription))
                {
                    return enumItem;
                }
            }

            return TiposConsig.EspecieBeneficio.NaoDefinido;
        }

        /// <summary>
        /// Maps the one-letter formalization code: "F" gives Fisica and "D" gives Digital. The
        /// comparison is exact, so lowercase "f", null or any other text yields NaoDefinido.
        /// </summary>
        public static TiposConsig.TipoFormalizacao ConverterTipoFormalizacao(string pTipo)
        {
            TiposConsig.TipoFormalizacao aRetorno = TiposConsig.TipoFormalizacao.NaoDefinido;

            if (pTipo == "F")
            {
                aRetorno = TiposConsig.TipoFormalizacao.Fisica;
            }
            else if (pTipo == "D")
            {
                aRetorno = TiposConsig.TipoFormalizacao.Digital;
            }

            return aRetorno;
        }

        /// <summary>
        /// Inverse of the string overload: Fisica gives "F" and Digital gives "D". NaoDefinido or
        /// any other value gives an empty string, which the string overload turns back into
        /// NaoDefinido.
        /// </summary>
        public static string ConverterTipoFormalizacao(TiposConsig.TipoFormalizacao pEnum)
        {
            string aRetorno = String.Empty;

            if (pEnum == TiposConsig.TipoFormalizacao.Fisica)
            {
                aRetorno = "F";
            }
            else if (pEnum == TiposConsig.TipoFormalizacao.Digital)
            {
                aRetorno = "D";
            }

            return aRetorno;
        }

        /// <summary>
        /// Maps the delivery-channel code "SMS" to SMS and "WHATS" to WhatsApp. The codes must
        /// match exactly, including case; anything else, null included, returns NaoDefinido.
        /// </summary>
        public static TiposConsig.TipoEnvioFormalizacao ConverterTipoEnvioFormalizacao(string pTipo)
        {
            TiposConsig.TipoEnvioFormalizacao aRetorno = TiposConsig.TipoEnvioFormalizacao.NaoDefinido;

            if (pTipo == "SMS")
            {
                aRetorno = TiposConsig.TipoEnvioFormalizacao.SMS;
            }
            else if (pTipo == "WHATS")
            {
                aRetorno = TiposConsig.TipoEnvioFormalizacao.WhatsApp;
            }

            return aRetorno;
        }

        /// <summary>
        /// Writes "WHATS" for WhatsApp rather than the member name, which is what the string
        /// overload expects, so the two round-trip. Unmapped values give an empty string.
        /// </summary>
        public static string ConverterTipoEnvioFormalizacao(TiposConsig.TipoEnvioFormalizacao pEnum)
        {
            string aRetorno = String.Empty;

            if (pEnum == TiposConsig.TipoEnvioFormalizacao.SMS)
            {
                aRetorno = "SMS";
            }
            else if (pEnum == TiposConsig.TipoEnvioFormalizacao.WhatsApp)
            {
                aRetorno = "WHATS";
            }

            return aRetorno;
        }

        /// <summary>
        /// Reads the averbação flag: "S" gives Averbado, "C" gives Cancelado and "R" gives
        /// Registrado. An explicit "N" and any unrecognised or null input all land on Nao_Definido,
        /// so after conversion they can no longer be told apart.
        /// </summary>
        public static TiposConsig.SituacaoAverbacao ConverterSituacaoAverbacao(string pAverbadoSN)
        {
            TiposConsig.SituacaoAverbacao aRetorno = TiposConsig.SituacaoAverbacao.Nao_Definido;

            if (pAverbadoSN == "S")
            {
                aRetorno = TiposConsig.SituacaoAverbacao.Averbado;
            }
            else if (pAverbadoSN == "N")
            {
                // Assigns the same value the variable already holds from its initialisation; "N"
                // has no member of its own.
                aRetorno = TiposConsig.SituacaoAverbacao.Nao_Definido;
            }
            else if (pAverbadoSN == "C")
            {
                aRetorno = TiposConsig.SituacaoAverbacao.Cancelado;
            }
            else if (pAverbadoSN == "R")
            {
                aRetorno = TiposConsig.SituacaoAverbacao.Registrado;
            }

            return aRetorno;
        }

        /// <summary>
        /// Nao_Definido is written back as "N", so an unknown code passed through both overloads
        /// comes out as "N"; for example, "X" becomes Nao_Definido and then "N". Values outside the
        /// four members give an empty string.
        /// </summary>
        public static string ConverterSituacaoAverbacao(TiposConsig.SituacaoAverbacao pEnum)
        {
            string aRetorno = String.Empty;

            if (pEnum == TiposConsig.SituacaoAverbacao.Nao_Definido)
            {
                aRetorno = "N";
            }
            else if (pEnum == TiposConsig.SituacaoAverbacao.Averbado)
            {
                aRetorno = "S";
            }
            else if (pEnum == TiposConsig.SituacaoAverbacao.Cancelado)
            {
                aRetorno = "C";
            }
            else if (pEnum == TiposConsig.SituacaoAverbacao.Registrado)
            {
                aRetorno = "R";
            }


            return aRetorno;
        }

        /// <summary>
        /// "R" maps to Recusa and "P" to Pendencia; any other input, null included, gives
        /// NaoDefinido.
        /// </summary>
        public static TiposConsig.TipoMotivo ConverterTipoMotivo(string pTipo)
        {
            TiposConsig.TipoMotivo aRetorno = TiposConsig.TipoMotivo.NaoDefinido;

            if (pTipo == "R")
            {
                aRetorno = TiposConsig.TipoMotivo.Recusa;
            }
            else if (pTipo == "P")
            {
                aRetorno = TiposConsig.TipoMotivo.Pendencia;
            }

            return aRetorno;
        }

        /// <summary>
        /// Reverse of the string overload; NaoDefinido and unlisted values yield an empty string.
        /// </summary>
        public static string ConverterTipoMotivo(TiposConsig.TipoMotivo pEnum)
        {
            string aRetorno = String.Empty;

            if (pEnum == TiposConsig.TipoMotivo.Recusa)
            {
                aRetorno = "R";
            }
            else if (pEnum == TiposConsig.TipoMotivo.Pendencia)
            {
                aRetorno = "P";
            }

            return aRetorno;
        }

        /// <summary>
        /// "C" gives Consignado and "R" gives Retencao. The same letter "R" means Recusa in
        /// ConverterTipoMotivo, so the code alone does not identify its enum and the caller must
        /// pick the right converter. Any other input gives NaoDefinido.
        /// </summary>
        public static TiposConsig.TipoBloqueioProposta ConverterTipoBloqueioProposta(string pTipo)
        {
            TiposConsig.TipoBloqueioProposta aRetorno = TiposConsig.TipoBloqueioProposta.NaoDefinido;

            if (pTipo == "C")
            {
                aRetorno = TiposConsig.TipoBloqueioProposta.Consignado;
            }
            else if (pTipo == "R")
            {
                aRetorno = TiposConsig.TipoBloqueioProposta.Retencao;
            }

            return aRetorno;
        }

        /// <summary>
        /// Reverse mapping; NaoDefinido and other values give an empty string.
        /// </summary>
        public static string ConverterTipoBloqueioProposta(TiposConsig.TipoBloqueioProposta pEnum)
        {
            string aRetorno = String.Empty;

            if (pEnum == TiposConsig.TipoBloqueioProposta.Consignado)
            {
                aRetorno = "C";
            }
            else if (pEnum == TiposConsig.TipoBloqueioProposta.Retencao)
            {
                aRetorno = "R";
            }

            return aRetorno;
        }

        /// <summary>
        /// Unlike most converters here, the fallback is a concrete state: null, empty and
        /// unrecognised codes all become Ativo rather than an undefined member.
        /// </summary>
        public static TiposConsig.TipoSituacao ConverterTipoSituacao(string pTipo)
        {
            TiposConsig.TipoSituacao aRetorno = TiposConsig.TipoSituacao.Ativo;

            // Null and empty input return Ativo at this point. The comparisons below would leave
            // Ativo in place for them as well, because == against a literal is simply false for
            // null.
            if (string.IsNullOrEmpty(pTipo))
            {
                return aRetorno;
            }

            if (pTipo == "S")
            {
                aRetorno = TiposConsig.TipoSituacao.Ativo;
            }
            else if (pTipo == "N")
            {
                aRetorno = TiposConsig.TipoSituacao.Inativo;
            }
            else if (pTipo == "P")
            {
                aRetorno = TiposConsig.TipoSituacao.Pendente;
            }
            else if (pTipo == "T")
            {
                aRetorno = TiposConsig.TipoSituacao.Todos;
            }

            return aRetorno;
        }

        /// <summary>
        /// Switch form of the reverse mapping. A value with no case leaves the empty string, which
        /// the string overload then reads as Ativo.
        /// </summary>
        public static string ConverterTipoSituacao(TiposConsig.TipoSituacao pEnum)
        {
            string aRetorno = String.Empty;

            switch (pEnum)
            {
                case TiposConsig.TipoSituacao.Ativo:
                    aRetorno = "S";
                    break;

                case TiposConsig.TipoSituacao.Inativo:
                    aRetorno = "N";
                    break;

                case TiposConsig.TipoSituacao.Pendente:
                    aRetorno = "P";
                    break;

                case TiposConsig.TipoSituacao.Todos:
                    aRetorno = "T";
                    break;
            }

            return aRetorno;
        }

        /// <summary>
        /// Maps the numeric address types 1, 2 and 3 to Residencial, Comercial and Cobranca. Zero,
        /// negative numbers and anything above 3 also give Residencial, so the result is never
        /// undefined.
        /// </summary>
        public static TiposConsig.TipoEndereco ConverterTipoEndereco(Int32 pTipoEndereco)
        {
            switch (pTipoEndereco)
            {
                case 1:
                    return TiposConsig.TipoEndereco.Residencial;
                case 2:
                    return TiposConsig.TipoEndereco.Comercial;
                case 3:
                    return TiposConsig.TipoEndereco.Cobranca;
                default:
                    return TiposConsig.TipoEndereco.Residencial;
            }
        }

        /// <summary>
        /// Inverse of the integer overload. The default case returns 1, so an out-of-range enum
        /// value comes back as Residencial after a round trip.
        /// </summary>
        public static Int32 ConverterTipoEndereco(TiposConsig.TipoEndereco pTipoEndereco)
        {
            switch (pTipoEndereco)
            {
                case TiposConsig.TipoEndereco.Residencial:
                    return 1;
                case TiposConsig.TipoEndereco.Comercial:
                    return 2;
                case TiposConsig.TipoEndereco.Cobranca:
                    return 3;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Produces the display text. The cedilla in "Cobrança" is required by
        /// ConverterTextoTipoEndereco(string) for the reverse lookup.
        /// </summary>
        public static String ConverterTextoTipoEndereco(TiposConsig.TipoEndereco pTipoEndereco)
        {
            switch (pTipoEndereco)
            {
                case TiposConsig.TipoEndereco.Residencial:
                    return "Residencial";
                case TiposConsig.TipoEndereco.Comercial:
                    return "Comercial";
                case TiposConsig.TipoEndereco.Cobranca:
                    return "Cobrança";
                default:
                    return "Residencial";
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the texts above. "Cobranca" without the cedilla,
        /// "residencial" in lowercase, or null all fall to the default, Residencial.
        /// </summary>
        public static TiposConsig.TipoEndereco ConverterTextoTipoEndereco(String pTipoEndereco)
        {
            switch (pTipoEndereco)
            {
                case "Residencial":
                    return TiposConsig.TipoEndereco.Residencial;
                case "Comercial":
                    return TiposConsig.TipoEndereco.Comercial;
                case "Cobrança":
                    return TiposConsig.TipoEndereco.Cobranca;
                default:
                    return TiposConsig.TipoEndereco.Residencial;
            }
        }

        /// <summary>
        /// Numeric phone types 1 to 5 map in order to Residencial, Comercial, Celular, Recado and
        /// Referencia; any other number gives Residencial.
        /// </summary>
        public static TipoTelefone ConverterTipoTelefone(Int32 pTipoTelefone)
        {
            switch (pTipoTelefone)
            {
                case 1:
                    return TipoTelefone.Residencial;
                case 2:
                    return TipoTelefone.Comercial;
                case 3:
                    return TipoTelefone.Celular;
                case 4:
                    return TipoTelefone.Recado;
                case 5:
                    return TipoTelefone.Referencia;
                default:
                    return TipoTelefone.Residencial;
            }
        }

        /// <summary>
        /// Unlike the address converter, the default here is 0, not 1. Passing that 0 back to the
        /// integer overload still yields Residencial; for example, an undefined value 9 cast to
        /// TipoTelefone gives 0 and then Residencial.
        /// </summary>
        public static Int32 ConverterTipoTelefone(TipoTelefone pTipoTelefone)
        {
            switch (pTipoTelefone)
            {
                case TipoTelefone.Residencial:
                    return 1;
                case TipoTelefone.Comercial:
                    return 2;
                case TipoTelefone.Celular:
                    return 3;
                case TipoTelefone.Recado:
                    return 4;
                case TipoTelefone.Referencia:
                    return 5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Display texts for the phone types. "Referência" carries an accent that the string
        /// overload matches exactly.
        /// </summary>
        public static String ConverterTextoTipoTelefone(TipoTelefone pTipoTelefone)
        {
            switch (pTipoTelefone)
            {
                case TipoTelefone.Residencial:
                    return "Residencial";
                case TipoTelefone.Comercial:
                    return "Comercial";
                case TipoTelefone.Celular:
                    return "Celular";
                case TipoTelefone.Recado:
                    return "Recado";
                case TipoTelefone.Referencia:
                    return "Referência";
                default:
                    return "Residencial";
            }
        }

        /// <summary>
        /// Exact match on the texts from the overload above. Unmatched input, including the
        /// unaccented "Referencia" and null, yields Residencial.
        /// </summary>
        public static TipoTelefone ConverterTextoTipoTelefone(String pTipoTelefone)
        {
            switch (pTipoTelefone)
            {
                case "Residencial":
                    return TipoTelefone.Residencial;
                case "Comercial":
                    return TipoTelefone.Comercial;
                case "Celular":
                    return TipoTelefone.Celular;
                case "Recado":
                    return TipoTelefone.Recado;
                case "Referência":
                    return TipoTelefone.Referencia;
                default:
                    return TipoTelefone.Residencial;
            }
        }

        /// <summary>
        /// Codes 1 to 5 select the five named operator members in the order of the cases. Every
        /// other number, 0 included, gives Outros, which makes Outros the catch-all on read.
        /// </summary>
        public static TipoOperadora ConverterTipoOperadora(Int32 pTipoOperadora)
        {
            switch (pTipoOperadora)
            {
                case 1:
                    return TipoOperadora.Claro;
                case 2:
                    return TipoOperadora.Vivo;
                case 3:
                    return TipoOperadora.Tim;
                case 4:
                    return TipoOperadora.Oi;
                case 5:
                    return TipoOperadora.Nextel;
                default:
                    return TipoOperadora.Outros;
            }
        }

        /// <summary>
        /// Outros has no case of its own and falls to the default 0. The integer overload maps 0
        /// back to Outros, so Outros round-trips through 0.
        /// </summary>
        public static Int32 ConverterTipoOperadora(TipoOperadora pTipoOperadora)
        {
            switch (pTipoOperadora)
            {
                case TipoOperadora.Claro:
                    return 1;
                case TipoOperadora.Vivo:
                    return 2;
                case TipoOperadora.Tim:
                    return 3;
                case TipoOperadora.Oi:
                    return 4;
                case TipoOperadora.Nextel:
                    return 5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The display text matches the member name in every case except Tim, whose text is written
        /// in capitals as "TIM"; the string overload depends on that exact spelling.
        /// </summary>
        public static String ConverterTextoTipoOperadora(TipoOperadora pTipoOperadora)
        {
            switch (pTipoOperadora)
            {
                case TipoOperadora.Claro:
                    return "Claro";
                case TipoOperadora.Vivo:
                    return "Vivo";
                case TipoOperadora.Tim:
                    return "TIM";
                case TipoOperadora.Oi:
                    return "Oi";
                case TipoOperadora.Nextel:
                    return "Nextel";
                default:
                    return "Outros";
            }
        }

        /// <summary>
        /// Case-sensitive: the text must match the output of the overload above exactly, so "Tim"
        /// in mixed case, or null, returns Outros.
        /// </summary>
        public static TipoOperadora ConverterTextoTipoOperadora(String pTipoOperadora)
        {
            switch (pTipoOperadora)
            {
                case "Claro":
                    return TipoOperadora.Claro;
                case "Vivo":
                    return TipoOperadora.Vivo;
                case "TIM":
                    return TipoOperadora.Tim;
                case "Oi":
                    return TipoOperadora.Oi;
                case "Nextel":
                    return TipoOperadora.Nextel;
                default:
                    return TipoOperadora.Outros;
            }
        }

        /// <summary>
        /// Null or empty input returns Masculino, and so does any text that contains none of the
        /// three letters.
        /// </summary>
        public static TiposConsig.Sexo ConverterSexo(string pSexo)
        {
            TiposConsig.Sexo aRetorno = TiposConsig.Sexo.Masculino;

            if (string.IsNullOrEmpty(pSexo))
            {
                return aRetorno;
            }

            // Contains looks for the letter anywhere in the string and is ordinal and
            // case-sensitive, so the order of the tests settles conflicts. "F" gives Feminino, but
            // "MF" gives Masculino because "M" is tested first. Lowercase "f" matches nothing and
            // gives Masculino.
            if (pSexo.Contains("M"))
            {
                aRetorno = TiposConsig.Sexo.Masculino;
            }
            else if (pSexo.Contains("F"))
            {
                aRetorno = TiposConsig.Sexo.Feminino;
            }
            else if (pSexo.Contains("N"))
            {
                aRetorno = TiposConsig.Sexo.NaoDefinido;
            }

            return aRetorno;
        }

        /// <summary>
        /// Reverse mapping to the single letters; values outside the three members give an empty
        /// string.
        /// </summary>
        public static string ConverterSexo(TiposConsig.Sexo pSexo)
        {
            string aRetorno = string.Empty;

            if (pSexo == TiposConsig.Sexo.Masculino)
            {
                aRetorno = "M";
            }
            else if (pSexo == TiposConsig.Sexo.Feminino)
            {
                aRetorno = "F";
            }
            else if (pSexo == TiposConsig.Sexo.NaoDefinido)
            {
                aRetorno = "N";
            }

            return aRetorno;
        }

        /// <summary>
        /// Integer codes 1 to 6 map to Casado, Solteiro, Divorciado, Viuvo, Desquitado and
        /// Companheiro; any other number, including 0, gives Solteiro.
        /// </summary>
        public static TiposConsig.EstadoCivil ConverterEstadoCivil(int pEstadoCivil)
        {
            TiposConsig.EstadoCivil aRetorno = TiposConsig.EstadoCivil.Solteiro;

            if (pEstadoCivil == 1)
            {
                aRetorno = TiposConsig.EstadoCivil.Casado;
            }
            else if (pEstadoCivil == 2)
            {
                aRetorno = TiposConsig.EstadoCivil.Solteiro;
            }
            else if (pEstadoCivil == 3)
            {
                aRetorno = TiposConsig.EstadoCivil.Divorciado;
            }
            else if (pEstadoCivil == 4)
            {
                aRetorno = TiposConsig.EstadoCivil.Viuvo;
            }
            else if (pEstadoCivil == 5)
            {
                aRetorno = TiposConsig.EstadoCivil.Desquitado;
            }
            else if (pEstadoCivil == 6)
            {
                aRetorno = TiposConsig.EstadoCivil.Companheiro;
            }

            return aRetorno;
        }

        /// <summary>
        /// Values outside the six members return 0, which the integer overload reads back as
        /// Solteiro.
        /// </summary>
        public static int ConverterEstadoCivil(TiposConsig.EstadoCivil pEstadoCivil)
        {
            int aRetorno = 0;

            if (pEstadoCivil == TiposConsig.EstadoCivil.Casado)
            {
                aRetorno = 1;
            }
            else if (pEstadoCivil == TiposConsig.EstadoCivil.Solteiro)
            {
                aRetorno = 2;
            }
            else if (pEstadoCivil == TiposConsig.EstadoCivil.Divorciado)
            {
                aRetorno = 3;
            }
            else if (pEstadoCivil == TiposConsig.EstadoCivil.Viuvo)
            {
                aRetorno = 4;
            }
            else if (pEstadoCivil == TiposConsig.EstadoCivil.Desquitado)
            {
                aRetorno = 5;
            }
            else if (pEstadoCivil == TiposConsig.EstadoCivil.Companheiro)
            {
                aRetorno = 6;
            }

            return aRetorno;
        }

        /// <summary>
        /// Lowercasing comes first, so "CASADO" and "Casado" both match "casado". A null argument
        /// throws NullReferenceException at the ToLower call.
        /// </summary>
        public static TiposConsig.EstadoCivil ConverterEstadoCivil(string pEstadoCivil)
        {
            pEstadoCivil = pEstadoCivil.ToLower();

            switch (pEstadoCivil)
            {
                case "casado":
                    return TiposConsig.EstadoCivil.Casado;
                case "solteiro":
                    return TiposConsig.EstadoCivil.Solteiro;
                case "divorciado":
                    return TiposConsig.EstadoCivil.Divorciado;
                case "viuvo":
                    return TiposConsig.EstadoCivil.Viuvo;
                case "desquitado":
                    return TiposConsig.EstadoCivil.Desquitado;
                case "companheiro":
                    return TiposConsig.EstadoCivil.Companheiro;
                // Unmatched text, including accented forms such as "viúvo", returns Casado, not
                // the Solteiro that the integer overload uses as its fallback.
                default:
                    return TiposConsig.EstadoCivil.Casado;
            }
        }

        /// <summary>
        /// Codes 1 to 6 map to Propria, Alugada, De_Familiares, Da_Empresa, Financiada and Hotel.
        /// Outros has no code of its own and is the result for every other number.
        /// </summary>
        public static TiposConsig.TipoResidencia ConverterTipoResidencia(int pTipoResidencia)
        {
            TiposConsig.TipoResidencia aRetorno = TiposConsig.TipoResidencia.Outros;

            if (pTipoResidencia == 1)
            {
                aRetorno = TiposConsig.TipoResidencia.Propria;
            }
            else if (pTipoResidencia == 2)
            {
                aRetorno = TiposConsig.TipoResidencia.Alugada;
            }
            else if (pTipoResidencia == 3)
            {
                aRetorno = TiposConsig.TipoResidencia.De_Familiares;
            }
            else if (pTipoResidencia == 4)
            {
                aRetorno = TiposConsig.TipoResidencia.Da_Empresa;
            }
            else if (pTipoResidencia == 5)
            {
                aRetorno = TiposConsig.TipoResidencia.Financiada;
            }
            else if (pTipoResidencia == 6)
            {
                aRetorno = TiposConsig.TipoResidencia.Hotel;
            }

            return aRetorno;
        }

        /// <summary>
        /// Outros and any other unlisted value return 0, which the integer overload reads back as
        /// Outros.
        /// </summary>
        public static int ConverterTipoResidencia(TiposConsig.TipoResidencia pTipoResidencia)
        {
            int aRetorno = 0;

            if (pTipoResidencia == TiposConsig.TipoResidencia.Propria)
            {
                aRetorno = 1;
            }
            else if (pTipoResidencia == TiposConsig.TipoResidencia.Alugada)
            {
                aRetorno = 2;
            }
            else if (pTipoResidencia == TiposConsig.TipoResidencia.De_Familiares)
            {
                aRetorno = 3;
            }
            else if (pTipoResidencia == TiposConsig.TipoResidencia.Da_Empresa)
            {
                aRetorno = 4;
            }
            else if (pTipoResidencia == TiposConsig.TipoResidencia.Financiada)
            {
                aRetorno = 5;
            }
            else if (pTipoResidencia == TiposConsig.TipoResidencia.Hotel)
            {
                aRetorno = 6;
            }

            return aRetorno;
        }

        /// <summary>
        /// Returns accented display text such as "Própria". Outros gets no label and yields an
        /// empty string.
        /// </summary>
        public static string ConverterDescricaoTipoResidencia(TiposConsig.TipoResidencia pTipoResidencia)
        {
            string aRetorno = string.Empty;

            if (pTipoResidencia == TiposConsig.TipoResidencia.Propria)
            {
                aRetorno = "Própria";
            }
            else if (pTipoResidencia == TiposConsig.TipoResidencia.Alugada)
            {
                aRetorno = "Alugada";
            }
            else if (pTipoResidencia == TiposConsig.TipoResidencia.De_Familiares)
            {
                aRetorno = "De Familiares";
            }
            else if (pTipoResidencia == TiposConsig.TipoResidencia.Da_Empresa)
            {
                aRetorno = "Da Empresa";
            }
            else if (pTipoResidencia == TiposConsig.TipoResidencia.Financiada)
            {
                aRetorno = "Financiada";
            }
            else if (pTipoResidencia == TiposConsig.TipoResidencia.Hotel)
            {
                aRetorno = "Hotel";
            }

            return aRetorno;
        }

        /// <summary>
        /// Code 1 gives Industrial, 2 Residencial, 3 Comercial and 4 Outros; every other number
        /// also gives Outros.
        /// </summary>
        public static TiposConsig.TipoInstalacao ConverterTipoInstalacao(int pTipoInstalacao)
        {
            TiposConsig.TipoInstalacao aRetorno = TiposConsig.TipoInstalacao.Outros;

            if (pTipoInstalacao == 1)
            {
                aRetorno = TiposConsig.TipoInstalacao.Industrial;
            }
            else if (pTipoInstalacao == 2)
            {
                aRetorno = TiposConsig.TipoInstalacao.Residencial;
            }
            else if (pTipoInstalacao == 3)
            {
                aRetorno = TiposConsig.TipoInstalacao.Comercial;
            }
            else if (pTipoInstalacao == 4)
            {
                aRetorno = TiposConsig.TipoInstalacao.Outros;
            }

            return aRetorno;
        }

        /// <summary>
        /// Unlike TipoResidencia, Outros has its own code here, 4. Only values outside the four
        /// members return 0, which the integer overload reads back as Outros.
        /// </summary>
        public static int ConverterTipoInstalacao(TiposConsig.TipoInstalacao pTipoInstalacao)
        {
            int aRetorno = 0;

            if (pTipoInstalacao == TiposConsig.TipoInstalacao.Industrial)
            {
                aRetorno = 1;
            }
            else if (pTipoInstalacao == TiposConsig.TipoInstalacao.Residencial)
            {
                aRetorno = 2;
            }
            else if (pTipoInstalacao == TiposConsig.TipoInstalacao.Comercial)
            {
                aRetorno = 3;
            }
            else if (pTipoInstalacao == TiposConsig.TipoInstalacao.Outros)
            {
                aRetorno = 4;
            }

            return aRetorno;
        }

        /// <summary>
        /// Codes 1 to 8 map to the eight account types, with 7 and 8 selecting the _TED variants of
        /// the individual CC and CP types; any other number gives CCIndividual.
        /// </summary>
        public static TiposConsig.TipoConta ConverterTipoConta(int pTipoConta)
        {
            TiposConsig.TipoConta aRetorno = TiposConsig.TipoConta.CCIndividual;

            if (pTipoConta == 1)
            {
                aRetorno = TiposConsig.TipoConta.CCIndividual;
            }
            else if (pTipoConta == 2)
            {
                aRetorno = TiposConsig.TipoConta.CPIndividual;
            }
            else if (pTipoConta == 3)
            {
                aRetorno = TiposConsig.TipoConta.ContaSalario;
            }
            else if (pTipoConta == 4)
            {
                aRetorno = TiposConsig.TipoConta.CCConjunta;
            }
            else if (pTipoConta == 5)
            {
                aRetorno = TiposConsig.TipoConta.CPConjunta;
            }
            else if (pTipoConta == 6)
            {
                aRetorno = TiposConsig.TipoConta.ContaInvestimento;
            }
            else if (pTipoConta == 7)
            {
                aRetorno = TiposConsig.TipoConta.CCIndividual_TED;
            }
            else if (pTipoConta == 8)
            {
                aRetorno = TiposConsig.TipoConta.CPIndividual_TED;
            }

            return aRetorno;
        }

        /// <summary>
        /// Reverse mapping; unlisted values return 0, which the integer overload reads back as
        /// CCIndividual.
        /// </summary>
        public static int ConverterTipoConta(TiposConsig.TipoConta pTipoConta)
        {
            int aRetorno = 0;

            if (pTipoConta == TiposConsig.TipoConta.CCIndividual)
            {
                aRetorno = 1;
            }
            else if (pTipoConta == TiposConsig.TipoConta.CPIndividual)
            {
                aRetorno = 2;
            }
            else if (pTipoConta == TiposConsig.TipoConta.ContaSalario)
            {
                aRetorno = 3;
            }
            else if (pTipoConta == TiposConsig.TipoConta.CCConjunta)
            {
                aRetorno = 4;
            }
            else if (pTipoConta == TiposConsig.TipoConta.CPConjunta)
            {
                aRetorno = 5;
            }
            else if (pTipoConta == TiposConsig.TipoConta.ContaInvestimento)
            {
                aRetorno = 6;
            }
            else if (pTipoConta == TiposConsig.TipoConta.CCIndividual_TED)
            {
                aRetorno = 7;
            }
            else if (pTipoConta == TiposConsig.TipoConta.CPIndividual_TED)
            {
                aRetorno = 8;
            }

            return aRetorno;
        }

        /// <summary>
        /// Builds the display label, which changes only for the two individual account types: when
        /// IXTEREN.Clientes.Sigla.Cliente equals Clientes.MV, "CC Individual" and "CP Individual"
        /// gain a " - PIX" suffix. Unlisted values give an empty string.
        /// </summary>
        public static string ConverterDescricaoTipoConta(TiposConsig.TipoConta pTipoConta)
        {
            string aRetorno = string.Empty;

            if (pTipoConta == TiposConsig.TipoConta.CCIndividual)
            {
                // The client setting is read on every call, so the label follows whatever value
                // Sigla.Cliente holds at that moment.
                if (IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.MV)
                {
                    aRetorno = "CC Individual - PIX";
                }
                else
                {
                    aRetorno = "CC Individual";
                }
            }
            else if (pTipoConta == TiposConsig.TipoConta.CPIndividual)
            {
                if (IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.MV)
                {
                    aRetorno = "CP Individual - PIX";
                }
                else
                {
                    aRetorno = "CP Individual";
                }
            }
            else if (pTipoConta == TiposConsig.TipoConta.ContaSalario)
            {
                aRetorno = "Conta Salário";
            }
            else if (pTipoConta == TiposConsig.TipoConta.CCConjunta)
            {
                aRetorno = "CC Conjunta";
            }
            else if (pTipoConta == TiposConsig.TipoConta.CPConjunta)
            {
                aRetorno = "CP Conjunta";
            }
            else if (pTipoConta == TiposConsig.TipoConta.ContaInvestimento)
            {
                aRetorno = "Conta Investimento";
            }
            else if (pTipoConta == TiposConsig.TipoConta.CCIndividual_TED)
            {
                // The _TED labels do not depend on the client setting. With MV selected, for
                // example, CCIndividual gives "CC Individual - PIX" while CCIndividual_TED gives
                // "CC Individual - TED".
                aRetorno = "CC Individual - TED";
            }
            else if (pTipoConta == TiposConsig.TipoConta.CPIndividual_TED)
            {
                aRetorno = "CP Individual - TED";
            }

            return aRetorno;
        }

        /// <summary>
        /// Maps three-letter proposal status codes to TipoSituacaoProposta. Unknown codes, null and
        /// "CAD" all end as Cadastro.
        /// </summary>
        public static TiposConsig.TipoSituacaoProposta ConverterTipoSituacaoProposta(string pTipoSituacaoProposta)
        {
            TiposConsig.TipoSituacaoProposta aRetorno = TiposConsig.TipoSituacaoProposta.Cadastro;

            // This test stands apart from the else-if chain below. A "CAD" input sets Cadastro
            // here, then fails every test below, so Cadastro stays in place.
            if (pTipoSituacaoProposta == "CAD")
            {
                aRetorno = TiposConsig.TipoSituacaoProposta.Cadastro;
            }

            if (pTipoSituacaoProposta == "AND")
            {
                aRetorno = TiposConsig.TipoSituacaoProposta.Andamento;
            }
            else if (pTipoSituacaoProposta == "APR")
            {
                aRetorno = TiposConsig.TipoSituacaoProposta.Aprovado;
            }
            else if (pTipoSituacaoProposta == "INT")
            {
                aRetorno = TiposConsig.TipoSituacaoProposta.Integrado;
            }
            else if (pTipoSituacaoProposta == "REP")
            {
                aRetorno = TiposConsig.TipoSituacaoProposta.Reprovado;
            }
            else if (pTipoSituacaoProposta == "CAN")
            {
                aRetorno = TiposConsig.TipoSituacaoProposta.Cancelado;
            }
            else if (pTipoSituacaoProposta == "PEN")
            {
                aRetorno = TiposConsig.TipoSituacaoProposta.Pendente;
            }
            else if (pTipoSituacaoProposta == "SIM")
            {
                aRetorno = TiposConsig.TipoSituacaoProposta.Simulacao;
            }
            else if (pTipoSituacaoProposta == "LIB")
            {
                aRetorno = TiposConsig.TipoSituacaoProposta.Liberado;
            }
            else if (pTipoSituacaoProposta == "TOT")
            {
                aRetorno = TiposConsig.TipoSituacaoProposta.Total;
            }

            return aRetorno;
        }

        /// <summary>
        /// Starts from "CAD", so any value outside the ten listed members is written as "CAD", and
        /// the string overload reads that back as Cadastro.
        /// </summary>
        public static string ConverterTipoSituacaoProposta(TiposConsig.TipoSituacaoProposta pTipoSituacaoProposta)
        {
            string aRetorno = "CAD";

            if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Cadastro)
            {
                aRetorno = "CAD";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Andamento)
            {
                aRetorno = "AND";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Aprovado)
            {
                aRetorno = "APR";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Integrado)
            {
                aRetorno = "INT";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Reprovado)
            {
                aRetorno = "REP";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Cancelado)
            {
                aRetorno = "CAN";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Pendente)
            {
                aRetorno = "PEN";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Simulacao)
            {
                aRetorno = "SIM";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Liberado)
            {
                aRetorno = "LIB";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Total)
            {
                aRetorno = "TOT";
            }

            return aRetorno;
        }

        /// <summary>
        /// Returns human-readable labels, mostly plural; for example, Aprovado becomes "Aprovadas".
        /// Simulacao, Liberado and Total keep singular forms, and unlisted values fall back to
        /// "Cadastradas".
        /// </summary>
        public static string ConverterDescricaoTipoSituacaoProposta(TiposConsig.TipoSituacaoProposta pTipoSituacaoProposta)
        {
            string aRetorno = "Cadastradas";

            if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Cadastro)
            {
                aRetorno = "Cadastradas";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Andamento)
            {
                aRetorno = "Em Andamento";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Aprovado)
            {
                aRetorno = "Aprovadas";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Integrado)
            {
                aRetorno = "Integradas";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Reprovado)
            {
                aRetorno = "Reprovadas";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Cancelado)
            {
                aRetorno = "Canceladas";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Pendente)
            {
                aRetorno = "Pendentes";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Simulacao)
            {
                aRetorno = "Simulação";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Liberado)
            {
                aRetorno = "Liberado";
            }
            else if (pTipoSituacaoProposta == TiposConsig.TipoSituacaoProposta.Total)
            {
                aRetorno = "Total";
            }

            return aRetorno;
        }

        /// <summary>
        /// Resolves a retention-proposal status from either its code or its description. Each of
        /// the five listed members is paired with the strings returned by ToDefaultValue and
        /// ToDescription, and the first entry whose array contains the input supplies the key.
        /// </summary>
        public static TiposConsig.TipoSituacaoPropostaRetencao ConverterTipoSituacaoPropostaRetencao(string pTipoSituacaoProposta)
        {
            // The dictionary is rebuilt on every call, and only the five members listed here can
            // be found; any other member of the enum is never returned as a match.
            var mapeamento = new Dictionary<TiposConsig.TipoSituacaoPropostaRetencao, string[]>
            {
                { TiposConsig.TipoSituacaoPropostaRetencao.Pendente, new string[]{TiposConsig.TipoSituacaoPropostaRetencao.Pendente.ToDefaultValue(), TiposConsig.TipoSituacaoPropostaRetencao.Pendente.ToDescription()}},
                { TiposConsig.TipoSituacaoPropostaRetencao.Aprovado, new string[]{TiposConsig.TipoSituacaoPropostaRetencao.Aprovado.ToDefaultValue(), TiposConsig.TipoSituacaoPropostaRetencao.Aprovado.ToDescription()}},
                { TiposConsig.TipoSituacaoPropostaRetencao.Recusado, new string[]{TiposConsig.TipoSituacaoPropostaRetencao.Recusado.ToDefaultValue(), TiposConsig.TipoSituacaoPropostaRetencao.Recusado.ToDescription()}},
                { TiposConsig.TipoSituacaoPropostaRetencao.Expirado, new string[]{TiposConsig.TipoSituacaoPropostaRetencao.Expirado.ToDefaultValue(), TiposConsig.TipoSituacaoPropostaRetencao.Expirado.ToDescription()}},
                { TiposConsig.TipoSituacaoPropostaRetencao.InformarSaldo_PV, new string[]{TiposConsig.TipoSituacaoPropostaRetencao.InformarSaldo_PV.ToDefaultValue(), TiposConsig.TipoSituacaoPropostaRetencao.InformarSaldo_PV.ToDescription()}}
            };

            // Enumerable.Contains on the string array uses default string equality, which is
            // ordinal and case-sensitive, so the input must equal the code or the description
            // exactly.
            return mapeamento?.FirstOrDefault(situacao => situacao.Value.Contains(pTipoSituacaoProposta)).Key
                ?? TiposConsig.TipoSituacaoPropostaRetencao.Pendente;
        }
    }
}
