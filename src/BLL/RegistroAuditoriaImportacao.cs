using System.Collections.Generic;
using System.Linq;

namespace IXTEREN.Consig.BLL
{
	/// <summary>
	/// Registro da auditoria da importação. Produz o texto de UMA linha de log, com os campos no formato
	/// <c>chave=valor</c> separados por "; ".
	///
	/// Quando a linha completa não cabe em <see cref="TAMANHO_MAXIMO"/>, tamanho, origem e contagem de
	/// omitidos são descartados e o texto restante é truncado.
	/// </summary>
	public class RegistroAuditoriaImportacao
	{
		public const int TAMANHO_MAXIMO = 300;

		public const string ACAO = "ImportacaoEsteira";

		public const string RESULTADO_OK = "OK";
		public const string RESULTADO_AVISO = "AVISO";
		public const string RESULTADO_ERRO = "ERRO";

		public const string MODO_NOVO = "NOVO";
		public const string MODO_SOBRESCRITA = "SOBRESCRITA";

		/// <summary>Produto ao qual o registro pertence.</summary>
		public string Produto { get; set; } = "CONSIG";

		/// <summary>
		/// Starts as ERRO so an entry logged without a successful Preencher reports failure.
		/// </summary>
		public string Resultado { get; set; } = RESULTADO_ERRO;

		/// <summary>Nome do arquivo selecionado, exatamente como chegou.</summary>
		public string NomeArquivo { get; set; }

		public long TamanhoArquivo { get; set; }

		/// <summary>Versão lida do conteúdo; vazia quando o arquivo não foi interpretado.</summary>
		public int? Versao { get; set; }

		/// <summary>Identificador da esteira presente no conteúdo.</summary>
		public int? CodigoOrigem { get; set; }

		/// <summary>Código da esteira gravada.</summary>
		public int CodigoDestino { get; set; }

		/// <summary><see cref="MODO_NOVO"/>, <see cref="MODO_SOBRESCRITA"/> ou vazio.</summary>
		public string Modo { get; set; }

		public string Nome { get; set; }

		public int? QuantidadeAtividades { get; set; }

		public int? ProcessosOmitidos { get; set; }

		public string Erro { get; set; }

		public string Montar()
		{
			string vLinha = MontarCompleta(true);
			// Example: a 320-character full line is rebuilt without tamanho, origem and omitidos,
			// then cut to 300 if still too long.
			if (vLinha.Length <= TAMANHO_MAXIMO)
				return vLinha;

			// Descarta tamanho, origem e contagem de omitidos; mantém o nome do arquivo e o destino.
			return IXTEREN.Padrao.Servicos.Esteira.EsteiraImportExportService.Truncar(MontarCompleta(false), TAMANHO_MAXIMO);
		}

		public RegistroAuditoriaImportacao Preencher(
			string pNomeArquivo,
			long pTamanhoArquivo,
			int? pCodigoOrigem,
			IXTEREN.Consig.DML.ResultadoImportacaoEsteira pResultado)
		{
			// A null result leaves every field untouched, including the default ERRO result.
			if (pResultado == null)
				return this;

			this.NomeArquivo = pNomeArquivo;
			this.TamanhoArquivo = pTamanhoArquivo;
			this.CodigoOrigem = pCodigoOrigem;
			this.CodigoDestino = pResultado.CodigoEsteira;
			this.Modo = ModoDe(pResultado.Modo);
			this.Nome = pResultado.Nome;
			this.QuantidadeAtividades = pResultado.QuantidadeAtividades;
			// A null omitted list counts as zero, so the entry always carries omitidos when
			// filled.
			this.ProcessosOmitidos = pResultado.ProcessosOmitidos?.Count ?? 0;
			// Any omitted process downgrades the result to AVISO even though the import was saved.
			this.Resultado = (this.ProcessosOmitidos > 0) ? RESULTADO_AVISO : RESULTADO_OK;
			return this;
		}

		public static string ModoDe(IXTEREN.Consig.DML.ModoImportacaoEsteira pModo)
		{
			return pModo == IXTEREN.Consig.DML.ModoImportacaoEsteira.Sobrescrever ? MODO_SOBRESCRITA : MODO_NOVO;
		}

		private string MontarCompleta(bool incluirDescartaveis)
		{
			var vPartes = new List<string>
			{
				"acao=" + ACAO,
				"resultado=" + Resultado,
				"arquivo=" + NomeArquivo
			};

			// A zero size is left out even in the full line.
			if (incluirDescartaveis && TamanhoArquivo > 0L)
				vPartes.Add("tamanho=" + TamanhoArquivo);

			if (Versao != null)
				vPartes.Add("versao=" + Versao.Value);

			if (incluirDescartaveis && CodigoOrigem != null)
				vPartes.Add("origem=" + CodigoOrigem.Value);

			vPartes.Add("destino=" + CodigoDestino);

			if (!string.IsNullOrWhiteSpace(Modo))
				vPartes.Add("modo=" + Modo);

			if (!string.IsNullOrWhiteSpace(Nome))
				vPartes.Add("nome=" + Nome);

			if (QuantidadeAtividades != null)
				vPartes.Add("atividades=" + QuantidadeAtividades.Value);

			if (incluirDescartaveis && ProcessosOmitidos != null)
				vPartes.Add("omitidos=" + ProcessosOmitidos.Value);

			// The error text comes last, so it is the first part lost when the line is truncated.
			if (!string.IsNullOrWhiteSpace(Erro))
				vPartes.Add("erro=" + Erro);

			return string.Join("; ", vPartes);
		}
	}
}
