/*
 * Enumerations of back-office types and their conversions to and from the codes stored in the
 * database. The numeric conversions are plain casts both ways, so any int converts, even one with
 * no named member. Release-history codes live in each member's DefaultValue attribute: they are
 * read by reflection and matched back by trying every member in turn.
 */
using System;
using System.ComponentModel;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Back.DML
{
    public static class TiposBack
    {
        /// <summary>Back-office proposal types; the numbers are the ones the Consig types carry.</summary>
        public enum TipoProposta
        {
            NaoDefinido = 0,
            Nova = 1,
            Refinanciamento = 2,
            Portabilidade = 3,
            RefinPortabilidade = 4,
            Transfer = 5,
            RefinTransfer = 6,
            Retencao = 7,
            RefinPortabilidadePos = 8,
            RefinTransferPos = 9,
            CreditoPessoal = 10,
            ClubeBeneficios = 24,
            TransferEspecialPos = 51
        }

        /// <summary>Credit-bureau sources of a query plan.</summary>
        public enum TipoConsultaFonte
        {
            NaoDefinido = 0,
            SPC = 1,
            Serasa = 2,
            BoaVista = 3,
            Credilink = 4
        }

        public enum MetodoConsultaFonte
        {
            [Description("Não Definido")] NaoDefinido = 0,
            [Description("Consulta Simples")] Simples = 1,
            [Description("Consulta Completa")] Completa = 2
        }

        /// <summary>Kinds of release history; the DefaultValue is the code stored.</summary>
        public enum TipoHistoricoLiberacao
        {
            /// <summary>
            /// The empty code is what lets a blank stored code map back to NaoDefinido.
            /// </summary>
            [DefaultValue("")] NaoDefinido,
            [DefaultValue("C")] Credito,
            [DefaultValue("D")] Debito,
            [DefaultValue("L")] Liquidacao
        }

        public enum TipoServico
        {
            Aprovacao_Automatica = 1
        }

        /// <summary>
        /// The cast does not validate: ConverterTipoProposta(11) gives an unnamed value 11, not
        /// NaoDefinido.
        /// </summary>
        public static TipoProposta ConverterTipoProposta(int pTipo) => (TipoProposta)pTipo;

        public static int ConverterTipoConsultaFonte(TipoConsultaFonte pTipo) => (int)pTipo;

        public static TipoConsultaFonte ConverterTipoConsultaFonte(int pTipo) => (TipoConsultaFonte)pTipo;

        public static int ConverterMetodoConsultaFonte(MetodoConsultaFonte pMetodo) => (int)pMetodo;

        public static MetodoConsultaFonte ConverterMetodoConsultaFonte(int pMetodo) => (MetodoConsultaFonte)pMetodo;

        public static string ConverterDescricaoMetodoConsultaFonte(MetodoConsultaFonte pMetodo) => pMetodo.ToDescription();

        /// <summary>
        /// Looks up the enum field by the member's name. For a value with no member, such as
        /// (TipoHistoricoLiberacao)9, ToString gives "9", GetField returns null, the pattern fails
        /// and the result is an empty string.
        /// </summary>
        public static string ConverterTipoHistoricoLiberacao(TipoHistoricoLiberacao pTipo)
            => (typeof(TipoHistoricoLiberacao).GetField(pTipo.ToString())?
                   .GetCustomAttributes(typeof(DefaultValueAttribute), false) is DefaultValueAttribute[] d && d.Length > 0)
                ? Convert.ToString(d[0].Value) : string.Empty;

        /// <summary>
        /// The input is trimmed, and null is treated as empty. " D " gives Debito, "" matches
        /// NaoDefinido through its empty code, and an unknown code such as "X" falls through to
        /// NaoDefinido.
        /// </summary>
        public static TipoHistoricoLiberacao ConverterTipoHistoricoLiberacao(string pCodigo)
        {
            foreach (TipoHistoricoLiberacao tipo in Enum.GetValues(typeof(TipoHistoricoLiberacao)))
            {
                if (ConverterTipoHistoricoLiberacao(tipo) == (pCodigo ?? string.Empty).Trim())
                    return tipo;
            }
            return TipoHistoricoLiberacao.NaoDefinido;
        }
    }
}
