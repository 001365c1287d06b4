using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using System.Data;

namespace IXTEREN.Consig.BLL
{
    public class BoUtil
    {
        public Profissoes ObterListaDeProfissao(TiposConsig.NaturezaOcupacao pNaturezaOcupacao)
        {
            DispatcherUtil lUtil = new DispatcherUtil();
            return lUtil.ObterListaDeProfissao(pNaturezaOcupacao);
        }

        /// <summary>
        /// Executar comando de consulta e conexão com um DataSet de resualtado 
        /// </summary>
        public DataSet ObterRegistros(string pChave, string pSQL)
        {
            DispatcherUtil lUtil = new DispatcherUtil();
            return lUtil.ObterRegistros(pChave, pSQL);
        }
    }
}
