/*
 * Plain data holder with one settable string, null until assigned and never validated here.
 */
namespace IXTEREN.Consig.DML
{
    public class ParametrosBackRemCons
    {
        public string CipSequencialArquivos { get; set; }
    }
}
