/*
 * Processing status numbered from 1, so the default value 0 names no member.
 */
namespace IXTEREN.Consig.DML
{
    public enum StatusProcessamento
    {
        EmProcessamento = 1,
        Concluido = 2,
        ConcluidoComErro = 3
    }
}
