using System;
using System.Reflection;

namespace IXTEREN.Util.Validators
{
    /// <summary>Checks a parameter object read from the database before it is used.</summary>
    public static class ParametroApiValidator
    {
        /// <summary>
        /// True when the parameter exists and every public readable string property whose name
        /// contains "Url" (any case) holds an absolute http or https address. Otherwise false, with
        /// pMensagemErro naming the parameter and the field.
        /// </summary>
        public static bool Validate(object pParametro, string pNomeParametro, ref string pMensagemErro)
        {
            string nome = string.IsNullOrWhiteSpace(pNomeParametro)
                ? (pParametro != null ? pParametro.GetType().Name : "informado")
                : pNomeParametro;

            if (pParametro == null)
            {
                pMensagemErro = string.Format("Parâmetro {0} não cadastrado. Favor realizar parametrização no AppAcesso.", nome);
                return false;
            }

            foreach (PropertyInfo propriedade in pParametro.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (propriedade.PropertyType != typeof(string) || !propriedade.CanRead || propriedade.GetIndexParameters().Length > 0)
                    continue;
                if (propriedade.Name.IndexOf("Url", StringComparison.OrdinalIgnoreCase) < 0)
                    continue;

                string valor = (string)propriedade.GetValue(pParametro);
                if (string.IsNullOrWhiteSpace(valor))
                {
                    pMensagemErro = string.Format("Parâmetro {0}: campo {1} não informado. Favor realizar parametrização no AppAcesso.", nome, propriedade.Name);
                    return false;
                }

                if (!Uri.TryCreate(valor.Trim(), UriKind.Absolute, out Uri uri)
                    || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                {
                    pMensagemErro = string.Format("Parâmetro {0}: campo {1} com endereço inválido ({2}). Informe uma URL http ou https completa.", nome, propriedade.Name, valor);
                    return false;
                }
            }

            return true;
        }
    }
}
