/*
 * Groups helpers used across the consignment data layer. They are a lazy holder that can be reset,
 * a static lookup of JSON routine parameters that validates them before returning, and two queries
 * on the base dispatcher's cached BaseTabelas, one of which maps professions for an occupation
 * type.
 */
using System;
using System.Data;

using IXTEREN.Acesso.BLL;
using static IXTEREN.Acesso.DML.TiposAcesso;

using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Util.Validators;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherUtil : DispatcherBaseJD
    {
        /// <summary>
        /// Consultar lista de profissões
        /// </summary>
        private const string PROC_PROFISSOES_LISTA = "IXTEREN_SP_PROFISSOES_LISTA";

        /// <summary>
        /// Runs the factory on the first Value and caches the result. Reload swaps in a fresh Lazy,
        /// so the next Value runs the factory again, while objects already handed out stay as they
        /// were. Both Lazy instances use thread-safe, run-once initialization.
        /// </summary>
        public class InicializacaoPorDemanda<T>
        {
            private readonly Func<T> _factory;

            private Lazy<T> _lazy;

            public InicializacaoPorDemanda(Func<T> factory)
            {
                this._factory = factory;
                this._lazy = new Lazy<T>(_factory);
            }

            public T Value => this._lazy.Value;

            public void Reload()
            {
                this._lazy = new Lazy<T>(_factory, true);
            }
        }

        /// <summary>
        /// Looks the parameter up under the Consignado_Privado product, throws if it is missing,
        /// then checks it with ParametroApiValidator keyed by the type's name. Any failure,
        /// including those two, reaches the caller as a new plain Exception that holds only the
        /// message text.
        /// </summary>
        public static TParametro ConsultaParametrosRotina<TParametro>(string pNomeParametro) where TParametro : class
        {
            try
            {
                var mensagemErro = String.Empty;

                var objParametroJson = new BoParametrosJson(IXTEREN.Acesso.DML.TiposAcesso.TipoProduto.Consignado_Privado);

                var resultado = objParametroJson.ConsultarParametroJson<TParametro>(pNomeParametro);

                if (resultado == null)
                    throw new Exception(String.Format("Parâmetro {0} não cadastrado. Favor realizar parametrização no AppAcesso.", pNomeParametro));

                var isValid = ParametroApiValidator.Validate(resultado, typeof(TParametro).Name, ref mensagemErro);

                if (!isValid)
                    throw new Exception(mensagemErro);

                return resultado;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public Profissoes ObterListaDeProfissao(NaturezaOcupacao pNaturezaOcupacao)
        {
            #region [ObterListaDeProfissao]

            object[] paramValues = new object[] { TiposConsig.ConverterNaturezaOcupacao(pNaturezaOcupacao) };
            var dsDataset = this.AcessoTabelasJD.ObterRegistros(PROC_PROFISSOES_LISTA, ref paramValues);
            Profissoes lstProfissoes = new Profissoes();
            // When no dataset or no table comes back, the empty list is returned rather than null.
            if ((dsDataset != null) && (dsDataset.Tables.Count > 0))
            {
                foreach (DataRow row in dsDataset.Tables[0].Rows)
                {
                    var profissao = new Profissao() { CodigoProfissao = Convert.ToInt32(row["PFCODPROF"]), DescricaoProfissao = Convert.ToString(row["PFDESCRICAO"]) };
                    lstProfissoes.Add(profissao);
                }
            }
            return lstProfissoes;

            #endregion [ObterListaDeProfissao]
        }

        public DataSet ObterRegistros(string pChave, string pSQL)
        {
            return base.AcessoTabelasJD.ObterRegistros2(pChave, pSQL);
        }
    }
}
