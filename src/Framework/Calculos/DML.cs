using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Util.DML;

// Data model of the loan calculation engine (IXTEREN.Calculos). Not the NSwag CelCoin DTOs of the
// same names, and not IXTEREN.Consig.DML.Produto / Cliente.
namespace IXTEREN.Calculos.DML
{
    /// <summary>What Calcular solves for.</summary>
    public enum ValorMeta
    {
        /// <summary>The requested (financed) amount, from the instalment and the rate.</summary>
        Solicitado = 0,

        /// <summary>The instalment, from the requested amount and the rate.</summary>
        Parcelas = 1,

        /// <summary>The amount from a given instalment flow (or instalment), checked against a requested amount when one is given.</summary>
        ParcelaEValorFinanciadoValidado = 2,

        /// <summary>The rate, from the requested amount and the instalment.</summary>
        ParcelasSolicitado = 3
    }

    /// <summary>How the CET (total effective cost) is annualised.</summary>
    public enum TiposCalculoTxCetAm
    {
        /// <summary>Monthly IRR of the flows; annual by compounding 12 months.</summary>
        PorSemelhanca = 0,

        /// <summary>Annual IRR of the gross face values over calendar days/365 (BACEN); monthly by equivalence.</summary>
        BrutoEFaceValidado = 1
    }

    public enum TiposMetodoParaCalculo
    {
        /// <summary>Rate per term: price table, or the given instalment flow discounted instalment by instalment.</summary>
        TaxaPrazo = 0,

        /// <summary>Price table (equal instalments).</summary>
        PriceBrasil = 1,

        /// <summary>Constant amortisation.</summary>
        SAC = 2
    }

    public enum TiposPeriodicidadeVencimento
    {
        /// <summary>Monthly due dates; interest periods counted as calendar days / 30.</summary>
        MENSAL_30 = 0,

        /// <summary>Monthly due dates; interest periods counted in calendar months (+ remaining days / 30).</summary>
        Mensal = 1
    }

    public enum Tipo1oVencimento
    {
        /// <summary>First due date one month after the base date (payroll rule of the Regra) unless a date is given.</summary>
        PrimeiroDataBase = 0,

        /// <summary>First due date given in Vencimento1oData.</summary>
        Data = 1
    }

    public enum TiposCalculoParaVencimento
    {
        TabelaVencimentos = 0,
        DataDeSoliticacao = 1
    }

    public enum TiposFechamentoFolha
    {
        Fixo = 0,
        FixoNoMes = 1
    }

    public enum TiposMoraProduto
    {
        PricePR = 0,
        Nenhuma = 1
    }

    /// <summary>Instalment flow: equal instalments, or the customised flow of CondicoesFinanciamento.FluxoParcelas.</summary>
    public enum TipoFluxoLeasing
    {
        IguaisECustomizadas = 0
    }

    /// <summary>IOC/IOF rule of the calculation engine (not TiposConsig.TipoIOC).</summary>
    public enum TipoIOC
    {
        /// <summary>No IOC.</summary>
        NaoTem = 0,

        /// <summary>No IOC.</summary>
        SemIOC = 1,

        /// <summary>Decree 6.306/2007: 0.0082% a day on each amortisation (up to 365 days) + 0.38% on the principal.</summary>
        Decreto6306 = 2,

        /// <summary>Decree 2.219/1997: 0.0041% a day on each amortisation (up to 365 days).</summary>
        Decreto2219 = 3
    }

    public class TaxaMesAno
    {
        /// <summary>Monthly rate, percent.</summary>
        public double Mes { get; set; }

        /// <summary>Annual rate, percent.</summary>
        public double Ano { get; set; }
    }

    public class TaxaJuros
    {
        public TaxaJuros()
        {
            Cet = new TaxaMesAno();
            Ap = new TaxaMesAno();
            Cl = new TaxaMesAno();
            Nominal = new TaxaMesAno();
        }

        /// <summary>Total effective cost (IRR of the net amount against the instalments).</summary>
        public TaxaMesAno Cet { get; set; }

        /// <summary>Applied rate (IRR of the principal against the rounded instalments).</summary>
        public TaxaMesAno Ap { get; set; }

        /// <summary>Client (contract) rate; annual compounded.</summary>
        public TaxaMesAno Cl { get; set; }

        /// <summary>Client rate; annual = monthly * 12.</summary>
        public TaxaMesAno Nominal { get; set; }
    }

    public class Parcela
    {
        public int Numero { get; set; }

        public DateTime DataVencimento { get; set; }

        public double ValorParcela { get; set; }

        public double PrincipalParcela { get; set; }

        public double JurosParcela { get; set; }

        public double IOCParcela { get; set; }

