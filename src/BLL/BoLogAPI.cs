using IXTEREN.Acesso.BLL;
using IXTEREN.Dados;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Log;
using IXTEREN.Padrao.Tipos;
using NLog.Targets;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Facade for API, request/response and webhook logs; every method opens its own
    /// DispatcherLogAPI.
    /// </summary>
    public class BoLogAPI : ILogApiService, ITransient
    {
        /// <summary>
        /// Inclui um Log de execução API
        /// </summary>
        /// <param name="pNumeroProposta">Número da proposta</param>
        /// <param name="pMetodoAPI">Método chamado na API</param>
        /// <param name="pLoginUsuario">Login do usuário que chamou a API</param>
        /// <param name="pOrigem">Aplicação de origem</param>
        /// <param name="pXML">Corpo do XML</param>
        public void IncluirLogAPI(int pNumeroProposta, MetodosAPI pMetodoAPI, string pLoginUsuario, string pOrigem, string pXML)
        {
            DAL.DispatcherLogAPI dsp = new DAL.DispatcherLogAPI();

            dsp.IncluirLogAPI(pNumeroProposta, pMetodoAPI, pLoginUsuario, pOrigem, pXML);
        }

        /// <summary>
        /// Inclus um Log de REQUEST API
        /// </summary>
        /// <param name="pNumeroProposta">Número da proposta</param>
        /// <param name="pEndPoint">Rota de chegada</param>
        /// <param name="pMethod">Método do http Request</param>
        /// <param name="pLoginUsuario">Login do usuário que chamou a API</param>
        /// <param name="pBody">Corpo do RESQUEST</param>
        public int IncluirLogRequest(int pNumeroProposta, string pEndPoint, string pMethod, string pLoginUsuario, string pBody)
        {
            DAL.DispatcherLogAPI dsp = new DAL.DispatcherLogAPI();

            return dsp.IncluirLogRequest(pNumeroProposta, pEndPoint, pMethod, pLoginUsuario, pBody);
        }

        /// <summary>
        /// Inclui um Log de RESPONSE API
        /// </summary>
        /// <param name="pIdRequisicao">ID da requisição</param>
        /// <param name="pStatusCode">Código de status o RESQUEST</param>
        /// <param name="pBody">Corpo do RESPONSE</param>
        public void IncluirLogResponse(int pIdRequisicao, int pStatusCode, string pBody)
        {
            DAL.DispatcherLogAPI dsp = new DAL.DispatcherLogAPI();

            dsp.IncluirLogResponse(pIdRequisicao, pStatusCode, pBody);
        }

        /// <summary>
        /// Consulta os logs da API Externa, de acordo com os filtros informados
        /// </summary>
        /// <param name="pDataInicio">Data inicial do período</param>
        /// <param name="pDataFinal">Data final do período</param>
        /// <param name="pEndPoint">Endpoint da requisição realizada na API externa</param>
        /// <param name="pNumeroProposta">Número da proposta</param>
        public DataSet ConsultarLogApiExterna(DateTime pDataInicio, DateTime pDataFinal, string pEndPoint, int pNumeroProposta)
        {
            DAL.DispatcherLogAPI dsp = new DAL.DispatcherLogAPI();

            return dsp.ConsultarLogApiExterna(pDataInicio, pDataFinal, pEndPoint, pNumeroProposta);
        }

        /// <summary>
        /// Inclui um Log de WebHook (Entrada)
        /// </summary>
        /// <param name="pNumeroProposta">Número da proposta</param>
        /// <param name="pEndPoint">Rota de chegada (Sem a URL BASE)</param>
        /// <param name="pBody">Corpo do WebHook</param>
        public int IncluirLogWebHook(int pNumeroProposta, string pEndPoint, string pBody)
        {
            DAL.DispatcherLogAPI dsp = new DAL.DispatcherLogAPI();

            return dsp.IncluirLogWebHook(pNumeroProposta, pEndPoint, pBody);
        }

        /// <summary>
        /// Altera o Numero da Proposta do Log do WebHook
        /// </summary>
        /// <param name="pIDRequisicao">Identificador Interno do WebHook</param>
        /// <param name="pNumeroProposta">Número da proposta</param>
        public void LogWebHookAlterarNroProposta(int pIDRequisicao, int pNumeroProposta)
        {
            DAL.DispatcherLogAPI dsp = new DAL.DispatcherLogAPI();

            dsp.LogWebHookAlterarNroProposta(pIDRequisicao, pNumeroProposta);
        }

        /// <summary>
        /// Consulta os Logs do WebHook pelo número da proposta
        /// </summary>
        /// <param name="pNumeroProposta">Número da proposta</param>
        public DataSet ConsultarLogWebHookProposta(int pNumeroProposta)
        {
            // Empty type and key are passed as the "no filter" values for the fuller overload.
            return ConsultarLogWebHookProposta(pNumeroProposta, string.Empty, string.Empty);
        }

        public DataSet ConsultarLogWebHookProposta(int pNumeroProposta, string pTipoWebHook, string pKey)
        {
            DAL.DispatcherLogAPI dsp = new DAL.DispatcherLogAPI();

            return dsp.ConsultarLogWebHookProposta(pNumeroProposta, pTipoWebHook, pKey);
        }

        /// <summary>
        /// Consulta os Logs do WebHook pelo id da requisição
        /// </summary>
        /// <param name="pIDRequisicao">Identificador do Log</param>
        public ILogWebHookModel ConsultarLogWebHookIDRequisicao(int pIDRequisicao)
        {
            DAL.DispatcherLogAPI dsp = new DAL.DispatcherLogAPI();

            return dsp.ConsultarLogWebHookIDRequisicao(pIDRequisicao);
        }

        /// <summary>
        /// Gera um ID de Request
        /// </summary>
        /// <returns>ID do Request</returns>
        public int GerarIDRequest()
        {
            DAL.DispatcherLogAPI dsp = new DAL.DispatcherLogAPI();

            return dsp.GerarIDRequest();
        }

        /// <summary>
        /// Retorna as configurações de Database para salvar o log no banco de dados
        /// </summary>
        /// <param name="pNomeTarget">Nome do Target (Deve ser indicado na configuração XML)</param>
        public DatabaseTarget RetornaConfiguracoesDatabase(string pNomeTarget)
        {
            var dadosLogin = (IDadosParaLogin)FactoryDados.CreateDALDados("BPOCONSIG");
            var conexao = dadosLogin.StringConexao();

            DAL.DispatcherLogAPI dsp = new DAL.DispatcherLogAPI();
            string sqlCommand = dsp.RetornaConfiguracoesDatabase();

            // Targets
            DatabaseTarget databaseTarget = new DatabaseTarget(pNomeTarget)
            {
                ConnectionString = conexao,
                CommandType = CommandType.StoredProcedure,
                CommandText = sqlCommand,
            };

            return databaseTarget;
        }

        /// <summary>
        /// Atualizar regras de níveis de log por endpoint
        /// </summary>
        [Obsolete("A configuração de níveis pertence ao WebAppAcesso.")]
        public void AtualizarParametrosLog(List<Tuple<string, int>> pRegrasLogApi)
        {
            // Converts each tuple into an endpoint name and a level, then syncs them through the
            // same path as AtualizarRegras.
            AtualizarRegras(pRegrasLogApi.Select(p => new RegraLogApi { Endpoint = p.Item1, Nivel = p.Item2 }).ToList());
        }

        /// <summary>
        /// Consultar as regras de nível de log por endpoint
        /// </summary>
        [Obsolete("A configuração de níveis pertence ao WebAppAcesso.")]
        public List<Tuple<string, int>> ConsultarParametrosLog()
        {
            return ConsultarRegras().Select(p => new Tuple<string, int>(p.Endpoint, p.Nivel)).ToList();
        }

        /// <summary>
        /// Atualiza as regras de níveis de log por endpoint
        /// </summary>
        [Obsolete("A configuração de níveis pertence ao WebAppAcesso.")]
        public void AtualizarRegras(IEnumerable<IRegraLogApi> pRegrasLogApi)
        {
            // Synchronises the given rules against those currently stored by the dispatcher; what
            // is added or removed is decided by the synchroniser.
            SincronizadorRegrasLogLegadas.Synchronize(pRegrasLogApi, new DAL.DispatcherLogAPI().ConsultarRegras());
        }

        [Obsolete("A configuração de níveis pertence ao WebAppAcesso.")]
        public void AtualizarRegrasPorAPIGroup(IEnumerable<IRegraLogApi> pRegrasLogApi)
        {
            AtualizarRegras(pRegrasLogApi);
        }

        public IEnumerable<IRegraLogApi> ConsultarRegras()
        {
            // Reads go to the Acesso layer scoped to the Consignado product, not to this project's
            // dispatcher, unlike AtualizarRegras.
            var bll = new IXTEREN.Acesso.BLL.BoLogAPI(Acesso.DML.TiposAcesso.TipoProduto.Consignado);

            return bll.ConsultarRegras();
        }

        public IRegraLogApi ConsultarRegra(string nomeRegra)
        {
            var bll = new IXTEREN.Acesso.BLL.BoLogAPI(Acesso.DML.TiposAcesso.TipoProduto.Consignado);

            return bll.ConsultarRegra(nomeRegra);
        }

        /// <summary>
        /// Consulta o Request do Log da API Externa
        /// </summary>
        /// <param name="pId">ID do Log</param>
        public string ConsultarLogApiExternaRequest(int pId)
        {
            DAL.DispatcherLogAPI dsp = new DAL.DispatcherLogAPI();

            return dsp.ConsultarLogApiExternaRequest(pId);
        }

        /// <summary>
        /// Consulta o Response do Log da API Externa
        /// </summary>
        /// <param name="pId">ID do Log</param>
        public string ConsultarLogApiExternaResponse(int pId)
        {
            DAL.DispatcherLogAPI dsp = new DAL.DispatcherLogAPI();

            return dsp.ConsultarLogApiExternaResponse(pId);
        }
    }
}
