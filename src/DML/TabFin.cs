/*
 * Serializable model of a financing table (TabFin) with child lists for rate ranges, products,
 * promoters, benefit clubs, special links and eligibility rules, plus a list wrapper (TabsFin).
 * The child lists start as null, and the display properties build their text on every read.
 */
using IXTEREN.Util;
using System;
using System.Collections.Generic;
namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Child-list properties have no initializer and stay null until assigned.
    /// </summary>
    [Serializable]
    public class TabFin
    {
        public int IDTabela { get; set; }
        public string CodigoTabela { get; set; }
        public int CodigoEmpregador { get; set; }
        public TiposConsig.TipoCalculoOperacao TipoDeCalculo { get; set; }
        public string NomeEmpregador { get; set; }
        public string NomeTabela { get; set; }
        /// <summary>
        /// Worked out on every read; for example, CodigoTabela "ABC" and NomeTabela "Tabela X" give
        /// "ABC - Tabela X". A null part becomes empty text in the concatenation.
        /// </summary>
        public string CodigoEDescricao => CodigoTabela + " - " + NomeTabela;
        public string NumeroCessao { get; set; }
        public string NumeroCessao2 { get; set; }
        public int CodigoClubeBeneficios { get; set; }
        public bool ExibirTabelaSimulacao { get; set; }
        public int IDRebates { get; set; }
        public int IDDistribuicaoCessao { get; set; }
        public TiposConsig.TipoSituacao StatusCadastro { get; set; }
        public DateTime DataDeCadastro { get; set; }
        public string UsuarioCadastro { get; set; }
        public string Observacao { get; set; }

        private double _valorTC;
        /// <summary>
        /// The accessors only pass the value through to _valorTC, with no extra logic.
        /// </summary>
        public double ValorTC { get => _valorTC; set => _valorTC = value; }

        public double ValorMinimoOperacao { get; set; }
        public TiposConsig.TipoValor TipoValorTC { get; set; }
        public List<TabFinTaxas> TaxasPrazos { get; set; }
        public List<TabFinProduto> Produtos { get; set; }
        public List<TabFinPromotoras> Promotoras { get; set; }
        public List<TabFinClubeBeneficios> ClubesBeneficios { get; set; }
        public List<TabFinVinculosEspeciais> VinculosEspeciais { get; set; }
        public List<TabFinRegraElegibilidade> RegrasElegibilidade { get; set; }
    }

    [Serializable]
    public class TabsFin : List<TabFin>
    {
        public TabsFin() { }

        /// <summary>
        /// Copies the elements of pList into a new list, and a null pList throws
        /// ArgumentNullException.
        /// </summary>
        public TabsFin(List<TabFin> pList) : base(pList)
        {
        }
    }

    [Serializable]
    public class TabFinTaxas
    {
        /// <summary>
        /// PrazoINI and PrazoFIM bound a term range for Taxa, and nothing here checks their order
        /// or overlap with other ranges.
        /// </summary>
        public int PrazoINI { get; set; }
        public int PrazoFIM { get; set; }
        public double Taxa { get; set; }
        public double TaxaCusto { get; set; }
        public double PorcentagemComissao { get; set; }
        public double PorcentagemCessao { get; set; }
        public double PercentualAgioMinimo { get; set; }
    }

    [Serializable]
    public class TabFinProduto
    {
        public TiposConsig.TipoProposta TipoProposta { get; set; }
        public int CodigoProduto { get; set; }
        public string NomeProduto { get; set; }
        public TiposConsig.TipoFormalizacao TipoFormalizacao { get; set; }
        /// <summary>
        /// Passes the code as text, along with 6, through Caracter.StrZ before adding " - " and the
        /// name.
        /// </summary>
        public string CodigoEDescricaoProduto => string.Format("{0} - {1}", Caracter.StrZ(Convert.ToString(CodigoProduto), 6), NomeProduto);

    }

    [Serializable]
    public class TabFinPromotoras
    {
        public int IDTabela { get; set; }
        public int CodigoPromotora { get; set; }
        public string NomeTabela { get; set; }
        public string NomePromotora { get; set; }
        public string Status { get; set; }

        public string CodigoEDescricaoPromotora
        {
            get
            {
                // Uses the plain code without padding, so promoter 42 gives "42 - Name".
                return Convert.ToString(CodigoPromotora) + " - " + NomePromotora;
            }
        }
    }

    [Serializable]
    public class TabFinRegraElegibilidade
    {
        public int IDTabela { get; set; }
        public int CodRegra { get; set; }
        public string NomeRegra { get; set; }
        public string Descricao
        {
            get
            {
                // The D6 format pads with zeros, so 42 gives "000042 - Name". A code with more
                // than six digits prints in full, and -42 gives "-000042".
                return $"{CodRegra:D6} - {NomeRegra}";
            }
        }
    }

    [Serializable]
    public class TabFinClubeBeneficios
    {
        public int CodigoClube { get; set; }
        public string NomeClubeBeneficios { get; set; }
        public TiposConsig.TipoClubeBeneficios TipoClubeBeneficios { get; set; }
        public string CodigoEDescricaoClubeBeneficios
        {
            get
            {
                return Caracter.StrZ(Convert.ToString(CodigoClube), 6) + " - " + NomeClubeBeneficios;
            }
        }

        /// <summary>
        /// Spelled IdTabela here, while other classes use IDTabela.
        /// </summary>
        public int IdTabela { get; set; }
    }

    [Serializable]
    public class TabFinVinculosEspeciais
    {
        public int IdTabela { get; set; }
        public TiposConsig.TipoVinculoEspecial TipoVinculoEspecial { get; set; }
        public string Conteudo { get; set; }
        public int IndexGrid { get; set; }
    }

}