        /// <summary>Start of the interest period of the instalment.</summary>
        public DateTime Datajuros1 { get; set; }

        /// <summary>End of the interest period of the instalment.</summary>
        public DateTime Datajuros2 { get; set; }
    }

    public class Parcelas : List<Parcela>
    {
    }

    public class Despesa
    {
        public double Valor { get; set; }

        public bool Isentar { get; set; }

        public JDEnum.TipoCalculoDespesa TipoCalculo { get; set; }

        /// <summary>Added to the principal.</summary>
        public bool Financia { get; set; }

        /// <summary>Deducted from the amount released (when not financed).</summary>
        public bool Debita { get; set; }
    }

    public class Despesas : List<Despesa>
    {
    }

    public class Simulacao
    {
        public Simulacao()
        {
            Taxa = new TaxaJuros();
        }

        public TaxaJuros Taxa { get; set; }

        public Parcelas Parcelas { get; set; }

        public Despesas Despesas { get; set; }

        /// <summary>Principal of the loan: requested amount + financed IOC and expenses.</summary>
        public double ValorPrincipal { get; set; }

        /// <summary>Requested amount.</summary>
        public double ValorFinanciado { get; set; }

        /// <summary>Headline (first) instalment.</summary>
        public double ValorParcela { get; set; }

        public int QuantidadeParcelas { get; set; }

        /// <summary>Sum of the instalments.</summary>
        public double ValorBruto { get; set; }

        /// <summary>Amount released to the client: requested amount - debited (not financed) IOC and expenses.</summary>
        public double ValorLiquido { get; set; }

        public double ValorIOC { get; set; }

        public DateTime DataBase { get; set; }

        public DateTime DataEntrada { get; set; }

        public DateTime Vencimento1oData { get; set; }

        public DateTime VencimentoUltimoData { get; set; }

        public string CodigoAutorizacao { get; set; }

        /// <summary>Term in instalments.</summary>
        public int Prazo { get; set; }

        private double? _taxaTir;

        /// <summary>
        /// Annual IRR of the principal against the instalments, percent (months of days / 30 from the base date,
        /// compounded). Computed from Parcelas, or from QuantidadeParcelas monthly ValorParcela from Vencimento1oData,
        /// unless an engine or a mapping set it.
        /// </summary>
        public double TaxaTir
        {
            get
            {
                if (_taxaTir.HasValue)
                    return _taxaTir.Value;
                var fluxo = Parcelas != null && Parcelas.Count > 0
                    ? Parcelas.Select(p => (p.DataVencimento, p.ValorParcela)).ToList()
                    : Enumerable.Range(0, QuantidadeParcelas).Select(k => (Vencimento1oData.AddMonths(k), ValorParcela)).ToList();
                double mes = IXTEREN.Calculos.BLL.BoCalculoPropostaEmpr.Tir(ValorPrincipal, fluxo.Select(f => f.Item2).ToArray(),
                    fluxo.Select(f => (f.Item1 - DataBase).TotalDays / 30.0).ToArray());
                return Math.Round((Math.Pow(1.0 + mes, 12) - 1.0) * 100.0, 6);
            }
            set { _taxaTir = value; }
        }

        /// <summary>Monthly client rate used, percent: the monthly client rate of Taxa (Taxa.Cl.Mes).</summary>
        public double TaxaCliente
        {
            get { return Taxa.Cl.Mes; }
            set { Taxa.Cl.Mes = value; }
        }
    }

    /// <summary>Calculation inputs of a simulation. A value of 0 (or MinValue) means "not informed".</summary>
    public class CondicoesFinanciamento
    {
        public double ValorParcela { get; set; }

        public double ValorFinanciado { get; set; }

        public DateTime DataBase { get; set; }

        /// <summary>Monthly client rate, percent.</summary>
        public double TaxaCliente { get; set; }

        public Tipo1oVencimento Vencimento1oTipo { get; set; }

        public DateTime Vencimento1oData { get; set; }

        public DateTime VencimentoUltimoData { get; set; }

        public int QuantidadeParcelas { get; set; }

        /// <summary>Days from the base date to the first due date.</summary>
        public int Carencia { get; set; }

        /// <summary>Customised instalment flow (due date and value of each instalment).</summary>
        public Parcelas FluxoParcelas { get; set; }

        public TipoFluxoLeasing TipoFluxoParcela { get; set; }
    }

    public class Cliente
    {
    }

    public class ProdutoCondicoes
    {
        public TiposMoraProduto MoraTipo { get; set; }
    }

    public class Produto
    {
        public Produto()
        {
            Condicoes = new ProdutoCondicoes();
        }

        public ProdutoCondicoes Condicoes { get; set; }
    }

    public class IOC
    {
        /// <summary>Added to the principal.</summary>
        public bool Financia { get; set; }

