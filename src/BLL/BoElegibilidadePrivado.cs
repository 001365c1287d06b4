using System;
using System.Collections.Generic;
using System.Globalization;
using IXTEREN.Calculos;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Concentra as regras de elegibilidade e prazo do fluxo de consignado privado,
    /// alinhando o 3.0 com as regras legadas do 2.0.
    /// </summary>
    public sealed class BoElegibilidadePrivado
    {
        public const string MensagemSemPrazoElegivel = "Analise de Credito: Tempo Minimo na Empresa";
        public const string MensagemCriticaRangeIdade = "cliente fora do range de idade";
        public const string MensagemCriticaAtividadeEconomicaEmpresa = "Analise de Credito: Atividade Economica da Empresa";
        public const string MensagemCriticaTempoMinimoAtividadeEmpresa = "Analise de Credito: Tempo Minimo de Atividade Empresa";
        public const string MensagemCriticaTempoMinimoEmpresa = "Analise de Credito: Tempo Minimo na Empresa";
        private const double LimitePrazo12 = 99999.00;
        private const double LimitePrazo24 = 99999.00;
        private const double LimitePrazo36 = 99999.00;
        private const int MesesMinimosPrazo12 = 6;
        private const int MesesMaximosPrazo12 = 11;
        private const int MesesMinimosPrazo24 = 12;
        private const int MesesMaximosPrazo24 = 17;
        private const int MesesMinimosPrazo36 = 18;

        /// <summary>Filtra os prazos usando o mesmo cálculo de meses do legado para a data de admissão.</summary>
        public TabelasFinanciamento FiltrarPrazosPorAdmissao(TabelasFinanciamento tabelasFinanciamento, DateTime? dataAdmissao)
        {
            // A null table gives an empty table. Any table that is not null is filtered in place
            // and the same instance is returned.
            if (tabelasFinanciamento == null)
                return new TabelasFinanciamento();

            // With no admission date, all terms stay. ObterLimitesMargemPorPrazo, by contrast,
            // gives no limits for a missing date.
            if (!dataAdmissao.HasValue)
                return tabelasFinanciamento;

            var limites = ObterLimitesMargemPorPrazo(dataAdmissao);
            if (limites.Count == 0)
            {
                tabelasFinanciamento.Clear();
                return tabelasFinanciamento;
            }

            // Only terms of 12, 24 and 36 can remain. Any other term, such as 48, is always
            // removed.
            tabelasFinanciamento.RemoveAll(t => !limites.ContainsKey(t.Prazo));

            return tabelasFinanciamento;
        }

        /// <summary>Retorna os limites de margem por prazo conforme a regra do legado.</summary>
        public Dictionary<int, double> ObterLimitesMargemPorPrazo(DateTime? dataAdmissao)
        {
            var limites = new Dictionary<int, double>();

            if (!dataAdmissao.HasValue)
                return limites;

            // Months are counted from the admission date up to today, so the result changes from
            // day to day.
            int mesesCasa = ObterQuantidadeMesesAdmissao(dataAdmissao.Value);

            // Abaixo de 6 meses não libera nenhum prazo
            if (mesesCasa < MesesMinimosPrazo12)
                return limites;

            // [6, 11] meses → prazo 12
            if (mesesCasa >= MesesMinimosPrazo12 && mesesCasa <= MesesMaximosPrazo12)
            {
                limites[12] = LimitePrazo12;
                return limites;
            }

            // [12, 17] meses → prazos 12 e 24
            if (mesesCasa >= MesesMinimosPrazo24 && mesesCasa <= MesesMaximosPrazo24)
            {
                limites[12] = LimitePrazo12;
                limites[24] = LimitePrazo24;
                return limites;
            }

            // >= 18 meses → prazos 12, 24 e 36
            if (mesesCasa >= MesesMinimosPrazo36)
            {
                limites[12] = LimitePrazo12;
                limites[24] = LimitePrazo24;
                limites[36] = LimitePrazo36;
                return limites;
            }

            return limites;
        }

        /// <summary>Valida se um prazo é elegível para a simulação.</summary>
        public bool PrazoElegivelPorAdmissao(DateTime? dataAdmissao, int prazo)
        {
            // The term must also match a key exactly, so 18 is rejected even at 40 months.
            if (prazo <= 0)
                return false;

            return ObterLimitesMargemPorPrazo(dataAdmissao).ContainsKey(prazo);
        }

        /// <summary>Aplica o limite de margem por faixa de admissão.</summary>
        public double AplicarLimiteMargemPorAdmissao(double valorParcela, DateTime? dataAdmissao, int prazo)
        {
            // Zero or negative instalments are returned unchanged, before any eligibility check.
            if (valorParcela <= 0)
                return valorParcela;

            var limites = ObterLimitesMargemPorPrazo(dataAdmissao);
            // An ineligible date or term reduces the instalment to 0 rather than rejecting it.
            // Example: 500.00 at term 36 with 14 months becomes 0.
            if (limites.Count == 0)
                return 0;

            if (!limites.TryGetValue(prazo, out double limitePrazo))
                return 0;

            // Otherwise the instalment is capped at the limit for its term.
            return valorParcela > limitePrazo ? limitePrazo : valorParcela;
        }

        /// <summary>
        /// Aplica as críticas do legado sobre o retorno da Dataprev antes da oferta ser liberada.
        /// </summary>
        public List<string> CriticarRetornoDataprev(
            DateTime? birthDate,
            int? cnaeCode,
            DateTime? employerActivityStartDate,
            DateTime? admissionDate)
        {
            // Every failing rule adds its message and nothing stops early. A missing input skips
            // its rule, so all-null input gives an empty list.
            var mensagensCriticas = new List<string>();

            if (birthDate.HasValue)
            {
                int idade = CalcularIdade(birthDate.Value, DateTime.Today);
                // Ages 18 to 65 inclusive pass.
                if (idade < 18 || idade > 65)
                    mensagensCriticas.Add(MensagemCriticaRangeIdade);
            }

            if (cnaeCode.HasValue && !CnaePermitido(cnaeCode.Value))
                mensagensCriticas.Add(MensagemCriticaAtividadeEconomicaEmpresa);

            if (employerActivityStartDate.HasValue)
            {
                // The employer must have been active for at least 6 months up to today.
                int mesesAtividade = Datas.Dt_Meses(employerActivityStartDate.Value, DateTime.Now.Date, true);
                if (mesesAtividade < 6)
                    mensagensCriticas.Add(MensagemCriticaTempoMinimoAtividadeEmpresa);
            }

            if (admissionDate.HasValue)
            {
                int mesesCasa = ObterQuantidadeMesesAdmissao(admissionDate.Value);
                // The same 6-month floor as the term bands, so this message lines up with
                // FiltrarPrazosPorAdmissao leaving no terms.
                if (mesesCasa < MesesMinimosPrazo12)
                    mensagensCriticas.Add(MensagemSemPrazoElegivel);
            }

            return mensagensCriticas;
        }

        /// <summary>Calcula a margem disponível aplicando o percentual configurado.</summary>
        public double CalcularValorMargemDisponivel(double valorMargem, double percentualMargem)
        {
            // Zero or negative margins are returned as they are. Otherwise a percentage is
            // applied, so 30 means 30%. Example: 1234.56 at 30 gives 370.37.
            if (valorMargem <= 0)
                return valorMargem;

            return Math.Round(valorMargem * (percentualMargem / 100.0), 2);
        }

        /// <summary>
        /// Verifica se o CNAE informado existe na base de profissões.
        /// </summary>
        private bool CnaePermitido(int cnaeCode)
        {
            try
            {
                // The CNAE code is formatted with the invariant culture, so the lookup key does
                // not depend on the server locale.
                return new BoProfissao().ConsultarPorIdExterno(cnaeCode.ToString(CultureInfo.InvariantCulture)) != null;
            }
            catch
            {
                // Em caso de falha na consulta, o CNAE é considerado permitido.
                return true;
            }
        }

        /// <summary>Calcula a idade a partir da data de nascimento.</summary>
        private static int CalcularIdade(DateTime dataNascimento, DateTime dataReferencia)
        {
            int idade = dataReferencia.Year - dataNascimento.Year;

            // A year is taken off if the birthday has not yet come this year. Example: born
            // 2000-12-31 and checked on 2024-06-01 gives 23, not 24.
            if (dataNascimento.Date > dataReferencia.AddYears(-idade))
                idade--;

            return idade;
        }

        private static int ObterQuantidadeDiasAdmissao(DateTime dataAdmissao)
        {
            return (DateTime.Now.Date - dataAdmissao.Date).Days;
        }

        private static int ObterQuantidadeMesesAdmissao(DateTime dataAdmissao)
        {
            return Datas.Dt_Meses(dataAdmissao, DateTime.Now.Date, true);
        }
    }
}
