/*
 * Provides the shared data access that the dispatchers in this namespace build on. BaseTabelas
 * wraps one IDALDados and reshapes its calls, for example turning a 0 return code into true.
 * DispatcherBaseJD lazily builds one BaseTabelas from its DALDados, environment name and
 * installation code, and caches it for its own lifetime. DispatcherTransacionalJD owns an
 * IDALDados, hands that same object to other dispatchers and drives BeginTrans, Commit and
 * Rollback on it. The static helpers turn nulls bound for the database into DBNull.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Dados;

namespace IXTEREN.Consig.DAL
{
    internal sealed class Ambiente
    {
        // NOME DE SISTEMA USADO NO AMBIENTE
        public const string SISTEMA_BPO = "BPOCONSIG";
    }

    internal class BaseBo
    {
        #region [Propriedades]

        private string codInstalacao;
        public string CodigoInstalacao
        {
            get { return codInstalacao; }
            set { codInstalacao = value; }
        }

        private DispatcherTransacionalJD dspTransacional;
        public DispatcherTransacionalJD DSPTransacional
        {
            get { return dspTransacional; }
            set { dspTransacional = value; }
        }

        #endregion [Propriedades]
    }

    /// <summary>
    /// Each constructor that takes pDados keeps it when it is non-null. Only otherwise does it ask
    /// FactoryDados for a new IDALDados from the remaining arguments, so a shared connection passed
    /// in always wins over a name or installation code.
    /// </summary>
    internal class BaseTabelas : IBaseTabelas
    {
        #region [Atributos]

        internal IDALDados dados;

        #endregion [Atributos]

        #region [Construtores]

        public BaseTabelas()
        {
            dados = FactoryDados.CreateDALDados(global::IXTEREN.Consig.DAL.Ambiente.SISTEMA_BPO);
        }

        /// <summary>
        /// Construtor que recebe por parametro o NomeDaBase que ele deve se conectar.
        /// </summary>
        /// <param name="pNomeUDL"></param>
        public BaseTabelas(string pNomeUDL)
        {
            dados = FactoryDados.CreateDALDados(pNomeUDL);
        }

        public BaseTabelas(IDALDados pDados)
        {
            if (pDados != null)
            {
                dados = pDados;
            }
            else
            {
                dados = FactoryDados.CreateDALDados(global::IXTEREN.Consig.DAL.Ambiente.SISTEMA_BPO);
            }
        }

        public BaseTabelas(IDALDados pDados, string pNomeUDL)
        {
            if (pDados != null)
            {
                dados = pDados;
            }
            else
            {
                dados = FactoryDados.CreateDALDados(pNomeUDL);
            }
        }

        public BaseTabelas(IDALDados pDados, string pNomeSistema, string pTipoDeRecuperacaoUsuarioSenhaBase, string pCodigoBackOffice, tpBaseConexao pTpBase)
        {
            if (pDados != null)
            {
                dados = pDados;
            }
            else
            {
                dados = FactoryDados.CreateDALDados(pNomeSistema, pTipoDeRecuperacaoUsuarioSenhaBase, pCodigoBackOffice, pTpBase);
            }
        }

        public BaseTabelas(IDALDados pDados, string pNomeUDL, string pCodInstalacao)
        {
            if (pDados != null)
            {
                dados = pDados;
            }
            else
            {
                dados = FactoryDados.CreateDALDados(pNomeUDL, pCodInstalacao);
            }
        }

        #endregion [Construtores]

        #region [Metodos]

        /// <summary>
        /// Returns true only when ExecuteCmd returns exactly 0, and false for any other code,
        /// positive or negative. pChave goes on by ref, so values the command writes back reach the
        /// caller.
        /// </summary>
        public bool GravarRegistro(string pRequisicao, ref object[] pChave)
        {
            bool retorno = false;

            int retornoDados = dados.ExecuteCmd(pRequisicao, ref pChave);

            if (retornoDados == 0)
                retorno = true;

            return retorno;
        }

        public DataSet ObterRegistros(string pRequisicao, ref object[] pChave)
        {
            return dados.GetDataSet(pRequisicao, ref pChave);
        }

        public DataSet ObterRegistros2(string pChave, string pSql)
        {
            return dados.GetDataSet(pChave, pSql);
        }

        /// <summary>
        /// The name, value, type and direction arrays are forwarded unchanged to the non-validating
        /// dataset call. pValor is ref, which is how values for output directions can come back.
        /// </summary>
        public DataSet ObterRegistros2(string pRequisicao, string[] pParamName, ref object[] pValor, DbType[] pTipos, ParameterDirection[] pDirection)
        {
            return dados.GetDataSetSemValidacao(pRequisicao, pParamName, ref pValor, pTipos, pDirection);
        }

        public int ExecutarRequisicao(string pRequisicao, ref object[] pChave)
        {
            return dados.ExecuteCmd(pRequisicao, ref pChave);
        }

        public void ExecutarRequisicao(string pRequisicao, string[] pParamName, ref object[] pValor, DbType[] pTipos, ParameterDirection[] pDirection)
        {
            dados.ExecuteCmdSemValidacao(pRequisicao, pParamName, ref pValor, pTipos, pDirection);
        }

        /// <summary>
        /// Uses the same 0 test as GravarRegistro, so this is true only when the command reports a
        /// found record by returning 0.
        /// </summary>
        public bool VerificarExistenciaDeRegistro(string pRequisicao, ref object[] pChave)
        {
            bool retorno = false;

            int retornoDados = dados.ExecuteCmd(pRequisicao, ref pChave);

            // Achou o Registro
            if (retornoDados == 0)
                retorno = true;

            return retorno;
        }

        /// <summary>
        /// pChave is not ref here. If ExecuteCmd swaps in a new array, the caller keeps its own,
        /// but in-place changes to the elements are still visible.
        /// </summary>
        public bool ExcluirRegistro(string pRequisicao, object[] pChave)
        {
            bool retorno = false;

            int retornoDados = dados.ExecuteCmd(pRequisicao, ref pChave);

            if (retornoDados == 0)
                retorno = true;

            return retorno;
        }

        public int AlterarRegistro(string pRequisicao, ref object[] pChave)
        {
            return dados.ExecuteCmd(pRequisicao, ref pChave);
        }

        #endregion [Metodos]
    }

    /// <summary>
    /// DALDados can be set before the first table access. AcessoTabelasJD builds its BaseTabelas
    /// from whatever value DALDados holds at that moment.
    /// </summary>
    public abstract class DispatcherBaseJD : IDispatcherBase
    {
        #region Atributos

        private IDALDados fDALDados;
        private BaseTabelas acessoTabela;
        private string codInstalacao;
        private string nomeAmbiente;

        #endregion Atributos

        #region Propriedades

        /// <summary>
        /// Propriedade que recupera o codigo da Instalacao
        /// </summary>
        internal string CodigoInstalacao
        {
            get { return codInstalacao; }
            set { codInstalacao = value; }
        }

        /// <summary>
        /// Propriedade que recupera o Nome da Ambiente
        /// </summary>
        internal string NomeAmbiente
        {
            get { return nomeAmbiente; }
            set { nomeAmbiente = value; }
        }

        /// <summary>
        /// Propriedade que recupera o objeto de dados>
        /// </summary>
        public IDALDados DALDados
        {
            get { return fDALDados; }
            set { fDALDados = value; }
        }

        /// <summary>
        /// Maps null to DBNull.Value and returns any other object unchanged. For example, a null
        /// nullable DateTime becomes DBNull.Value, while 0 stays 0.
        /// </summary>
        public static object TratarValoresNulos(object obj)
        {
            if (obj != null)
            {
                return obj;
            }
            else
            {
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Builds a new array of the same length, passing each element through the single-object
        /// overload, and leaves the input array untouched. A null array throws when enumerated.
        /// </summary>
        public static object[] TratarValoresNulos(object[] objects)
        {
            List<object> objTratado = new List<object>();
            foreach (var item in objects)
            {
                objTratado.Add(TratarValoresNulos(item));
            }

            return objTratado.ToArray();
        }

        /// <summary>
        /// True only for a non-null DataSet with at least one table, where the table at
        /// indiceTabela has rows. indiceTabela must name an existing table, because only
        /// Tables.Count &gt; 0 is checked before indexing.
        /// </summary>
        public static bool ValidaConteudoDataSet(DataSet dataSet, int indiceTabela = 0)
        {
            return dataSet != null &&
                   dataSet.Tables.Count > 0 &&
                   dataSet.Tables[indiceTabela] != null &&
                   dataSet.Tables[indiceTabela].Rows.Count > 0;
        }

        #endregion Propriedades

        /// <summary>
        /// Retorna a base de dados
        /// </summary>
        internal BaseTabelas AcessoTabelasJD
        {
            // Prefers NomeAmbiente when it has non-whitespace text and otherwise falls back to
            // SISTEMA_BPO. Because RetornaAcesso caches its result, changing NomeAmbiente after
            // the first access has no effect.
            get
            {
                // Se existir um nome de ambiente passa ele
                if (!string.IsNullOrWhiteSpace(this.NomeAmbiente))
                    return this.RetornaAcesso(this.NomeAmbiente);

                // Se não existir passa o valor default
                return this.RetornaAcesso(Ambiente.SISTEMA_BPO);
            }
        }
        /// <summary>
        /// Retorna a base de dados
        /// </summary>
        private BaseTabelas RetornaAcesso(string pAmbiente)
        {
            // The BaseTabelas is built only once, and later calls return the cached one whatever
            // pAmbiente they pass. A non-empty installation code takes precedence over the
            // name-only constructor. A null DALDados lets BaseTabelas open its own connection.
            if (this.acessoTabela == null)
            {
                // Se tiver o codigo da instalacao, passa ele
                if (!string.IsNullOrEmpty(this.codInstalacao))
                {
                    acessoTabela = new BaseTabelas(this.DALDados, pAmbiente, this.codInstalacao);
                }
                // Se for string vazio, passa o construtor vazio
                else if (pAmbiente == string.Empty)
                {
                    acessoTabela = new BaseTabelas(this.DALDados);
                }
                else
                {
                    acessoTabela = new BaseTabelas(this.DALDados, pAmbiente);
                }
            }
            return this.acessoTabela;
        }

        internal DispatcherBaseJD()
        {
        }
        internal DispatcherBaseJD(string pCodInstalacao)
        {
            this.codInstalacao = pCodInstalacao;
        }
    }

    internal class DispatcherTransacionalJD : DispatcherBaseJD
    {
        public DispatcherTransacionalJD()
            : base()
        {
            this.DALDados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_BPO);
        }
        public DispatcherTransacionalJD(string pNomeAmbiente)
            : base()
        {
            if (string.IsNullOrWhiteSpace(pNomeAmbiente))
            {
                this.DALDados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_BPO);
            }
            else
            {
                this.DALDados = FactoryDados.CreateDALDados(pNomeAmbiente);
            }
        }

        /// <summary>
        /// Gives pDsp this dispatcher's IDALDados so its commands run on the same connection and
        /// transaction. Call it before pDsp first touches AcessoTabelasJD, because a dispatcher
        /// that already cached its BaseTabelas keeps the old connection.
        /// </summary>
        public void AddDispatcher(IDispatcherBase pDsp)
        {
            pDsp.DALDados = this.DALDados;
        }
        /// <summary>
        /// Begin, commit and rollback act on the shared DALDados, so they cover this dispatcher and
        /// every dispatcher added through AddDispatcher.
        /// </summary>
        public void BeginTrans()
        {
            this.DALDados.BeginTrans();
        }
        public void Commit()
        {
            this.DALDados.Commit();
        }
        public void Rollback()
        {
            this.DALDados.Rollback();
        }
    }
}
