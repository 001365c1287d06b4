using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// Occupation registration (implemented explicitly by BLL.BoProfissao).
    /// </summary>
    public interface IProfissaoService
    {
        /// <summary>
        /// Returns the id of the new occupation (the procedure's output parameter).
        /// </summary>
        int IncluirProfissao(TiposConsig.NaturezaOcupacao pNaturezaOcupacao, string pDescricao, string pCodigo, string pIdExterno);
    }
}
