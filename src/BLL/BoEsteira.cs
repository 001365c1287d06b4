/*
 * Manages workflow ("esteira") models and their activities by validating them, reading and writing
 * them through DispatcherEsteira, exporting and importing them as files, drawing them as PlantUML
 * and checking whether a proposal may move on from its current activity. Most methods are thin
 * wrappers that create a fresh DispatcherEsteira per call, so no state is shared between calls.
 * Writes that replace a model's activity list run inside a DispatcherTransacionalJD transaction:
 * the old activities are deleted and the new ones inserted, and the whole change is rolled back on
 * any exception. Import parses the file, resolves and checks the name, cleans up processes,
 * validates the activities and only then writes.
 */
using IXTEREN.Acesso.DML;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.DML.Consig;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Modelos.QITech.Outros;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util.Tipos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using IEsteiraService = IXTEREN.Padrao.Interfaces.IEsteiraService;
using TipoAcaoProcessoEsteira = IXTEREN.Padrao.Tipos.TipoAcaoProcessoEsteira;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Holds no fields, so an instance can be created freely; the static diagram method creates one
    /// just to read the model header.
    /// </summary>
    public class BoEsteira : IEsteiraService, IExtrairDadosCSV
    {
        /// <summary>
        /// Imported names are cut to this length before the duplicate-name check, so the check runs
        /// on the name that is actually stored.
        /// </summary>
        public const int TAMANHO_NOME_ESTEIRA = 40;
        /// <summary>
        /// Returns false with an HTML message grouping every problem by activity, or true with an
        /// empty message. Activity 1 is mandatory because it is both the entry point and the start
        /// of the approval-chain walk below.
        /// </summary>
        public static bool ValidarAtivadadesEsteira(AtividadesEsteira atividadesEsteira, out string mensagemValidacao)
        {
            var atividadeInicial = atividadesEsteira.Find(a => a.NumeroAtividade == 1);
            if (atividadeInicial == null)
            {
                mensagemValidacao = "Não existe uma atividade com o número 1. Favor definir a primeira atividade da Esteira através da atividade 1!";
                return false;
            }

            List<AtividadeEsteira> atividadesMonitoradas = new List<AtividadeEsteira>();
            StringBuilder mensagemDivergenciaAtividades = new StringBuilder();
            Int32 totalDivergencias = 0;

            foreach (var ativ in atividadesEsteira)
            {
                var erros = new List<string>();
                // Each copy of a duplicated number reports itself, so two activities numbered 3
                // give two errors.
                if (atividadesEsteira.Count(a => a.NumeroAtividade == ativ.NumeroAtividade) > 1)
                {
                    erros.Add("Está duplicada na esteira: número atividade deve ser único.");
                }


                if (ativ.NumeroFase < 1)
                {
                    erros.Add("Número da fase não preenchido.");
                }

                if (ativ.AtividadeAPR > 0 && string.IsNullOrEmpty(ativ.SituacaoAPR))
                {
                    erros.Add($"Atividade de aprovação '{ativ.AtividadeAPR}' não possui 'Situação de Aprovação' definida.");
                }

                if (ativ.AtividadeAPR > 0 && !atividadesEsteira.Exists(a => a.NumeroAtividade == ativ.AtividadeAPR))
                {
                    erros.Add($"Erro na atividade {ativ.NumeroAtividade} pois não existe a atividade {ativ.AtividadeAPR} na Esteira!");
                }

                // The final-approval target (APRF) uses the same SituacaoAPR as the approval
                // target, so either link needs that situation filled.
                if (ativ.AtividadeAPRF > 0 && string.IsNullOrEmpty(ativ.SituacaoAPR))
                {
                    erros.Add($"Atividade de aprovação finaliza '{ativ.NumeroAtividade}' não possui 'Situação de Aprovação' definida.");
                }

                if (ativ.AtividadeAPRF > 0 && !atividadesEsteira.Exists(a => a.NumeroAtividade == ativ.AtividadeAPRF))
                {
                    erros.Add($"Erro na atividade {ativ.NumeroAtividade} pois não existe a atividade {ativ.AtividadeAPRF} na Esteira!");
                }

                // AtividadePEN is text; blank or "0" means no pending target, so neither the
                // situation check nor the target check runs.
                if (!string.IsNullOrWhiteSpace(ativ.AtividadePEN) && ativ.AtividadePEN != "0" && string.IsNullOrEmpty(ativ.SituacaoPEN))
                {
                    erros.Add($"Atividade de pendência '{ativ.NumeroAtividade}' não possui 'Situação de Pendência' definida.");
                }

                if (!string.IsNullOrWhiteSpace(ativ.AtividadePEN) && ativ.AtividadePEN != "0")
                {
                    // A list such as "4;7;" is split on ';', blank pieces are skipped, and each
                    // remaining piece must parse as a number that exists in the esteira. A
                    // non-numeric piece is reported as a missing activity.
                    if (ativ.AtividadePEN.Contains(";"))
                    {
                        foreach (var act in ativ.AtividadePEN.Split(';'))
                        {
                            if (!string.IsNullOrWhiteSpace(act))
                            {
                                if (int.TryParse(act, out var _nroAtiv))
                                {
                                    if (!atividadesEsteira.Exists(a => a.NumeroAtividade == _nroAtiv))
                                    {
                                        erros.Add($"Erro na atividade {ativ.NumeroAtividade} pois não existe a atividade {_nroAtiv} na Esteira!");
                                    }
                                }
                                else
                                {
                                    erros.Add($"Erro na atividade {ativ.NumeroAtividade} pois não existe a atividade {act} na Esteira!");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!atividadesEsteira.Exists(a => a.NumeroAtividade == Convert.ToInt32(ativ.AtividadePEN)))
                        {
                            erros.Add($"Erro na atividade {ativ.NumeroAtividade} pois não existe a atividade {ativ.AtividadePEN} na Esteira!");
                        }
                    }
                }

                if (ativ.AtividadeREP > 0 && string.IsNullOrEmpty(ativ.SituacaoREP))
                {
                    erros.Add($"Atividade de reprovação '{ativ.NumeroAtividade}' não possui 'Situação de Reprovação' definida.");
                }

                if (ativ.AtividadeREP > 0 && !atividadesEsteira.Exists(a => a.NumeroAtividade == ativ.AtividadeREP))
                {
                    erros.Add($"Erro na atividade {ativ.NumeroAtividade} pois não existe a atividade {ativ.AtividadeREP} na Esteira!");
                }

                // The batch and flow-return flags are only rejected when a process is linked and
                // that process does not allow changing them; with ProcessoEsteira.NaoDefinido they
                // are accepted.
                if (ativ.PermiteProcessamentoEmLote && !ativ.ProcessoEsteira.GetPermiteAlterarProcessamentoEmLote() && ativ.ProcessoEsteira != ProcessoEsteira.NaoDefinido)
                {
                    erros.Add($"O processo vinculado não permite processamento em lote.");
                }

                if (ativ.PermiteRetornoFluxo && !ativ.ProcessoEsteira.GetPermiteAlterarRetornoDeFluxo() && ativ.ProcessoEsteira != ProcessoEsteira.NaoDefinido)
                {
                    erros.Add($"O processo vinculado não permite retorno de fluxo.");
                }


                // Each error adds one to the total, so the header count is the number of
                // individual errors, not of activities.
                if (erros.Count > 0)
                {
                    mensagemDivergenciaAtividades.Append($"<strong>'{ativ.NumeroAtividade} - {ativ.DescricaoAtividade}'</strong><ul>");
                    foreach (var erro in erros)
                    {
                        totalDivergencias += 1;
                        mensagemDivergenciaAtividades.Append("<li>" + erro + "</li>");
                    }
                    mensagemDivergenciaAtividades.Append($"</ul>");
                }
            }

            // Walks the approval chain from activity 1, following AtividadeAPR, or AtividadeAPRF
            // when APR is 0. It stops at an activity whose action is not Aprovar, at a missing
            // next number or at a self-reference. Example: 1→2, 2→3, 3→1 visits 1, 2 and 3, then
            // finds 1 already listed and reports a loop.
            while (atividadeInicial != null)
            {
                if (atividadesMonitoradas.Contains(atividadeInicial))
                {

                    totalDivergencias += 1;
                    mensagemDivergenciaAtividades.AppendLine("Loop nas atividades de 'aprovação' encontrado.");
                    break;
                }

                if (atividadeInicial.AcaoProcessoEsteira != TipoAcaoProcessoEsteira.Aprovar)
                {
                    break;
                }

                var proximaAtividade = atividadeInicial.AtividadeAPR > 0 ? atividadeInicial.AtividadeAPR : atividadeInicial.AtividadeAPRF;

                // A self-reference ends the walk without being counted as a loop.
                if (proximaAtividade == 0 || proximaAtividade == atividadeInicial.NumeroAtividade)
                    break;

                atividadesMonitoradas.Add(atividadeInicial);
                // A next number with no matching activity makes Find return null, which ends the
                // loop; the per-activity checks above have already reported it.
                atividadeInicial = atividadesEsteira.Find(a => a.NumeroAtividade == proximaAtividade);
            }

            if (totalDivergencias > 0)
            {
                mensagemValidacao = $"<h4>{totalDivergencias} inconsistência(s) encontradas nas seguintes atividades</h4> {mensagemDivergenciaAtividades}";
                return false;
            }
            mensagemValidacao = string.Empty;
            return true;

        }

        public Esteira ConsultarEsteira(Int32 pCodigoEsteira)
        {
            DispatcherEsteira objBD = new DispatcherEsteira();
            return objBD.ConsultarEsteira(pCodigoEsteira);
        }

        public Esteiras ConsultarListaEsteiras()
        {
            DispatcherEsteira objBD = new DispatcherEsteira();
            return objBD.ConsultarListaEsteiras();
        }

        public Esteiras ConsultarListaEsteiras(Int32 pCodigoPromotora)
        {
            DispatcherEsteira objBD = new DispatcherEsteira();
            return objBD.ConsultarListaEsteiras(pCodigoPromotora);
        }

        public Int32 IncluirEsteira(Esteira pEsteira)
        {
            DispatcherEsteira objBD = new DispatcherEsteira();
            return objBD.IncluirEsteira(pEsteira);
        }
        public void AlterarEsteira(Esteira pEsteira)
        {
            DispatcherEsteira objBD = new DispatcherEsteira();
            objBD.AlterarEsteira(pEsteira);
        }
        /// <summary>
        /// Replaces all activities of the model in one transaction: delete everything, then insert
        /// each item in list order. A null list leaves the model with no activities. Any failure
        /// rolls back and rethrows the original exception.
        /// </summary>
        public void AtualizarAtividadesEsteira(Int32 pCodigoEsteira, String pLoginUsuario, AtividadesEsteira pAtividadesEsteira)
        {
            DispatcherEsteira objBD = new DispatcherEsteira();
            DispatcherTransacionalJD disp = new DispatcherTransacionalJD();
            disp.AddDispatcher(objBD);
            disp.BeginTrans();
            try
            {
                objBD.ExcluirAtividadesEsteira(pCodigoEsteira, pLoginUsuario);

                if (pAtividadesEsteira != null)
                {
                    pAtividadesEsteira.ToList().ForEach(item =>  //Salva os itens da lista
                    {
                        objBD.IncluirAtividadeEsteira(pCodigoEsteira, item);
                    });
                }
                disp.Commit();
            }
            catch (Exception)
            {
                disp.Rollback();
                throw;
            }

        }

        /// <summary>
        /// Monta o arquivo de intercâmbio da esteira selecionada.
        /// </summary>
        public String ExportarModeloEsteira(Int32 pCodigoEsteira, DateTime pGeradoEmUtc, String pProduto, String pAmbienteOrigem)
        {
            // Only a saved model can be exported; a model with no activities is exported with an
            // empty list rather than failing.
            Esteira esteira = ConsultarEsteira(pCodigoEsteira);
            if (esteira == null)
            {
                throw new MsgWarningException("Modelo de esteira '{0}' não localizado. Salve a esteira antes de exportar.", pCodigoEsteira);
            }

            AtividadesEsteira atividades = ConsultarAtividadesEsteira(pCodigoEsteira) ?? new AtividadesEsteira();
            var arquivo = EsteiraArquivoConversor.MontarArquivo(esteira, atividades, pGeradoEmUtc, pProduto, pAmbienteOrigem);
            return Padrao.Servicos.Esteira.EsteiraImportExportService.Serializar(arquivo);
        }

        /// <summary>
        /// Importa um modelo de esteira exportado anteriormente.
        /// </summary>
        public ResultadoImportacaoEsteira ImportarModeloEsteira(OpcoesImportacaoEsteira pOpcoes)
        {
            // The order matters: parse, resolve name, check target, check name, clean processes,
            // build and validate activities, then save. Everything before SalvarModeloImportado
            // throws without writing, so a rejected file leaves the database untouched.
            if (pOpcoes == null)
            {
                throw new ArgumentNullException(nameof(pOpcoes));
            }

            var arquivo = Padrao.Servicos.Esteira.EsteiraImportExportService.DesserializarValidar(pOpcoes.Json);
            var modelo = arquivo.Modelo;

            // A non-blank name in the options overrides the name in the file; either is truncated
            // to TAMANHO_NOME_ESTEIRA.
            var nome = EsteiraArquivoConversor.Truncar(
                string.IsNullOrWhiteSpace(pOpcoes.Nome) ? modelo.Nome : pOpcoes.Nome,
                TAMANHO_NOME_ESTEIRA);
            if (string.IsNullOrWhiteSpace(nome))
            {
                throw new FalhaImportacaoEsteiraException(MotivoFalhaImportacaoEsteira.NomeDuplicado, "Informe o nome do modelo de esteira.");
            }

            // Overwrite mode needs a positive target code that refers to an existing model; insert
            // mode ignores CodigoDestino here.
            if (pOpcoes.Modo == ModoImportacaoEsteira.Sobrescrever)
            {
                if (pOpcoes.CodigoDestino <= 0)
                {
                    throw new FalhaImportacaoEsteiraException(MotivoFalhaImportacaoEsteira.DestinoInvalido, "Informe o código da esteira que será sobrescrita.");
                }

                if (ConsultarEsteira(pOpcoes.CodigoDestino) == null)
                {
                    throw new FalhaImportacaoEsteiraException(
                        MotivoFalhaImportacaoEsteira.DestinoInvalido,
                        "Modelo de esteira '{0}' não localizado. Escolha um modelo existente para sobrescrever.",
                        pOpcoes.CodigoDestino);
                }
            }

            // When overwriting, the target's own code is excluded, so re-importing over a model
            // with the same name is allowed. In insert mode 0 is passed, which only excludes a
            // listed model whose code is 0.
            ValidarNomeEsteiraDisponivel(nome, pOpcoes.Modo == ModoImportacaoEsteira.Sobrescrever ? pOpcoes.CodigoDestino : 0);

            // Runs before the activities are built, and its return value is reported back to the
            // caller as ProcessosOmitidos.
            var processosOmitidos = EsteiraArquivoConversor.SanearProcessos(modelo, pOpcoes.ProcessosDisponiveis);
            var atividades = EsteiraArquivoConversor.MontarAtividades(modelo.Atividades);

            // The imported activities go through the same rules as manual editing, and the HTML
            // message is embedded in the import error.
            if (!ValidarAtivadadesEsteira(atividades, out var mensagemValidacao))
            {
                throw new FalhaImportacaoEsteiraException(
                    MotivoFalhaImportacaoEsteira.AtividadesInvalidas,
                    "O arquivo não pôde ser importado. {0}",
                    mensagemValidacao);
            }

            // CodigoDestino is passed in both modes; in insert mode the code returned by the
            // insert is used instead.
            var codigoEsteira = SalvarModeloImportado(
                new Esteira { CodigoEsteira = pOpcoes.CodigoDestino, NomeEsteira = nome },
                atividades,
                pOpcoes.LoginUsuario,
                pOpcoes.Modo == ModoImportacaoEsteira.Sobrescrever);

            var resultado = new ResultadoImportacaoEsteira
            {
                CodigoEsteira = codigoEsteira,
                Nome = nome,
                Modo = pOpcoes.Modo,
                QuantidadeAtividades = atividades.Count,
                ProcessosOmitidos = processosOmitidos
            };

            // The audit note is built from the file's version and origin code plus the file name,
            // size and final result, after the save has succeeded.
            var registroAuditoria = new RegistroAuditoriaImportacao
            {
                Versao = arquivo.Versao,
                CodigoOrigem = modelo.CodigoOrigem
            };
            resultado.ObservacaoAuditoria = registroAuditoria
                .Preencher(
                    pOpcoes.NomeArquivo,
                    pOpcoes.TamanhoArquivo,
                    modelo.CodigoOrigem,
                    resultado)
                .Montar();

            return resultado;
        }

        /// <summary>
        /// Informa se já existe algum modelo de esteira com o nome informado.
        /// </summary>
        public Boolean NomeEsteiraEmUso(String pNome)
        {
            // A blank name is reported as free, which also keeps the Trim in
            // LocalizarModelosComNome away from a null name.
            return !String.IsNullOrWhiteSpace(pNome) && LocalizarModelosComNome(pNome).Any();
        }

        /// <summary>
        /// Returns the code of the saved model. When overwriting, the header is updated and the
        /// given code is kept; when inserting, the code comes from IncluirEsteira. Either way, a
        /// code of 0 or less aborts before any activity is touched.
        /// </summary>
        private Int32 SalvarModeloImportado(Esteira esteira, AtividadesEsteira atividades, String loginUsuario, Boolean sobrescrever)
        {
            DispatcherEsteira dspEsteira = new DispatcherEsteira();
            DispatcherTransacionalJD disp = new DispatcherTransacionalJD();
            disp.AddDispatcher(dspEsteira);
            disp.BeginTrans();
            try
            {
                Int32 codigoEsteira;
                if (sobrescrever)
                {
                    dspEsteira.AlterarEsteira(esteira);
                    codigoEsteira = esteira.CodigoEsteira;
                }
                else
                {
                    codigoEsteira = dspEsteira.IncluirEsteira(esteira);
                }

                if (codigoEsteira <= 0)
                {
                    throw new FalhaImportacaoEsteiraException(MotivoFalhaImportacaoEsteira.Gravacao, "Não foi possível gravar o modelo de esteira. Nenhuma alteração foi aplicada.");
                }

                // Deleting first means overwrite mode replaces the target's activities; on a new
                // model it finds nothing to delete.
                dspEsteira.ExcluirAtividadesEsteira(codigoEsteira, loginUsuario);
                atividades.ToList().ForEach(item => dspEsteira.IncluirAtividadeEsteira(codigoEsteira, item));

                disp.Commit();
                return codigoEsteira;
            }
            catch (FalhaImportacaoEsteiraException)
            {
                disp.Rollback();
                throw;
            }
            catch (Exception ex)
            {
                disp.Rollback();
                throw new FalhaImportacaoEsteiraException(
                    MotivoFalhaImportacaoEsteira.Gravacao,
                    "Não foi possível importar o modelo. Nenhuma alteração foi aplicada. {0}",
                    ex.Message);
            }
        }

        private void ValidarNomeEsteiraDisponivel(String pNome, Int32 pCodigoIgnorar)
        {
            var conflitos = LocalizarModelosComNome(pNome, pCodigoIgnorar).ToList();
            if (conflitos.Count == 0)
            {
                return;
            }

            // All conflicting codes are listed in ascending order, for example "3, 12", so the
            // user sees every clashing model.
            var codigos = String.Join(", ", conflitos.Select(item => item.CodigoEsteira).OrderBy(codigo => codigo));
            throw new FalhaImportacaoEsteiraException(
                MotivoFalhaImportacaoEsteira.NomeDuplicado,
                "Já existe um modelo de esteira chamado '{0}' (código {1}). Escolha outro nome para importar.",
                pNome,
                codigos);
        }

        /// <summary>
        /// Loads the whole model list and compares names trimmed and case-insensitively, so "
        /// Esteira A " matches "esteira a". A null list is treated as empty. The result is lazy, so
        /// the query runs when the caller enumerates it.
        /// </summary>
        private IEnumerable<Esteira> LocalizarModelosComNome(String pNome, Int32 pCodigoIgnorar = 0)
        {
            var nome = pNome.Trim();
            return (ConsultarListaEsteiras() ?? new Esteiras())
                .Where(item => item.CodigoEsteira != pCodigoIgnorar)
                .Where(item => String.Equals(item.NomeEsteira?.Trim(), nome, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Pairs with ConsultarEsteira_QtdListaPaginada, which takes the same filters and returns
        /// the total row count for the pager.
        /// </summary>
        public Esteiras ConsultarEsteira_ListaPaginada(Int32 pCodigoEsteira, String pNomeEsteira, Int32 pStartRow, Int32 pMaxRows)
        {
            DispatcherEsteira objBD = new DispatcherEsteira();
            return objBD.ConsultarEsteira_ListaPaginada(pCodigoEsteira, pNomeEsteira, pStartRow, pMaxRows);
        }

        public Int32 ConsultarEsteira_QtdListaPaginada(Int32 pCodigoEsteira, String pNomeEsteira)
        {
            DispatcherEsteira objBD = new DispatcherEsteira();
            return objBD.ConsultarEsteira_QtdListaPaginada(pCodigoEsteira, pNomeEsteira);
        }

        public AtividadesEsteira ConsultarAtividadesEsteira(Int32 pCodigoEsteira)
        {
            DispatcherEsteira objBD = new DispatcherEsteira();
            return objBD.ConsultarAtividadesEsteira(pCodigoEsteira);
        }

        public AtividadeEsteira ConsultarAtividadeEsteira(Int32 pCodigoEsteira, Int32 pNumeroAtividade)
        {
            DispatcherEsteira objBD = new DispatcherEsteira();
            return objBD.ConsultarAtividadeEsteira(pCodigoEsteira, pNumeroAtividade);
        }

        public AtividadeEsteira ConsultarAtividadeEsteiraProposta(Int32 pNumeroProposta)
        {
            DispatcherEsteira objBD = new DispatcherEsteira();
            return objBD.ConsultarAtividadeEsteiraProposta(pNumeroProposta);
        }

        /// <summary>
        /// Builds PlantUML text for the path starting at pAtividadeInicial. The title is read from
        /// the model of the first activity in the list. Unlike the validation walk, it follows APR,
        /// or APRF when APR is 0, for any action other than Nenhum.
        /// </summary>
        public static String GerarDiagramaEsteira(List<AtividadeEsteira> atividades, Int32 pAtividadeInicial = 1)
        {
            if (atividades == null || atividades.Count <= 0)
                return string.Empty;

            var esteira = (new BoEsteira()).ConsultarEsteira(atividades[0].CodigoEsteira);
            StringBuilder diagrama = new StringBuilder();

            diagrama.AppendLine("@startuml");
            if (esteira != null)
                diagrama.AppendLine($"title {esteira.CodigoENomeEsteira}");

            diagrama.AppendLine("start");

            var atividadesVisitadas = new HashSet<Int32>();
            var atividadeAtual = atividades.Find(a => a.NumeroAtividade == pAtividadeInicial);
            // HashSet.Add returns false for a number already drawn, so a cycle such as 1→2→1 draws
            // 1 and 2 once each and then stops.
            while (atividadeAtual != null && atividadesVisitadas.Add(atividadeAtual.NumeroAtividade))
            {
                diagrama.AppendLine($":{atividadeAtual.NumeroAtividade} - {atividadeAtual.DescricaoAtividade};");

                if (atividadeAtual.ProcessoEsteira != ProcessoEsteira.NaoDefinido)
                {
                    // Adds a PlantUML arrow labelled with the linked process's description, for
                    // example "-> description;".
                    diagrama.AppendLine("-> " + ConverterDescricaoProcessoEsteira(atividadeAtual.ProcessoEsteira) + ";");
                }

                if (atividadeAtual.AcaoProcessoEsteira != TipoAcaoProcessoEsteira.Nenhum)
                {
                    var proximaAtividade = atividadeAtual.AtividadeAPR > 0 ? atividadeAtual.AtividadeAPR : atividadeAtual.AtividadeAPRF;
                    if (proximaAtividade == atividadeAtual.NumeroAtividade) //Caso fique em loop na mesma atividade
                        break;

                    // A next number of 0 or one not in the list gives null and ends the walk at
                    // "stop".
                    atividadeAtual = atividades.Find(a => a.NumeroAtividade == proximaAtividade);
                }
                else
                {
                    break;
                }
            }

            diagrama.AppendLine("stop");
            diagrama.AppendLine("@enduml");

            return diagrama.ToString();
        }
        /// <summary>
        /// Checks, in order, whether the user may apply pTipoAcao to the proposal's current
        /// activity: proposal exists, path is open, user holds the phase, approval target set, time
        /// limit, consecutive approval. It returns the activity when every check passes and throws
        /// on the first failure.
        /// </summary>
        public AtividadeEsteira CriticarAcionamentoProposta(Int32 pNumeroProposta, TiposConsig.TipoAcaoEsteira pTipoAcao, Usuario pUsuario, Int32 pMotivoRecusa = 0)
        {
            var atividadeEsteira = ConsultarAtividadeEsteiraProposta(pNumeroProposta);
            if (atividadeEsteira == null)            
                throw new MsgWarningException("Proposta não localizada");

            // Each action type is checked against its own field: approve against
            // AcaoProcessoEsteira, pend against AcaoPenProcessoEsteira, reject against
            // AcaoRepProcessoEsteira. Nenhum on that field means this path is closed.
            if ((pTipoAcao == TipoAcaoEsteira.Aprovar && atividadeEsteira.AcaoProcessoEsteira == TipoAcaoProcessoEsteira.Nenhum) ||
                (pTipoAcao == TipoAcaoEsteira.Pendenciar && atividadeEsteira.AcaoPenProcessoEsteira == TipoAcaoProcessoEsteira.Nenhum) ||
                (pTipoAcao == TipoAcaoEsteira.Reprovar && atividadeEsteira.AcaoRepProcessoEsteira == TipoAcaoProcessoEsteira.Nenhum))
            
                throw new MsgWarningException("Proposta Finalizada e não pode seguir esteira por este caminho!");

            if (atividadeEsteira.ValidaFase)
            {
                // The phase is padded to two digits, so phase 3 becomes "03", which must appear in
                // the user's authority phases; a missing authority or empty phases list is
                // refused.
                var faseParametrizada = Convert.ToString(atividadeEsteira.NumeroFase).PadLeft(2, '0');
                if (pUsuario.AlcadaUsuario == null ||
                    pUsuario.AlcadaUsuario.Fases == null ||
                    pUsuario.AlcadaUsuario.Fases.Length <= 0 ||
                    !pUsuario.AlcadaUsuario.Fases.Contains(faseParametrizada))
                {
                    throw new MsgWarningException("Usuário não pode atuar nesta fase da Esteira!");
                }
            }

            // Approval needs AtividadeAPR set; an activity with only AtividadeAPRF set is refused
            // here.
            if (pTipoAcao == TipoAcaoEsteira.Aprovar && atividadeEsteira.AtividadeAPR == 0) throw new MsgErroException("Essa atividade não permite " + pTipoAcao.ToDescription());

            TimeSpan _horaMaximaAprovacao;
            Boolean _possuiHoraMaximaAprovacao = TimeSpan.TryParse(atividadeEsteira.HoraMaximaAprovacao, out _horaMaximaAprovacao);

            // When HoraMaximaAprovacao is empty or does not parse, no time limit is applied.
            // A configured "18:00" refuses any call made after 18:00 local
            // server time, whatever the action type.
            if (_possuiHoraMaximaAprovacao && _horaMaximaAprovacao < DateTime.Now.TimeOfDay) throw new MsgErroException("Horário excedeu o horário de aprovação configurado!");

            // Only approval is checked: when consecutive approval is off and the activity's
            // CodigoUsuario equals the acting user's code, the call is refused.
            if (pTipoAcao == TipoAcaoEsteira.Aprovar && !atividadeEsteira.PermiteAprovacaoConsecutiva && atividadeEsteira.CodigoUsuario == pUsuario.CodigoUsuario) throw new MsgErroException("Essa atividade não permite Aprovação Consecutiva!");
            
            return atividadeEsteira;
        }

        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            return new DispatcherEsteira().GetDataSetToCSV(pLoginUsuario);
        }

        /// <summary>
        /// Explicit interface member that returns the same activity through the IAtividadeEsteira
        /// interface.
        /// </summary>
        IAtividadeEsteira IEsteiraService.ConsultarAtividadeEsteiraProposta(Int32 pNumeroProposta)
        {
            return ConsultarAtividadeEsteiraProposta(pNumeroProposta);
        }
    }
}
