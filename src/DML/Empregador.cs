/*
 * Serializable employer built on Origem and exposed through IEmpregador and IOrigem, holding
 * registration data, margin and installment limits, refinancing rules and consignment settings.
 * Some properties use explicit backing fields with no extra logic, while the rest are
 * auto-properties. The one computed value is the first due date: DataPrimeiroVencimento passes
 * today's date to DataPrimeiroVencimentoCalculada, which combines DiaCorte, FaixaDeCarencia and
 * DiaVencimento. The origin type is fixed to empregador.
 */
using IXTEREN.Acesso.DML;
using static IXTEREN.Acesso.DML.TiposAcesso;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class Empregador : Origem, IEmpregador, IOrigem
    {
        private string _nomeEmpregador;
        private double _percentualMargem;
        private double _valorMinimoParcela;
        private bool _ativo;
        private bool _possuiConsultaMargem;
        private bool _possuiReservaMargem;
        private DateTime _dataCadastro;

        public string NomeEmpregador
        {
            get { return _nomeEmpregador; }
            set { _nomeEmpregador = value; }
        }

        public string CNPJ { get; set; }

        public double PercentualMargem
        {
            get { return _percentualMargem; }
            set { _percentualMargem = value; }
        }

        public double ValorMinimoParcela
        {
            get { return _valorMinimoParcela; }
            set { _valorMinimoParcela = value; }
        }

        public double ValorMaximoParcela { get; set; }

        public bool Ativo
        {
            get { return _ativo; }
            set { _ativo = value; }
        }

        public bool PossuiConsultaMargem
        {
            get { return _possuiConsultaMargem; }
            set { _possuiConsultaMargem = value; }
        }

        public bool PossuiReservaMargem
        {
            get { return _possuiReservaMargem; }
            set { _possuiReservaMargem = value; }
        }

        public DateTime DataCadastro
        {
            get { return _dataCadastro; }
            set { _dataCadastro = value; }
        }

        public int DiaCorte { get; set; }

        public int DiaVencimento { get; set; }

        public int FaixaDeCarencia { get; set; }

        /// <summary>
        /// Recomputed on every read from the local current date, so reads on different days can
        /// return different results.
        /// </summary>
        public DateTime DataPrimeiroVencimento => DataPrimeiroVencimentoCalculada(DateTime.Now.Date);

        /// <summary>
        /// Example with base 25 Jan, DiaCorte 20, FaixaDeCarencia 1 and DiaVencimento 10: one month
        /// gives 25 Feb, day 25 is past 20 so 25 Mar, one grace month gives 25 Apr, and the result
        /// is 10 Apr of that year.
        /// </summary>
        public DateTime DataPrimeiroVencimentoCalculada(DateTime pDataBase)
        {
            int diaCorte = DiaCorte;
            int faixaCarencia = FaixaDeCarencia;
            int diaVencimento = DiaVencimento;

            DateTime primeiroMesVenc = pDataBase.AddMonths(1); // Primeiro mês
            // A base day equal to DiaCorte stays in the earlier month; only days strictly after it
            // push the due date one more month.
            if (pDataBase.Day > diaCorte)
            {
                primeiroMesVenc = primeiroMesVenc.AddMonths(1); // Segundo mês
            }
            primeiroMesVenc = primeiroMesVenc.AddMonths(faixaCarencia); // Faixa de carência
            // Only the month and year of this date are used below; the day comes from
            // diaVencimento.
            primeiroMesVenc = primeiroMesVenc.UltimoDiaDoMes(); // Último dia do mês

            // Ajustando último dia do mês
            if (diaVencimento > primeiroMesVenc.UltimoDiaDoMes().Day)
            {
                diaVencimento = primeiroMesVenc.UltimoDiaDoMes().Day;
            }

            // Builds a day/month/year string with the day and month zero-padded to two digits and
            // lets Converter.StringToDatetimeISO turn it back into a DateTime.
            return Converter.StringToDatetimeISO(Convert.ToString(diaVencimento).PadLeft(2, '0') + "/" +
                                                 primeiroMesVenc.Month.ToString().PadLeft(2, '0') + "/" +
                                                 primeiroMesVenc.Year);
        }

        public int TamanhoMatricula { get; set; }

        public bool CompletarMatricula { get; set; }

        public string CodigoExterno { get; set; }

        public string CodigoConvenioRefin { get; set; }

        /// <summary>
        /// Quantidade de Contratos de Refin Automático
        /// </summary>
        public int QuantidadeDeContratos { get; set; }

        public string CodigoBancoRetencao { get; set; }

        /// <summary>
        /// Quantidade de parcelas pagas para regra de prazo do Refin. c/ Compra
        /// </summary>
        public int QtdeParcPagasRefinCompra { get; set; }

        /// <summary>
        /// Perc. de parcelas pagas para regra de prazo do Refin. c/ Compra
        /// </summary>
        public double PercParcPagasRefin { get; set; }

        /// <summary>
        /// Nullable, so having no maximum term differs from a term of zero.
        /// </summary>
        public int? PrazoMaximo { get; set; }

        public bool PermiteCalculoManual { get; set; }

        public bool EmpregadorTemporario { get; set; }

        public string CodigoAutorizador { get; set; }

        public TipoConsignataria TipoConsignataria { get; set; }

        public LayoutConsignacao LayoutConsignacao { get; set; }

        /// <summary>
        /// Holds IDadosConsignacao instances, such as DadosConsignacao objects, and stays null
        /// until assigned.
        /// </summary>
        public IEnumerable<IDadosConsignacao> DadosConsignacao { get; set; }

        #region Implementação IOrigem

        /// <summary>
        /// Explicit implementation, reachable only through an IOrigem reference; it always reports
        /// TipoOrigem.empregador.
        /// </summary>
        TipoOrigem IOrigem.Tipo => TipoOrigem.empregador;

        #endregion
    }
}
