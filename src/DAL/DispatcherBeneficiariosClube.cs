/*
 * Reads and writes club benefit beneficiaries through stored procedures. It offers one lookup by
 * beneficiary code, two list queries (by proposal number or by CPF), and insert and update. Each
 * read maps the BC-prefixed columns into BeneficiarioClube objects, repeating the same mapping
 * inline in every read method, and returns null when the first table is empty. Insert and update
 * send property values in a fixed positional order that must match each procedure's parameters.
 */
using System;
using System.Data;

using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.AcessoTabelasBD.PersistManager;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherBeneficiariosClube : DispatcherBaseJD
    {
        #region Constantes

        //Beneficiarios Clube
        private const String PROC_BENEFICIARIOS_CLUBE_CONSULTAR = "IXTEREN_SP_BENEFICIARIOS_CLUBE_CONSULTAR_V4";
        private const String PROC_BENEFICIARIOS_CLUBE_CONSULTAR_LISTA = "IXTEREN_SP_BENEFICIARIOS_CLUBE_CONSULTAR_LISTA_V4";
        private const String PROC_BENEFICIARIOS_CLUBE_CONSULTAR_LISTA_POR_CPF = "IXTEREN_SP_BENEFICIARIOS_CLUBE_CONSULTAR_LISTA_POR_CPF_V2";
        private const String PROC_BENEFICIARIOS_CLUBE_ALTERAR = "IXTEREN_SP_BENEFICIARIOS_CLUBE_ALTERAR_V3";
        private const String PROC_BENEFICIARIOS_CLUBE_INCLUIR = "IXTEREN_SP_BENEFICIARIOS_CLUBE_INCLUIR_V3";

        #endregion

        #region Métodos Públicos

        public BeneficiarioClube ConsultarBeneficiarioClube(Int32 pCodigo)
        {
            Object[] args = { pCodigo };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_BENEFICIARIOS_CLUBE_CONSULTAR, ref args);

            // Null when no row matches the code.
            BeneficiarioClube beneficiario = null;

            // Pesquisa dos beneficiario
            if (ds.Tables[0].Rows.Count > 0)
            {
                // This object is replaced inside the loop, and each row overwrites the previous
                // result. If several rows come back, the last row's values are returned.
                beneficiario = new BeneficiarioClube();

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    beneficiario = new BeneficiarioClube()
                    {
                        Codigo = Convert.ToInt32(row["BCCOD"]),
                        CodigoClubeBeneficios = Convert.ToInt32(row["BCCODCLUBEBENEFICIOS"]),
                        NumeroProposta = Convert.ToInt32(row["BCNRPROP"]),
                        CodigoCliente = Convert.ToInt32(row["BCCODCLI"]),
                        Nome = Convert.ToString(row["BCNOME"]),
                        Cpf = Convert.ToString(row["BCCPF"]),
                        DataNascimento = Convert.ToDateTime(row["BCDTNASC"]),
                        CodigoUsuario = Convert.ToInt32(row["BCUSUCAD"]),
                        DataCadastro = Convert.ToDateTime(row["BCDTCAD"]),
                        DDD = Convert.ToString(row["BCDDD"]),
                        Telefone = Convert.ToString(row["BCFONE"])
                    };
                }
            }

            return beneficiario;
        }

        public BeneficiariosClube ConsultarListaBeneficiariosClube(int pNrProp)
        {
            Object[] args = { pNrProp };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_BENEFICIARIOS_CLUBE_CONSULTAR_LISTA, ref args);

            // Null rather than an empty collection when the proposal has no beneficiaries, so
            // callers must null-check before iterating.
            BeneficiariosClube beneficiarios = null;

            // Pesquisa dos beneficiarios
            if (ds.Tables[0].Rows.Count > 0)
            {
                beneficiarios = new BeneficiariosClube();

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // One entry per row, in the order returned. A DBNull in BCDTNASC, BCDTCAD or
                    // an integer column makes Convert throw, while DBNull text columns become
                    // empty strings.
                    beneficiarios.Add(new BeneficiarioClube()
                    {
                        Codigo = Convert.ToInt32(row["BCCOD"]),
                        CodigoClubeBeneficios = Convert.ToInt32(row["BCCODCLUBEBENEFICIOS"]),
                        CodigoCliente = Convert.ToInt32(row["BCCODCLI"]),
                        NumeroProposta = Convert.ToInt32(row["BCNRPROP"]),
                        Nome = Convert.ToString(row["BCNOME"]),
                        Cpf = Convert.ToString(row["BCCPF"]),
                        DataNascimento = Convert.ToDateTime(row["BCDTNASC"]),
                        CodigoUsuario = Convert.ToInt32(row["BCUSUCAD"]),
                        DataCadastro = Convert.ToDateTime(row["BCDTCAD"]),
                        DDD = Convert.ToString(row["BCDDD"]),
                        Telefone = Convert.ToString(row["BCFONE"])
                    });
                }
            }

            return beneficiarios;
        }

        public BeneficiariosClube ConsultarListaBeneficiariosClubePorCpf(String pCpf)
        {
            Object[] args = { pCpf };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_BENEFICIARIOS_CLUBE_CONSULTAR_LISTA_POR_CPF, ref args);

            // Null when the CPF has no rows; otherwise every returned row is added, whatever
            // proposal it belongs to.
            BeneficiariosClube beneficiarios = null;

            // Pesquisa dos beneficiarios
            if (ds.Tables[0].Rows.Count > 0)
            {
                beneficiarios = new BeneficiariosClube();

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    beneficiarios.Add(new BeneficiarioClube()
                    {
                        Codigo = Convert.ToInt32(row["BCCOD"]),
                        CodigoClubeBeneficios = Convert.ToInt32(row["BCCODCLUBEBENEFICIOS"]),
                        CodigoCliente = Convert.ToInt32(row["BCCODCLI"]),
                        NumeroProposta = Convert.ToInt32(row["BCNRPROP"]),
                        Nome = Convert.ToString(row["BCNOME"]),
                        Cpf = Convert.ToString(row["BCCPF"]),
                        DataNascimento = Convert.ToDateTime(row["BCDTNASC"]),
                        CodigoUsuario = Convert.ToInt32(row["BCUSUCAD"]),
                        DataCadastro = Convert.ToDateTime(row["BCDTCAD"]),
                        DDD = Convert.ToString(row["BCDDD"]),
                        Telefone = Convert.ToString(row["BCFONE"])
                    });
                }
            }

            return beneficiarios;
        }

        public void AlterarBeneficiarioClube(BeneficiarioClube pBeneficiarioClube)
        {
            // Codigo leads the array here. CodigoUsuario and DataCadastro are not among the values
            // sent, so changing them on the object has no effect through this method.
            Object[] args = { pBeneficiarioClube.Codigo, pBeneficiarioClube.CodigoClubeBeneficios, pBeneficiarioClube.CodigoCliente, 
                            pBeneficiarioClube.NumeroProposta, pBeneficiarioClube.Nome, pBeneficiarioClube.Cpf, 
                            pBeneficiarioClube.DataNascimento, pBeneficiarioClube.DDD, pBeneficiarioClube.Telefone };
            AcessoTabelasJD.ExecutarRequisicao(PROC_BENEFICIARIOS_CLUBE_ALTERAR, ref args);
        }

        public void IncluirBeneficiarioClube(BeneficiarioClube pBeneficiarioClube)
        {
            // Codigo is not sent, but CodigoUsuario and DataCadastro are, so the caller must set
            // the registering user and date on the object before calling. The order of values must
            // match the insert procedure's parameters.
            Object[] args = { pBeneficiarioClube.CodigoClubeBeneficios, pBeneficiarioClube.CodigoCliente, pBeneficiarioClube.NumeroProposta
                            , pBeneficiarioClube.Nome, pBeneficiarioClube.Cpf, pBeneficiarioClube.DataNascimento, pBeneficiarioClube.CodigoUsuario
                            , pBeneficiarioClube.DataCadastro, pBeneficiarioClube.DDD, pBeneficiarioClube.Telefone };
            AcessoTabelasJD.ExecutarRequisicao(PROC_BENEFICIARIOS_CLUBE_INCLUIR, ref args);
        }

        #endregion
    }
}
