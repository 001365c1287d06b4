using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Taxa de refinanciamento de um CPF (Banco Máxima).
    /// </summary>
    [Serializable]
    public class MaximaCPFRefin
    {
        public string CPF { get; set; }

        public double TaxaRefin { get; set; }
    }
}
