/*
 * Plain record of one stored query: term, request time, CPF, registration, the raw JSON response
 * and an expiry time.
 */
using System;

namespace IXTEREN.Consig.DML
{

    public class SolveraConsultaDecide
    {
        #region Propriedade
        public int ID { get; set; }
        public int Prazo { get; set; }
        public DateTime DataRequisicao { get; set; }
        public string CPF { get; set; }
        public string Matricula { get; set; }
        public string JsonResponse { get; set; }
        public DateTime DataExpiracao { get; set; }


        /// <summary>
        /// CodPromotora is typed as object and can be assigned only from within the same assembly,
        /// through its internal setter.
        /// </summary>
        public object CodPromotora
        {
            get;internal set;
        }
        #endregion
    }
}
