using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// A request of the import box (caixa de importação): who asked, for which customer and
    /// proposal, and what the partner answered.
    /// </summary>
    [Serializable]
    public class CaixaRequisicao
    {
        public long IdProtocolo { get; set; }
        public string CpfCliente { get; set; }
        public int CodigoPromotora { get; set; }
        public int CodigoEmpregador { get; set; }
        public int IdProposta { get; set; }
        public string Ade { get; set; }
        public TipoRequisicao TipoRequisicao { get; set; }
        public string StatusRequisicao { get; set; }
        public string JsonRetorno { get; set; }
        public DateTime DataRequisicao { get; set; }
    }

    [Serializable]
    public class CaixaRequisicoes : List<CaixaRequisicao>
    {
    }

    /// <summary>A processing step of a protocol, from its initial to its current status.</summary>
    [Serializable]
    public class CaixaProcessamento
    {
        public long IdProtocolo { get; set; }
        public string StatusInicial { get; set; }
        public string StatusAtual { get; set; }
        public StatusProcessamento StatusProcessamento { get; set; }
        public string JsonRetorno { get; set; }
        public DateTime DataProcessamento { get; set; }
    }

    [Serializable]
    public class CaixaProcessamentos : List<CaixaProcessamento>
    {
    }

    /// <summary>A protocol with the customer and the cache context it belongs to.</summary>
    [Serializable]
    public class CaixaProtocolo
    {
        public long IdProtocolo { get; set; }
        public string CpfCliente { get; set; }
        public string CacheContexto { get; set; }
    }

    [Serializable]
    public class CaixaProtocolos : List<CaixaProtocolo>
    {
    }
}
