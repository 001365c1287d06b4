/*
 * Adds extension methods on the TiposConsig enums that answer membership questions: whether a
 * pipeline process allows client data changes, whether a process is linked to a given API
 * integration, and whether a proposal type counts as a refinancing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXTEREN.Clientes;
using IXTEREN.Clientes.Atributos;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.DML.Tipos
{
    public static class TiposConsigExtensions
    {
        public static bool PermiteAlteracaoDadosClientes(this ProcessoEsteira pProcesso)
        {
            // A new array is built on each call and scanned linearly. Any process not listed,
            // including an undefined cast value, returns false.
            return new[] {
                ProcessoEsteira.LanlaLorAguardaAprovacaoExterna,
                ProcessoEsteira.LanlaLorFormalizacao,
                ProcessoEsteira.QiSignFormalizacao,
                ProcessoEsteira.UnicoFormalizacao,
                ProcessoEsteira.HivePlaceFormalizacao
            }.Any(p => p == pProcesso);
        }

        /// <summary>
        /// Backs IsPropostaRefin. Plain Portabilidade and Transfer are absent, while Retencao and
        /// TransferEspecialPos are included.
        /// </summary>
        private static readonly List<TipoProposta> TipoPropostasRefin = new List<TipoProposta> {
            TipoProposta.Refinanciamento,
            TipoProposta.RefinPortabilidade,
            TipoProposta.RefinPortabilidadePos,
            TipoProposta.RefinTransfer,
            TipoProposta.RefinTransferPos,
            TipoProposta.TransferEspecialPos,
            TipoProposta.Retencao
        };

        public static bool IsIntegracaoAPI(this ProcessoEsteira pProcesso, IntegracaoAPI integracaoAPI)
        {
            // Looks up the enum field whose name matches the value and reads its
            // IntegracaoAPIVinculado attribute. For a value with no named field, such as a cast
            // integer, ToString gives digits, GetField returns null and the result is false.
            var atributo = pProcesso.GetType().GetField(pProcesso.ToString())?.GetCustomAttributes(typeof(IntegracaoAPIVinculadoAttribute), false).FirstOrDefault() as IntegracaoAPIVinculadoAttribute;
            return atributo?.Integracoes?.Contains(integracaoAPI) ?? false;
        }

        public static bool IsPropostaRefin(this TiposConsig.TipoProposta pTipoProposta) => TipoPropostasRefin.Contains(pTipoProposta);

        public static bool IsTipoProposta(this TiposConsig.TipoProposta pTipoProposta, TipoProposta pCompare) => pTipoProposta == pCompare;
    }
}
