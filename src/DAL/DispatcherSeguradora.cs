/*
 * Reads and writes insurer records through stored procedures and maps result rows to Seguradora
 * objects. Reads go through AcessoTabelasJD.ObterRegistros, and each row is mapped by either the
 * full mapper or the shorter grid mapper. Writes put object properties into positional parameter
 * arrays for ExecutarRequisicao. The lookups differ on an empty result: ConsultarSeguradora
 * returns a blank object, ConsultarSeguradoraCod and the paged list return null, and the full list
 * returns an empty collection.
 */
using System;
using System.Data;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherSeguradora : DispatcherBaseJD
    {
        /// <summary>
        /// Procedure names used below; parameter arrays are positional, so element order must match
        /// what each procedure expects.
        /// </summary>
        private const string PROC_SEGURADORA_CONSULTA = "IXTEREN_SP_SEGURADORA_CONSULTAR_V1";
        private const string PROC_SEGURADORA_LISTA = "IXTEREN_SP_SEGURADORA_LISTA_V1";
        private const string PROC_SEGURADORA_LISTA_PAGINADA = "IXTEREN_SP_SEGURADORA_LISTA_PAGINADA_V1";
        private const string PROC_SEGURADORA_EXCLUIR = "IXTEREN_SP_SEGURADORA_EXCLUIR_V1";
        private const string PROC_SEGURADORA_ALTERAR = "IXTEREN_SP_SEGURADORA_ALTERAR_V2";
        private const string PROC_SEGURADORA_INCLUIR = "IXTEREN_SP_SEGURADORA_INCLUIR_V2";


        public IXTEREN.Consig.DML.Seguradora ConsultarSeguradora(int pCodigoSeguradora)
        {
            object[] param = { pCodigoSeguradora };
            DataSet DS = AcessoTabelasJD.ObterRegistros(PROC_SEGURADORA_CONSULTA, ref param);
            Seguradora Seguradora = new Seguradora();

            // With no row, the caller gets a default-constructed Seguradora rather than null, so
            // it cannot tell "not found" from an empty record except by its field values.
            if (DS.Tables[0].Rows.Count > 0)
            {
                Seguradora = PreencherDataSetSeguradora(DS.Tables[0].Rows[0]);
            }

            return Seguradora;
        }

        public IXTEREN.Consig.DML.Seguradoras ConsultarListaSeguradora()
        {
            object[] param = new object[] { };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_SEGURADORA_LISTA, ref param);
            var seguradoras = new Seguradoras();

            // An empty result table yields an empty collection, never null.
            foreach (DataRow dtr in ds.Tables[0].Rows)
            {
                seguradoras.Add(PreencherDataSetSeguradora(dtr));
            }

            return seguradoras;
        }

        /// <summary>
        /// Maps every column the alteration and inclusion calls send. Convert.ToString turns a
        /// DBNull column into an empty string, but Convert.ToInt32 throws on DBNull, so SGCODSEG
        /// must be non-null in every row.
        /// </summary>
        private IXTEREN.Consig.DML.Seguradora PreencherDataSetSeguradora(DataRow dr)
        {

            IXTEREN.Consig.DML.Seguradora Seguradora = new IXTEREN.Consig.DML.Seguradora
            {
                CodigoSeguradora = Convert.ToInt32(dr["SGCODSEG"]),
                NomeSeguradora = Convert.ToString(dr["SGNOMESEG"]),
                CNPJ = Convert.ToString(dr["SGCNPJ"]),
                NumeroApolice = Convert.ToString(dr["SGNRAPOLICE"]),
                NomeProduto = Convert.ToString(dr["SGPRODUTO"]),
                Estipulante = Convert.ToString(dr["SGESTIPULANTE"]),
                Securitizador = Convert.ToString(dr["SGSECURITIZADOR"]),
                NumeroBanco = Convert.ToString(dr["SGNRBCO"]),
                NumeroAgencia = Convert.ToString(dr["SGNRAGE"]),
                NumeroConta = Convert.ToString(dr["SGNRCC"]),
                NumeroContaDV = Convert.ToString(dr["SGNRCCDV"]),
                CNPJContaBancaria = Convert.ToString(dr["SGNRCNPJCC"]),
                NomeContaBancaria = Convert.ToString(dr["SGNOMECC"])
            };

            return Seguradora;

        }

        public IXTEREN.Consig.DML.Seguradoras ConsultarSeguradora_ListaPaginada(int pStartRow, int pMaxRows)
        {
            Seguradoras seguradoras = null;
            // Paging values are passed through unchanged next to the fixed "N" and 0 elements;
            // only pStartRow and pMaxRows vary per call.
            object[] param = new object[] { "N", pStartRow, pMaxRows, 0 };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_SEGURADORA_LISTA_PAGINADA, ref param);

            // Returns null, not an empty collection, when the procedure gives no table or no rows.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                seguradoras = new Seguradoras();

                foreach (DataRow dtr in ds.Tables[0].Rows)
                {
                    seguradoras.Add(PreencherDataSetSeguradoraGrd(dtr));
                }
            }

            return seguradoras;
        }

        /// <summary>
        /// Fills only five fields for list display; the banking and contract fields keep their
        /// defaults, so sending such an object to AlterarSeguradora would write those default
        /// values.
        /// </summary>
        private IXTEREN.Consig.DML.Seguradora PreencherDataSetSeguradoraGrd(DataRow dr)
        {
            var Seguradora = new IXTEREN.Consig.DML.Seguradora
            {
                CodigoSeguradora = Convert.ToInt32(dr["SGCODSEG"]),
                NomeSeguradora = Convert.ToString(dr["SGNOMESEG"]),
                CNPJ = Convert.ToString(dr["SGCNPJ"]),
                NumeroApolice = Convert.ToString(dr["SGNRAPOLICE"]),
                NomeProduto = Convert.ToString(dr["SGPRODUTO"])
            };

            return Seguradora;
        }

        public void ExcluirSeguradora(int indexCodSeg)
        {
            object[] param = { indexCodSeg };
            AcessoTabelasJD.ExecutarRequisicao(PROC_SEGURADORA_EXCLUIR, ref param);
        }

        public void AlterarSeguradora(IXTEREN.Consig.DML.Seguradora seguradora)
        {
            // Thirteen values, starting with CodigoSeguradora to identify the record, followed by
            // the same fields in the same order the full mapper reads them.
            object[] param = { seguradora.CodigoSeguradora
                , seguradora.NomeSeguradora
                , seguradora.CNPJ
                , seguradora.NumeroApolice
                , seguradora.NomeProduto
                , seguradora.Estipulante
                , seguradora.Securitizador
                , seguradora.NumeroBanco
                , seguradora.NumeroAgencia
                , seguradora.NumeroConta
                , seguradora.NumeroContaDV
                , seguradora.CNPJContaBancaria
                , seguradora.NomeContaBancaria };

            AcessoTabelasJD.ExecutarRequisicao(PROC_SEGURADORA_ALTERAR, ref param);
        }

        public void IncluirSeguradora(IXTEREN.Consig.DML.Seguradora seguradora)
        {
            // Same order as the alteration array but without CodigoSeguradora, so twelve values.
            object[] param = { seguradora.NomeSeguradora
                , seguradora.CNPJ
                , seguradora.NumeroApolice
                , seguradora.NomeProduto
                , seguradora.Estipulante
                , seguradora.Securitizador
                , seguradora.NumeroBanco
                , seguradora.NumeroAgencia
                , seguradora.NumeroConta
                , seguradora.NumeroContaDV
                , seguradora.CNPJContaBancaria
                , seguradora.NomeContaBancaria
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_SEGURADORA_INCLUIR, ref param);
        }

        /// <summary>
        /// Same query as ConsultarSeguradora, but it returns null when there is no table or no row,
        /// so callers can test for "not found".
        /// </summary>
        public IXTEREN.Consig.DML.Seguradora ConsultarSeguradoraCod(int pCodigoSeguradora)
        {
            Seguradora Seguradora = null;
            object[] param = { pCodigoSeguradora };
            DataSet DS = AcessoTabelasJD.ObterRegistros(PROC_SEGURADORA_CONSULTA, ref param);

            if (DS.Tables.Count > 0 && DS.Tables[0].Rows.Count > 0)
            {
                Seguradora = PreencherDataSetSeguradora(DS.Tables[0].Rows[0]);
            }

            return Seguradora;
        }

    }
}
