/*
 * Data access for release tables (liberações), keyed by proposal type, promotora and employer.
 * Methods convert TipoProposta and TipoHistoricoLiberacao to the values the stored procedures
 * expect, pass an object array by ref to AcessoTabelasJD, and map rows with
 * PreencherDataSetTabelaLiberacoes. The two history queries return a single object, while the
 * listing queries return a TabelasLiberacoes collection.
 */
using System;
using System.Data;

using IXTEREN.Back.DML;
using IXTEREN.Consig.DML;
using IXTEREN.Util.DAL;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherTabelaLiberacoes : DispatcherBaseJD
    {
        /// <summary>
        /// Procedure names. Argument arrays are positional, so each array must follow its
        /// procedure's parameter order.
        /// </summary>
        private const string PROC_TABLIB_CONSULTA = "IXTEREN_SP_TABLIB_CONSULTA_V3";
        private const string PROC_TABLIB_CONSULTA_ESTEIRA = "IXTEREN_SP_TABLIB_CONSULTA_ESTEIRA_V2";
        private const string PROC_TABLIB_CONSULTA_HISTORICO = "IXTEREN_SP_TABLIB_CONSULTA_HISTORICO_V2";
        private const string PROC_TABLIB_CONSULTA_HISTORICO_TIPOHISTFIN = "IXTEREN_SP_TABLIB_CONSULTA_HISTORICO_TIPOHISTFIN_V1";
        private const string PROC_TABLIB_INCLUIR = "IXTEREN_SP_TABLIB_INCLUIR";
        private const string PROC_TABLIB_EXCLUIR = "IXTEREN_SP_TABLIB_EXCLUIR";

        public TabelaLiberacoes ConsultarHistoricoLiberacao(TiposConsig.TipoProposta pTipoProposta, int pCodigoPromotora, int pCodigoEmpregador, string pCodigoHistorico)
        {
            var proc = new object[] { TiposConsig.ConverterTipoProposta(pTipoProposta), pCodigoPromotora, pCodigoEmpregador, pCodigoHistorico };
            var dsLiberacoes = AcessoTabelasJD.ObterRegistros(PROC_TABLIB_CONSULTA_HISTORICO, ref proc);
            var tabelaLiberacoes = new TabelaLiberacoes();

            foreach (DataRow dr in dsLiberacoes.Tables[0].Rows)
            {
                // Each row replaces the previous result, so only the last row returned survives:
                // with three rows, the third one is returned. With no rows, the caller gets an
                // empty TabelaLiberacoes, not null.
                tabelaLiberacoes = PreencherDataSetTabelaLiberacoes(dr);
            }

            return tabelaLiberacoes;
        }

        public TabelaLiberacoes ConsultarHistoricoLiberacaoPorTipoHistFin(TiposConsig.TipoProposta pTipoProposta, int pCodigoPromotora, int pCodigoEmpregador, TiposBack.TipoHistoricoLiberacao pTipoHistorico)
        {
            // Same single-result lookup as ConsultarHistoricoLiberacao, but filtered by history
            // type instead of history code. The enum is converted before it is sent.
            var proc = new object[] { TiposConsig.ConverterTipoProposta(pTipoProposta), pCodigoPromotora, pCodigoEmpregador, TiposBack.ConverterTipoHistoricoLiberacao(pTipoHistorico) };
            var dsLiberacoes = AcessoTabelasJD.ObterRegistros(PROC_TABLIB_CONSULTA_HISTORICO_TIPOHISTFIN, ref proc);
            var tabelaLiberacoes = new TabelaLiberacoes();

            foreach (DataRow dr in dsLiberacoes.Tables[0].Rows)
            {
                tabelaLiberacoes = PreencherDataSetTabelaLiberacoes(dr);
            }

            return tabelaLiberacoes;
        }

        public TabelasLiberacoes ConsultarTabelasLiberacoes(TiposConsig.TipoProposta pTipoProposta, int pCodigoPromotora, int pCodigoEmpregador)
        {
            var proc = new object[] { TiposConsig.ConverterTipoProposta(pTipoProposta), pCodigoPromotora, pCodigoEmpregador };
            var dsLiberacoes = AcessoTabelasJD.ObterRegistros(PROC_TABLIB_CONSULTA, ref proc);
            var listaLiberacoes = new TabelasLiberacoes();

            foreach (DataRow dr in dsLiberacoes.Tables[0].Rows)
            {
                // Every row is kept here and mapped in full, unlike the history lookups.
                listaLiberacoes.Add(PreencherDataSetTabelaLiberacoes(dr));
            }

            return listaLiberacoes;
        }

        public TabelasLiberacoes ConsultarTabelasLiberacoesEsteira(TiposConsig.TipoProposta pTipoProposta, int pCodigoPromotora, int pCodigoEmpregador)
        {
            var proc = new object[] { TiposConsig.ConverterTipoProposta(pTipoProposta), pCodigoPromotora, pCodigoEmpregador };
            var dsLiberacoes = AcessoTabelasJD.ObterRegistros(PROC_TABLIB_CONSULTA_ESTEIRA, ref proc);
            var listaLiberacoes = new TabelasLiberacoes();

            foreach (DataRow dr in dsLiberacoes.Tables[0].Rows)
            {
                // The pipeline variant fills only the history code and description, so the type
                // and key fields of each entry keep their defaults.
                listaLiberacoes.Add(new TabelaLiberacoes
                {
                    CodigoHistorico = Convert.ToString(dr["TLCODHIST"]),
                    DescricaoHistorico = Convert.ToString(dr["TLDESCR"])
                });
            }

            return listaLiberacoes;
        }

        public void ExcluirTabelaLiberacoes(TiposConsig.TipoProposta pTipoProposta, int pCodigoPromotora, int pCodigoEmpregador)
        {
            var proc = new object[] { TiposConsig.ConverterTipoProposta(pTipoProposta), pCodigoPromotora, pCodigoEmpregador };
            // Removes by proposal type, promotora and employer. There is no history code, so the
            // call is scoped to that whole key.
            AcessoTabelasJD.ExecutarRequisicao(PROC_TABLIB_EXCLUIR, ref proc);
        }

        public void IncluirTabelaLiberacoes(TiposConsig.TipoProposta pTipoProposta, int pCodigoPromotora, int pCodigoEmpregador, string pCodigoHistorico, TiposBack.TipoHistoricoLiberacao pTipoHistoricoLiberacao, string pDescricao)
        {
            // The history type enum is converted with TiposBack, and the same converter is used in
            // reverse when rows are mapped back.
            var proc = new object[] { TiposConsig.ConverterTipoProposta(pTipoProposta), pCodigoPromotora, pCodigoEmpregador, pCodigoHistorico, TiposBack.ConverterTipoHistoricoLiberacao(pTipoHistoricoLiberacao), pDescricao };
            AcessoTabelasJD.ExecutarRequisicao(PROC_TABLIB_INCLUIR, ref proc);
        }

        private TabelaLiberacoes PreencherDataSetTabelaLiberacoes(DataRow dr)
        {
            // All six columns are read directly, so every procedure whose rows reach this mapper
            // must return them. A null integer column makes Convert.ToInt32 throw.
            return new TabelaLiberacoes
            {
                TipoProposta = TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["TLTPPROP"])),
                CodigoPromotora = Convert.ToInt32(dr["TLCODPROM"]),
                CodigoEmpregador = Convert.ToInt32(dr["TLCODEMPR"]),
                CodigoHistorico = Convert.ToString(dr["TLCODHIST"]),
                TipoHistorico = TiposBack.ConverterTipoHistoricoLiberacao(Convert.ToString(dr["TLTPHIST"])),
                DescricaoHistorico = Convert.ToString(dr["TLDESCR"])
            };
        }
    }
}
