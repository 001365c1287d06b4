/*
 * Keeps one client code for the whole process in a static property and derives caption text from
 * it, so DefineSiglaCliente must run before CaptionValorSolicitado is read.
 */
using IXTEREN.Clientes;

namespace IXTEREN.Consig.DML
{
    public static class Ambiente
    {
        /// <summary>
        /// The setter is internal, so code outside this assembly changes the value through
        /// DefineSiglaCliente.
        /// </summary>
        public static Sigla.Clientes SiglaCliente { get; internal set; }

        public static void DefineSiglaCliente(Sigla.Clientes pSiglaCliente)
        {
            SiglaCliente = pSiglaCliente;
        }

        public static string CaptionValorSolicitado
        {
            get
            {
                // Only GARMERO uses the "suggested" wording.
                if (SiglaCliente == Sigla.Clientes.GARMERO)
                {
                    return "Valor Sugerido";
                }

                return "Valor Solicitado";
            }
        }
    }
}
