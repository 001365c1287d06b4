using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Business days: Monday to Friday that are not a Brazilian national banking holiday
    /// (1 Jan, Carnival Monday and Tuesday, Good Friday, 21 Apr, 1 May, Corpus Christi, 7 Sep,
    /// 12 Oct, 2 Nov, 15 Nov, 20 Nov from 2024 on, 25 Dec). The calendar is computed; no table.
    /// </summary>
    public static class DiaUtil
    {
        /// <summary>The date itself when it is a business day, else the next business day. The
        /// time of day is dropped.</summary>
        public static DateTime ProximoDiaUtil(DateTime pData)
        {
            DateTime data = pData.Date;
            while (!EhDiaUtil(data))
                data = data.AddDays(1);
            return data;
        }

        /// <summary>
        /// Business days from pDataInicial (not counted) up to pDataFinal (counted); negative when
        /// pDataFinal comes first, 0 when both are the same day.
        /// </summary>
        public static int L_DUC(DateTime pDataInicial, DateTime pDataFinal)
        {
            DateTime inicio = pDataInicial.Date;
            DateTime fim = pDataFinal.Date;
            int sinal = 1;
            if (fim < inicio)
            {
                DateTime troca = inicio;
                inicio = fim;
                fim = troca;
                sinal = -1;
            }

            int dias = 0;
            for (DateTime data = inicio.AddDays(1); data <= fim; data = data.AddDays(1))
            {
                if (EhDiaUtil(data))
                    dias++;
            }
            return sinal * dias;
        }

        private static bool EhDiaUtil(DateTime pData)
        {
            if (pData.DayOfWeek == DayOfWeek.Saturday || pData.DayOfWeek == DayOfWeek.Sunday)
                return false;
            return !Feriados(pData.Year).Contains(pData.Date);
        }

        private static readonly Dictionary<int, HashSet<DateTime>> cacheFeriados = new Dictionary<int, HashSet<DateTime>>();

        private static HashSet<DateTime> Feriados(int pAno)
        {
            lock (cacheFeriados)
            {
                if (cacheFeriados.TryGetValue(pAno, out HashSet<DateTime> feriados))
                    return feriados;

                DateTime pascoa = Pascoa(pAno);
                feriados = new HashSet<DateTime>
                {
                    new DateTime(pAno, 1, 1),
                    pascoa.AddDays(-48),   // Carnival Monday
                    pascoa.AddDays(-47),   // Carnival Tuesday
                    pascoa.AddDays(-2),    // Good Friday
                    new DateTime(pAno, 4, 21),
                    new DateTime(pAno, 5, 1),
                    pascoa.AddDays(60),    // Corpus Christi
                    new DateTime(pAno, 9, 7),
                    new DateTime(pAno, 10, 12),
                    new DateTime(pAno, 11, 2),
                    new DateTime(pAno, 11, 15),
                    new DateTime(pAno, 12, 25)
                };
                if (pAno >= 2024)
                    feriados.Add(new DateTime(pAno, 11, 20));
                cacheFeriados[pAno] = feriados;
                return feriados;
            }
        }

        /// <summary>Easter Sunday (Gregorian calendar, anonymous algorithm).</summary>
        private static DateTime Pascoa(int pAno)
        {
            int a = pAno % 19;
            int b = pAno / 100;
            int c = pAno % 100;
            int d = b / 4;
            int e = b % 4;
            int f = (b + 8) / 25;
            int g = (b - f + 1) / 3;
            int h = (19 * a + b - d - g + 15) % 30;
            int i = c / 4;
            int k = c % 4;
            int l = (32 + 2 * e + 2 * i - h - k) % 7;
            int m = (a + 11 * h + 22 * l) / 451;
            int mes = (h + l - 7 * m + 114) / 31;
            int dia = ((h + l - 7 * m + 114) % 31) + 1;
            return new DateTime(pAno, mes, dia);
        }
    }

    /// <summary>A financial history (release code) of the back office.</summary>
    [Serializable]
    public class HistoricoFinanceiro
    {
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public TiposBack.TipoHistoricoLiberacao TipoHistoricoLiberacao { get; set; }
    }

    /// <summary>A credit modality of the back office.</summary>
    [Serializable]
    public class Modalidade
    {
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        /// <summary>Interest-calculation base code (e.g. "CL"), given to Juros.ConverterBaseClcJr.</summary>
        public string BaseCalculoJuros { get; set; }
    }

    /// <summary>A back-office operation (contract) of a client.</summary>
    [Serializable]
    public class Operacao
    {
        public int NumeroOperacao { get; set; }

        public string CPF { get; set; }

        public int TipoProposta { get; set; }

        public DateTime DataBase { get; set; }
    }

    [Serializable]
    public class Operacoes : List<Operacao>
    {
        public Operacoes()
        {
        }

        public Operacoes(List<Operacao> pLista) : base(pLista)
        {
        }
    }

    /// <summary>An open instalment of a client's operation and its balance on the curve at the
    /// reference date.</summary>
    [Serializable]
    public class SaldoParcela
    {
        public int NumeroOperacao { get; set; }

        public int NumeroParcela { get; set; }

        public DateTime DataVencimento { get; set; }

        public double ValorParcela { get; set; }

        /// <summary>Instalment value brought to the reference date at the operation's monthly rate
        /// (value itself when due on or before that date).</summary>
        public double SaldoCurva { get; set; }
    }

    [Serializable]
    public class SaldoParcelas : List<SaldoParcela>
    {
        public SaldoParcelas()
        {
        }

        public SaldoParcelas(List<SaldoParcela> pLista) : base(pLista)
        {
        }
    }
}
