/*
 * Groups a URL, credentials and an API key as settable strings; the empty constructor leaves each
 * of them null.
 */
namespace IXTEREN.Consig.DML
{
    public class ParametrosCredilink
    {
        public string URLCrediLink { get; set; }
        public string UsuarioCrediLink { get; set; }
        public string SenhaCrediLink { get; set; }
        public string SiglaCrediLink { get; set; }
        public string ApiKeyCrediLink { get; set; }
        public ParametrosCredilink()
        {
        }
    }
}
