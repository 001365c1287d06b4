using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Token de acesso a uma API externa, guardado por sistema.
    /// </summary>
    [Serializable]
    public class APIToken
    {
        public int IDToken { get; set; }

        public string Sistema { get; set; }

        public string token_type { get; set; }

        /// <summary>
        /// Validade do token, in seconds.
        /// </summary>
        public int expires_in { get; set; }

        public string access_token { get; set; }

        public string refresh_token { get; set; }

        public DateTime DataHoraCadastro { get; set; }
    }
}
