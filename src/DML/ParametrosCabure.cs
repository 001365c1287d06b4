/*
 * Holds connection settings as mutable string properties with no validation; every property stays
 * null until a caller assigns it.
 */
namespace IXTEREN.Consig.DML
{
    public class ParametrosCabure
    {
        public string UrlCabure { get; set; }
        public string CabureUsuario { get; set; }

        public string CabureClientID { get; set; }
        public string CabureClientSecret { get; set; }
        public string CabureCodigoProduto { get; set; }
        public string CabureApiKey { get; set; }
        public ParametrosCabure()
        {
        }
    }
}
