using IXTEREN.Calculos.DML;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.Interfaces.Services
{
    /// <summary>
    /// QiTech FGTS steps (implemented by ConsigQiTechFgtsGateway): BaseToQiTechFGTSSimulacao
    /// builds the partial simulation that SimularPropostaFGTSTotal takes.
    /// </summary>
    public interface IQiTechFgtsGateway
    {
        bool ConsultarElegibilidadeTC(string cpf);

        QiTechFGTSSimulacaoParcial BaseToQiTechFGTSSimulacao(PropostaParcelas parcelasFgts, int quantidadeParcelas);

        Simulacao SimularPropostaFGTSTotal(QiTechFGTSSimulacaoParcial simulacao);
    }
}
