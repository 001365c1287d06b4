/*
 * Describes a rebate rule by id, name and status. Its detail lines are held in RegraDetalhes,
 * which has no initializer and stays null until set.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class QiTechRebate
    {
        public int IDRebate { get; set; }

        public string NomeRebate { get; set; }

        public IXTEREN.Consig.DML.TiposConsig.QiTechRebateStatus Status { get; set; }

        public List<QiTechRebateDetalhes> RegraDetalhes { get; set; }
    }
}
