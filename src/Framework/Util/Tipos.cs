using IXTEREN.Util.Atributos;
using System;
using System.ComponentModel;
using System.Linq;

namespace IXTEREN.Util.Tipos
{
    /// <summary>Reads the DefaultValue and Description attributes of enum members, both ways.</summary>
    public static class EnumExtensions
    {
        /// <summary>The member's DefaultValue as text; a member without one gives its name.</summary>
        public static string ToDefaultValue(this Enum pValor)
        {
            var atributo = Atributo<DefaultValueAttribute>(pValor);
            return atributo != null ? Convert.ToString(atributo.Value) : pValor.ToString();
        }

        /// <summary>The member's Description; a member without one gives its name.</summary>
        public static string ToDescription(this Enum pValor)
        {
            var atributo = Atributo<DescriptionAttribute>(pValor);
            return atributo != null ? atributo.Description : pValor.ToString();
        }

        /// <summary>The member whose DefaultValue is the text; an unknown text throws ArgumentException.</summary>
        public static T GetEnumValueFromDefaultValue<T>(this string pValor) where T : struct, Enum
            => Encontrar(typeof(T), pValor, ToDefaultValue) is Enum item ? (T)(object)item
               : throw new ArgumentException(string.Format("Valor '{0}' não encontrado em {1}.", pValor, typeof(T).Name));

        /// <summary>As GetEnumValueFromDefaultValue, giving pPadrao for an unknown text.</summary>
        public static T GetEnumFromDefaultValue<T>(this string pValor, T pPadrao) where T : struct, Enum
            => Encontrar(typeof(T), pValor, ToDefaultValue) is Enum item ? (T)(object)item : pPadrao;

        /// <summary>The member whose Description is the text; an unknown text throws ArgumentException.</summary>
        public static T GetEnumValueFromDescription<T>(this string pValor) where T : struct, Enum
            => Encontrar(typeof(T), pValor, ToDescription) is Enum item ? (T)(object)item
               : throw new ArgumentException(string.Format("Descrição '{0}' não encontrada em {1}.", pValor, typeof(T).Name));

        /// <summary>The first member of pTipo whose text (its DefaultValue or Description) equals pValor, ignoring case; null when none does.</summary>
        internal static Enum Encontrar(Type pTipo, string pValor, Func<Enum, string> pTexto)
        {
            foreach (Enum item in Enum.GetValues(pTipo))
            {
                if (string.Equals(pTexto(item), pValor, StringComparison.OrdinalIgnoreCase))
                    return item;
            }
            return null;
        }

        private static T Atributo<T>(Enum pValor) where T : Attribute
            => pValor.GetType().GetField(pValor.ToString())?.GetCustomAttributes(typeof(T), false).FirstOrDefault() as T;
    }

    /// <summary>Reads the pipeline-step attributes of an enum member.</summary>
    public static class AtributosExtensions
    {
        public static bool GetPermiteAlterarProcessamentoEmLote(this Enum pValor) => Possui<PermiteAlterarProcessamentoEmLoteAttribute>(pValor);

        public static bool GetPermiteAlterarRetornoDeFluxo(this Enum pValor) => Possui<PermiteAlterarRetornoDeFluxoAttribute>(pValor);

        private static bool Possui<T>(Enum pValor) where T : Attribute
            => pValor.GetType().GetField(pValor.ToString())?.IsDefined(typeof(T), false) ?? false;
    }

    public static class TextoExtensions
    {
        /// <summary>Only the digits of the text.</summary>
        public static string OnlyNumber(this string pTexto) => Caracter.OnlyNr(pTexto);
    }

    /// <summary>A value computed on first read and kept.</summary>
    public class LazyLoad<T>
    {
        private readonly Lazy<T> _valor;

        public LazyLoad(Func<T> pCarregar)
        {
            _valor = new Lazy<T>(pCarregar);
        }

        public T Value => _valor.Value;
    }
}
