/*
 * Builds a dashboard for a user login and reference date by forwarding both values to
 * DispatcherDashboard.
 */
using System;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Globais;

namespace IXTEREN.Consig.BLL
{
    public class BoDashboard
    {
        public DashBoard ObterDashBoard(string pLoginUsuario, DateTime pDataReferencia)
        {
            DispatcherDashboard DAL = new DispatcherDashboard();
            return DAL.ObterDashBoard(pLoginUsuario, pDataReferencia);
        }
    }
}
