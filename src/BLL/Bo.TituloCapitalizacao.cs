/*
 * Business layer for capitalization titles tied to a proposal number. It lists the titles of a
 * proposal, and it inserts a new title by copying the flat parameters into a TituloCapitalizacao
 * that a new DispatcherTituloCapitalizacao stores.
 */
using System;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.DAL;

namespace IXTEREN.Consig.BLL
{
    public class BoTituloCapitalizacao
    {
        public TituloCapitalizacaoLista ConsultarListaTituloCapitalizacao(int pNrProp)
        {
            DispatcherTituloCapitalizacao lDispatcherTitulo = new DispatcherTituloCapitalizacao();
            return lDispatcherTitulo.ConsultarListaTituloCapitalizacao(pNrProp);
        }

        /// <summary>
        /// No validation or transaction happens here. pNrProp becomes NumeroProposta, and the
        /// string arguments are copied as given, including null or empty values.
        /// </summary>
        public void IncluirTituloCapitalizacao(int pNrProp, DateTime pDtEmissao, string pNrTitulo, string pNrSerie, string pChaveUnica, string pNrSorte, string pCodTipoNro, string pCodExt)
        {
            TituloCapitalizacao lTitulo = new TituloCapitalizacao();
            lTitulo.NumeroProposta = pNrProp;
            lTitulo.DataEmissao = pDtEmissao;
            lTitulo.NumeroTitulo = pNrTitulo;
            lTitulo.NumeroSerie = pNrSerie;
            lTitulo.ChaveUnica = pChaveUnica;
            lTitulo.NumeroSorte = pNrSorte;
            lTitulo.CodTipoNumero = pCodTipoNro;
            lTitulo.CodExterno = pCodExt;

            DispatcherTituloCapitalizacao lDispatcherTitulo = new DispatcherTituloCapitalizacao();
            lDispatcherTitulo.IncluirTituloCapitalizacao(lTitulo);
        }
    }
}
