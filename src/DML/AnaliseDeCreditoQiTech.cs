/*
 * Plain record of one stored credit-analysis outcome for a CpfCnpj tagged with a TipoPessoa: when
 * it was queried, the returned query id, decision and reason, plus two optional dates.
 */
using System;
using IXTEREN.Padrao.DML.Tipos;

namespace IXTEREN.Consig.DML
{
    public class AnaliseDeCreditoQiTech
    {
        public int Id { get; set; }

        public TipoPessoa TipoPessoa { get; set; }

        public string CpfCnpj { get; set; }

        public DateTime DataConsulta { get; set; }

        public string IdConsulta { get; set; }

        public string Decisao { get; set; }

        public string Motivo { get; set; }

        public DateTime? DataValidadeConsulta { get; set; }

        public DateTime? DataMovimentacao { get; set; }
    }
}
