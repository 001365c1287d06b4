/*
 * Declares a payroll margin lookup and two overloads of the FGTS balance lookup. The margin lookup
 * returns the margin as a number and hands any extra partner data back through the by-ref
 * dadosAdicionais. Both balance overloads return withdrawal periods in the list type that
 * IFuncaoFgtsGateway.SimularPropostaFgts takes as parcelas, and report the lookup's id through
 * idConsultaMargem.
 */
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Tipos;
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// Payroll margin and FGTS balance lookups (implemented by ConsigMargemConsignadoGateway).
    /// </summary>
    public interface IMargemConsignadoGateway
    {
        /// <summary>
        /// minutosCache defaults to 0 because the private-payroll callers do not pass it.
        /// </summary>
        double ConsultarMargemConsignado(
            TiposConsig.TipoProposta tipoProposta,
            LayoutConsignacao layoutConsignacao,
            int codigoEmpregador,
            int codigoOrgao,
            string cpf,
            string matricula,
            string cnpjEmpresa,
            DateTime dataNascimento,
            string identificadorMargem1,
            string identificadorMargem2,
            string identificadorMargem3,
            string identificadorMargem4,
            string codigoAverbacao,
            ref object dadosAdicionais,
            int codigoPromotora,
            double minutosCache = 0);

        /// <summary>
        /// This overload has no sistemaConsultaSaldo argument, so the implementation chooses which
        /// balance system to query. idConsultaMargem is by ref so the caller gets back the id of
        /// the lookup.
        /// </summary>
        List<FuncaoFGTSRequestListaPeriodoSaque> ConsultarSaldoFgts(
            bool consultaWebService,
            string cpf,
            DateTime dataNascimento,
            bool forcarConsulta,
            int codigoMatriz,
            int codigoPromotora,
            int timeout,
            ref int idConsultaMargem);

        /// <summary>
        /// Takes the same arguments as the overload above, plus sistemaConsultaSaldo, which lets
        /// the caller name the balance system to query.
        /// </summary>
        List<FuncaoFGTSRequestListaPeriodoSaque> ConsultarSaldoFgts(
            bool consultaWebService,
            TiposConsig.TipoCalculoSimulacao sistemaConsultaSaldo,
            string cpf,
            DateTime dataNascimento,
            bool forcarConsulta,
            int codigoMatriz,
            int codigoPromotora,
            int timeout,
            ref int idConsultaMargem);
    }
}
