/*
 * Carries a URL, a client ID and secret, and a user and password as strings, all null after
 * construction.
 */
namespace IXTEREN.Consig.DML
{
    public class ParametrosFgts
    {
        public string UrlFGTS { get; set; }
        public string FGTSClientID { get; set; }
        public string FGTSClientSecret { get; set; }
        public string FGTSUser { get; set; }
        public string FGTSSenha { get; set; }
        public ParametrosFgts()
        {
        }
    }
}
