using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Consig.BLL
{
	/// <summary>
	/// Tradução pura entre o registro volumoso da Esteira (<see cref="IXTEREN.Consig.DML.AtividadeEsteira"/>) e o
	/// modelo leve do arquivo de intercâmbio (<see cref="IXTEREN.Padrao.Modelos.Esteira.EsteiraAtividadeArquivo"/>).
	///
	/// <para>É inteiramente estático e sem dependência de banco, do ambiente de execução ou de threads.</para>
	/// </summary>
	public static class EsteiraArquivoConversor
	{
		/// <summary>Limites de tamanho do registro físico <c>IXTEREN_esteiraatividade</c>.</summary>
		public const int TAMANHO_DESCRICAO = 30;
		/// <summary>
		/// Situation codes are cut to 3 characters on import; a longer code in the file is silently
		/// shortened, not rejected.
		/// </summary>
		public const int TAMANHO_SITUACAO = 3;
		public const int TAMANHO_HORA_MAXIMA = 5;
		/// <summary>
		/// Script text beyond 500 characters is dropped on import after trimming.
		/// </summary>
		public const int TAMANHO_SCRIPT = 500;
		/// <summary>
		/// Applies to the whole ';'-joined pending list, so a long list can be cut in the middle of
		/// a number.
		/// </summary>
		public const int TAMANHO_DESTINO_PENDENCIA = 40;

		/// <summary>Faixa de fase aceita. A importação rejeita a atividade fora dela antes de gravar.</summary>
		public const int FASE_MINIMA = 1;
		public const int FASE_MAXIMA = 9;

		/// <summary>Hora limite da atividade. Uma hora limite <b>vazia</b> vira o padrão <c>"23:59"</c>.</summary>
		public const string HORA_MAXIMA_PADRAO = "23:59";

		/// <summary>
		/// Monta o arquivo de intercâmbio a partir de um registro completo da Esteira.
		/// As atividades são emitidas em ordem crescente de número.
		/// </summary>
		public static IXTEREN.Padrao.Modelos.Esteira.EsteiraModeloArquivo MontarArquivo(
			IXTEREN.Consig.DML.Esteira pEsteira,
			IXTEREN.Consig.DML.AtividadesEsteira pAtividades,
			DateTime pGeradoEmUtc,
			string pProduto,
			string pAmbienteOrigem)
		{
			// The activity list may be null and yields an empty activity list, but the flow itself
			// is required.
			if (pEsteira == null)
				throw new ArgumentNullException("pEsteira");

			var vModelo = new IXTEREN.Padrao.Modelos.Esteira.EsteiraModelo
			{
				CodigoOrigem = pEsteira.CodigoEsteira,
				Nome = pEsteira.NomeEsteira,
				Atividades = new List<IXTEREN.Padrao.Modelos.Esteira.EsteiraAtividadeArquivo>()
			};

			if (pAtividades != null)
			{
				// Sorting here makes the export order independent of the order the aggregate was
				// loaded in.
				foreach (IXTEREN.Consig.DML.AtividadeEsteira vAtividade in
					pAtividades.OrderBy(a => a.NumeroAtividade))
				{
					vModelo.Atividades.Add(MontarAtividade(vAtividade));
				}
			}

			return new IXTEREN.Padrao.Modelos.Esteira.EsteiraModeloArquivo
			{
				Produto = pProduto,
				GeradoEm = pGeradoEmUtc,
				AmbienteOrigem = pAmbienteOrigem,
				Modelo = vModelo
			};
		}

		/// <summary>
		/// Traduz uma atividade do formato de colunas para o formato nomeado do arquivo. Destinos simples
		/// viram texto, a pendência é normalizada e a hora limite vazia recebe o padrão.
		/// </summary>
		public static IXTEREN.Padrao.Modelos.Esteira.EsteiraAtividadeArquivo MontarAtividade(IXTEREN.Consig.DML.AtividadeEsteira pAtividade)
		{
			if (pAtividade == null)
				throw new ArgumentNullException("pAtividade");

			return new IXTEREN.Padrao.Modelos.Esteira.EsteiraAtividadeArquivo
			{
				NumeroAtividade = pAtividade.NumeroAtividade,
				Descricao = pAtividade.DescricaoAtividade,
				DescricaoExterna = pAtividade.DescricaoVisualizacaoExterna,
				OcultaUsuarioExterno = pAtividade.OcultaUsuarioExterno,
				Fase = pAtividade.NumeroFase,
				Processo = IXTEREN.Consig.DML.TiposConsig.ConverterProcessoEsteira(pAtividade.ProcessoEsteira),
				Acao = ConverterAcao(pAtividade.AcaoProcessoEsteira),
				SituacaoApr = pAtividade.SituacaoAPR,
				AtividadeApr = ConverterDestinoSimples(pAtividade.AtividadeAPR),
				AtividadeAprf = ConverterDestinoSimples(pAtividade.AtividadeAPRF),
				SituacaoPen = pAtividade.SituacaoPEN,
				AtividadePen = NormalizarDestinoPendencia(pAtividade.AtividadePEN),
				AcaoPen = ConverterAcao(pAtividade.AcaoPenProcessoEsteira),
				SituacaoRep = pAtividade.SituacaoREP,
				AtividadeRep = ConverterDestinoSimples(pAtividade.AtividadeREP),
				AcaoRep = ConverterAcao(pAtividade.AcaoRepProcessoEsteira),
				ValidaFase = pAtividade.ValidaFase,
				ValidaAlcada = pAtividade.ValidaAlcada,
				PermiteAprovacaoConsecutiva = pAtividade.PermiteAprovacaoConsecutiva,
				PermiteRetornoFluxo = pAtividade.PermiteRetornoFluxo,
				PermiteProcessamentoEmLote = pAtividade.PermiteProcessamentoEmLote,
				HoraMaximaAprovacao = string.IsNullOrWhiteSpace(pAtividade.HoraMaximaAprovacao) ? HORA_MAXIMA_PADRAO : pAtividade.HoraMaximaAprovacao,
				ScriptAprovacao = pAtividade.ScriptAprovacao
			};
		}

		/// <summary>
		/// Saneia os processos do arquivo contra os processos realmente registrados nesta base. Processo ausente
		/// é omitido e a atividade fica sem processo; vazio ou "NAODEFINIDO" viram a mesma coisa
		/// (nenhum processo). Retorna os processos distintos omitidos.
		/// </summary>
		public static IList<string> SanearProcessos(IXTEREN.Padrao.Modelos.Esteira.EsteiraModelo pModelo, ICollection<string> pProcessosDisponiveis)
		{
			var vOmitidos = new List<string>();
			if (pModelo == null || pModelo.Atividades == null)
				return vOmitidos;

			// Case-insensitive, so "abc" in the file matches "ABC" registered in the target; a
			// null collection treats every process as unknown.
			var vConhecidos = new HashSet<string>(pProcessosDisponiveis ?? new List<string>(), StringComparer.OrdinalIgnoreCase);

			foreach (IXTEREN.Padrao.Modelos.Esteira.EsteiraAtividadeArquivo vAtividade in pModelo.Atividades)
			{
				string vProcesso = Normalizar(vAtividade.Processo);

				// Blank and NAODEFINIDO are cleared without being counted as omitted.
				if (EhProcessoEmBranco(vProcesso))
				{
					vAtividade.Processo = null;
					continue;
				}

				// Unknown processes are cleared in place, so the model passed in is changed by
				// this call.
				if (!vConhecidos.Contains(vProcesso))
				{
					vAtividade.Processo = null;
					// Deduplica para o contador refletir processos DISTINTOS omitidos, e não o número de
					// atividades que mencionam o mesmo processo ausente.
					if (!vOmitidos.Contains(vProcesso))
						vOmitidos.Add(vProcesso);
				}
			}

			return vOmitidos;
		}

		/// <summary>Processo vazio ou de valor "NAODEFINIDO" equivale a atividade sem processo vinculado.</summary>
		public static bool EhProcessoEmBranco(string pProcesso)
		{
			string vProcesso = Normalizar(pProcesso);
			// Comparison ignores case, so "naodefinido" is also treated as no process.
			return vProcesso.Length == 0 || string.Equals(vProcesso, IXTEREN.Consig.DML.TiposConsig.ProcessoEsteira.NaoDefinido.ToString(), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Monta o agregado volumoso a partir do modelo do arquivo, truncando cada valor ao tamanho físico da
		/// coluna. Destinos não numéricos viram zero.
		/// Levanta <see cref="IXTEREN.Padrao.Exceptions.MsgErroException"/> para fase fora da faixa aceita.
		/// </summary>
		public static IXTEREN.Consig.DML.AtividadesEsteira MontarAtividades(IEnumerable<IXTEREN.Padrao.Modelos.Esteira.EsteiraAtividadeArquivo> pAtividades)
		{
			var vAtividades = new IXTEREN.Consig.DML.AtividadesEsteira();
			if (pAtividades == null)
				return vAtividades;

			foreach (IXTEREN.Padrao.Modelos.Esteira.EsteiraAtividadeArquivo vAtividade in pAtividades)
			{
				// Fase fora da faixa aceita é rejeitada antes de gravar.
				if (vAtividade.Fase < FASE_MINIMA || vAtividade.Fase > FASE_MAXIMA)
					throw new IXTEREN.Padrao.Exceptions.MsgErroException(
						"A atividade {0} está com a fase '{1}' inválida. Informe uma fase entre {2} e {3}.",
						vAtividade.NumeroAtividade,
						vAtividade.Fase,
						FASE_MINIMA,
						FASE_MAXIMA);

				vAtividades.Add(new IXTEREN.Consig.DML.AtividadeEsteira
				{
					NumeroAtividade = vAtividade.NumeroAtividade,
					DescricaoAtividade = Truncar(vAtividade.Descricao, TAMANHO_DESCRICAO),
					DescricaoVisualizacaoExterna = Truncar(vAtividade.DescricaoExterna, TAMANHO_DESCRICAO),
					OcultaUsuarioExterno = vAtividade.OcultaUsuarioExterno,
					NumeroFase = vAtividade.Fase,
					ProcessoEsteira = IXTEREN.Consig.DML.TiposConsig.ConverterProcessoEsteira(vAtividade.Processo),
					AcaoProcessoEsteira = ConverterAcao(vAtividade.Acao),
					SituacaoAPR = Truncar(vAtividade.SituacaoApr, TAMANHO_SITUACAO),
					AtividadeAPR = ConverterDestino(vAtividade.AtividadeApr, "aprovação", vAtividade.NumeroAtividade),
					AtividadeAPRF = ConverterDestino(vAtividade.AtividadeAprf, "aprovação não finalizada", vAtividade.NumeroAtividade),
					SituacaoPEN = Truncar(vAtividade.SituacaoPen, TAMANHO_SITUACAO),
					AtividadePEN = NormalizarDestinoPendencia(vAtividade.AtividadePen),
					AcaoPenProcessoEsteira = ConverterAcao(vAtividade.AcaoPen),
					SituacaoREP = Truncar(vAtividade.SituacaoRep, TAMANHO_SITUACAO),
					AtividadeREP = ConverterDestino(vAtividade.AtividadeRep, "reprovação", vAtividade.NumeroAtividade),
					AcaoRepProcessoEsteira = ConverterAcao(vAtividade.AcaoRep),
					ValidaFase = vAtividade.ValidaFase,
					ValidaAlcada = vAtividade.ValidaAlcada,
					PermiteAprovacaoConsecutiva = vAtividade.PermiteAprovacaoConsecutiva,
					PermiteRetornoFluxo = vAtividade.PermiteRetornoFluxo,
					PermiteProcessamentoEmLote = vAtividade.PermiteProcessamentoEmLote,
					HoraMaximaAprovacao = string.IsNullOrWhiteSpace(vAtividade.HoraMaximaAprovacao) ? HORA_MAXIMA_PADRAO : Truncar(vAtividade.HoraMaximaAprovacao, TAMANHO_HORA_MAXIMA),
					ScriptAprovacao = Truncar(vAtividade.ScriptAprovacao, TAMANHO_SCRIPT)
				});
			}

			return vAtividades;
		}

		/// <summary>
		/// Destinos de APR/APRF/REP são numéricos: número de atividade ou <c>0</c> para encerrar o fluxo.
		/// Inválido, vazio ou zero viram <c>0</c>; mais de um destino gera
		/// <see cref="IXTEREN.Padrao.Exceptions.MsgErroException"/> apontando qual atividade/transição precisa ser
		/// corrigida.
		/// </summary>
		public static int ConverterDestino(string pDestino, string pTransicao, int pNumeroAtividade)
		{
			// Counts distinct targets, so "5;5" is one target and is accepted, while "5;7" is
			// rejected.
			if (ContarDestinos(pDestino) > 1)
				throw new IXTEREN.Padrao.Exceptions.MsgErroException(
					"A atividade {0} possui mais de um destino na transição de '{1}' ('{2}'), o que não é suportado nesta base. Ajuste o arquivo para um único destino.",
					pNumeroAtividade,
					pTransicao,
					pDestino);

			// Reuses the pending normalisation to drop blanks, zeros and non-numbers before
			// parsing; "0;7" becomes "7".
			string vDestino = NormalizarDestinoPendencia(pDestino);
			if (vDestino == "0")
				return 0;

			int vNumero;
			// A non-numeric value that survived normalisation still falls back to 0, which means
			// end of flow.
			return int.TryParse(vDestino, out vNumero) ? vNumero : 0;
		}

		/// <summary>Destino numérico em texto; zero ou negativo vira <c>"0"</c>.</summary>
		public static string ConverterDestinoSimples(int pDestino)
		{
			// Negative values are exported as "0", so they read back as end of flow rather than
			// their original value.
			return pDestino <= 0 ? "0" : Convert.ToString(pDestino);
		}

		/// <summary>
		/// Normaliza a lista de atividades de pendência: aceita ';' como separador e descarta vazios, '0',
		/// não numéricos e duplicados (preservando a ordem). Sem atividades válidas → <c>"0"</c> (sem pendência).
		/// A saída é truncada ao tamanho da coluna.
		/// </summary>
		public static string NormalizarDestinoPendencia(string pDestino)
		{
			var vValidos = new List<string>();
			foreach (string vItem in (pDestino ?? string.Empty).Split(';'))
			{
				string vNormalizado = vItem.Trim();
				int vNumero;
				// Numbers are compared as trimmed text, so "07" and "7" both stay as separate
				// entries.
				if (vNormalizado.Length == 0 || vNormalizado == "0" || !int.TryParse(vNormalizado, out vNumero))
					continue;
				if (!vValidos.Contains(vNormalizado))
					vValidos.Add(vNormalizado);
			}

			if (vValidos.Count == 0)
				return "0";

			return Truncar(string.Join(";", vValidos), TAMANHO_DESTINO_PENDENCIA);
		}

		/// <summary>Quantidade de destinos distintos informados, ignorando vazios e '0'.</summary>
		public static int ContarDestinos(string pDestino)
		{
			// Unlike the pending normalisation, non-numeric items are counted here, so "x;5"
			// counts as two targets.
			return (pDestino ?? string.Empty).Split(';')
				.Select(item => item.Trim())
				.Where(item => item.Length > 0 && item != "0")
				.Distinct()
				.Count();
		}

		public static string Truncar(string pTexto, int pTamanho)
		{
			// Null or empty becomes an empty string, never null. Trimming happens before the
			// length check, so surrounding spaces do not use up the limit.
			if (string.IsNullOrEmpty(pTexto))
				return string.Empty;
			string vTexto = pTexto.Trim();
			return vTexto.Length > pTamanho ? vTexto.Substring(0, pTamanho) : vTexto;
		}

		public static IXTEREN.Padrao.Tipos.TipoAcaoProcessoEsteira ConverterAcao(string pCodigo)
		{
			if (string.IsNullOrWhiteSpace(pCodigo))
				return IXTEREN.Padrao.Tipos.TipoAcaoProcessoEsteira.Nenhuma;

			try
			{
				// Any code that does not map to an action, including an exception from the lookup,
				// becomes Nenhuma instead of failing the import.
				return pCodigo.Trim().GetEnumValueFromDefaultValue<IXTEREN.Padrao.Tipos.TipoAcaoProcessoEsteira>();
			}
			catch
			{
				return IXTEREN.Padrao.Tipos.TipoAcaoProcessoEsteira.Nenhuma;
			}
		}

		private static string ConverterAcao(IXTEREN.Padrao.Tipos.TipoAcaoProcessoEsteira pAcao)
		{
			return pAcao.ToDefaultValue();
		}

		private static string Normalizar(string pTexto)
		{
			return (pTexto ?? string.Empty).Trim();
		}
	}
}
