/*
 * Pairs a code with its description. The constructor sets both, and the setters stay public.
 */
namespace IXTEREN.Padrao.DTOs
{
    public class OrigemDTO
    {
        public OrigemDTO(string pCodigo, string pDescricao)
        {
            Codigo = pCodigo;
            Descricao = pDescricao;
        }

        public string Codigo { get; set; }

        public string Descricao { get; set; }
    }
}
