/*
 * Holds one record's settings as plain read/write properties, and is marked serializable so that
 * instances can be stored or sent as a whole. Only CodigoEDescricao is computed. Every setter
 * stores its value as given, with no validation or cross-checks between properties, so any rule
 * about ranges or required values must be enforced by callers.
 */
using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Formatters that need SerializableAttribute copy instance fields, including those behind the
    /// auto-properties.
    /// </summary>
    [Serializable]
    public class TabelaFinanciamento
    {
        private int _id;
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _codigoPromotora;
        public string CodigoPromotora
        {
            get { return _codigoPromotora; }
            set { _codigoPromotora = value; }
        }

        private int _codigoEmpregador;
        public int CodigoEmpregador
        {
            get { return _codigoEmpregador; }
            set { _codigoEmpregador = value; }
        }

        public TiposConsig.TipoProposta TipoProposta { get; set; }

        private string _codigoTabela;
        public string CodigoTabela
        {
            get { return _codigoTabela; }
            set { _codigoTabela = value; }
        }

        private string _nomeTabela;
        public string NomeTabela
        {
            get { return _nomeTabela; }
            set { _nomeTabela = value; }
        }

        /// <summary>
        /// Built anew on each read and not stored, so it always reflects the current code and name.
        /// Having no setter or backing field, it is not serialized.
        /// </summary>
        public string CodigoEDescricao
        {
            get
            {
                // A null part concatenates as empty: CodigoTabela "12" with a null NomeTabela
                // gives "12 - ".
                return this.CodigoTabela + " - " + this.NomeTabela;
            }
        }

        private int _prazo;
        public int Prazo
        {
            get { return _prazo; }
            set { _prazo = value; }
        }

        private double _coeficiente;
        public double Coeficiente
        {
            get { return _coeficiente; }
            set { _coeficiente = value; }
        }

        private double _taxa;
        public double Taxa
        {
            get { return _taxa; }
            set { _taxa = value; }
        }

        public double TaxaCusto { get; set; }

        private double _valorTC;
        public double ValorTC
        {
            get { return _valorTC; }
            set { _valorTC = value; }
        }

        private double _valorDespesa;
        public double ValorDespesa
        {
            get { return _valorDespesa; }
            set { _valorDespesa = value; }
        }

        private int _carencia;
        public int Carencia
        {
            get { return _carencia; }
            set { _carencia = value; }
        }

        public double PorcentagemComissao { get; set; }
        public double PorcentagemCessao { get; set; }
        public bool IntegracaoOnline { get; set; }
        public int CodigoProduto { get; set; }
        public int CodigoClubeBeneficios { get; set; }
        public string CodigoProdutoExterno { get; set; }
        /// <summary>
        /// Defaults to false, so a new instance counts as inactive until this is set.
        /// </summary>
        public bool Ativo { get; set; }
        public TiposConsig.TipoCalculoOperacao TipoDeCalculo { get; set; }
        public TiposConsig.TipoFormalizacao TipoFormalizacao { get; set; }
        public TiposConsig.TipoCalculoSimulacao TipoCalculoSimulacao { get; set; }
        public string IDTemplateCCB { get; set; }
        public string NumeroCessao { get; set; }
        public string NumeroCessao2 { get; set; }
        public bool ExibirTabelaSimulacao { get; set; }
        public int IDRebates { get; set; }
        public int IDDistribuicaoCessao { get; set; }
        /// <summary>
        /// Left unset, both audit dates stay DateTime.MinValue rather than null, because DateTime
        /// is a value type.
        /// </summary>
        public DateTime DataDeCadastro { get; set; }
        public DateTime DataDeAlteracao { get; set; }
        public string UsuarioCadastro { get; set; }
        public string UsuarioAlteracao { get; set; }
        public double ValorMinimoOperacao { get; set; }
        public TiposConsig.TipoValor TipoValorTC { get; set; }
        /// <summary>
        /// This is independent of ID, and nothing here keeps the two in sync.
        /// </summary>
        public int IdTabela { get; set; }
        public double PercentualMinimoAgio { get; set; }
        public double ValorMaximoParcelaEmpregador { get; set; }
    }
}
