using System;

namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// FGTS full-withdrawal simulation through the web service (implemented by ConsigFgtsWsGateway).
    /// </summary>
    public interface IFgtsWsGateway
    {
        DML.FgtsWsSimulacaoResultado SimularPropostaWsFgts(string cpf, DateTime dataNascimento, string codigoTabela, int codigoProduto, int quantidadeParcelas);
    }
}
