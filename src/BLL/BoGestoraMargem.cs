/*
 * Records and reuses margin lookups made against external processors. The constructor creates one
 * DispatcherGestoraMargem and one logger, and every method of the instance shares them.
 * IncluirHistoricoGestoraMargem flattens an IGestoraMargem into IncluirGestoraMargem and logs a
 * failure instead of throwing it. ValidaEBuscaValorMargemBase reads the stored consultations for a
 * CPF and decides whether the first one is recent enough to reuse. The remaining methods pass
 * straight through to the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Util.Tipos;
using Microsoft.Extensions.Logging;
using IXTEREN.Consig.DAL.Dispatchers;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Modelos;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Consig.BLL;

public class BoGestoraMargem : IGestoraMargemService, IGestoraMargemRepository
{
    /// <summary>
    /// Created once per instance in the constructor and used by every method, unlike the per-call
    /// dispatchers of the other business classes.
    /// </summary>
    private readonly DispatcherGestoraMargem _dsp;
    private readonly ILogger<BoGestoraMargem> _logger;

    public BoGestoraMargem()
    {
        _dsp = new DispatcherGestoraMargem();
        _logger = new LoggerFactory().CreateLogger<BoGestoraMargem>();
    }

    /// <summary>
    /// Salva o histórico de consulta.
    /// </summary>
    public void IncluirHistoricoGestoraMargem(IGestoraMargem gestoraMargem)
    {
        // A failure to store the history is only logged and never reaches the caller.
        try
        {
            // Margem is converted to float for the dispatcher, CodigoRetornoAPI is sent as the
            // error status, and StatusMargem is turned into a string through ToDefaultValue.
            IncluirGestoraMargem(
                pLoginUsuario: gestoraMargem.LoginUsuario,
                pIP: gestoraMargem.IP,
                pCPF: gestoraMargem.CPF,
                pServMatri: gestoraMargem.ServMatri,
                pGestora: gestoraMargem.Gestora,
                pTipoServico: gestoraMargem.TipoServico,
                pMargem: (float)gestoraMargem.Margem,
                pTipoMargem: gestoraMargem.TipoMargem,
                pCodigoPromotora: gestoraMargem.CodigoPromotora,
                pCodEmpr: gestoraMargem.CodEmpr,
                pStatusErro: gestoraMargem.CodigoRetornoAPI,
                statusReq: gestoraMargem.StatusRequest,
                pStatusMargem: gestoraMargem.StatusMargem.ToDefaultValue()
            );
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Erro ao tentar incluir o histórico de consulta da margem do servidor");
        }
    }

    /// <summary>
    /// Returns the dispatcher's int result. Unlike the history wrapper above, exceptions from the
    /// dispatcher propagate from here.
    /// </summary>
    public int IncluirGestoraMargem(string pLoginUsuario, string pIP, string pCPF, string pServMatri,
        ProcessadoraMargem pGestora,
        TipoServicoGestora pTipoServico, float pMargem, string pTipoMargem, int pCodigoPromotora,
        int pCodEmpr, int pStatusErro, bool statusReq, string pStatusMargem)
    {
        return _dsp.IncluirGestoraMargem(pLoginUsuario, pIP, pCPF, pServMatri, pGestora, pTipoServico, pMargem,
            pTipoMargem,
            pCodigoPromotora, pCodEmpr, pStatusErro, statusReq, pStatusMargem);
    }

    public void AlterarValorMargemStatus(int pCodigoGestorMargem, float pMargem, string pStatus)
    {
        _dsp.AlterarValorMargemStatus(pCodigoGestorMargem, pMargem, pStatus);
    }

    /// <summary>
    /// Decides whether a stored consultation can be reused. It returns IsValid false when nothing
    /// is found or the lookup fails. It returns true with Margem and TipoMargem copied from the
    /// first record when that record is fresh enough for its processor. For Ade it throws
    /// MsgWarningException while that record is still pending.
    /// </summary>
    public ValidaConsultaMargemBase ValidaEBuscaValorMargemBase(string pCPF, string pServMatric,
        ProcessadoraMargem processadoraMargem, int pCodeEmpr, string pTipoMargem)
    {
        var response = new ValidaConsultaMargemBase();

        IReadOnlyList<IGestoraMargem> gestoraMargens;
        try
        {
            // The CPF goes through OnlyNumber, a blank or whitespace matricula is sent as null,
            // and the service type is always Consultar.
            var consultaMargens = _dsp.ConsultaGestoraMargem(
                pCPF.OnlyNumber(),
                string.IsNullOrWhiteSpace(pServMatric) ? null : pServMatric,
                processadoraMargem,
                TipoServicoGestora.Consultar,
                pCodeEmpr,
                pTipoMargem
            );
            // An empty or null result is not an error; it only tells the caller there is no stored
            // value to reuse.
            if (consultaMargens == null || !consultaMargens.Any())
            {
                response.IsValid = false;
                return response;
            }

            // Materialised once so the first element can be indexed repeatedly below without
            // enumerating the sequence again.
            gestoraMargens = consultaMargens.ToList();
        }
        catch (Exception ex)
        {
            // Lookup errors are logged and reported as invalid, so the caller treats them like an
            // empty result.
            _logger.LogError(ex, "Erro inesperado ao tentar validar e buscar a margem do servidor na base");
            response.IsValid = false;
            return response;
        }

        // Only the first record returned is examined, for both branches.
        if (processadoraMargem == ProcessadoraMargem.Ade)
        {
            // Thrown outside the try block, so this warning reaches the caller instead of being
            // turned into IsValid false.
            if (gestoraMargens[0].StatusMargem == TipoStatusMargem.Pendente)
                throw new MsgWarningException("Consulta de margem pendente, volte em alguns minutos!");

            // Ade needs both age and status, e.g. a Sucesso record from 12 minutes ago is reused,
            // one from 35 minutes ago is not, and a 12-minute record with any other status is not.
            // DateTime.Now is local time, so DataConsulta must be local too for the difference to
            // hold.
            var totalMinutes = (DateTime.Now - gestoraMargens[0].DataConsulta).TotalMinutes;
            if (totalMinutes < 30 && gestoraMargens[0].StatusMargem == TipoStatusMargem.Sucesso)
            {
                response.IsValid = true;
                response.Margem = gestoraMargens[0].Margem;
                response.TipoMargem = gestoraMargens[0].TipoMargem;
            }
            else
            {
                response.IsValid = false;
            }
        }
        else if ((DateTime.Now - gestoraMargens[0].DataConsulta).TotalMinutes < 10)
        {
            response.IsValid = true;
            response.Margem = gestoraMargens[0].Margem;
            response.TipoMargem = gestoraMargens[0].TipoMargem;
        }
        else
        {
            response.IsValid = false;
        }

        return response;
    }

    /// <summary>
    /// Passes the CPF as received, without the OnlyNumber step used in ValidaEBuscaValorMargemBase.
    /// </summary>
    public IEnumerable<IGestoraMargem> ConsultaGestoraMargem(string pCPF, string pServMatri,
        ProcessadoraMargem pGestora, TipoServicoGestora pTipoServico, int pCodEmpr, string pTipoMargem)
    {
        return _dsp.ConsultaGestoraMargem(pCPF, pServMatri, pGestora, pTipoServico, pCodEmpr, pTipoMargem);
    }

    public IEnumerable<IGestoraMargem> ConsultaGestoraMargemWebhook(string pCPF, string pServMatri)
    {
        return _dsp.ConsultaGestoraMargemWebhook(pCPF, pServMatri);
    }
}
