/*
 * Profession lookups and inclusion. IncluirProfissao takes the occupation nature as an int, while
 * ObterListaDeProfissao takes the NaturezaOcupacao enum.
 */
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Consig.Interfaces.Models;

namespace IXTEREN.Consig.DAL
{
    public interface IDispatcherProfissoes
    {
        IProfissoes ObterListaDeProfissao(NaturezaOcupacao pNaturezaOcupacao);
        IProfissao Consultar(int pIdProfissao);
        int IncluirProfissao(int pNaturezaOcupacao, string pDescricao, string pCodigo = "", string pIdExterno = "");
        IProfissao ConsultarPorIdExterno(string pIdExterno);
    }
}
