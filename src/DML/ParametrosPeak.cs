/*
 * Keeps two separate URLs plus a user, a password and an API key; nothing here links the two URLs.
 */
namespace IXTEREN.Consig.DML
{
    public class ParametrosPeak
    {
        public string UrlPeak { get; set; }
        public string UsuarioPeak { get; set; }
        public string SenhaPeak { get; set; }
        public string UrlAPIPEAK { get; set; }
        public string ApiKey { get; set; }
        public ParametrosPeak()
        {
        }
    }
}
