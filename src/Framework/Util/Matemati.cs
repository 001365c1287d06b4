using System;

namespace IXTEREN.Util
{
    /// <summary>How interest is compounded over a number of periods.</summary>
    public enum TpJrSC
    {
        /// <summary>Compound interest, exponential for any n: factor = (1+i)^n.</summary>
        Composto = 1,

        /// <summary>
        /// Compound over the whole periods with a linear correction factor for the broken part
        /// (linear convention): factor = (1+i)^int(n) * (1 + i*frac(n)). Equal to Composto when n is whole.
        /// </summary>
        CalcularComFatorCorrecao = 2
    }

    /// <summary>Base rate of the interest calculation of a modality.</summary>
    public enum ClBaseClcJr
    {
        /// <summary>Interest at the client rate (Taxa.Cl) on the financed principal.</summary>
        CL = 0
    }

    /// <summary>Financial math helpers.</summary>
    public static class Matemati
    {
        /// <summary>Forms of a rate or of the result of <see cref="L_Fin"/>.</summary>
        public enum TpRetFin
        {
            /// <summary>A rate in percent (2 = 2%).</summary>
            Percentual = 0,

            /// <summary>A multiplying factor (1.02 for 2%).</summary>
            FatorMultiplicador = 1,

            /// <summary>
            /// As a result: the price-table instalment per unit of principal over the periods,
            /// i / (1 - (1+i)^-n) (1/n at zero rate). As the form of the rate: a percent rate.
            /// </summary>
            ValorPrestacao = 2
        }

        /// <summary>
        /// Converts a rate per period over pPeriodos periods.
        /// pTaxa is given in the form pTpTaxa (Percentual or ValorPrestacao: percent; FatorMultiplicador: 1+i);
        /// the factor over the periods follows pTpJuros; the result is in the form pTpRetorno:
        /// Percentual = (factor-1)*100, FatorMultiplicador = factor, ValorPrestacao = instalment per unit of principal.
        /// Example: L_Fin(2, Percentual, Composto, Percentual, 12) = 26.8242 (monthly 2% to annual).
        /// </summary>
        public static double L_Fin(double pTaxa, TpRetFin pTpRetorno, TpJrSC pTpJuros, TpRetFin pTpTaxa, double pPeriodos)
        {
            double i = pTpTaxa == TpRetFin.FatorMultiplicador ? pTaxa - 1.0 : pTaxa / 100.0;
            double fator = Fator(i, pTpJuros, pPeriodos);

            switch (pTpRetorno)
            {
                case TpRetFin.FatorMultiplicador:
                    return fator;
                case TpRetFin.ValorPrestacao:
                    if (pPeriodos <= 0)
                        throw new ArgumentException("A quantidade de períodos deve ser maior que zero.", nameof(pPeriodos));
                    if (Math.Abs(i) < 1e-15)
                        return 1.0 / pPeriodos;
                    // Price coefficient: i / (1 - 1/factor), factor = compounding over the periods.
                    return i / (1.0 - 1.0 / fator);
                default:
                    return (fator - 1.0) * 100.0;
            }
        }

        private static double Fator(double i, TpJrSC pTpJuros, double n)
        {
            switch (pTpJuros)
            {
                case TpJrSC.CalcularComFatorCorrecao:
                    double inteiro = Math.Floor(n);
                    return Math.Pow(1.0 + i, inteiro) * (1.0 + i * (n - inteiro));
                default:
                    return Math.Pow(1.0 + i, n);
            }
        }

        /// <summary>Rounds to pDecimais places, half away from zero (1.005 gives 1.01, -2.5 gives -3).</summary>
        public static double L_Round(double pValor, int pDecimais)
        {
            if (double.IsNaN(pValor) || double.IsInfinity(pValor) || Math.Abs(pValor) > 7.9e27)
                return Math.Round(pValor, pDecimais, MidpointRounding.AwayFromZero);
            // decimal keeps the value as written (15 significant digits), so 1.005 is not 1.00499...
            return (double)Math.Round((decimal)pValor, pDecimais, MidpointRounding.AwayFromZero);
        }
    }
}
