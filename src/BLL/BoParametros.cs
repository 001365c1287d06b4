/*
 * Pass-through business layer for system parameters; each method uses its own
 * DispatcherParametros.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using System.Collections.Generic;

namespace IXTEREN.Consig.BLL
{
    public class BoParametros
    {
        /// <summary>
        /// ConsultarParametros and ConsultarParametrosGerais call separate dispatcher methods,
        /// though both return a Parametros object.
        /// </summary>
        public Parametros ConsultarParametros()
        {
            DispatcherParametros _dispatchParametros = new DispatcherParametros();

            return _dispatchParametros.ConsultarParametros();
        }

        public Parametros ConsultarParametrosGerais()
        {
            DispatcherParametros _dispatchParametros = new DispatcherParametros();

            return _dispatchParametros.ConsultarParametrosGerais();
        }

        /// <summary>
        /// General parameters are updated from a list of ParametroRiscoMaximo, while
        /// AtualizarParametrosTI takes a whole Parametros object.
        /// </summary>
        public void AtualizarParametrosGerais(List<ParametroRiscoMaximo> pParametros)
        {
            DispatcherParametros _dispatchParametros = new DispatcherParametros();

            _dispatchParametros.AtualizarParametrosGerais(pParametros);
        }

        public void AtualizarParametrosTI(Parametros pParametros)
        {
            DispatcherParametros _dispatchParametros = new DispatcherParametros();

            _dispatchParametros.AtualizarParametrosTI(pParametros);
        }
    }
}
