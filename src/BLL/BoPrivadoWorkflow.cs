/*
 * Runs the private-payroll loan workflow on top of three injected gateways: it records and checks
 * borrower authorizations, looks up payroll margin per employment and routes loan simulations to
 * the right calculation for the product. SolicitarAutorizacao validates input, asks the
 * integration gateway for a permission id and stores the authorization through
 * BoClienteAutorizacao. ConsultarAutorizacao and ConsultarMargem later read those stored records
 * back. For CelCoin layouts the stored JSON status decides whether a record is authorized, pending
 * or unavailable, while other layouts count a record as authorized once its stored response has a
 * session id and an IP. Margin results are enriched from the integration payload, either a typed
 * QiTech object or CelCoin JSON, and then checked by BoElegibilidadePrivado.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using IXTEREN.Calculos.DML;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.DTO;
using IXTEREN.Consig.Helpers;
using IXTEREN.Consig.Interfaces.Services;
using IXTEREN.Dados;
using IXTEREN.Padrao.Dados;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util;
using IXTEREN.Util.Tipos;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Holds no state beyond the three gateways, so every public call builds its result afresh and
    /// creates its own BoClienteAutorizacao or BoElegibilidadePrivado.
    /// </summary>
    public sealed class BoPrivadoWorkflow
    {
        /// <summary>
        /// Supplies the default private layout, the authorization term and its email, and the
        /// employment lookup used by both query methods.
        /// </summary>
        private readonly IConsignadoPrivadoIntegracaoGateway _integracao;
        /// <summary>
        /// Used by Simular for the QiTech, CelCoin and J17 calculations.
        /// </summary>
        private readonly IPrivadoSimulacaoGateway _simulacao;
        /// <summary>
        /// Queried for the margin value; the call also takes dadosAdicionais by ref, and enrichment
        /// reads whatever payload it holds afterwards.
        /// </summary>
        private readonly IMargemConsignadoGateway _margem;

        /// <summary>
        /// Rejects any null gateway up front, so later calls can use the fields without checks.
        /// </summary>
        public BoPrivadoWorkflow(IConsignadoPrivadoIntegracaoGateway integracao, IPrivadoSimulacaoGateway simulacao, IMargemConsignadoGateway margem)
        {
            _integracao = integracao ?? throw new ArgumentNullException(nameof(integracao));
            _simulacao = simulacao ?? throw new ArgumentNullException(nameof(simulacao));
            _margem = margem ?? throw new ArgumentNullException(nameof(margem));
        }

        /// <summary>
        /// Checks the fields in a fixed order and throws MsgErroException with the message for the
        /// first one that fails, so the caller sees one error at a time; returns false when all
        /// pass. The DDD check counts raw characters, so any two-character value passes. The mobile
        /// number is measured after Caracter.OnlyNr, not on the raw text.
        /// </summary>
        private bool CriticarCamposAutorizacao(string cpf, string nome, DateTime dataNascimento, string email, string ddd, string celular)
        {
            if (string.IsNullOrWhiteSpace(cpf))
            {
                throw new MsgErroException("CPF é obrigatório.");
            }
            if (string.IsNullOrWhiteSpace(nome))
            {
                throw new MsgErroException("Nome é obrigatório.");
            }
            // default(DateTime) stands for a birth date that was never filled in.
            if (dataNascimento == default(DateTime))
            {
                throw new MsgErroException("Data de Nascimento é obrigatória.");
            }
            if (string.IsNullOrWhiteSpace(email))
            {
                throw new MsgErroException("Email é obrigatório.");
            }
            if (string.IsNullOrWhiteSpace(ddd))
            {
                throw new MsgErroException("DDD é obrigatório.");
            }
            if (ddd.Length < 2)
            {
                throw new MsgErroException("DDD precisa conter 2 caracteres.");
            }
            if (string.IsNullOrWhiteSpace(celular))
            {
                throw new MsgErroException("Celular é obrigatório.");
            }
            if (Caracter.OnlyNr(celular).Length < 9)
            {
                throw new MsgErroException("Celular precisa conter 9 caracteres.");
            }
            return false;
        }

        /// <summary>
        /// Starts a new authorization for the borrower on the default private layout. It returns
        /// the stored id, permission id and expiry, always with Autorizado false; Pendente is true
        /// only for CelCoin, where the signature is still awaited.
        /// </summary>
        public PrivadoAutorizacaoResultado SolicitarAutorizacao(string cpf, string nome, DateTime dataNascimento, string email, string ddd, string celular, string cpfRepresentanteLegal, string usuarioLogado)
        {
            if (CriticarCamposAutorizacao(cpf, nome, dataNascimento, email, ddd, celular))
            {
                return null;
            }

            PrivadoAutorizacaoResultado resultado = new PrivadoAutorizacaoResultado
            {
                Matriculas = new List<PrivadoMatriculaResultado>()
            };

            LayoutConsignacao layoutElegivel = _integracao.LayoutPadraoPrivado;
            bool layoutCelCoin = _integracao.IsLayoutCelCoin(layoutElegivel);
            string termoAutorizacaoPath = _integracao.ObterTermoAutorizacaoPath(layoutElegivel);
            // Non-CelCoin layouts email the authorization term PDF, resolved against the
            // application base directory, and skip the email silently when the file is absent.
            if (!layoutCelCoin)
            {
                string pdfPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, termoAutorizacaoPath);
                if (File.Exists(pdfPath))
                {
                    // A fresh GUID is passed as the first argument on each request.
                    _integracao.EnviarEmailAutorizacao(Guid.NewGuid().ToString(), nome, email, pdfPath, layoutElegivel);
                }
            }
            string permissionId = _integracao.SolicitarTermoAutorizacao(layoutElegivel, cpf, nome, dataNascimento, email, ddd, celular);
            // CelCoin must return an id, since the stored record and its later status check depend
            // on it. Other layouts fall back to the CPF as the permission id.
            if (layoutCelCoin && string.IsNullOrWhiteSpace(permissionId))
            {
                throw new MsgWarningException("A Celcoin não retornou o identificador da solicitação de autorização.");
            }
            if (string.IsNullOrWhiteSpace(permissionId))
            {
                permissionId = cpf;
            }

            // A CelCoin request expires the same day, while other layouts stay valid for 25 days
            // from now. ConsultarAutorizacao ignores expired non-CelCoin records and counts a
            // pending CelCoin record only while its expiry is today or later.
            DateTime dataExpiracao = layoutCelCoin
                ? DateTime.Today
                : DateTime.Now.AddDays(25);

            BoClienteAutorizacao boClienteAutorizacao = new BoClienteAutorizacao();
            int idAutorizacao = boClienteAutorizacao.IncluirAutorizacao(layoutElegivel, cpf, nome, dataNascimento, cpfRepresentanteLegal, email, ddd, celular, permissionId, DateTime.Now, dataExpiracao, usuarioLogado);
            // For CelCoin, a starting response with status WAITING_SIGNATURE is stored next to the
            // authorization, so later status reads have a value to interpret. This is skipped when
            // IncluirAutorizacao returns no positive id.
            if (layoutCelCoin && idAutorizacao > 0)
            {
                boClienteAutorizacao.IncluirAutorizacaoResponse(idAutorizacao, JsonConvert.SerializeObject(new
                {
                    provider = "celcoin",
                    permissionId = permissionId,
                    status = "WAITING_SIGNATURE",
                    createdAt = DateTime.Now
                }));
            }

            resultado.IdAutorizacao = idAutorizacao;
            resultado.PermissionId = permissionId;
            // Token carries the CPF, not the permission id.
            resultado.Token = cpf;
            resultado.DataExpiracao = dataExpiracao;
            resultado.Layout = layoutElegivel.ToDefaultValue();
            resultado.Autorizado = false;
            resultado.Pendente = layoutCelCoin;

            return resultado;
        }
        /// <summary>
        /// Scans every stored authorization for the CPF and reduces them to three flags with a
        /// fixed priority: authorized beats pending, and pending beats unavailable. For example,
        /// one pending CelCoin record plus one unavailable one gives Pendente true and Indisponivel
        /// false. The out parameter repeats Autorizado.
        /// </summary>
        public PrivadoAutorizacaoResultado ConsultarAutorizacao(string cpf, int codigoPromotora, int codigoEmpregador, out bool autorizado)
        {
            PrivadoAutorizacaoResultado resultado = new PrivadoAutorizacaoResultado
            {
                Matriculas = new List<PrivadoMatriculaResultado>()
            };
            autorizado = false;

            LayoutConsignacao layoutElegivel = _integracao.LayoutPadraoPrivado;
            BoClienteAutorizacao boClienteAutorizacao = new BoClienteAutorizacao();
            ClienteAutorizacoes autorizacoes = boClienteAutorizacao.ConsultarAutorizacao(cpf, layoutElegivel);

            ClienteAutorizacao autEncontrada = null;
            bool autorizadoEncontrado = false;
            bool pendenteEncontrado = false;
            bool indisponivelEncontrado = false;

            if (autorizacoes != null && autorizacoes.Count > 0)
            {
                foreach (ClienteAutorizacao aut in autorizacoes)
                {
                    // CelCoin records are judged only by their JSON status and then skip the
                    // face-match logic below. An authorized one calls ValidarAutorizacaoCelcoin
                    // and does not stop the loop, so a later authorized record replaces
                    // autEncontrada.
                    if (TryInterpretarAutorizacaoCelcoin(aut, out bool autorizadaCelcoin, out bool pendenteCelcoin))
                    {
                        if (autorizadaCelcoin)
                        {
                            _integracao.ValidarAutorizacaoCelcoin(cpf);
                            autorizadoEncontrado = true;
                            autEncontrada = aut;
                        }
                        else if (pendenteCelcoin && aut.DataExpiracao >= DateTime.Now.Date)
                        {
                            pendenteEncontrado = true;
                        }
                        else if (CelcoinAuthorizationHelper.IsIndisponivel(CelcoinAuthorizationHelper.ObterStatus(aut.JSONResponse)))
                        {
                            // A CelCoin record that is neither authorized nor a still-valid
                            // pending one is checked for the unavailable status. The status is
                            // read again from the JSON because TryInterpretarAutorizacaoCelcoin
                            // does not return it.
                            indisponivelEncontrado = true;
                        }
                        continue;
                    }

                    // Other layouts: expired records are skipped, a record with no stored response
                    // counts as pending, and one whose response lacks Session_ID or IP is ignored.
                    if (aut.DataExpiracao < DateTime.Now.Date) { continue; }
                    if (string.IsNullOrWhiteSpace(aut.JSONResponse))
                    {
                        pendenteEncontrado = true;
                        continue;
                    }
                    // The first non-expired record with both Session_ID and IP ends the scan as
                    // the authorized one.
                    ClienteAutorizacaoResponse retFaceMatch = JsonConvert.DeserializeObject<ClienteAutorizacaoResponse>(aut.JSONResponse);
                    if (retFaceMatch != null)
                    {
                        if (string.IsNullOrWhiteSpace(retFaceMatch.Session_ID) || string.IsNullOrWhiteSpace(retFaceMatch.IP))
                        {
                            continue;
                        }
                        autorizadoEncontrado = true;
                        autEncontrada = aut;
                        break;
                    }
                }
            }

            resultado.Pendente = pendenteEncontrado && !autorizadoEncontrado;
            resultado.Indisponivel = indisponivelEncontrado && !autorizadoEncontrado && !pendenteEncontrado;
            resultado.Autorizado = autorizadoEncontrado;
            resultado.Layout = layoutElegivel.ToDefaultValue();
            autorizado = autorizadoEncontrado;

            // Only QiTech with an authorized record loads employments. Each one is listed, but
            // Elegivel keeps the provider value only when employer_document_number has exactly 8
            // characters, so a 14-character document shows as not eligible.
            if (layoutElegivel == LayoutConsignacao.ConsQiTechPrivado && autEncontrada != null)
            {
                QiTechPrivadoWebHookAuthorizationTerm retEmp = _integracao.ConsultarEmpresasPrivado(autEncontrada, codigoPromotora, codigoEmpregador);
                if (retEmp?.data?.employment_relationships != null)
                {
                    foreach (QiTechPrivadoWebHookAuthorizationTermDataEmployment emp in retEmp.data.employment_relationships)
                    {
                        resultado.Matriculas.Add(new PrivadoMatriculaResultado
                        {
                            EmployerDocumentNumber = emp.employer_document_number,
                            RegistrationNumber = emp.registration_number,
                            Elegivel = (emp.employer_document_number != null && emp.employer_document_number.Length == 8) ? emp.eligible : false
                        });
                    }
                }
            }
            return resultado;
        }
        /// <summary>
        /// Returns the margin per employment. For QiTech without a matricula, it takes the newest
        /// (highest ID) unexpired authorization, throws MsgWarningException if none exists, and
        /// queries margin for each eligible employment. Otherwise it makes a single margin query
        /// for the given matricula and CNPJ and marks the result eligible.
        /// </summary>
        public List<PrivadoMatriculaResultado> ConsultarMargem(string cpf, string matricula, string cnpjEmpresa, int codigoPromotora, int codigoEmpregador)
        {
            List<PrivadoMatriculaResultado> lstMatriculas = new List<PrivadoMatriculaResultado>();
            LayoutConsignacao layoutElegivel = _integracao.LayoutPadraoPrivado;
            // Passed by ref to each margin query and then to enrichment, so it carries the payload
            // of the most recent query.
            object dadosAdicionais = null;

            if (layoutElegivel == LayoutConsignacao.ConsQiTechPrivado && string.IsNullOrWhiteSpace(matricula))
            {
                BoClienteAutorizacao boClienteAutorizacao = new BoClienteAutorizacao();
                ClienteAutorizacoes autorizacoes = boClienteAutorizacao.ConsultarAutorizacao(cpf, layoutElegivel);
                ClienteAutorizacao autEncontrada = autorizacoes?
                    .OrderByDescending(x => x.ID)
                    .FirstOrDefault(x => x.DataExpiracao >= DateTime.Now.Date);
                if (autEncontrada == null)
                {
                    throw new MsgWarningException("Não existe autorização vigente para o CPF informado.");
                }
 
                QiTechPrivadoWebHookAuthorizationTerm retEmp = _integracao.ConsultarEmpresasPrivado(autEncontrada, codigoPromotora, codigoEmpregador);
                if (retEmp?.data?.employment_relationships != null)
                {
                    // Employments the provider marks ineligible are left out of the list entirely.
                    foreach (QiTechPrivadoWebHookAuthorizationTermDataEmployment emp in retEmp.data.employment_relationships.Where(e => e.eligible))
                    {
                        PrivadoMatriculaResultado matriculaResultado;
                        // Only an 8-character employer document triggers a margin query; other
                        // eligible employments are listed with zero margin and Elegivel false.
                        if (!string.IsNullOrWhiteSpace(emp.employer_document_number) && emp.employer_document_number.Length == 8)
                        {
                            matriculaResultado = new PrivadoMatriculaResultado
                            {
                                RegistrationNumber = emp.registration_number,
                                EmployerDocumentNumber = emp.employer_document_number,
                                Elegivel = emp.eligible,
                                ValorMargem = _margem.ConsultarMargemConsignado(TiposConsig.TipoProposta.Nova, layoutElegivel, codigoEmpregador, 0, cpf, emp.registration_number, emp.employer_document_number, DateTime.Now.Date, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, ref dadosAdicionais, codigoPromotora)
                            };
                        } else
                        {
                            dadosAdicionais = null;
                            matriculaResultado = new PrivadoMatriculaResultado
                            {
                                RegistrationNumber = emp.registration_number,
                                EmployerDocumentNumber = emp.employer_document_number,
                                Elegivel = false,
                                ValorMargem = 0
                            };
                        }
                        // In the zero-margin branch no margin query runs, and dadosAdicionais is
                        // cleared so no earlier employment's data is carried over.
                        EnriquecerResultadoMargemPrivado(matriculaResultado, dadosAdicionais, emp.registration_number, emp.employer_document_number);
                        lstMatriculas.Add(matriculaResultado);
                    }
                }
            }
            else
            {

                // Any layout other than QiTech, or QiTech with a matricula, takes this path; the
                // matricula and CNPJ are passed through as given.
                PrivadoMatriculaResultado mat = new PrivadoMatriculaResultado
                {
                    RegistrationNumber = matricula,
                    EmployerDocumentNumber = cnpjEmpresa,
                    Elegivel = true,
                    ValorMargem = _margem.ConsultarMargemConsignado(TiposConsig.TipoProposta.Nova, layoutElegivel, codigoEmpregador, 0, cpf, matricula, cnpjEmpresa, DateTime.Now.Date, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, ref dadosAdicionais, codigoPromotora)
                };

                EnriquecerResultadoMargemPrivado(mat, dadosAdicionais, matricula, cnpjEmpresa);
                lstMatriculas.Add(mat);
            }
            return lstMatriculas;
        }

        /// <summary>
        /// Fills the integration fields of a margin result in order. It stores the raw JSON of the
        /// payload, then reads dates, activity code and available margin from either the typed
        /// QiTech object or the CelCoin JSON, then applies a margin fallback and the eligibility
        /// checks. A null result is left untouched.
        /// </summary>
        private static void EnriquecerResultadoMargemPrivado(PrivadoMatriculaResultado resultado, object dadosAdicionais, string matricula, string cnpjEmpresa)
        {
            if (resultado == null)
            {
                return;
            }

            // Raw JSON is stored first because the CelCoin branch parses this string rather than
            // the object.
            resultado.DadosIntegracaoRaw = SerializarDadosIntegracao(dadosAdicionais);

            if (dadosAdicionais is QiTechWebhookPrivadoConsultaTrabalhador consultaTrabalhador && consultaTrabalhador?.data != null)
            {
                resultado.BirthDate = ConverterStringParaData(consultaTrabalhador.data.birth_date);
                resultado.AdmissionDate = ConverterStringParaData(consultaTrabalhador.data.admission_date);
                resultado.EmployerActivityStartDate = ConverterStringParaData(consultaTrabalhador.data.employer_activity_start_date);
                resultado.EconomicActivityCode = consultaTrabalhador.data.economic_activity?.code;
                resultado.AvailableMarginAmount = consultaTrabalhador.data.available_margin_amount;
            }
            else
            {
                // Any payload that is not a QiTech worker lookup, including null, goes to the JSON
                // parser, which returns early when there is nothing to read.
                EnriquecerResultadoCelcoinPorJson(resultado, resultado.DadosIntegracaoRaw, matricula, cnpjEmpresa);
            }

            // When the payload gave no positive available margin, the queried ValorMargem is used.
            // For example, a provider value of 0 with ValorMargem 850.40 ends as 850.40.
            if (resultado.AvailableMarginAmount <= 0)
            {
                resultado.AvailableMarginAmount = resultado.ValorMargem;
            }

            // The checks use the dates and activity code just filled in, so they must run after
            // the enrichment above.
            BoElegibilidadePrivado boElegibilidadePrivado = new BoElegibilidadePrivado();
            resultado.Criticas = boElegibilidadePrivado.CriticarRetornoDataprev(
                resultado.BirthDate,
                resultado.EconomicActivityCode,
                resultado.EmployerActivityStartDate,
                resultado.AdmissionDate);

            // Limits come back keyed by term and are sorted by ascending term before being mapped
            // to result rows.
            resultado.PrazosMargem = boElegibilidadePrivado.ObterLimitesMargemPorPrazo(resultado.AdmissionDate)
                .OrderBy(x => x.Key)
                .Select(x => new PrivadoRegraPrazoMargemResultado
                {
                    Prazo = x.Key,
                    ValorMaximoMargem = x.Value
                })
                .ToList();
        }

        /// <summary>
        /// Reads the CelCoin payload: it picks one link for the employment, takes dates and job
        /// code from its meta_data, and reads the available balance of its first product. Malformed
        /// JSON, a missing links array or no matching link leave the result as it is.
        /// </summary>
        private static void EnriquecerResultadoCelcoinPorJson(PrivadoMatriculaResultado resultado, string dadosIntegracaoRaw, string matricula, string cnpjEmpresa)
        {
            if (string.IsNullOrWhiteSpace(dadosIntegracaoRaw))
            {
                return;
            }

            JToken payload;
            try
            {
                // Parse failures are swallowed, so a bad payload does not fail the margin query.
                payload = JToken.Parse(dadosIntegracaoRaw);
            }
            catch
            {
                return;
            }

            JToken linkSelecionado = SelecionarLinkCelcoin(payload, matricula ?? string.Empty, cnpjEmpresa ?? string.Empty);
            if (linkSelecionado == null)
            {
                return;
            }

            JToken metaData = linkSelecionado.SelectToken("meta_data");
            if (metaData != null)
            {
                resultado.BirthDate = ConverterStringParaData(metaData.SelectToken("birth_date")?.ToString());
                resultado.AdmissionDate = ConverterStringParaData(metaData.SelectToken("admission_date")?.ToString());
                resultado.EmployerActivityStartDate = ConverterStringParaData(metaData.SelectToken("employer_activity_start_date")?.ToString());
                // job_code.code becomes null when it is absent or not an integer.
                resultado.EconomicActivityCode = ConverterNullableInt(metaData.SelectToken("job_code.code")?.ToString());
            }

            // Falls back to ValorMargem when the first product's available_balance is missing or
            // unparseable. A balance that parses to 0 is kept here and then replaced by the
            // fallback in the caller.
            resultado.AvailableMarginAmount = ConverterDoubleOrDefault(linkSelecionado.SelectToken("products[0].available_balance")?.ToString(), resultado.ValorMargem);
        }

        /// <summary>
        /// Chooses a link in three steps. First it looks for a link whose employee.code matches the
        /// trimmed matricula case-insensitively and whose employer.document matches the CNPJ after
        /// Caracter.OnlyNr. Next it takes the first link matching only the code, and finally simply
        /// the first link. With an empty CNPJ, the first step accepts any employer. For example,
        /// links coded A1 and B2 with matricula b2 return the second link, and matricula C3 returns
        /// the first.
        /// </summary>
        private static JToken SelecionarLinkCelcoin(JToken payload, string matricula, string cnpjEmpresa)
        {
            if (payload == null)
            {
                return null;
            }

            JArray links = payload.SelectToken("links") as JArray;
            if (links == null || links.Count == 0)
            {
                return null;
            }

            string matriculaNormalizada = (matricula ?? string.Empty).Trim();
            string cnpjNormalizado = Caracter.OnlyNr(cnpjEmpresa ?? string.Empty);

            JToken linkPreferencial = links.FirstOrDefault(l =>
                string.Equals((l.SelectToken("employee.code")?.ToString() ?? string.Empty).Trim(), matriculaNormalizada, StringComparison.OrdinalIgnoreCase) &&
                (string.IsNullOrWhiteSpace(cnpjNormalizado) || Caracter.OnlyNr(l.SelectToken("employer.document")?.ToString() ?? string.Empty) == cnpjNormalizado));
            if (linkPreferencial != null)
            {
                return linkPreferencial;
            }

            JToken linkPelaMatricula = links.FirstOrDefault(l =>
                string.Equals((l.SelectToken("employee.code")?.ToString() ?? string.Empty).Trim(), matriculaNormalizada, StringComparison.OrdinalIgnoreCase));
            return linkPelaMatricula ?? links.FirstOrDefault();
        }

        /// <summary>
        /// Serializes the payload compactly, dropping null properties and reference loops; any
        /// serialization error yields null instead of failing.
        /// </summary>
        private static string SerializarDadosIntegracao(object dadosAdicionais)
        {
            if (dadosAdicionais == null)
            {
                return null;
            }

            try
            {
                return JsonConvert.SerializeObject(
                    dadosAdicionais,
                    Formatting.None,
                    new JsonSerializerSettings
                    {
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                        NullValueHandling = NullValueHandling.Ignore
                    });
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Parses with the invariant culture and keeps only the date part, so a timestamp with a
        /// time of day becomes midnight of that day. Blank or unparseable text gives null.
        /// </summary>
        private static DateTime? ConverterStringParaData(string valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
            {
                return null;
            }

            if (DateTime.TryParse(valor, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime data))
            {
                return data.Date;
            }

            return null;
        }

        /// <summary>
        /// Blank text, or anything that is not a plain integer such as a decimal, gives null.
        /// </summary>
        private static int? ConverterNullableInt(string valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
            {
                return null;
            }

            if (!int.TryParse(valor, NumberStyles.Integer, CultureInfo.InvariantCulture, out int valorInt))
            {
                return null;
            }

            return valorInt;
        }

        /// <summary>
        /// NumberStyles.Any with the invariant culture accepts a dot as decimal separator and
        /// commas for thousands, so "1,234.56" reads as 1234.56. Blank or unparseable text returns
        /// valorDefault.
        /// </summary>
        private static double ConverterDoubleOrDefault(string valor, double valorDefault)
        {
            if (string.IsNullOrWhiteSpace(valor))
            {
                return valorDefault;
            }

            if (!double.TryParse(valor, NumberStyles.Any, CultureInfo.InvariantCulture, out double valorDouble))
            {
                return valorDefault;
            }

            return valorDouble;
        }

        /// <summary>
        /// Routes the simulation by the product's TipoCalculoSimulacao. QiTech, CelCoin (with
        /// insurance handling) and J17 use their own calculations, and any other type goes to
        /// LanlaLorSimulacao.SimularPropostaBPO as a new proposal. QiTech and the default path
        /// receive only the date of dataDesembolso, while CelCoin and J17 receive the full
        /// DateTimeOffset. The client contact arguments are used only by QiTech (CPF) and J17.
        /// </summary>
        public Calculos.DML.Simulacao Simular(
            Consig.DML.Empregador empregador,
            int codigoEmpregador,
            double valorSolicitado,
            double valorParcela,
            int quantidadeParcelas,
            double taxaCliente,
            DateTimeOffset dataDesembolso,
            TabelaFinanciamento tabelaFinanciamento,
            Consig.DML.Produto produto,
            int codPromotora,
            string cpfCliente = null,
            string nomeCliente = null,
            string emailCliente = null,
            string celularCliente = null)
        {
            if (produto.TipoCalculoSimulacao == DML.TiposConsig.TipoCalculoSimulacao.QiTech)
            {
                return _simulacao.SimularQiTech(empregador, codigoEmpregador, valorSolicitado, valorParcela, quantidadeParcelas, taxaCliente, dataDesembolso.Date, produto, tabelaFinanciamento, codPromotora, cpfCliente);
            }

            if (produto.TipoCalculoSimulacao == DML.TiposConsig.TipoCalculoSimulacao.CelCoin)
            {
                return SimularCelcoinComSeguro(empregador, produto, tabelaFinanciamento, codigoEmpregador, valorSolicitado, valorParcela, quantidadeParcelas, taxaCliente, dataDesembolso);
            }
            
            if (produto.TipoCalculoSimulacao == DML.TiposConsig.TipoCalculoSimulacao.J17)
            {
                return _simulacao.SimularJ17(empregador, codigoEmpregador, valorSolicitado, valorParcela, quantidadeParcelas, taxaCliente, dataDesembolso, tabelaFinanciamento, cpfCliente, nomeCliente, emailCliente, celularCliente);
            }

            // The table's own CodigoTabela is passed alongside the table.
            return LanlaLorSimulacao.SimularPropostaBPO(TiposConsig.TipoProposta.Nova, codigoEmpregador, 0, codPromotora, Convert.ToString(produto.CodigoProduto), tabelaFinanciamento, tabelaFinanciamento.CodigoTabela, valorSolicitado, valorParcela, quantidadeParcelas, taxaCliente, dataDesembolso.Date, (LiberacaoCliente)null);
        }

        /// <summary>
        /// Sets the insurance expense on tabelaFinanciamento.ValorDespesa before simulating, so the
        /// table passed in is changed as a side effect. Fixed insurance is used as is. Percentage
        /// insurance needs two simulations, the first with no expense to learn the financed amount.
        /// For example, a financed 10000.00 at 2.5 percent gives 250.00, and the second simulation
        /// includes that value.
        /// </summary>
        private Calculos.DML.Simulacao SimularCelcoinComSeguro(
            Consig.DML.Empregador empregador,
            Consig.DML.Produto produto,
            TabelaFinanciamento tabelaFinanciamento,
            int codigoEmpregador,
            double valorSolicitado,
            double valorParcela,
            int quantidadeParcelas,
            double taxaCliente,
            DateTimeOffset dataDesembolso)
        {
            // Without a product or table, the simulation runs without setting any expense.
            if (produto == null || tabelaFinanciamento == null)
            {
                return _simulacao.SimularCelCoin(empregador, codigoEmpregador, valorSolicitado, valorParcela, quantidadeParcelas, taxaCliente, dataDesembolso, tabelaFinanciamento);
            }

            double valorSeguro = produto.ValorRegraSeguro;
            TiposConsig.TipoValor tipoValorSeguro = produto.TipoValorSeguro;
            // A non-positive insurance value or type Nenhum clears any expense left on the table
            // from an earlier call.
            if (valorSeguro <= 0 || tipoValorSeguro == TiposConsig.TipoValor.Nenhum)
            {
                tabelaFinanciamento.ValorDespesa = 0;
                return _simulacao.SimularCelCoin(empregador, codigoEmpregador, valorSolicitado, valorParcela, quantidadeParcelas, taxaCliente, dataDesembolso, tabelaFinanciamento);
            }

            if (tipoValorSeguro == TiposConsig.TipoValor.Fixo)
            {
                tabelaFinanciamento.ValorDespesa = valorSeguro;
                return _simulacao.SimularCelCoin(empregador, codigoEmpregador, valorSolicitado, valorParcela, quantidadeParcelas, taxaCliente, dataDesembolso, tabelaFinanciamento);
            }

            if (tipoValorSeguro == TiposConsig.TipoValor.Percentual)
            {
                tabelaFinanciamento.ValorDespesa = 0;
                Calculos.DML.Simulacao simulacaoBase = _simulacao.SimularCelCoin(empregador, codigoEmpregador, valorSolicitado, valorParcela, quantidadeParcelas, taxaCliente, dataDesembolso, tabelaFinanciamento);
                double valorFinanciado = simulacaoBase?.ValorFinanciado ?? 0;
                double valorSeguroAplicado = Math.Round(Math.Max(0, valorFinanciado) * valorSeguro / 100.0, 2);
                // If the percentage rounds to zero, the first simulation, made without insurance,
                // is returned as is.
                if (valorSeguroAplicado <= 0)
                {
                    return simulacaoBase;
                }

                tabelaFinanciamento.ValorDespesa = valorSeguroAplicado;
                return _simulacao.SimularCelCoin(empregador, codigoEmpregador, valorSolicitado, valorParcela, quantidadeParcelas, taxaCliente, dataDesembolso, tabelaFinanciamento);
            }

            // Any other TipoValor simulates with no expense.
            tabelaFinanciamento.ValorDespesa = 0;
            return _simulacao.SimularCelCoin(empregador, codigoEmpregador, valorSolicitado, valorParcela, quantidadeParcelas, taxaCliente, dataDesembolso, tabelaFinanciamento);
        }
        /// <summary>
        /// Returns false for null or non-CelCoin records so the caller applies its other rules. For
        /// CelCoin it returns true and sets the flags from the stored status: no status means
        /// pending, an authorized status sets autorizada, and otherwise pendente follows
        /// IsPendente. A record left with both flags false is then tested by the caller for
        /// unavailability.
        /// </summary>
        private static bool TryInterpretarAutorizacaoCelcoin(ClienteAutorizacao autorizacao, out bool autorizada, out bool pendente)
        {
            autorizada = false;
            pendente = false;

            if (autorizacao == null || autorizacao.LayoutAutorizacao != LayoutConsignacao.ConsCelCoinPrivado)
            {
                return false;
            }

            string status = CelcoinAuthorizationHelper.ObterStatus(autorizacao.JSONResponse);
            // An empty status from ObterStatus counts as pending.
            if (string.IsNullOrWhiteSpace(status))
            {
                pendente = true;
                return true;
            }

            if (CelcoinAuthorizationHelper.IsAutorizada(status))
            {
                autorizada = true;
                return true;
            }

            pendente = CelcoinAuthorizationHelper.IsPendente(status);
            return true;
        }
    }
}
