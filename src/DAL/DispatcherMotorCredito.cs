/*
 * Reads credit engine records through one stored procedure and turns each result row into a
 * MotorCredito. Both public methods build a two-slot parameter array (engine code, then an active
 * filter), pass it to AcessoTabelasJD.ObterRegistros and hand rows of the first table to
 * PreencherMotorCredito. When no data comes back, the list method returns an empty list and the
 * single lookup returns null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.DAL
{
    public class DispatcherMotorCredito : DispatcherBaseJD
    {
        private static readonly String PROC_MOTORCREDITO_CONSULTAR = "IXTEREN_SP_MOTOR_CREDITO_CONSULTAR_V1";
        #region Métodos Públicos

        public List<MotorCredito> ConsultarMotoresCredito(Boolean pApenasAtivos = true)
        {
            // DBNull in the code slot asks for no single engine, and the flag becomes 1 or 0, so
            // the default call sends 1.
            var lObjetoDados = new object[] { DBNull.Value, pApenasAtivos ? 1 : 0 };
            var lDataSetLista = AcessoTabelasJD.ObterRegistros(PROC_MOTORCREDITO_CONSULTAR, ref lObjetoDados);

            var lLista = new List<MotorCredito>();

            if (ValidaConteudoDataSet(lDataSetLista, 0))
            {
                foreach (DataRow lRegistro in lDataSetLista.Tables[0].Rows)
                {
                    lLista.Add(PreencherMotorCredito(lRegistro));
                }
            }
            return lLista;
        }

        public MotorCredito ConsultarMotorCredito(int pCodigoMotorAprovador)
        {
            // This uses the same procedure as the list query, with the engine code filled in and
            // Boolean false in the second slot instead of the list's 1 or 0.
            var lObjetoDados = new object[] { pCodigoMotorAprovador, false };
            var lDataSetLista = AcessoTabelasJD.ObterRegistros(PROC_MOTORCREDITO_CONSULTAR, ref lObjetoDados);

            if (ValidaConteudoDataSet(lDataSetLista, 0))
            {
                // Only the first row is mapped, and any further rows are ignored.
                return PreencherMotorCredito(lDataSetLista.Tables[0].Rows[0]);
            }
            return null;
        }

        #endregion
        #region Métodos Privados

        /// <summary>
        /// Retorna um objeto MotorCredito preenchido a partir dos dados gravados em um DataRow
        /// </summary>
        /// <param name="dr">DataRow a ser preenchido</param>
        /// <returns>MotorCredito preenchido com os dados do DataRow</returns>
        private MotorCredito PreencherMotorCredito(DataRow dr)
        {
            // Ativo is true only for "S" in any letter case, so "s" gives true and "N" gives
            // false. A null code or order column makes Convert.ToInt32 throw.
            MotorCredito lObjetoRetorno = new MotorCredito()
            {
                CodMotor = Convert.ToInt32(dr["MTCODMOTOR"]),
                Nome = Convert.ToString(dr["MTNOME"]),
                Ativo = "S".Equals(Convert.ToString(dr["MTATIVO"]), StringComparison.InvariantCultureIgnoreCase),
                Ordem = Convert.ToInt32(dr["MTORDEM"])
            };

            return lObjetoRetorno;
        }

        #endregion
    }
}
