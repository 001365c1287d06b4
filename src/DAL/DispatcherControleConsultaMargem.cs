/*
 * Reads, saves and consumes per-user margin-query quota rules through stored procedures called via
 * AcessoTabelasJD. Rows are mapped into RegraConsultaMargem objects, and saving sends one rule
 * with the responsible login. Consuming reads result slots back from the array it sent and throws
 * LimiteConsultaMargemException when the procedure refuses the use.
 */
using System.Collections.Generic;

using IXTEREN.Acesso;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.DAL
{
    class DispatcherControleConsultaMargem : DispatcherBaseJD
    {
        public List<RegraConsultaMargem> ConsultarRegras(int codigoUsuario)
        {
            object[] valores = { codigoUsuario };
            var dados = AcessoTabelasJD.ObterRegistros("IXTEREN_CONSIG_COTA_MARGEM_REGRAS_CONSULTAR_V1", ref valores);

            var regras = new List<RegraConsultaMargem>();
            // Only the first result table is read; if it has no rows the caller gets an empty
            // list, not null.
            foreach (System.Data.DataRow linha in dados.Tables[0].Rows)
            {
                regras.Add(new RegraConsultaMargem()
                {
                    Layout = System.Convert.ToString(linha["LAYOUT"]),
                    Ativa = System.Convert.ToBoolean(linha["ATIVA"]),
                    PercentualMinimo = System.Convert.ToDecimal(linha["PERCENTUAL"]),
                    FranquiaDiaria = System.Convert.ToInt32(linha["FRANQUIA"])
                });
            }
            return regras;
        }

        public void GravarRegra(int codigoUsuario, RegraConsultaMargem regra, string loginResponsavel)
        {
            // Element order must match the procedure's parameter order, since values are passed by
            // position.
            object[] valores =
            {
                codigoUsuario,
                regra.Layout,
                regra.Ativa,
                regra.PercentualMinimo,
                regra.FranquiaDiaria,
                loginResponsavel
            };

            AcessoTabelasJD.ExecutarRequisicao("IXTEREN_CONSIG_COTA_MARGEM_REGRA_GRAVAR_V1", ref valores);
        }

        public void Consumir(string loginUsuario, string layout)
        {
            // Slots 2 to 4 are placeholders that are read back after the call from the same ref
            // array.
            object[] valores = { loginUsuario, layout, false, 0L, 0L };
            AcessoTabelasJD.ExecutarRequisicao("IXTEREN_CONSIG_COTA_MARGEM_CONSUMIR_V1", ref valores);

            if (!System.Convert.ToBoolean(valores[2]))
            {
                throw new LimiteConsultaMargemException(
                    System.Convert.ToInt64(valores[3]),
                    System.Convert.ToInt64(valores[4]));
            }
        }

    }
}
