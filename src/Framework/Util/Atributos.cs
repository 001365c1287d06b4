using System;
using System.Linq;

namespace IXTEREN.Util.Atributos
{
    /// <summary>A pipeline step that may be switched to batch processing.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PermiteAlterarProcessamentoEmLoteAttribute : Attribute
    {
    }

    /// <summary>A pipeline step that may send the flow back.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PermiteAlterarRetornoDeFluxoAttribute : Attribute
    {
    }

    /// <summary>Access code of a screen, the page it opens and the further pages it allows.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RotaRotinaAttribute : Attribute
    {
        public RotaRotinaAttribute(string pCodigo, string pPagina, params string[] pOutrasPaginas)
        {
            Codigo = pCodigo;
            Paginas = new[] { pPagina }.Concat(pOutrasPaginas).ToArray();
        }

        public string Codigo { get; }

        public string[] Paginas { get; }
    }
}
