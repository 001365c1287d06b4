/*
 * Includes the log rules missing from the target base and checks them on reread. Synchronize runs
 * SynchronizeCore inside a serializable transaction scope, passing it the BoLogAPI rule query and
 * an include that runs a stored procedure. The scope is completed only if the core does not throw.
 * Rules already in the target are never updated or removed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using NLog;

namespace IXTEREN.Consig.BLL
{
	internal static class SincronizadorRegrasLogLegadas
	{
		private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

		internal static void Synchronize(IEnumerable<IXTEREN.Padrao.Interfaces.IRegraLogApi> descobertas, IEnumerable<IXTEREN.Padrao.Interfaces.IRegraLogApi> origem)
		{
			var bo = new IXTEREN.Acesso.BLL.BoLogAPI(IXTEREN.Acesso.DML.TiposAcesso.TipoProduto.BACKOFFICECONSIG);
			int incluidas;
			using (var scope = new TransactionScope(
				TransactionScopeOption.Required,
				new TransactionOptions { IsolationLevel = IsolationLevel.Serializable, Timeout = TransactionManager.DefaultTimeout }))
			{
				incluidas = SynchronizeCore(descobertas, origem, bo.ConsultarRegras, r => IXTEREN.Dados.FactoryDados.CreateDALDados("BPOACECONSIG")
					.ExecuteCmd("IXTEREN_SP_PARAMETROS_LOG_INCLUIR_V2", new object[] { r.Nivel, r.Endpoint }));
				scope.Complete();
			}
			_logger.Info("Regras legadas validadas na base do Acesso. Origem={Origem}; Destino={Destino}; Incluidas={Incluidas}. Níveis existentes e regras de outros produtores preservados.", "BPOCONSIG", "BPOACECONSIG", incluidas);
		}

		internal static int SynchronizeCore(IEnumerable<IXTEREN.Padrao.Interfaces.IRegraLogApi> descobertas, IEnumerable<IXTEREN.Padrao.Interfaces.IRegraLogApi> origem, System.Func<IEnumerable<IXTEREN.Padrao.Interfaces.IRegraLogApi>> consultarDestino, System.Action<IXTEREN.Padrao.Interfaces.IRegraLogApi> incluir)
		{
			var desejadas = Normalize(descobertas);
			var antigas = Normalize(origem);
			var existentes = Normalize(consultarDestino());
			// Only existence is compared, so an endpoint already in the target keeps its level,
			// and a new one takes the origin level over the discovered one. Example: discovered
			// a:2 and b:3, origin b:5 and target a:1 give one pending rule, b at level 5.
			var pendentes = desejadas.Values
				.Where(r => !existentes.ContainsKey(r.Endpoint))
				.Select(r => (IXTEREN.Padrao.Interfaces.IRegraLogApi)new IXTEREN.Padrao.Log.RegraLogApi { Endpoint = r.Endpoint, Nivel = antigas.TryGetValue(r.Endpoint, out var a) ? a.Nivel : r.Nivel })
				.ToList();
			foreach (var regra in pendentes)
				incluir(regra);
			var releitura = Normalize(consultarDestino());
			// Both kept and newly included rules must reappear with the expected level, so an
			// include that did not persist, or a level changed in the meantime, throws and the
			// scope is never completed.
			foreach (var regra in existentes.Values.Concat(pendentes))
				if (!releitura.TryGetValue(regra.Endpoint, out var atual) || atual.Nivel != regra.Nivel)
					throw new System.InvalidOperationException("Divergência na releitura das regras legadas no Acesso: " + regra.Endpoint);
			return pendentes.Count;
		}

		private static Dictionary<string, IXTEREN.Padrao.Interfaces.IRegraLogApi> Normalize(IEnumerable<IXTEREN.Padrao.Interfaces.IRegraLogApi> regras)
		{
			if (regras is null)
				throw new System.InvalidOperationException("A consulta de regras retornou resultado nulo; provisionamento cancelado.");
			var dicionario = new Dictionary<string, IXTEREN.Padrao.Interfaces.IRegraLogApi>(System.StringComparer.OrdinalIgnoreCase);
			foreach (var regra in regras)
			{
				// All three sets are normalized before any include, so a null rule, a blank
				// endpoint, an endpoint over 100 characters or a level outside 0 to 6 stops the
				// run before anything is written.
				if (regra is null || string.IsNullOrWhiteSpace(regra.Endpoint) || regra.Endpoint.Length > 100 || regra.Nivel < 0 || regra.Nivel > 6)
					throw new System.InvalidOperationException("Regra legada inválida; provisionamento cancelado antes das inclusões.");
				// Endpoints that differ only in case and share a level merge into one entry;
				// different levels throw.
				if (dicionario.TryGetValue(regra.Endpoint, out var existente) && existente.Nivel != regra.Nivel)
					throw new System.InvalidOperationException("Níveis conflitantes para a regra " + regra.Endpoint);
				dicionario[regra.Endpoint] = regra;
			}
			return dicionario;
		}
	}
}