        /// <summary>Deducted from the amount released (when not financed).</summary>
        public bool Debita { get; set; }

        public TipoIOC TipoIOC { get; set; }

        /// <summary>IOC amount when known in advance; 0 = computed by the rule.</summary>
        public double Valor { get; set; }
    }

    public class RegraIOF
    {
        public IOC IocRegra { get; set; }

        public TipoIOC Tipo { get; set; }
    }

    public class FaixaParcela
    {
        public int Inicial { get; set; }

        public int Final { get; set; }
    }

    public class FaixaParcelas : List<FaixaParcela>
    {
    }

    public class FaixaTaxa
    {
        public double Inicial { get; set; }

        public double Final { get; set; }
    }

    public class FaixaTaxas : List<FaixaTaxa>
    {
    }

    public class FaixaCarencia
    {
        public short Inicial { get; set; }

        public short Final { get; set; }
    }

    public class FaixasCarencia : List<FaixaCarencia>
    {
    }

    public class TaxaRegra
    {
        public FaixaParcelas FaixaParcela { get; set; }

        public FaixaTaxas FaixaTaxas { get; set; }

        /// <summary>Monthly rate of the band, percent.</summary>
        public double TaxaTabelao { get; set; }
    }

    public class TaxaPorValidade
    {
        /// <summary>Rate band as text, "0,01-999,99".</summary>
        public string FaixaTaxa { get; set; }

        public DateTime Validade { get; set; }

        public double Taxa { get; set; }
    }

    public class TaxasPorValidade : List<TaxaPorValidade>
    {
    }

    public class TaxasRegra : List<TaxaRegra>
    {
        public TaxasRegra()
        {
            FaixasValidade = new List<TaxasPorValidade>();
        }

        public List<TaxasPorValidade> FaixasValidade { get; set; }
    }

    public class ParametroFechamentoFolha
    {
        public TiposFechamentoFolha FechamentoFolha { get; set; }

        /// <summary>Payroll cut-off day.</summary>
        public byte DiaFechamentoFixoFolha { get; set; }
    }

    public class RegraVencimento
    {
        public RegraVencimento()
        {
            FaixaCarenciaFolhaPagamento = new FaixasCarencia();
        }

        public TiposPeriodicidadeVencimento PeriodicidadeVencimento { get; set; }

        /// <summary>Decimal places kept in the discount factors (0 = all).</summary>
        public int NumeroDecimais { get; set; }

        public TiposCalculoParaVencimento CalculoParaVencimento { get; set; }

        /// <summary>Due day of the month (0 = the base date's day).</summary>
        public byte DiaDebito { get; set; }

        public ParametroFechamentoFolha FechamentoFolha { get; set; }

        /// <summary>"DU" business days / "DC" calendar days.</summary>
        public string DuDcFechamento { get; set; }

        /// <summary>Grace, in months, added to the first due date.</summary>
        public FaixasCarencia FaixaCarenciaFolhaPagamento { get; set; }
    }

    public class RegraTaxaPrazos
    {
        public RegraTaxaPrazos()
        {
            Vencimento = new RegraVencimento();
            Taxas = new TaxasRegra();
        }

        public RegraIOF Iof { get; set; }

        public TiposMetodoParaCalculo MetodoCalculo { get; set; }

        public RegraVencimento Vencimento { get; set; }

        public TaxasRegra Taxas { get; set; }
    }

    public class Regra
    {
        public Regra()
        {
            TaxaPrazos = new RegraTaxaPrazos();
        }

        public RegraTaxaPrazos TaxaPrazos { get; set; }
    }

    public class ItemPoliticaDespesa
    {
        public bool Debita { get; set; }

        public bool Financia { get; set; }

        public JDEnum.TipoCalculoDespesa TipoCalculo { get; set; }

        public bool PermiteIsentar { get; set; }

        /// <summary>Amount (fixed types) or percent (percentual types).</summary>
        public double Valor { get; set; }

        /// <summary>Lower limit of the expense value.</summary>
        public double ValorLimitadoInicial { get; set; }

        /// <summary>Upper limit of the expense value (0 = none).</summary>
        public double ValorLimitadoFinal { get; set; }

        /// <summary>Smallest requested amount the item applies to.</summary>
        public double ValorMinimo { get; set; }

        /// <summary>Largest requested amount the item applies to (0 = none).</summary>
        public double ValorMaximo { get; set; }
    }

    public class ItensPoliticaDespesa : List<ItemPoliticaDespesa>
    {
    }

    public class PoliticaDespesa
    {
        public PoliticaDespesa()
        {
            Itens = new ItensPoliticaDespesa();
        }

        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public ItensPoliticaDespesa Itens { get; set; }
    }
}
