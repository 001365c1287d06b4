namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// Decides whether the TC fee is charged for a CPF (implemented by ConsigLanlaLorSimulacaoGateway).
    /// </summary>
    public interface ILanlaLorSimulacaoGateway
    {
        bool DefineConsultaCobrancaTC(string cpf);
    }
}
