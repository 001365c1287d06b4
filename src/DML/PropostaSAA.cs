/*
 * Models one SAA record of a proposal: sequence, login, averbação situation, averaged value,
 * message, external IDs and request time. PropostasSAA wraps List<PropostaSAA> so a collection can
 * be passed under a named type.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    public class PropostaSAA
    {
        public int NumeroProposta { get; set; }
        public int Sequencial { get; set; }
        public string Login { get; set; }
        public IXTEREN.Consig.DML.TiposConsig.SAASituacaoAverbacao SituacaoAverbacao { get; set; }
        public double ValorAverbado { get; set; }
        public string Mensagem { get; set; }
        public string IDSAA { get; set; }
        public string NumeroADE { get; set; }
        public DateTime DataHoraSolicitacao { get; set; }
    }

    public class PropostasSAA : List<PropostaSAA>
    {
        public PropostasSAA() { }

        /// <summary>
        /// Copies the elements of pList into the new list without keeping pList itself, and a null
        /// pList throws ArgumentNullException.
        /// </summary>
        public PropostasSAA(List<PropostaSAA> pList) : base(pList) { }
    }
}
