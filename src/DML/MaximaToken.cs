using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Token de acesso ao Banco Máxima e sua validade.
    /// </summary>
    [Serializable]
    public class MaximaToken
    {
        public string IDToken { get; set; }

        public DateTime DataDeValidade { get; set; }
    }
}
