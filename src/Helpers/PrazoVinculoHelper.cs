using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Consig.Helpers
{
    /// <summary>
    /// Helper para regras do prazo do vínculo que considera layouts de consignação.
    /// </summary>
    public static class PrazoVinculoHelper
    {
        /// <summary>
        /// Valor mínimo permitido de prazo para vínculos que não ignoram a trava de término.
        /// </summary>
        public const int PrazoMinimoPermitidoAlemDoContrato = 13;

        /// <summary>
        /// Indica se o layout deve ignorar a trava de término de contrato para cálculo de prazo.
        /// </summary>
        public static bool IgnoraTravaTerminoContrato(LayoutConsignacao layout)
        {
            return layout == LayoutConsignacao.Generico || layout == LayoutConsignacao.B_C_Inss;
        }

        /// <summary>
        /// Ajusta o prazo máximo conforme a regra de IgnoraTravaTerminoContrato.
        /// </summary>
        public static int AjustarPrazoMaximo(int prazoCalculado, LayoutConsignacao layout)
        {
            // Generico and B_C_Inss keep the calculated term as it is, even when it is below the
            // minimum.
            if (IgnoraTravaTerminoContrato(layout))
            {
                return prazoCalculado;
            }

            // Every layout except Generico and B_C_Inss is raised to at least 13; for example, a
            // calculated term of 8 becomes 13, while 24 stays 24.
            return System.Math.Max(prazoCalculado, PrazoMinimoPermitidoAlemDoContrato);
        }
    }
}
