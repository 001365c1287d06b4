using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Acesso.DML;
using IXTEREN.Dados;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Log;
using IXTEREN.Util.DAL;
using Newtonsoft.Json;

namespace IXTEREN.Acesso.BLL
{
    /// <summary>Access database (bpoaceconsig) name for FactoryDados.</summary>
    internal static class BaseAcesso
    {
        internal const string SISTEMA = "BPOACECONSIG";

        internal static IDALDados Dados() => FactoryDados.CreateDALDados(SISTEMA);
    }

    /// <summary>
    /// JSON parameters kept in the access database (table PARAMETROSJSON, one row per name such as
    /// PRCONSIGAPIQITECH). The rows are shared by every product: the product given to the
    /// constructor is kept but does not select the row.
    /// </summary>
    public class BoParametrosJson
    {
        private const string PROC_PARAMETROSJSON_CONSULTAR = "IXTEREN_SP_PARAMETROSJSON_CONSULTAR";

        public BoParametrosJson(Enum pProduto)
        {
            Produto = pProduto;
        }

        public Enum Produto { get; }

        /// <summary>
        /// The parameter row of that name deserialised into T; default(T) (null for classes) when
        /// there is no row or its text is blank. Invalid JSON throws JsonException.
        /// </summary>
        public T ConsultarParametroJson<T>(string pNomeParametro)
        {
            if (string.IsNullOrWhiteSpace(pNomeParametro))
                throw new ArgumentException("Nome do parâmetro não informado.", nameof(pNomeParametro));

            object[] valores = new object[] { pNomeParametro.Trim() };
            DataSet ds = BaseAcesso.Dados().GetDataSet(PROC_PARAMETROSJSON_CONSULTAR, ref valores);
            if (!ds.TemRegistros())
                return default(T);

            string json = ds.Tables[0].Rows[0].FieldToString("PJVALOR");
            if (string.IsNullOrWhiteSpace(json))
                return default(T);

            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    /// <summary>
    /// Log-level rules per endpoint kept in the access database (table PARAMETROS_LOG, columns API
    /// and NIVEL). The rules are shared by every product; endpoints compare without regard to case.
    /// </summary>
    public class BoLogAPI
    {
        private const string PROC_PARAMETROS_LOG_CONSULTAR = "IXTEREN_SP_PARAMETROS_LOG_CONSULTAR_V5";
        private const string PROC_PARAMETROS_LOG_ALTERAR = "IXTEREN_SP_PARAMETROS_LOG_ALTERAR";

        public BoLogAPI(TiposAcesso.TipoProduto pProduto)
        {
            Produto = pProduto;
        }

        public TiposAcesso.TipoProduto Produto { get; }

        /// <summary>Every rule, ordered by endpoint; an empty list when there is none.</summary>
        public List<IRegraLogApi> ConsultarRegras()
        {
            return Consultar(string.Empty);
        }

        /// <summary>The rule of that endpoint, or null.</summary>
        public IRegraLogApi ConsultarRegra(string pNomeRegra)
        {
            if (string.IsNullOrWhiteSpace(pNomeRegra))
                return null;
            List<IRegraLogApi> regras = Consultar(pNomeRegra.Trim());
            return regras.Count > 0 ? regras[0] : null;
        }

        /// <summary>Sets the level of an existing rule; throws when the endpoint is not registered.</summary>
        public void AlterarNivelRegra(string pEndpoint, int pNivel)
        {
            object[] valores = new object[] { pNivel, pEndpoint.Trim() };
            int alteradas = BaseAcesso.Dados().ExecuteCmd(PROC_PARAMETROS_LOG_ALTERAR, ref valores);
            if (alteradas == 0)
                throw new InvalidOperationException(string.Format("Regra de log {0} não cadastrada no Acesso.", pEndpoint));
        }

        private static List<IRegraLogApi> Consultar(string pApi)
        {
            object[] valores = new object[] { pApi };
            DataSet ds = BaseAcesso.Dados().GetDataSet(PROC_PARAMETROS_LOG_CONSULTAR, ref valores);
            List<IRegraLogApi> regras = new List<IRegraLogApi>();
            if (ds == null || ds.Tables.Count == 0)
                return regras;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                regras.Add(new RegraLogApi { Endpoint = dr.FieldToString("API"), Nivel = dr.FieldToInt("NIVEL") });
            }
            return regras;
        }
    }

    /// <summary>
    /// Origins (promoters, employers, ...) a login works for in a product (table ORIGEM_USUARIO of
    /// the access database).
    /// </summary>
    public class BoOrigemUsuario
    {
        private const string PROC_ORIGEM_USUARIO_CONSULTAR = "IXTEREN_SP_ORIGEM_USUARIO_CONSULTAR";

        public BoOrigemUsuario(TiposAcesso.TipoProduto pProduto)
        {
            Produto = pProduto;
        }

        public TiposAcesso.TipoProduto Produto { get; }

        /// <summary>
        /// The login's origins of that type in this product, in the order they were linked;
        /// TipoSituacao.Todos gives every situation. An empty list when there is none.
        /// </summary>
        public List<Origem> ConsultarOrigens_Usuario(TiposAcesso.TipoOrigem pTipoOrigem, string pLogin, TiposAcesso.TipoSituacao pSituacao)
        {
            List<Origem> origens = new List<Origem>();
            if (string.IsNullOrWhiteSpace(pLogin))
                return origens;

            object[] valores = new object[]
            {
                (int)Produto,
                TiposAcesso.ConverterTipoOrigem(pTipoOrigem),
                pLogin.Trim(),
                ConverterSituacao(pSituacao)
            };
            DataSet ds = BaseAcesso.Dados().GetDataSet(PROC_ORIGEM_USUARIO_CONSULTAR, ref valores);
            if (ds == null || ds.Tables.Count == 0)
                return origens;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                origens.Add(new Origem(dr.FieldToString("OUCODORIG"), dr.FieldToString("OUDESCRICAO"), pTipoOrigem));
            }
            return origens;
        }

        /// <summary>Situation code stored in OUSITUACAO; Todos is the empty code (no filter).</summary>
        private static string ConverterSituacao(TiposAcesso.TipoSituacao pSituacao)
        {
            switch (pSituacao)
            {
                case TiposAcesso.TipoSituacao.Ativo: return "A";
                case TiposAcesso.TipoSituacao.Inativo: return "I";
                case TiposAcesso.TipoSituacao.Pendente: return "P";
                default: return string.Empty;
            }
        }
    }
}
