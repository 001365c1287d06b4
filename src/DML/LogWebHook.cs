using IXTEREN.Padrao.Interfaces;
using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Dados do log do webhook e do banco de dados (Propostas)
    /// </summary>
    [System.Serializable]
    public class LogWebHook : ILogWebHookModel
    {
        #region Propriedades

        /// <summary>
        /// Id da requisição do webhook
        /// </summary>
        public int IDRequisicao { get; set; }

        /// <summary>
        /// Número da proposta
        /// </summary>
        public int NumeroProposta { get; set; }

        /// <summary>
        /// Endpoint de origem
        /// </summary> 
        public string EndPoint { get; set; }

        /// <summary>
        /// Data da requisição
        /// </summary> 
        public DateTime DataRequisicao { get; set; }

        /// <summary>
        /// Body da requisição
        /// </summary> 
        public string Body { get; set; }

        #endregion
    }
}
