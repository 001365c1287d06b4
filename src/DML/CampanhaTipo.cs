/*
 * Holds a serializable code and description, plus a read-only string that joins both.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class CampanhaTipo
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Codigo 3 with Descricao "Ativa" gives "3 - Ativa"; a null Descricao leaves "3 - ".
        /// </summary>
        public string CodigoEDescricao { get { return string.Format("{0} - {1}", Codigo, Descricao); } }
    }
}
