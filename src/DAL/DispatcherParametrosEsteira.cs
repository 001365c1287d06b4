using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Data access for the pipeline stall rules (Parâmetros / Esteira): how many days a proposal
    /// may stay in an activity and what to do after that. Column names follow the ones noted on
    /// DML.ParametroEsteira.
    /// </summary>
    internal class DispatcherParametrosEsteira : DispatcherBaseJD
    {
        #region CONSTANTES
        private const string PROC_PARAMETROS_ESTEIRA_INCLUIR = "IXTEREN_SP_PARAMETROS_ESTEIRA_INCLUIR_V1";
        private const string PROC_PARAMETROS_ESTEIRA_EXCLUIR = "IXTEREN_SP_PARAMETROS_ESTEIRA_EXCLUIR_V1";
        private const string PROC_PARAMETROS_ESTEIRA_ATIVIDADES_INCLUIR = "IXTEREN_SP_PARAMETROS_ESTEIRA_ATIVIDADES_INCLUIR_V1";
        private const string PROC_PARAMETROS_ESTEIRA_CONSULTAR_LISTA = "IXTEREN_SP_PARAMETROS_ESTEIRA_CONSULTAR_LISTA_V1";
        private const string PROC_PARAMETROS_ESTEIRA_CONSULTAR = "IXTEREN_SP_PARAMETROS_ESTEIRA_CONSULTAR_V1";
        private const string PROC_PARAMETROS_ESTEIRA_ATIVIDADES_CONSULTAR = "IXTEREN_SP_PARAMETROS_ESTEIRA_ATIVIDADES_CONSULTAR_V1";
        private const string PROC_PARAMETROS_ESTEIRA_PROPOSTAS_PARADAS = "IXTEREN_SP_PARAMETROS_ESTEIRA_PROPOSTAS_PARADAS_V1";
        #endregion

        /// <summary>
        /// Efetua a exclusão da regra (e das suas atividades)
        /// </summary>
        /// <param name="pIDParametroEsteira">ID da regra</param>
        /// <param name="pLoginUsuario">Login do usuário</param>
        public void ExcluirParametrosEsteira(int pIDParametroEsteira, string pLoginUsuario)
        {
            // The timestamp comes from the application server clock (DateTime.Now, local time),
            // not from the database.
            object[] conteudo =
            {
                   pIDParametroEsteira,
                   pLoginUsuario,
                   DateTime.Now
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PARAMETROS_ESTEIRA_EXCLUIR, ref conteudo);
        }

        /// <summary>
        /// Efetua a inclusão da regra
        /// </summary>
        /// <returns>ID da regra gerado na inclusão</returns>
        public int IncluirParametrosEsteira(int pCodigoEsteira, string pNomeRegra, int pDiasAtividade, string pUsuarioEsteira, TiposConsig.TipoAcaoEsteira pAcaoEsteira, string pLoginCadastro)
        {
            // The trailing 0 is an output slot. The procedure writes the new rule id into it,
            // which is why the array is passed by ref and its last element is read afterwards.
            object[] conteudo =
            {
                   pCodigoEsteira,
                   pNomeRegra,
                   pDiasAtividade,
                   pUsuarioEsteira,
                   TiposConsig.ConverterTipoAcaoEsteira(pAcaoEsteira),
                   pLoginCadastro,
                   DateTime.Now,
                   0
            };
            conteudo = TratarValoresNulos(conteudo);

            AcessoTabelasJD.ExecutarRequisicao(PROC_PARAMETROS_ESTEIRA_INCLUIR, ref conteudo);

            return Convert.ToInt32(conteudo[conteudo.Length - 1]);
        }

        /// <summary>
        /// Efetua a inclusão de uma atividade da regra (atividade para a qual a proposta retorna
        /// quando a ação é de desparar)
        /// </summary>
        public void IncluirParametrosEsteiraAtividades(int pIDParametroEsteira, int pNumeroAtividade)
        {
            object[] conteudo =
            {
                   pIDParametroEsteira,
                   pNumeroAtividade
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PARAMETROS_ESTEIRA_ATIVIDADES_INCLUIR, ref conteudo);
        }

        /// <summary>
        /// Consulta a lista das regras cadastradas. Null, not an empty list, when nothing is found;
        /// the activities are not loaded here.
        /// </summary>
        public ParametrosEsteira ConsultarListaParametrosEsteira()
        {
            object[] conteudo =
            {
            };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_PARAMETROS_ESTEIRA_CONSULTAR_LISTA, ref conteudo);

            ParametrosEsteira parametros = null;

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                parametros = new ParametrosEsteira();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    parametros.Add(PreencherDataSetParametroEsteira(dr));
                }
            }

            return parametros;
        }

        /// <summary>
        /// Consulta uma regra com as suas atividades. Null when the id does not exist.
        /// </summary>
        public ParametroEsteira ConsultarParametroEsteira(int pIDParametroEsteira)
        {
            object[] conteudo =
            {
                 pIDParametroEsteira
            };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_PARAMETROS_ESTEIRA_CONSULTAR, ref conteudo);

            ParametroEsteira parametro = null;

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                parametro = PreencherDataSetParametroEsteira(ds.Tables[0].Rows[0]);

                // Activities come from a separate procedure, so a rule without activities gets an
                // empty list rather than null.
                parametro.AtividadesEsteira = ConsultarAtividadesParametroEsteira(pIDParametroEsteira);
            }

            return parametro;
        }

        /// <summary>
        /// Consulta os números das atividades da regra. Never null.
        /// </summary>
        public List<int> ConsultarAtividadesParametroEsteira(int pIDParametroEsteira)
        {
            object[] conteudo =
            {
                 pIDParametroEsteira
            };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_PARAMETROS_ESTEIRA_ATIVIDADES_CONSULTAR, ref conteudo);

            List<int> atividades = new List<int>();

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    atividades.Add(Convert.ToInt32(dr["NRATIVIDADE"]));
                }
            }

            return atividades;
        }

        /// <summary>
        /// Propostas paradas além dos dias da regra, cruzando todas as regras cadastradas. Returns
        /// the raw DataSet, so the columns are exactly what the procedure selects.
        /// </summary>
        public DataSet ConsultarPropostasParadasEsteiras()
        {
            object[] conteudo =
            {
            };

            return AcessoTabelasJD.ObterRegistros(PROC_PARAMETROS_ESTEIRA_PROPOSTAS_PARADAS, ref conteudo);
        }

        #region Preenchimento de Objetos

        private ParametroEsteira PreencherDataSetParametroEsteira(DataRow dr)
        {
            ParametroEsteira parametro = new ParametroEsteira();

            parametro.IDParametroEsteira = Convert.ToInt32(dr["CDPARESTEIRA"]);
            parametro.CodigoEsteira = Convert.ToInt32(dr["CDESTEIRA"]);
            parametro.NomeEsteira = Convert.ToString(dr["DSESTEIRA"]);
            parametro.NomeRegra = Convert.ToString(dr["NMREGRA"]);
            parametro.DiasNaAtividade = Convert.ToInt32(dr["QTDIAATIV"]);
            parametro.LoginAcaoEsteira = Convert.ToString(dr["NMUSUESTEIRA"]);
            parametro.AcaoEsteira = TiposConsig.ConverterTipoAcaoEsteira(Convert.ToString(dr["DSACAO"]));
            parametro.LoginCadastro = Convert.ToString(dr["NMOPERCAD"]);
            parametro.DataDeCadastro = Convert.ToDateTime(dr["DTHRCADASTRO"]);

            return parametro;
        }

        #endregion
    }
}
