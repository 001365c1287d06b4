/*
 * Stores and reads cached decision-consultation responses keyed by CPF and matricula, and lists
 * them for a date-range report. The lookup runs the consult procedure and maps only the first row
 * through Preencher, returning null when validation fails. The insert sends the cached response,
 * its dates and the promotora code. The report returns the raw DataSet without mapping.
 */
using System;
using System.Data;
using IXTEREN.Consig.DML;
using IXTEREN.Util.DAL;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherSolvera : DispatcherBaseJD
    {
        static readonly string PROC_SOLVERA_CONSULTA_DECIDE_CONSULTAR = "IXTEREN_SP_SOLVERA_CONSULTA_DECIDE_CONSULTAR_V5";
        static readonly string PROC_SOLVERA_CONSULTA_DECIDE_INCLUIR = "IXTEREN_SP_SOLVERA_CONSULTA_DECIDE_INCLUIR_V5";
        static readonly string PROC_SOLVERA_CONSULTA_DECIDE_LISTAR = "IXTEREN_SP_SOLVERA_CONSULTA_DECIDE_LISTAR_V2";

        internal SolveraConsultaDecide ConsultaCacheConsultaAutocontratacao(string pCpf, string pMatricula)
        {
            object[] param = { pCpf, pMatricula };
            DataSet dsConsulta = AcessoTabelasJD.ObterRegistros(PROC_SOLVERA_CONSULTA_DECIDE_CONSULTAR, ref param);
            return Preencher(dsConsulta);
        }

        public DataSet GerarRelatorioSolveraDecide(DateTime pDataConsultaIni, DateTime pDataConsultaFim)
        {
            // Only the date range is supplied; the four trailing parameters are sent as database
            // nulls.
            object[] param = { pDataConsultaIni, pDataConsultaFim, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, };
            return AcessoTabelasJD.ObterRegistros(PROC_SOLVERA_CONSULTA_DECIDE_LISTAR, ref param);
        }

        internal void IncluirCacheAutocontratacao(SolveraConsultaDecide consultaSolvera)
        {
            // Positional values for the insert procedure; reordering them shifts every value into
            // the wrong parameter.
            object[] param = { consultaSolvera.DataRequisicao, consultaSolvera.CPF,
                                    consultaSolvera.Matricula, consultaSolvera.DataExpiracao,
                                    consultaSolvera.CodPromotora ,
                                    consultaSolvera.JsonResponse};
            param = TratarValoresNulos(param);
            AcessoTabelasJD.ExecutarRequisicao(PROC_SOLVERA_CONSULTA_DECIDE_INCLUIR, ref param);
        }

        private SolveraConsultaDecide Preencher(DataSet ds)
        {
            // Returns null when table 0 fails validation; when several rows come back, only the
            // first is used.
            if (!ValidaConteudoDataSet(ds, 0))
                return null;

            var row = ds.Tables[0].Rows[0];

            return new SolveraConsultaDecide
            {
                ID = row.FieldToInt("SCID"),
                Prazo = 0,
                DataRequisicao = row.FieldToDateTime("SCDTREQ"),
                DataExpiracao = row.FieldToDateTime("SCDTEXP"),
                CPF = row.FieldToString("SCCPF"),
                Matricula = row.FieldToString("SCMATRICULA"),
                JsonResponse = row.FieldToString("SCRESPONSE"),
                CodPromotora = row.FieldToInt("SCCODPROM")
            };
        }

    }
}
