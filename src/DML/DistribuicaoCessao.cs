/*
 * Serializable cession distribution model: a header with id, name and status owning a list of
 * detail rows, and a list type for several headers. Each detail row repeats IDDistribuicaoCessao,
 * tying it to its header, along with a sequence number, recurrence days, a cession number and a
 * rebate id.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class DistribuicaoCessao
    {
        public int IDDistribuicaoCessao { get; set; }
        public string NomeDistribuicaoCessao { get; set; }
        public TiposConsig.DistribuicaoCessaoStatus Status { get; set; }
        /// <summary>
        /// Not initialized, so it is null rather than empty until assigned.
        /// </summary>
        public List<DistribuicaoCessaoDetalhes> DistribCessaoDetalhes { get; set; }
    }

    [Serializable]
    public class DistribuicaoCessaoLista : List<DistribuicaoCessao>
    {
        public DistribuicaoCessaoLista() { }
        
        public DistribuicaoCessaoLista(List<DistribuicaoCessao> pList) : base(pList) { }
    }

    [Serializable]
    public class DistribuicaoCessaoDetalhes
    {
        public int IDDistribuicaoCessao { get; set; }
        public int NumeroSequencial { get; set; }
        public int DiasRecorrencia { get; set; }
        public string NumeroCessao { get; set; }
        public int IDRebate { get; set; }
    }
}
