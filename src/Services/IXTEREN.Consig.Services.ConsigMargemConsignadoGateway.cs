/*
 * Serves margin and FGTS balance lookups behind IMargemConsignadoGateway by delegating each call
 * to an injected IConsigIntegrationBridge. The margin lookup returns a double and can also hand
 * back extra data through its ref parameter. The balance lookup has two overloads that differ only
 * by an extra TipoCalculoSimulacao argument. The gateway keeps no state besides the bridge, so
 * results and errors are whatever the bridge produces.
 */
namespace IXTEREN.Consig.Services
{
    using IXTEREN.Consig.DML;
    using static IXTEREN.Consig.DML.TiposConsig;
    using IXTEREN.Consig.Interfaces.Services;
    using IXTEREN.Padrao.Tipos;
    using System;
    using System.Collections.Generic;

    public sealed class ConsigMargemConsignadoGateway : IMargemConsignadoGateway
    {
        private readonly IConsigIntegrationBridge _bridge;

        public ConsigMargemConsignadoGateway(IConsigIntegrationBridge bridge)
        {
            _bridge = bridge ?? throw new ArgumentNullException(nameof(bridge));
        }

        /// <summary>
        /// minutosCache defaults to 0 when omitted and is forwarded as is; dadosAdicionais is ref,
        /// so an object the bridge assigns replaces the caller's reference.
        /// </summary>
        public double ConsultarMargemConsignado(
            TipoProposta tipoProposta,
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
            double minutosCache = 0)
        {
            return _bridge.ConsultarMargemConsignado(
                tipoProposta,
                layoutConsignacao,
                codigoEmpregador,
                codigoOrgao,
                cpf,
                matricula,
                cnpjEmpresa,
                dataNascimento,
                identificadorMargem1,
                identificadorMargem2,
                identificadorMargem3,
                identificadorMargem4,
                codigoAverbacao,
                ref dadosAdicionais,
                codigoPromotora,
                minutosCache);
        }

        public List<FuncaoFGTSRequestListaPeriodoSaque> ConsultarSaldoFgts(
            bool consultaWebService,
            string cpf,
            DateTime dataNascimento,
            bool forcarConsulta,
            int codigoMatriz,
            int codigoPromotora,
            int timeout,
            ref int idConsultaMargem)
        {
            return _bridge.ConsultarSaldoFgts(consultaWebService, cpf, dataNascimento, forcarConsulta, codigoMatriz, codigoPromotora, timeout, ref idConsultaMargem);
        }

        /// <summary>
        /// Same as the overload above, with sistemaConsultaSaldo added as the second bridge
        /// argument; in both overloads ref idConsultaMargem lets a value set by the bridge reach
        /// the caller.
        /// </summary>
        public List<FuncaoFGTSRequestListaPeriodoSaque> ConsultarSaldoFgts(
            bool consultaWebService,
            TipoCalculoSimulacao sistemaConsultaSaldo,
            string cpf,
            DateTime dataNascimento,
            bool forcarConsulta,
            int codigoMatriz,
            int codigoPromotora,
            int timeout,
            ref int idConsultaMargem)
        {
            return _bridge.ConsultarSaldoFgts(consultaWebService, sistemaConsultaSaldo, cpf, dataNascimento, forcarConsulta, codigoMatriz, codigoPromotora, timeout, ref idConsultaMargem);
        }
    }
}
