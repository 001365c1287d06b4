/*
 * Filters the log rules read from Acesso down to those whose Endpoint is in a declared set, and
 * validates level changes before applying them. Endpoint matching ignores case throughout. The
 * first constructor binds the read and write delegates to a Desktop BoLogAPI, and the second takes
 * them as arguments. Alterar re-reads the rules through Consultar, so the allowed set reflects the
 * data at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Acesso.BLL;
using static IXTEREN.Acesso.DML.TiposAcesso;
using IXTEREN.Padrao.Interfaces;

namespace IXTEREN.Consig.BLL
{
    // Consulta e altera o nível das regras de log legadas.
    // A listagem é exatamente a interseção: o que a API declara como legada E o Acesso
    // possui cadastrada.
    // A alteração aceita somente as mesmas regras retornadas pela listagem.
    public sealed class BoParametrosLogLegados
    {
        /// <summary>
        /// Built once in the constructor, so later changes to the source sequence are not seen.
        /// </summary>
        private readonly HashSet<string> _declaradas;
        private readonly Func<IEnumerable<IRegraLogApi>> _consultar;
        private readonly Action<string, int> _alterar;

        public BoParametrosLogLegados(IEnumerable<IRegraLogApi> declaradas)
        {
            _declaradas = Chaves(declaradas);
            IXTEREN.Acesso.BLL.BoLogAPI vBo = new IXTEREN.Acesso.BLL.BoLogAPI(TipoProduto.Desktop);
            _consultar = vBo.ConsultarRegras;
            _alterar = vBo.AlterarNivelRegra;
        }

        public BoParametrosLogLegados(IEnumerable<IRegraLogApi> declaradas, Func<IEnumerable<IRegraLogApi>> consultar, Action<string, int> alterar)
        {
            _declaradas = Chaves(declaradas);
            _consultar = consultar ?? throw new ArgumentNullException(nameof(consultar));
            _alterar = alterar ?? throw new ArgumentNullException(nameof(alterar));
        }

        public List<IRegraLogApi> Consultar()
        {
            // If the delegate returns null, the null-conditional makes the whole chain null and ??
            // raises an InvalidOperationException instead of returning an empty list.
            return _consultar()?.Where(r => r != null && _declaradas.Contains(r.Endpoint))
                                .OrderBy(r => r.Endpoint, StringComparer.OrdinalIgnoreCase)
                                .ToList() ?? throw new InvalidOperationException("Não foi possível ler as regras no Acesso.");
        }

        public void Alterar(IEnumerable<IRegraLogApi> alteracoes)
        {
            if (alteracoes == null) throw new ArgumentNullException(nameof(alteracoes));
            var recebidas = alteracoes.ToList();
            var consultadas = Chaves(Consultar());
            var endpoints = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var item in recebidas)
            {
                // Every item is checked before any is applied, so one bad item leaves all rules
                // unchanged. A bad item is null, not in the current list, a repeated endpoint such
                // as "X" followed by "x", or a level outside 0 to 6.
                if (item == null || !consultadas.Contains(item.Endpoint) || !endpoints.Add(item.Endpoint) || item.Nivel < 0 || item.Nivel > 6)
                {
                    throw new InvalidOperationException("Alteração inválida: informe somente regras legadas do Consig já cadastradas no Acesso e níveis de 0 a 6.");
                }
            }
            foreach (var item in recebidas)
            {
                _alterar(item.Endpoint, item.Nivel);
            }
        }

        private static HashSet<string> Chaves(IEnumerable<IRegraLogApi> regras)
        {
            if (regras == null) throw new ArgumentNullException(nameof(regras));
            // Null items and blank endpoints are dropped, so they can never match.
            return new HashSet<string>(regras.Where(r => r != null && !string.IsNullOrWhiteSpace(r.Endpoint)).Select(r => r.Endpoint), StringComparer.OrdinalIgnoreCase);
        }
    }
}
