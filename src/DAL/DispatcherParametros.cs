using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Data access for the system parameters (telas Parametros / Geral e Parametros / TI). The
    /// parameters are stored as key/value rows, the key being "Group.Property" after the
    /// DML.Parametros property names (e.g. "QiTech.URLQiTech"); the maximum-risk brackets live in
    /// their own table. Numbers are stored in invariant culture and flags as "S"/"N".
    /// </summary>
    internal class DispatcherParametros : DispatcherBaseJD
    {
        #region Constantes

        private const string PROC_PARAMETROS_CONSULTAR = "IXTEREN_SP_PARAMETROS_CONSULTAR_V1";
        private const string PROC_PARAMETROS_ATUALIZAR = "IXTEREN_SP_PARAMETROS_ATUALIZAR_V1";
        private const string PROC_PARAMETROS_RISCO_MAXIMO_CONSULTAR = "IXTEREN_SP_PARAMETROS_RISCO_MAXIMO_CONSULTAR_V1";
        private const string PROC_PARAMETROS_RISCO_MAXIMO_EXCLUIR = "IXTEREN_SP_PARAMETROS_RISCO_MAXIMO_EXCLUIR_V1";
        private const string PROC_PARAMETROS_RISCO_MAXIMO_INCLUIR = "IXTEREN_SP_PARAMETROS_RISCO_MAXIMO_INCLUIR_V1";

        private const string GRUPO_GERAIS = nameof(Parametros.Gerais);

        #endregion

        public DispatcherParametros()
        {
        }

        #region Consultas

        /// <summary>
        /// Consulta os parâmetros de integração (TI) e os gerais. The maximum-risk brackets are
        /// not loaded here; see ConsultarParametrosGerais.
        /// </summary>
        public Parametros ConsultarParametros()
        {
            Dictionary<string, string> lValores = ConsultarValores();

            Parametros lParametros = new Parametros();
            foreach (PropertyInfo lGrupo in Grupos())
            {
                lGrupo.SetValue(lParametros, PreencherGrupo(lGrupo, lValores));
            }

            return lParametros;
        }

        /// <summary>
        /// Consulta os parâmetros gerais e os limites de risco máximo por idade. The brackets come
        /// ordered by ascending maximum age, which LanlaLorSimulacao.ValidarRiscoCPF relies on;
        /// an empty list (never null) means no bracket is configured.
        /// </summary>
        public Parametros ConsultarParametrosGerais()
        {
            Parametros lParametros = new Parametros();
            lParametros.Gerais = (ParametrosGerais)PreencherGrupo(typeof(Parametros).GetProperty(GRUPO_GERAIS), ConsultarValores());
            lParametros.LimitesRiscoMaximo = new List<ParametroRiscoMaximo>();

            object[] lParms = new object[] { };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_PARAMETROS_RISCO_MAXIMO_CONSULTAR, ref lParms);
            if (lRetorno.Tables.Count > 0 && lRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in lRetorno.Tables[0].Rows)
                {
                    lParametros.LimitesRiscoMaximo.Add(new ParametroRiscoMaximo()
                    {
                        IdadeMaxima = Convert.ToInt32(dr["IDADEMAX"]),
                        ValorMaximoOperacao = Convert.ToDouble(dr["VAMAXOPR"])
                    });
                }
            }

            return lParametros;
        }

        #endregion

        #region Atualizações

        /// <summary>
        /// Replaces the whole set of maximum-risk brackets: every bracket is deleted, then each
        /// one given is inserted. The calls are separate, so a failure midway can leave the set
        /// partly written.
        /// </summary>
        public void AtualizarParametrosGerais(List<ParametroRiscoMaximo> pParametros)
        {
            object[] lParms = new object[] { };
            AcessoTabelasJD.ExecutarRequisicao(PROC_PARAMETROS_RISCO_MAXIMO_EXCLUIR, ref lParms);

            foreach (ParametroRiscoMaximo lRisco in pParametros)
            {
                object[] lParmsAdd = new object[] { lRisco.IdadeMaxima, lRisco.ValorMaximoOperacao, DateTime.Now };
                AcessoTabelasJD.ExecutarRequisicao(PROC_PARAMETROS_RISCO_MAXIMO_INCLUIR, ref lParmsAdd);
            }
        }

        /// <summary>
        /// Grava os parâmetros de integração (TI), one key per call. A null group is skipped, so
        /// its stored values stay as they are; the general parameters are not written here.
        /// </summary>
        public void AtualizarParametrosTI(Parametros pParametros)
        {
            foreach (PropertyInfo lGrupo in Grupos())
            {
                object lValor = lGrupo.GetValue(pParametros);
                if (lGrupo.Name == GRUPO_GERAIS || lValor == null)
                    continue;

                foreach (PropertyInfo lCampo in Campos(lGrupo))
                {
                    GravarParametro(lGrupo.Name + "." + lCampo.Name, Texto(lCampo.GetValue(lValor)));
                }
            }
        }

        #endregion

        #region Funções privadas

        /// <summary>
        /// The groups of Parametros kept as key/value rows: every group but the pipeline parameters
        /// and the maximum-risk brackets, which have their own tables.
        /// </summary>
        private static IEnumerable<PropertyInfo> Grupos()
        {
            return typeof(Parametros).GetProperties().Where(g => g.Name != nameof(Parametros.Esteira) && g.Name != nameof(Parametros.LimitesRiscoMaximo));
        }

        /// <summary>
        /// The fields of a group that are stored: its settable text, number and flag properties.
        /// </summary>
        private static IEnumerable<PropertyInfo> Campos(PropertyInfo pGrupo)
        {
            return pGrupo.PropertyType.GetProperties().Where(c => c.CanWrite &&
                (c.PropertyType == typeof(string) || c.PropertyType == typeof(double) || c.PropertyType == typeof(int) || c.PropertyType == typeof(bool)));
        }

        /// <summary>
        /// A new group object with each field read from its "Group.Property" key.
        /// </summary>
        private static object PreencherGrupo(PropertyInfo pGrupo, Dictionary<string, string> pValores)
        {
            object lGrupo = Activator.CreateInstance(pGrupo.PropertyType);
            foreach (PropertyInfo lCampo in Campos(pGrupo))
            {
                string lChave = pGrupo.Name + "." + lCampo.Name;
                object lValor;
                if (lCampo.PropertyType == typeof(double))
                    lValor = ValorDouble(pValores, lChave);
                else if (lCampo.PropertyType == typeof(int))
                    lValor = ValorInt(pValores, lChave);
                else if (lCampo.PropertyType == typeof(bool))
                    lValor = ValorBool(pValores, lChave);
                else
                    lValor = ValorTexto(pValores, lChave);
                lCampo.SetValue(lGrupo, lValor);
            }
            return lGrupo;
        }

        /// <summary>
        /// A field as stored: numbers in invariant culture, flags as "S"/"N".
        /// </summary>
        private static string Texto(object pValor)
        {
            if (pValor is bool lFlag)
                return lFlag ? "S" : "N";
            return pValor is double lNumero ? lNumero.ToString(CultureInfo.InvariantCulture) : Convert.ToString(pValor);
        }

        /// <summary>
        /// Reads every key/value row into a dictionary; a NULL value reads as an empty string.
        /// </summary>
        private Dictionary<string, string> ConsultarValores()
        {
            Dictionary<string, string> lValores = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            object[] lParms = new object[] { };
            DataSet lRetorno = AcessoTabelasJD.ObterRegistros(PROC_PARAMETROS_CONSULTAR, ref lParms);
            if (lRetorno.Tables.Count > 0 && lRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in lRetorno.Tables[0].Rows)
                {
                    lValores[Convert.ToString(dr["PACHAVE"])] = Convert.ToString(dr["PAVALOR"]);
                }
            }

            return lValores;
        }

        private void GravarParametro(string pChave, string pValor)
        {
            object[] lParms = new object[] { pChave, pValor, DateTime.Now };
            lParms = TratarValoresNulos(lParms);
            AcessoTabelasJD.ExecutarRequisicao(PROC_PARAMETROS_ATUALIZAR, ref lParms);
        }

        /// <summary>
        /// A missing key reads as null.
        /// </summary>
        private static string ValorTexto(Dictionary<string, string> pValores, string pChave)
        {
            string lValor;
            return pValores.TryGetValue(pChave, out lValor) ? lValor : null;
        }

        /// <summary>
        /// A missing or blank key reads as 0.
        /// </summary>
        private static double ValorDouble(Dictionary<string, string> pValores, string pChave)
        {
            string lValor = ValorTexto(pValores, pChave);
            return string.IsNullOrWhiteSpace(lValor) ? 0 : Convert.ToDouble(lValor, CultureInfo.InvariantCulture);
        }

        private static int ValorInt(Dictionary<string, string> pValores, string pChave)
        {
            string lValor = ValorTexto(pValores, pChave);
            return string.IsNullOrWhiteSpace(lValor) ? 0 : Convert.ToInt32(lValor, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only "S" reads as true.
        /// </summary>
        private static bool ValorBool(Dictionary<string, string> pValores, string pChave)
        {
            return ValorTexto(pValores, pChave) == "S";
        }

        #endregion
    }
}
