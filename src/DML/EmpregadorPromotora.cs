/*
 * Serializable link between an employer and a promotora, with both codes and names, an active
 * flag, margin query and reservation flags, a LayoutConsignacao, and a grid code with its
 * description. The only logic is in CodigoGrid, whose setter passes the value through
 * Caracter.StrZ with length 6 before storing it, and in CodigoEDescricao, which joins that stored
 * code with the description. Every other property reads and writes its field unchanged.
 */
using System;

using Caracter = IXTEREN.Util.Caracter;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class EmpregadorPromotora
    {
        private bool _ativo;
        private int _codigoEmpregador;
        private string _nomeEmpregador;
        private int _codigoPromotora;
        private string _nomePromotora;

        private string _codigoGrid;
        private string _descricaoGrid;

        private bool _possuiConsultaMargem;
        private bool _possuiReservaMargem;

        public bool Ativo
        {
            get { return _ativo; }
            set { _ativo = value; }
        }

        public int CodigoEmpregador
        {
            get { return _codigoEmpregador; }
            set { _codigoEmpregador = value; }
        }

        public string NomeEmpregador
        {
            get { return _nomeEmpregador; }
            set { _nomeEmpregador = value; }
        }

        public int CodigoPromotora
        {
            get { return _codigoPromotora; }
            set { _codigoPromotora = value; }
        }

        public string NomePromotora
        {
            get { return _nomePromotora; }
            set { _nomePromotora = value; }
        }

        public string CodigoGrid
        {
            get { return _codigoGrid; }
            // The conversion happens on write, so reads return the stored result without repeating
            // it.
            set { _codigoGrid = Caracter.StrZ(value, 6); }
        }

        public string DescricaoGrid
        {
            get { return _descricaoGrid; }
            set { _descricaoGrid = value; }
        }

        /// <summary>
        /// Uses the stored, already converted code, so the label matches what CodigoGrid returns; a
        /// null part becomes empty text around the separator.
        /// </summary>
        public string CodigoEDescricao
        {
            get { return _codigoGrid + " - " + _descricaoGrid; }
        }

        public bool PossuiConsultaMargem 
        {
            get { return _possuiConsultaMargem; }
            set { _possuiConsultaMargem = value; }
        }

        public bool PossuiReservaMargem
        {
            get { return _possuiReservaMargem; }
            set { _possuiReservaMargem = value; }
        }

        /// <summary>
        /// Auto-property without an explicit backing field, unlike the other members here.
        /// </summary>
        public LayoutConsignacao LayoutConsignacao { get; set; }
    }
}
