/*
 * Read-only access to credit engines; each call creates its own DispatcherMotorCredito.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using System.Collections.Generic;

namespace IXTEREN.Consig.BLL
{
    public class BoMotorCredito
    {
        /// <summary>
        /// pApenasAtivos defaults to true, so a caller who omits it gets only what the dispatcher
        /// treats as active engines.
        /// </summary>
        public List<MotorCredito> ConsultarMotoresCredito(bool pApenasAtivos = true)
        {
            DispatcherMotorCredito _dispatcherMotor = new DispatcherMotorCredito();

            return _dispatcherMotor.ConsultarMotoresCredito(pApenasAtivos);
        }

        public MotorCredito ConsultarMotorCredito(int pCodigoMotorAprovador)
        {
            DispatcherMotorCredito _dispatcherMotor = new DispatcherMotorCredito();

            return _dispatcherMotor.ConsultarMotorCredito(pCodigoMotorAprovador);
        }
    }
}
