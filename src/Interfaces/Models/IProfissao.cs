/*
 * Declares empty marker interfaces for an occupation and an occupation list.
 */
using System.Collections.Generic;

namespace IXTEREN.Consig.Interfaces
{
}

namespace IXTEREN.Consig.Interfaces.Models
{
    public interface IProfissao
    {
    }

    public interface IProfissoes : IList<IProfissao>
    {
    }
}
