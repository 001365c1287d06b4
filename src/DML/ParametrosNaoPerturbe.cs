/*
 * Stores two directory path strings, told apart by their Captura and Extracao suffixes; both start
 * null.
 */
namespace IXTEREN.Consig.DML
{
    public class ParametrosNaoPerturbe
    {
        public string DiretorioArquivoNaoPerturbeCaptura { get; set; }
        public string DiretorioArquivoNaoPerturbeExtracao { get; set; }
        public ParametrosNaoPerturbe()
        {
        }
    }
}
