/*
 * Holds only a URL, a user and a password as strings, null until assigned.
 */
namespace IXTEREN.Consig.DML
{
    public class ParametrosKapMug
    {
        public string URLKapMug { get; set; }
        public string UsuarioKapMug { get; set; }
        public string SenhaKapMug { get; set; }
        public ParametrosKapMug()
        {
        }
    }
}
