using System;

using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Conta bancária do cliente (used both for the main bank reference and the digital account).
    /// </summary>
    [Serializable]
    public class ReferenciaBancaria
    {
        public TiposConsig.TipoConta TipoConta { get; set; }

        public string NumeroBanco { get; set; }

        public string Agencia { get; set; }

        public string Conta { get; set; }

        public string DVConta { get; set; }

        public TipoChavePix TipoChavePix { get; set; }

        public string ChavePix { get; set; }
    }
}
