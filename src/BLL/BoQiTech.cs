/*
 * Business logic for QiTech margin queries, rebate tables and credit analyses, with storage
 * delegated to DispatcherQiTech. Every instance method builds a fresh DispatcherQiTech from the
 * environment name given at construction, so an instance keeps no connection state between calls.
 * Most methods forward directly. The paged margin listing turns stored query rows into
 * ConsultaFGTS records, deriving a display status, a readable error through RetornaErroHumano and
 * a total balance from the stored JSON, depending on the origin. Saving a rebate groups several
 * writes in one transaction, and inserting a credit analysis fills default dates and closes
 * earlier analyses first.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.DML.Tipos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXTEREN.Consig.BLL
{
    public class BoQiTech
    {
        /// <summary>
        /// Environment name handed to every DispatcherQiTech; the parameterless constructor leaves
        /// it as an empty string.
        /// </summary>
        private string nomeAmbiente = string.Empty;

        public BoQiTech()
        { }

        public BoQiTech(string pNomeAmbiente)
        {
            nomeAmbiente = pNomeAmbiente;
        }
        public int IncluirConsultaMargem(string pLoginUsuario, string pCPF, string pOrigem, string pBalanceKey, int pCodigoPromotora, int pIDMapaErro)
        {
            DispatcherQiTech bd = new DispatcherQiTech(nomeAmbiente);
            return bd.IncluirConsultaMargem(pLoginUsuario, pCPF, pOrigem, pBalanceKey, pCodigoPromotora, pIDMapaErro);
        }

        /// <summary>
        /// Stores the query together with its response JSON and status in one call, whereas
        /// IncluirConsultaMargem stores only the request fields.
        /// </summary>
        public int IncluirConsultaMargemComResposta(string pLoginUsuario, string pCPF, string pOrigem, string pBalanceKey, int pCodigoPromotora, int pIDMapaErro, string pJSON, TiposConsig.StatusConsultaMargemQiTech pStatusConsulta)
        {
            DispatcherQiTech bd = new DispatcherQiTech(nomeAmbiente);
            return bd.IncluirConsultaMargemComResposta(pLoginUsuario, pCPF, pOrigem, pBalanceKey, pCodigoPromotora, pIDMapaErro, pJSON, pStatusConsulta);
        }

        public void ExpurgarConsultaMargem(DateTime pDataLimite)
        {
            DispatcherQiTech bd = new DispatcherQiTech(nomeAmbiente);
            bd.ExpurgarConsultaMargem(pDataLimite);
        }

        /// <summary>
        /// Addresses the row by balance key, while the ID variants below address it by its numeric
        /// ID.
        /// </summary>
        public void AtualizarConsultaMargem(string pBalanceKey, string pJSON, TiposConsig.StatusConsultaMargemQiTech pStatusConsulta)
        {
            DispatcherQiTech bd = new DispatcherQiTech(nomeAmbiente);
            bd.AtualizarConsultaMargem(pBalanceKey, pJSON, pStatusConsulta);
        }

        public void AtualizarConsultaMargemID(int pID, string pJSON)
        {
            DispatcherQiTech bd = new DispatcherQiTech(nomeAmbiente);
            bd.AtualizarConsultaMargemID(pID, pJSON);
        }

        public void AtualizarStatusConsultaMargem(int pID, TiposConsig.StatusConsultaMargemQiTech pStatusConsulta)
        {
            new DispatcherQiTech(nomeAmbiente).AtualizarStatusConsultaMargem(pID, pStatusConsulta);
        }

        public void AtualizarConsultaMargemIDMapaErro(int pID, int pIDMapaErro)
        {
            DispatcherQiTech bd = new DispatcherQiTech(nomeAmbiente);
            bd.AtualizarConsultaMargemIDMapaErro(pID, pIDMapaErro);
        }

        public void AtualizarConsultaMargemProposta(int pIDConsulta, int pNrProp)
        {
            new DispatcherQiTech(nomeAmbiente).AtualizarConsultaMargemProposta(pIDConsulta, pNrProp);
        }

        public QiTechConsultaMargem QiTechConsultarMargem(string pBalanceKey)
        {
            DispatcherQiTech bd = new DispatcherQiTech(nomeAmbiente);
            return bd.QiTechConsultarMargem(pBalanceKey);
        }
        public List<QiTechConsultaMargem> QiTechConsultarMargemCPF(string pCPF, string pOrigem)
        {
            DispatcherQiTech bd = new DispatcherQiTech(nomeAmbiente);
            return bd.QiTechConsultarMargemCPF(pCPF, pOrigem);
        }
        /// <summary>
        /// Fetches one page of stored margin queries, using pStartRow and pMaxRows as the row
        /// window, and converts each row into a ConsultaFGTS. The status starts as stored and may
        /// be overridden: rows without a response JSON show as Aguardando unless Excluido, failed
        /// rows get a readable Erro, and rows marked Sucesso may become Erro when no balance is
        /// available.
        /// </summary>
        public List<ConsultaFGTS> ConsultarMargemUsuario_ListaPaginada(string pUsuario, DateTime pDataConsulta, TiposConsig.StatusConsultaMargemQiTech pStatusConsulta, string pCPF, string pOrigem, int pStartRow, int pMaxRows)
        {
            DispatcherQiTech bd = new DispatcherQiTech(nomeAmbiente);

            List<QiTechConsultaMargem> lQiTechConsultaMargem = bd.ConsultarMargemUsuario_ListaPaginada(pUsuario, pDataConsulta, pStatusConsulta, pCPF, pOrigem, pStartRow, pMaxRows);

            List<ConsultaFGTS> lRetorno = new List<ConsultaFGTS>();

            // Read once before the loop, so every row in the page uses the same QtdPeriodoFGTS
            // when periods are filtered.
            var parametrosGerais = BoQiTech.parametrosGerais.Value;

            foreach (QiTechConsultaMargem m in lQiTechConsultaMargem)
            {
                ConsultaFGTS con = new ConsultaFGTS
                {
                    ID = m.ID,
                    Chave = m.Balance_Key,
                    CPF = m.CPF,
                    Login = m.Login,
                    NomePromotora = m.NomePromotora,
                    NumeroProposta = m.NumeroProposta,
                    Requisicao = m.DataRequisicao,
                    Resposta = m.DataResposta,
                    Status = m.StatusConsulta,
                    OrigemConsulta = m.Origem,
                };

                // A row with no response yet is shown as pending, but Excluido is kept so deleted
                // queries still appear as deleted.
                if (string.IsNullOrWhiteSpace(m.JSONResposta))   // não possui JSON de retorno
                {
                    if (m.StatusConsulta != TiposConsig.StatusConsultaMargemQiTech.Excluido)
                        con.Status = TiposConsig.StatusConsultaMargemQiTech.Aguardando;
                }
                else
                {
                    // Tratamento erro consultar margem. 
                    if (con.Status != TiposConsig.StatusConsultaMargemQiTech.Sucesso)
                    {
                        // FGTS rows read the error from the already mapped Resposta object, while
                        // FGTS_J17 rows parse the raw JSON into J17ResponseSaldoError; any other
                        // origin leaves Erro unset.
                        if (m.Origem == "FGTS")
                        {
                            con.Erro = BoQiTech.RetornaErroHumano(m.Origem, m.Resposta.data.error_enumerator, m.Resposta.data.error_description);
                        }
                        else if (m.Origem == "FGTS_J17")
                        {
                            J17ResponseSaldoError jRetorno = JsonConvert.DeserializeObject<J17ResponseSaldoError>(m.JSONResposta);
                            // Message fills the enumerator slot, but for FGTS_J17
                            // RetornaErroHumano returns only the description, so the text shown is
                            // data.error.
                            con.Erro = BoQiTech.RetornaErroHumano(m.Origem, jRetorno.Message, jRetorno.data.error);
                        }
                    }
                    else // somar márgens somente dos que deram sucesso
                    {
                        switch (m.Origem)
                        {
                            case "FGTS":
                                // A missing or empty period list turns a stored Sucesso into Erro
                                // with a fixed no-balance message.
                                if (m.Resposta.data.periods == null || m.Resposta.data.periods.Count <= 0)
                                {
                                    con.Status = TiposConsig.StatusConsultaMargemQiTech.Erro;
                                    con.Erro = "Trabalhador não possui saldo disponível que permita realizar operação Fiduciária.";
                                }
                                else if (m.Resposta != null && m.Resposta.data != null)
                                {
                                    // Only periods due strictly before today plus QtdPeriodoFGTS
                                    // years are counted. Example: with QtdPeriodoFGTS = 2, periods
                                    // due in 6, 18 and 30 months with amounts 100, 200 and 300
                                    // give a SaldoTotal of 300.
                                    con.SaldoTotal = m.Resposta.data.periods.Where(x => Convert.ToDateTime(x.due_date) < DateTime.Now.Date.AddYears(parametrosGerais.QtdPeriodoFGTS)).Sum(p => p.amount);
                                }
                                break;
                            case "FGTS_J17":
                                // J17 responses use their own field names, so the raw JSON is
                                // parsed here instead of reading Resposta; the due-date rule
                                // matches the FGTS case but sums valorAntecipar.
                                J17ResponseConsultaSaldo jModel = JsonConvert.DeserializeObject<J17ResponseConsultaSaldo>(m.JSONResposta);
                                if (jModel.data.periodos == null || jModel.data.periodos.Count <= 0)
                                {
                                    con.Status = TiposConsig.StatusConsultaMargemQiTech.Erro;
                                    con.Erro = "Trabalhador não possui saldo disponível que permita realizar operação Fiduciária.";
                                }
                                else
                                {
                                    con.SaldoTotal = jModel.data.periodos.Where(x => Convert.ToDateTime(x.dataVencimento) < DateTime.Now.Date.AddYears(parametrosGerais.QtdPeriodoFGTS)).Sum(p => p.valorAntecipar);
                                }
                                break;
                            case "PRIVADO_QITECH":
                                QiTechWebhookPrivadoConsultaTrabalhador pModel = JsonConvert.DeserializeObject<QiTechWebhookPrivadoConsultaTrabalhador>(m.JSONResposta);
                                // Private-payroll results carry the margin directly; any status
                                // other than completed, or missing data, marks the row Erro with
                                // an empty message.
                                if (pModel.status == "completed" && pModel.data != null)
                                {
                                    con.SaldoTotal = pModel.data.available_margin_amount;
                                }
                                else
                                {
                                    con.Status = TiposConsig.StatusConsultaMargemQiTech.Erro;
                                    con.Erro = string.Empty;
                                }
                                break;
                            // Rows with any other origin keep the stored Sucesso status, and
                            // SaldoTotal is left unset.
                            default:
                                break;
                        }
                    }
                }
                lRetorno.Add(con);
            }
            return lRetorno;
        }

        /// <summary>
        /// Counts rows for the same filters as the paged listing, without the row window.
        /// </summary>
        public int ConsultarMargemUsuario_QtdeListaPaginada(string pUsuario, DateTime pDataConsulta, TiposConsig.StatusConsultaMargemQiTech pStatusConsulta, string pCPF, string pOrigem)
        {
            DispatcherQiTech bd = new DispatcherQiTech(nomeAmbiente);
            return bd.ConsultarMargemUsuario_QtdeListaPaginada(pUsuario, pDataConsulta, pStatusConsulta, pCPF, pOrigem);
        }

        public QiTechMapaErrosCache QiTechConsultarMapaErros()
        {
            DispatcherQiTech dispatcherQiTech = new DispatcherQiTech(nomeAmbiente);
            return dispatcherQiTech.QiTechConsultarMapaErros();
        }

        public void QiTechAtualizarMapaErros(int pID, string pErro, string pDescricao, bool pHabilitaCache, string pCacheDias, double pCacheMinutos)
        {
            DispatcherQiTech dispatcherQiTech = new DispatcherQiTech(nomeAmbiente);
            dispatcherQiTech.QiTechAtualizarMapaErros(pID, pErro, pDescricao, pHabilitaCache, pCacheDias, pCacheMinutos);
        }

        /// <summary>
        /// Turns a provider error into a Portuguese display message. For FGTS, each known
        /// enumerator maps to a fixed text and anything else becomes the prefix plus
        /// pErrorDescription; for example, (FGTS, timeout, x) gives the timeout text and (FGTS,
        /// other, desc) gives "Erro consulta Saldo: desc". FGTS_J17 returns the description
        /// unchanged, and every other origin gets an empty string.
        /// </summary>
        public static string RetornaErroHumano(string pOrigemConsulta, string pErrorEnumerator, string pErrorDescription)
        {
            if (pOrigemConsulta == "FGTS")
            {
                switch (pErrorEnumerator)
                {
                    case "unauthorized_institution":
                        return "Instituição não autorizada!";
                    case "inexistent_anniversary_membership":
                        return "Trabalhador não possui adesão ao saque aniversário vigente na data corrente!";
                    case "ongoing_operation":
                        return "Existe uma operação em andamento!";
                    case "on_locked_date_range":
                        return "Operação não permitida na data atual!";
                    case "insufficient_balance":
                        return "Trabalhador não possui saldo disponível para Operação Fiduciária!";
                    case "processing_pending_changes":
                        return "Mudanças cadastrais na conta do FGTS foram realizadas, que impedem a contratação. Entre em contato com o setor de FGTS da CAIXA!";
                    case "invalid_given_period":
                        return "Uma ou mais datas de previsão do saque informadas não conferem com as previstas no sistema!";
                    case "anniversary_membership_egress":
                        return "Trabalhador com solicitação de retorno para saque rescisão. Isso precisa ser cancelado pelo mesmo para possibilitar a solicitação de garantia!";
                    case "protocol_removed":
                        return "Protocolo removido na CEF!";
                    case "protocol_rejected":
                        return "Protocolo recusado pela CEF!";
                    case "protocol_in_process":
                        return "Protocolo está em processamento na CEF!";
                    case "timeout":
                        return "A CEF retornou erro de timeout!";
                    case "unexpected_error":
                        return "A CEF retornou erro inesperado!";
                    case "period_rejected":
                        return "Período da reserva recusado pela CEF!";
                    case "deletion_request":
                        return "A solicitação de desaverbação foi realizada antes da conclusão da reserva!";
                    case "rate_limit_exceeded":
                        return "Número máximo de requisições por segundo na CEF foi excedido!";
                    case "misformatted_error":
                        return "A CEF retornou um erro mal formatado!";
                    case "unlisted_error":
                        return "A CEF retornou um erro que não está listado!";
                    default:
                        return "Erro consulta Saldo: " + pErrorDescription;
                }
            }
            else if (pOrigemConsulta == "FGTS_J17")
                return pErrorDescription;
            else
                return string.Empty;
        }

        /// <summary>
        /// The defaults Nenhum, 0 and an empty name are passed through as given; the dispatcher
        /// decides how they filter.
        /// </summary>
        public List<QiTechRebate> QiTechListaRebates(TiposConsig.QiTechRebateStatus pStatus = TiposConsig.QiTechRebateStatus.Nenhum, int pId = 0, string pNomeRebate = "")
        {
            DispatcherQiTech dispatcherQiTech = new DispatcherQiTech(nomeAmbiente);
            return dispatcherQiTech.QiTechListaRebates(pStatus, pId, pNomeRebate);
        }

        public QiTechRebate QiTechConsultarRebate(int pIDRebate)
        {
            DispatcherQiTech dispatcherQiTech = new DispatcherQiTech(nomeAmbiente);
            return dispatcherQiTech.QiTechConsultarRebate(pIDRebate);
        }

        /// <summary>
        /// Saves a rebate and its detail rows as one unit. The QiTech dispatcher is enlisted in a
        /// DispatcherTransacionalJD before BeginTrans, so all the writes below share the
        /// transaction. Returns the rebate ID, which is newly created when pIdRebate is 0 or
        /// negative.
        /// </summary>
        public int AtualizarRebate(int pIdRebate, string pNomeRebate, string pUsuario, List<QiTechRebateDetalhes> pRebate)
        {
            DispatcherQiTech dispatcherQiTech = new DispatcherQiTech(nomeAmbiente);

            DispatcherTransacionalJD dispatcherTransacional = new DispatcherTransacionalJD(nomeAmbiente);
            dispatcherTransacional.AddDispatcher(dispatcherQiTech);
            dispatcherTransacional.BeginTrans();
            try
            {
                int rebateId = pIdRebate;
                // An existing rebate is renamed and its details are removed, so the list passed in
                // replaces the old details rather than adding to them; an empty list leaves the
                // rebate with no details.
                if (pIdRebate > 0)
                {
                    dispatcherQiTech.AtualizarNomeRebate(pIdRebate, pNomeRebate);
                    dispatcherQiTech.ExcluirRebateDetalhes(pIdRebate, pUsuario);
                }
                else
                {
                    // Example: with pIdRebate 0, the ID returned by IncluirRebate is the one every
                    // detail below is written under and the value this method returns.
                    rebateId = dispatcherQiTech.IncluirRebate(pNomeRebate);
                }

                foreach (QiTechRebateDetalhes m in pRebate)
                {
                    dispatcherQiTech.AtualizarRebate(rebateId, m);
                }

                dispatcherTransacional.Commit();

                return rebateId;
            }
            catch (Exception ex)
            {
                // Any failure undoes every write made so far, including the rename and the detail
                // removal, and is rethrown with a prefixed message.
                dispatcherTransacional.Rollback();
                throw new Exception("Erro na atualização dos Rebates: " + ex.Message);
            }
        }

        public void AtualizarStatusRebate(int pIdRebate, TiposConsig.QiTechRebateStatus pStatus)
        {
            DispatcherQiTech dispatcherQiTech = new DispatcherQiTech(nomeAmbiente);
            dispatcherQiTech.AtualizarStatusRebate(pIdRebate, pStatus);
        }

        public bool ExisteRebateVinculadoATabFin(int pIdRebate)
        {
            DispatcherQiTech dispatcherQiTech = new DispatcherQiTech(nomeAmbiente);
            return dispatcherQiTech.ExisteRebateVinculadoATabFin(pIdRebate);
        }

        public bool ExisteRebateVinculadoARegraDistribuicaoCessao(int pIdRebate)
        {
            DispatcherQiTech dispatcherQiTech = new DispatcherQiTech(nomeAmbiente);
            return dispatcherQiTech.ExisteRebateVinculadoARegraDistribuicaoCessao(pIdRebate);
        }

        /// <summary>
        /// Fills missing dates, then records a credit analysis. Without DataValidadeConsulta, a
        /// natural person's analysis is valid until tomorrow, and any other person type is valid
        /// for 30 days from today.
        /// </summary>
        public void IncluirAnaliseDeCredito(AnaliseDeCreditoQiTech pModel)
        {
            if (pModel.DataValidadeConsulta == null)
            {
                if (pModel.TipoPessoa == TipoPessoa.Fisica)
                {
                    pModel.DataValidadeConsulta = DateTime.Now.Date.AddDays(1);
                }
                else
                {
                    pModel.DataValidadeConsulta = DateTime.Now.Date.AddDays(30);
                }
            }

            if (pModel.DataMovimentacao == null)
            {
                // Without DataMovimentacao, the same fixed date is stored for every such analysis.
                pModel.DataMovimentacao = new DateTime(2079, 02, 02);
            }

            DispatcherQiTech dispatcherQiTech = new DispatcherQiTech(nomeAmbiente);

            // Earlier analyses for the same CpfCnpj are finalized with today's date before the
            // insert runs, so the new record is not among those closed.
            dispatcherQiTech.FinalizarAnaliseDeCredito(pModel.CpfCnpj, DateTime.Now.Date);
            dispatcherQiTech.IncluirAnaliseDeCredito(pModel);
        }

        public AnaliseDeCreditoQiTech ConsultarAnaliseDeCredito(string pCpfCnpj, DateTime pDataReferencia)
        {
            DispatcherQiTech dispatcherQiTech = new DispatcherQiTech(nomeAmbiente);
            return dispatcherQiTech.ConsultarAnaliseDeCredito(pCpfCnpj, pDataReferencia);
        }

        public List<AnaliseDeCreditoQiTech> ConsultarAnaliseDeCreditoLista(string pCpfCnpj, DateTime pDataReferencia)
        {
            DispatcherQiTech dispatcherQiTech = new DispatcherQiTech(nomeAmbiente);
            return dispatcherQiTech.ConsultarAnaliseDeCreditoLista(pCpfCnpj);
        }
        /// <summary>
        /// Static, so it is shared by all instances; it holds a factory that loads the general
        /// parameters through ConsultaParametrosRotina, and the paged listing reads it.
        /// </summary>
        private static DispatcherUtil.InicializacaoPorDemanda<ParametrosGerais> parametrosGerais = new DispatcherUtil.InicializacaoPorDemanda<ParametrosGerais>(() => DispatcherUtil.ConsultaParametrosRotina<ParametrosGerais>("PRCONSIGPARAMETROSGERAIS"));
    }
}
