/*
 * Additional authentication kinds, numbered 0 to 2, with Liveness as the default.
 */
namespace IXTEREN.Consig.DML
{
    public enum PeakRequestEmitirCcbFgtsAssinaturaAutenticacao_adicional
    {
        Liveness = 0,
        BiometriaFacial = 1,
        FotoDocumento = 2
    }
}
