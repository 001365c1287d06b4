/*
 * Request kinds numbered from 1; the default value 0 matches no named member.
 */
namespace IXTEREN.Consig.DML
{
    public enum TipoRequisicao
    {
        ConsultaMargem = 1,
        ReservaMargem = 2,
        CancelarConsignacao = 3,
        ManutencaoContrato = 4
    }
}
