using NLog;
using Newtonsoft.Json;
using IXTEREN.Consig.ExternalServices;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXTEREN.Integracoes.Models.ApiSolvera;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Consig.DAL;
using System.Diagnostics.CodeAnalysis;
using IXTEREN;

namespace IXTEREN.Consig.BLL
{
    public class BoSolvera
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly TimeSpan tempoEsperaTravaEscrita = TimeSpan.FromSeconds(10);

        private static readonly int maxLocks = 10_000;
        private static readonly ReaderWriterLock _rwl = new();
        private static readonly ConcurrentDictionary<string, object> _consultaDecideLocks = new();

        public readonly int PRAZO_PADRAO = 36;

        /// <summary>
        /// Seleciona o valor que deve ser comparado ao intervalo de elegibilidade da Solvera.
        /// Quando o Valor de Princípal é informado (> 0), usa esse valor; caso contrário, usa o Valor Liberado.
        /// </summary>
        public static double SelecionarValorParaValidacao(double valorPrincipal, double valorLiberado)
        {
            // For example, principal 0 and released 5000 gives 5000, while principal 5200 and
            // released 5000 gives 5200. Negative values count as not informed.
            return valorPrincipal > 0 ? valorPrincipal : valorLiberado;
        }

        public void FiltrarTabelas(string pCpf, string pMatricula, int pCodPromotora, TabelasFinanciamento pTabelasFinanciamento, QiTechWebhookPrivadoConsultaTrabalhador pConsultaQiTech, bool throwSeConsultaQiTechNaoEncontrada)
        {
            FiltrarTabelas(pCpf, pMatricula, pCodPromotora, pTabelasFinanciamento, pConsultaQiTech, throwSeConsultaQiTechNaoEncontrada, out _);
        }

