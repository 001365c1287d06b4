using IXTEREN.Consig.Services;

using IXTEREN.Acesso.DML;
using static IXTEREN.Acesso.DML.TiposAcesso;
using IXTEREN.Padrao.DTOs;
using IXTEREN.Padrao.Exceptions;

namespace IXTEREN.Consig.Mappers;

/// <summary>
/// Both directions fall back to code "0" and empty description instead of throwing.
/// </summary>
public static class OrigemMapper
{
    /// <summary>
    /// Mapeia um objeto Origem para seu DTO OrigemDTO, sem gerar erro caso algum dado não venha a ser preenchido.
    /// </summary>
    public static OrigemDTO ToDto(this Origem o)
    {
        // A null source still yields a DTO, so callers cannot tell it apart from a record with
        // code "0".
        if (o is null)
            // em vez de throw, devolve um DTO vazio
            return new OrigemDTO("0", string.Empty);

        return new OrigemDTO(
            o.Codigo ?? "0",
            o.Descricao ?? string.Empty
        );
    }

    /// <summary>
    /// Mapeia um objeto OrigemDTO para sua entidade Origem{Tipo}, sem gerar erro caso algum dado não venha a ser preenchido.
    /// </summary>
    public static Origem ToDomain(this OrigemDTO dto, TipoOrigem tipo)
    {
        // The given tipo is kept even when the DTO is null.
        if (dto is null)
            // sem throw, cria um Origem com valores vazios
            return new Origem("0", string.Empty, tipo);

        return new Origem(
            dto.Codigo ?? "0",
            dto.Descricao ?? string.Empty,
            tipo
        );
    }
}
