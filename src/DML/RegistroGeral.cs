using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Documento de identidade (RG) do cliente.
    /// </summary>
    [Serializable]
    public class RegistroGeral
    {
        public string Numero { get; set; }

        public DateTime DataEmissao { get; set; }

        public string LocalEmissao { get; set; }

        public string UFEmissao { get; set; }
    }
}