        public void FiltrarTabelas(string pCpf, string pMatricula, int pCodPromotora, TabelasFinanciamento pTabelasFinanciamento, QiTechWebhookPrivadoConsultaTrabalhador pConsultaQiTech, bool throwSeConsultaQiTechNaoEncontrada, out double pValorParcelaMaximo)
        {
            pValorParcelaMaximo = 0;

            if (pTabelasFinanciamento == null || pTabelasFinanciamento.Count == 0)
                return;

            if (string.IsNullOrWhiteSpace(pCpf))
                throw new ArgumentException(nameof(pCpf));
            if (string.IsNullOrWhiteSpace(pMatricula))
                throw new ArgumentException(nameof(pMatricula));

            // Always queries with PRAZO_PADRAO (36), whatever the tables' terms are. Any cached
            // answer for the client is returned regardless of term.
            var responseSolvera = ConsultaAutocontratacao(pCpf, pMatricula, PRAZO_PADRAO, pCodPromotora, pConsultaQiTech, throwSeConsultaQiTechNaoEncontrada);

            if (responseSolvera == null)
            {
                _logger.Debug("Não há dados Solvera para filtrar as tabelas. CPF: {cpf}; Matricula: {matricula}", pCpf, pMatricula);
                return;
            }

            var boRegraElegibilidade = new BoRegraElegibilidade();
            // Approved == false removes every Solvera table. A null Approved or a null Data falls
            // through to the range checks.
            if (responseSolvera?.Data?.Approved == false)
            {
                _logger.Debug("Solvera indicou que o CPF {cpf}, Matricula {matricula}, estão reprovados. Todas as tabelas associadas à Solvera serão removidas do rol", pCpf, pMatricula);
                pTabelasFinanciamento.RemoveAll(
                    t => TabelaAssociadaASolvera(t, boRegraElegibilidade)
                    );

                return;
            }

            // A missing Data leaves the term range open at both ends, so no table is dropped for
            // its term.
            var prazoMinSolvera = responseSolvera.Data?.PrazoMin ?? int.MinValue;
            var prazoMaxSolvera = responseSolvera.Data?.PrazoMax ?? int.MaxValue;
            // ValorParcelaMax is only passed back through the out parameter. Tables are not
            // filtered on the instalment here.
            pValorParcelaMaximo = responseSolvera.Data?.ValorParcelaMax ?? 0;
            var agioPorPrazo = responseSolvera.Data?.AgioPorPrazo;

            // Iterates backwards so that RemoveAt does not shift the indexes still to be visited.
            for (int i = pTabelasFinanciamento.Count - 1; i >= 0; i--)
            {
                var tabelaFinanciamento = pTabelasFinanciamento[i];
                // Tables without a Solvera rule always stay in the list.
                if (TabelaAssociadaASolvera(tabelaFinanciamento, boRegraElegibilidade))
                {
                    if (tabelaFinanciamento.Prazo < prazoMinSolvera || tabelaFinanciamento.Prazo > prazoMaxSolvera)
                    {
                        pTabelasFinanciamento.RemoveAt(i);
                        continue;
                    }

                    if (!AgioOfertadoDentroDoMinimo(tabelaFinanciamento.Prazo, tabelaFinanciamento.PercentualMinimoAgio, agioPorPrazo))
                    {
                        pTabelasFinanciamento.RemoveAt(i);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Retorna false se a Solvera tem um ágio específico para este prazo e ele está abaixo do mínimo exigido na tabela.
        /// Se a Solvera não tem ágio para este prazo, retorna true (não rejeita).
        /// </summary>
        private bool AgioOfertadoDentroDoMinimo(int pPrazo, double pPercentualMinimoAgio, Dictionary<string, double> pAgioPorPrazo)
        {
            if (pAgioPorPrazo == null)
                return true;

            foreach (var kvp in pAgioPorPrazo)
            {
                var prazoChaveInt = 0;
                // Keys that are not integers are ignored rather than causing a rejection.
                if (!int.TryParse(kvp.Key, out prazoChaveInt))
                    continue;

                var agio = kvp.Value;
                // AgioPorPrazo holds fractions, while PercentualMinimoAgio is a percentage. For
                // example, a value of 0.015 becomes 1.5 and fails against a minimum of 2.
                if (pPrazo == prazoChaveInt && agio * 100 < pPercentualMinimoAgio)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Executa o Motor de Crédito Solvera (decide-api/credit/clt/motor-credito).
        /// </summary>
        /// <param name="pProposta">Proposta em digitação com os dados necessários para o motor.</param>
        /// <param name="pConsultaQiTech">Consulta QiTech com os dados do trabalhador.</param>
        /// <returns>Resposta do motor ou <c>null</c> se indisponível (o chamador deve tratar o null).</returns>
        /// <exception cref="MsgErroException">Se os parâmetros obrigatórios estiverem ausentes.</exception>
        /// <exception cref="ArgumentNullException">Se pProposta ou pConsultaQiTech forem nulos.</exception>
        public AutocontratacaoEnvelopeResponse ExecutarMotorCreditoCltSolvera(Proposta pProposta, QiTechWebhookPrivadoConsultaTrabalhador pConsultaQiTech)
        {
            if (pProposta == null) throw new ArgumentNullException(nameof(pProposta));
            if (pConsultaQiTech == null) throw new ArgumentNullException(nameof(pConsultaQiTech));

            var cpf = pProposta.CPFCliente;
            if (string.IsNullOrWhiteSpace(cpf))
                throw new MsgErroException("CPF do cliente não pôde ser determinado");

            var matricula = pConsultaQiTech.data?.registration_number;
            if (string.IsNullOrWhiteSpace(matricula))
                throw new MsgErroException("Matrícula não pôde ser determinada");


            var client = IntegracoesService.CreateClient();
            // Blocks on the async engine call. Task.Run keeps the await off any captured
            // synchronization context. This call runs before the critical region is entered, so
            // concurrent calls for the same client can both reach the engine, and the last one to
            // finish overwrites the cache.
            var response = Task.Run(() => client.ExecutarMotorCreditoCltSolveraAsync(pProposta, pConsultaQiTech)).GetAwaiter().GetResult();
            if (response == null)
                return null;

            var uniqueLock = EntrarRegiaoCritica(cpf, matricula);
            try
            {
                // The engine's answer replaces the cached answer for this CPF and matrícula for
                // one day. IncluirCacheAutocontratacao throws if the response is null.
                IncluirCacheAutocontratacao(cpf, matricula, 1, pProposta.CodigoPromotora, response);
                return response;
            }
            finally
            {
                SairRegiaoCritica(uniqueLock);
            }
        }

        public bool TabelaAssociadaASolvera(TabelaFinanciamento t, BoRegraElegibilidade boRegraElegibilidade)
        {
            return TabelaAssociadaASolvera_TABFIN_TFIDTAB(t.IdTabela, boRegraElegibilidade);
        }

        public bool TabelaAssociadaASolvera_TABFIN_TFIDTAB(int idTabFin, BoRegraElegibilidade boRegraElegibilidade)
        {
            var regras = boRegraElegibilidade.ConsultarRegras_IDTabela(idTabFin);
            // CodMotorCredito 4 marks a rule as belonging to this engine. One such rule is enough.
            return regras.Any(r => r.CodMotorCredito == 4);
        }

        private AutocontratacaoEnvelopeResponse? ConsultaCacheConsultaAutocontratacao(string pCpf, string pMatricula)
        {
            var da = new DAL.DispatcherSolvera();

            var consultaDecide = da.ConsultaCacheConsultaAutocontratacao(pCpf, pMatricula);
            if (consultaDecide == null)
            {
                _logger.Debug("Não há dados da ConsultaAutocontratacao no cache para o CPF {cpf} e Matrícula {matricula}",
                    pCpf, pMatricula);
                return null;
            }
            // A cache entry is still accepted up to one minute after DataExpiracao. For example,
            // an entry expiring at 10:00:00 is still returned at 10:00:59 and rejected at
            // 10:01:01.
            if (consultaDecide.DataExpiracao < DateTime.Now.AddMinutes(-1))
            {
                _logger.Debug("Foram encontrados dados da ConsultaAutocontratacao no cache para o CPF {cpf} e  Matrícula {matricula} porém eles são anteriores à data de validade definida",
                    pCpf, pMatricula);
                return null;
            }

            _logger.Debug("Os dados em cache da ConsultaAutocontratacao para o CPF {cpf} e Matrícula {matricula} serão retornados",
                    pCpf, pMatricula);

            return JsonConvert.DeserializeObject<AutocontratacaoEnvelopeResponse>(consultaDecide.JsonResponse);
        }

        private void IncluirCacheAutocontratacao(string pCpf, string pMatricula, int pDiasParaExpiracao, int pCodPromotora, AutocontratacaoEnvelopeResponse pResponseSolvera)
        {
            if (pResponseSolvera == null)
                throw new ArgumentNullException(nameof(pResponseSolvera));

            var now = DateTime.Now;
            // With pDiasParaExpiracao = 1, an answer stored at 14:00 expires at 14:00 the next
            // day, plus the one-minute tolerance applied when reading.
            var expiracao = now.AddDays(pDiasParaExpiracao);
            var consultaDecide = new SolveraConsultaDecide()
            {
                CPF = pCpf,
                Matricula = pMatricula,
                Prazo = 0,
                CodPromotora = pCodPromotora,
                DataRequisicao = now,
                DataExpiracao = expiracao,
                JsonResponse = JsonConvert.SerializeObject(pResponseSolvera)
            };
            var da = new DAL.DispatcherSolvera();
            da.IncluirCacheAutocontratacao(consultaDecide);
        }

        public AutocontratacaoEnvelopeResponse ConsultaAutocontratacao(string pCpf, string pMatricula, int pPrazo, int pCodPromotora, QiTechWebhookPrivadoConsultaTrabalhador pConsultaQiTech)
        {
            return ConsultaAutocontratacao(pCpf, pMatricula, pPrazo, pCodPromotora, pConsultaQiTech, true);
        }

        /// <summary>
        /// Consulta Solvera.
        /// Usa cache quando disponível. Limitado por processamento concorrente;
        /// callers devem tratar o retorno nulo (fallback, erro visível, etc.).
        /// </summary>
        /// <param name="pCpf"></param>
        /// <param name="pMatricula"></param>
        /// <param name="pPrazo"></param>
        /// <returns>Resposta do AutocontratacaoEnvelopeResponse para o CPF e Matrícula informados.</returns>
        /// <exception cref="ArgumentException">CPF ou Matrícula são inválidos</exception>
        /// <exception cref="IXTEREN.Padrao.Exceptions.MsgErroException">A consulta à Solvera não retornou dados, ou não foi encontrada consulta prévia à QiTech</exception>
        /// <exception cref="AggregateException">Erro interno</exception>
        /// <exception cref="Exception">Erro interno desconhecido</exception>
        public AutocontratacaoEnvelopeResponse ConsultaAutocontratacao(string pCpf, string pMatricula, int pPrazo, int pCodPromotora, QiTechWebhookPrivadoConsultaTrabalhador pConsultaQiTech, bool throwSeConsultaQiTechNaoEncontrada)
        {
            if (string.IsNullOrWhiteSpace(pCpf))
                throw new ArgumentException(nameof(pCpf));
            if (string.IsNullOrWhiteSpace(pMatricula))
                throw new ArgumentException(nameof(pMatricula));


            try
            {
                // Fast path without taking any lock. A hit here costs only a database read.
                var responseSolvera = ConsultaCacheConsultaAutocontratacao(pCpf, pMatricula);
                if (responseSolvera != null)
                {
                    _logger.Debug("Um valor de consulta previamente disponível será retornado para CPF {cpf} e Matrícula {matricula} (fora da região crítica)", pCpf, pMatricula);
                    return responseSolvera;
                }

                var uniqueLock = EntrarRegiaoCritica(pCpf, pMatricula);

                try
                {
                    // Reads the cache again under the lock. A thread that waited here while
                    // another queried the engine finds the freshly stored answer and does not
                    // query again.
                    responseSolvera = ConsultaCacheConsultaAutocontratacao(pCpf, pMatricula);
                    if (responseSolvera != null)
                    {
                        _logger.Debug("Um valor de consulta previamente disponível será retornado para CPF {cpf} e Matrícula {matricula} (dentro da região crítica)", pCpf, pMatricula);
                        return responseSolvera;
                    }

                    var client = IntegracoesService.CreateClient();

                    // A caller-supplied QiTech query takes precedence over the stored history.
                    var responseQiTech = pConsultaQiTech ?? RecuperarCacheQiTechValidado(pCpf, pMatricula, throwSeConsultaQiTechNaoEncontrada);
                    if (responseQiTech == null)
                    {
                        _logger.Warn("Não há consulta QiTech prévia CPF {cpf} e Matrícula {matricula}. A consulta à Solvera não será realizada", pCpf, pMatricula);
                        // Returns null only when throwSeConsultaQiTechNaoEncontrada is false.
                        // Otherwise RecuperarCacheQiTechValidado has already thrown.
                        return null;
                    }

                    responseSolvera = Task
                        .Run(() => client.ConsultarCondicoesCltSolveraAsync(responseQiTech, pPrazo))
                        .GetAwaiter()
                        .GetResult();

                    if (responseSolvera == null)
                    {
                        // An empty engine answer is never cached, so the next call queries again.
                        throw new MsgErroException("A consulta à Solvera não retornou dados");
                    }

                    _logger.Debug("A consulta Solvera para CPF {cpf} e Matrícula {matricula} retornou dados e eles serão armazenados em cache", pCpf, pMatricula);
                    IncluirCacheAutocontratacao(pCpf, pMatricula, 1, pCodPromotora, responseSolvera);

                    return responseSolvera;
                }
                finally
                {
                    SairRegiaoCritica(uniqueLock);
                }
            }
            catch (AggregateException aggEx)
            {
                StringBuilder sbError = new StringBuilder();
                sbError.AppendLine($"Ocorreram erros no processamento da consulta à Solvera. CPF: {pCpf}, Matrícula: {pMatricula}");
                foreach (Exception ex in aggEx.InnerExceptions)
                {
                    sbError.AppendLine($"- {ex.Message}");
                }

                _logger.Error(sbError.ToString());
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ocorreu um erro no processamento da consulta à Solvera. CPF: {cpf}, Matrícula: {matricula}", pCpf, pMatricula);
                throw;
            }
        }

        /// <summary>
        /// Reserva uma região de trava de leitura (que usa <see cref="_rwl" />).
        /// O lock está configurado para recursão: a mesma thread pode reservar a região sem que haja risco de deadlock, mas
        /// cada chamada para reserva deve ter uma chamada para liberação.
        /// Uma vez liberado, observa-se o tamanho disponível na memória de locks por CPF+Matrícula. Caso o tamanho ultrapasse
        /// <see cref="maxLocks" />, retira-se o write lock (esperando que nenhum outro tenha reservado esta trava de exclusividade por
        /// mais de 10 segundos) e a memória é limpa.
        /// </summary>
        /// <param name="pCpf">Parte do CPF+Matrícula que identifica a região</param>
        /// <param name="pMatricula">Parte da Matrícula que identifica a região</param>
        /// <returns>O lock para a região de CPF+Matrícula ao qual a thread está associada</returns>
        private object EntrarRegiaoCritica(string pCpf, string pMatricula)
        {
            // The shared reader lock is held for the whole critical region, from entry until
            // SairRegiaoCritica. Clearing the map needs the writer lock, so it waits until no
            // region is active. Each call must be paired with exactly one SairRegiaoCritica on the
            // same thread.
            _rwl.AcquireReaderLock(-1);
            // The lock key is CPF + "__" + matrícula, so each client and employee number pair gets
            // its own lock object.
            var uniqueLock = _consultaDecideLocks.GetOrAdd(pCpf + "__" + pMatricula, _ => new object());

            // Serialises engine queries and cache writes for the same CPF and matrícula. Different
            // clients do not block each other.
            Monitor.Enter(uniqueLock);

            return uniqueLock;
        }
        private void SairRegiaoCritica(object cpfMatriculaLock)
        {
            // The per-client monitor is released before any cleanup. Clearing the map only drops
            // entries and does not affect monitors that are already entered.
            Monitor.Exit(cpfMatriculaLock);

            try
            {
                // Count is read without the writer lock, so this is only a hint. The real decision
                // is made again at the second check.
                if (_consultaDecideLocks.Count >= maxLocks)
                {
                    _logger.Info("A quantidade máxima de {maxLocks} registros na memória de CPF+Matrícula foi atingida. Executando tentativa de limpeza", maxLocks);
                    // Turns this thread's reader lock into the writer lock, waiting up to
                    // tempoEsperaTravaEscrita (10 s). Every other thread inside a critical region
                    // still holds a reader lock, so the writer lock is granted only once they have
                    // all left. The map therefore cannot be cleared while a per-client object from
                    // it is locked.
                    LockCookie lockCookie;
                    try
                    {
                        lockCookie = _rwl.UpgradeToWriterLock(tempoEsperaTravaEscrita);
                    }
                    catch (ApplicationException)
                    {
                        lockCookie = default;
                    }

                    // If the writer lock was not obtained, this thread gives up and leaves the
                    // cleanup to whichever thread holds it. The outer finally still releases the
                    // reader lock.
                    if (!_rwl.IsWriterLockHeld)
                    {
                        _logger.Warn("Esta thread não conseguiu obter a trava exclusiva. Provavelmente há outra thread realizando a limpeza. Esta thread vai abandonar a tentativa de obtenção da trava exclusiva");
                        return;
                    }

                    try
                    {
                        // Checks the count again under the writer lock, because another thread may
                        // have cleared the map between the first check and the upgrade.
                        if (_consultaDecideLocks.Count >= maxLocks)
                        {
                            _consultaDecideLocks.Clear();
                            _logger.Info("A memória de travas por CPF+Matrícula foi reiniciada");
                        }
                    }
                    finally
                    {
                        // Goes back to a plain reader lock so that the ReleaseReaderLock in the
                        // outer finally stays balanced with the AcquireReaderLock in
                        // EntrarRegiaoCritica.
                        _rwl.DowngradeFromWriterLock(ref lockCookie);
                    }
                }
            }
            finally
            {
                _rwl.ReleaseReaderLock();
            }
        }

        private QiTechWebhookPrivadoConsultaTrabalhador? RecuperarCacheQiTechValidado(string pCpf, string pMatricula, bool throwSeNaoEncontrado)
        {
            if (string.IsNullOrWhiteSpace(pCpf))
                throw new ArgumentException(nameof(pCpf));

            var boQiTech = new BoQiTech();

            // The result depends on the order in which QiTechConsultarMargemCPF returns the
            // history.
            var historico = boQiTech.QiTechConsultarMargemCPF(pCpf, "PRIVADO_QITECH");

            foreach (var item in historico)
            {
                var webhookPrivado = JsonConvert.DeserializeObject<QiTechWebhookPrivadoConsultaTrabalhador>(item.JSONResposta);

                var matriculaEncontrada = webhookPrivado?.data?.registration_number;
                // Returns the first history entry whose registration_number equals pMatricula
                // using an ordinal match. An empty pMatricula accepts the first entry of any
                // employee number. Entries that fail to deserialize to null are skipped.
                if (string.IsNullOrWhiteSpace(pMatricula) || pMatricula.Equals(matriculaEncontrada))  // na dúvida, ignora matrícula
                {
                    return webhookPrivado;
                }
            }

            _logger.Debug("Não foram encontrados dados de consulta prévia à QiTech para o CPF {cpf} e Matrícula {matricula}", pCpf, pMatricula);

            if (throwSeNaoEncontrado)
                throw new MsgErroException("Não foi encontrada uma consulta prévia à QiTech para este CPF e Matrícula");

            return null;
        }

        /// <summary>
        /// Confronta as propriedades básicas de uma proposta em andamento com intervalos permitidos de uma consulta prévia ao motor Solvera.
        /// A validação só é feita quando a tabela possui uma regra associada ao motor Solvera; caso contrário, a proposta é aprovada automaticamente.
        /// A proposta em andamento precisa definir um Valor de Emissão (pValorPrincipal > 0) ou um Valor Liberado e também um Prazo, Valor do Parcela válidos.
        /// Ela carrega a última consulta ao Solvera para este CPF e matrícula. Qualquer intervalo que esteja fora do mínimo-máximo causa a reprovação e uma mensagem
        /// deve ser adicionada à <c>pMensagens</c>. Caso a consulta ao Solvera não retorne dados, a proposta é aprovada para não bloquear o andamento.
        /// </summary>
        /// <param name="pIdTabFin">Identificador da tabela para a qual está tentando ser feito o empréstimo</param>
        /// <param name="pCpf">CPF do cliente</param>
        /// <param name="pMatricula">Matrícula do cliente</param>
        /// <param name="pValorPrincipal">Valor de Emissão definido</param>
        /// <param name="pValorLiberado">Valor liberado definido</param>
        /// <param name="pValorParcela">Valor da parcela definido</param>
        /// <param name="pPrazo">Prazo definido</param>
        /// <param name="pCodPromotora">Código da promotora que está restringido os dados</param>
        /// <param name="pMensagens">Lista de mensagens que será adicionada por eventuais erros</param>
        /// <returns>Se a validação foi executada, e se a proposta é válida conforme a Solvera</returns>
        public (bool pValidacaoExecutada, bool pValidoConformeSolvera) ValidarProposta(int pIdTabFin, string pCpf, string pMatricula, double pValorPrincipal, double pValorLiberado, double pValorParcela, int pPrazo, int pCodPromotora, out List<string> pMensagens)
        {
            return ValidarProposta(pIdTabFin, pCpf, pMatricula, pValorPrincipal, pValorLiberado, pValorParcela, pPrazo, pCodPromotora, out pMensagens, null);
        }
        public (bool pValidacaoExecutada, bool pValidoConformeSolvera) ValidarProposta(int pIdTabFin, string pCpf, string pMatricula, double pValorPrincipal, double pValorLiberado, double pValorParcela, int pPrazo, int pCodPromotora, out List<string> pMensagens, QiTechWebhookPrivadoConsultaTrabalhador? pConsultaQiTech)
        {
            pMensagens = new List<string>();
            var boRegra = new BoRegraElegibilidade();

            if (!TabelaAssociadaASolvera_TABFIN_TFIDTAB(pIdTabFin, boRegra))
            {
                _logger.Debug("Proposta em digitação para o CPF {cpf}, Matrícula {matricula}, Tabela ID {idTabela}, validada automaticamente devido à tabela não ter associação ao motor Solvera");
                return (true, true);
            }

            // This overload throws when no previous QiTech query exists and none was passed in.
            var resultadoSolvera = ConsultaAutocontratacao(pCpf, pMatricula, pPrazo, pCodPromotora, pConsultaQiTech);
            if (resultadoSolvera?.Data == null)
            {
                _logger.Warn("Consulta à API Solvera não retornou dados. Não será possível comparar os dados da proposta com as condições do Motor. Para não bloquear o andamento da proposta, esta validação será definida como APROVADA");
                return (true, true);
            }

            double pValorVerificado = SelecionarValorParaValidacao(pValorPrincipal, pValorLiberado);

            int pMinPrazo = resultadoSolvera.Data.PrazoMin;
            int pMaxPrazo = resultadoSolvera.Data.PrazoMax;
            double pMinParcela = resultadoSolvera.Data.ValorParcelaMin;
            double pMaxParcela = resultadoSolvera.Data.ValorParcelaMax;
            double pMinValor = resultadoSolvera.Data.ValorLiberadoMin;
            double pMaxValor = resultadoSolvera.Data.ValorLiberadoMax;
            var pAgioPrazo = resultadoSolvera.Data.AgioPorPrazo;

            // Rejection is checked after the ranges are read but before they are compared, so an
            // ineligible client gets only this single message.
            if (resultadoSolvera.Data.Approved == false)
            {
                pMensagens.Add($"Não há tabela disponível - Cliente fora da elegibilidade");
                return (false, false);
            }

            bool pValidoConformeSolvera = true;
            {
                // All three ranges are checked and each failure adds its own message, so several
                // messages can be returned together.
                if (pPrazo < pMinPrazo || pPrazo > pMaxPrazo)
                {
                    pMensagens.Add(
                        $"Prazo da proposta ({pPrazo}) fora do intervalo permitido " +
                        $"(entre {pMinPrazo} e {pMaxPrazo}). Por favor, relance com um novo prazo " +
                        $"dentro do intervalo.");
                    pValidoConformeSolvera = false;
                }

                if (pValorParcela < pMinParcela || pValorParcela > pMaxParcela)
                {
                    pMensagens.Add(
                        $"Valor da Parcela ({pValorParcela}) fora do intervalo permitido " +
                        $"(entre {pMinParcela} e {pMaxParcela}). Por favor, relance com um " +
                        $"novo valor de parcela dentro do intervalo.");
                    pValidoConformeSolvera = false;
                }

                // The issue value, when informed, is compared against the released-value range,
                // and the message names whichever value was used.
                if (pValorVerificado < pMinValor || pValorVerificado > pMaxValor)
                {
                    var tipoCampo = pValorPrincipal > 0 ? "Valor de Emissão" : "Valor Liberado";
                    pMensagens.Add(
                        $"{tipoCampo} ({pValorVerificado}) fora do intervalo permitido " +
                        $"(entre {pMinValor} e {pMaxValor}). Por favor, relance com um " +
                        $"novo valor dentro do intervalo.");
                    pValidoConformeSolvera = false;
                }
            }

            return (true, pValidoConformeSolvera);
        }

        /// <summary>
        /// Restringe o valor de margem para o máximo permitido pela proposta Solvera.
        /// </summary>
        /// <param name="idTabela">Id da tabela para a qual está sendo feita esta consulta</param>
        /// <param name="pCpf">CPF do cliente</param>
        /// <param name="pMatricula">Matrícula do cliente</param>
        /// <param name="pPrazo">Número de meses de uma proposta. Vai ser considerado o valor da parcela para a comparação dado este prazo</param>
        /// <param name="margem">Valor original da margem</param>
        /// <returns>Busca uma consulta prévia ao Solvera para este CPF e matrícula. A margem é restringida para a <c>ValorParcelaMax</c>
        /// caso ela seja maior doque este valor.
        /// O valor modificado não é persistido, modificar ao invés o retorno deste método.</returns>
        /// <exception cref="ArgumentException"></exception>
        public double RestringirMargem(int idTabela, string pCpf, string pMatricula, int pPrazo, int pCodPromotora, double margem, QiTechWebhookPrivadoConsultaTrabalhador? pConsultaQiTech)
        {
            if (string.IsNullOrWhiteSpace(pCpf))
                throw new ArgumentException(nameof(pCpf));
            if (string.IsNullOrWhiteSpace(pMatricula))
                throw new ArgumentException(nameof(pMatricula));

            var boRegraElegibilidade = new BoRegraElegibilidade();
            if (!TabelaAssociadaASolvera_TABFIN_TFIDTAB(idTabela, boRegraElegibilidade))
            {
                return margem;
            }

            // Passes false, so a missing QiTech history leaves the margin unchanged instead of
            // throwing.
            var resultadoSolvera = ConsultaAutocontratacao(pCpf, pMatricula, pPrazo, pCodPromotora, pConsultaQiTech, false);
            if (resultadoSolvera?.Data == null)
            {
                _logger.Warn("A consulta Solvera não retornou dados. A simulação não terá seus valores restringidos");
                return margem;
            }

            // Only lowers the margin. A margin at or below ValorParcelaMax is returned as it is.
            if (margem > resultadoSolvera.Data.ValorParcelaMax)
            {
                _logger.Debug("O valor original de margem ({margem}) é superior à parcela máxima aprovada pela Solvera a este CPF/Matrícula ({cpf}/{matricula}) e, portanto, será limitado",
                    margem, pCpf, pMatricula);

                return resultadoSolvera.Data.ValorParcelaMax;
            }

            return margem;
        }

        public double ObterAgioDoPrazo(int pIdTabFin, string pCpf, string pMatricula, int pPrazo, int pCodPromotora, QiTechWebhookPrivadoConsultaTrabalhador? pConsultaQiTech)
        {
            var boRegra = new BoRegraElegibilidade();

            if (!TabelaAssociadaASolvera_TABFIN_TFIDTAB(pIdTabFin, boRegra))
                return 0;

            // Any missing data yields 0, the same value as a term without a premium.
            var resultadoSolvera = ConsultaAutocontratacao(pCpf, pMatricula, pPrazo, pCodPromotora, pConsultaQiTech, false);
            if (resultadoSolvera?.Data == null)
                return 0;

            var agioPorPrazo = resultadoSolvera.Data.AgioPorPrazo;
            double agio = 0;
            // The key is the term as a decimal string, for example "36" for a 36-month term.
            if (agioPorPrazo != null && agioPorPrazo.TryGetValue(pPrazo.ToString(), out agio))
            {
                // The fraction is returned as a percentage, matching the scale used in
                // AgioOfertadoDentroDoMinimo: 0.02 returns 2.
                return agio * 100;
            }

            return 0;
        }

        public System.Data.DataSet GerarRelatorioSolveraDecide(DateTime pDataConsultaIni, DateTime pDataConsultaFim)
        {
            var da = new DAL.DispatcherSolvera();
            return da.GerarRelatorioSolveraDecide(pDataConsultaIni, pDataConsultaFim);
        }
    }
}
