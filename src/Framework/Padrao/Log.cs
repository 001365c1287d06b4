using System;
using IXTEREN.Padrao.Interfaces;

namespace IXTEREN.Padrao.Log
{
    /// <summary>A log-level rule: the endpoint (API name) and the level logged for it (0 to 6).</summary>
    [Serializable]
    public class RegraLogApi : IRegraLogApi
    {
        public string Endpoint { get; set; }

        public int Nivel { get; set; }
    }
}
