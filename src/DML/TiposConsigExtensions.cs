/*
 * Extension methods on ProcessoEsteira: one tests membership in a fixed set of stages, the other
 * reads the IntegracaoAPIVinculado attribute on the enum member.
 */
using IXTEREN.Clientes;
using System.Linq;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.DML
{
    public static class TiposConsigExtensions
    {
        public static bool PermiteAlteracaoDadosClientes(this ProcessoEsteira pProcesso)
        {
            // Only these five stages return true; every other value returns false.
            return new[]
            {
                ProcessoEsteira.LanlaLorAguardaAprovacaoExterna,
                ProcessoEsteira.LanlaLorFormalizacao,
                ProcessoEsteira.QiSignFormalizacao,
                ProcessoEsteira.UnicoFormalizacao,
                ProcessoEsteira.HivePlaceFormalizacao
            }.Any(p => p == pProcesso);
        }

        public static bool IsIntegracaoAPI(this ProcessoEsteira pProcesso, IntegracaoAPI integracaoAPI)
        {
            // An undefined value's ToString gives a number, so GetField finds no field and returns
            // null.
            var atributo = pProcesso.GetType().GetField(pProcesso.ToString())?
                .GetCustomAttributes(typeof(IntegracaoAPIVinculado), false).FirstOrDefault() as IntegracaoAPIVinculado;

            // Comparing to true turns a missing attribute into false.
            return atributo?.Integracoes.Contains(integracaoAPI) == true;
        }
    }
}
