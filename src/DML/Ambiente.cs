using IXTEREN.Clientes.Sigla;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Process-wide client setting. It is static, so every caller shares the value.
    /// </summary>
    public static class Ambiente
    {
        public static Clientes SiglaCliente { get; internal set; }

        /// <summary>
        /// Must be called before the caption is read; until then SiglaCliente holds the enum's
        /// default value.
        /// </summary>
        public static void DefineSiglaCliente(Clientes pSiglaCliente)
        {
            SiglaCliente = pSiglaCliente;
        }

        public static string CaptionValorSolicitado
        {
            get
            {
                // Only GARMERO uses the "suggested" wording.
                if (SiglaCliente == Clientes.GARMERO)
                {
                    return "Valor Sugerido";
                }

                return "Valor Solicitado";
            }
        }
    }
}
