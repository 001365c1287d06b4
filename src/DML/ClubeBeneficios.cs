/*
 * Holds one benefits club's settings as plain settable properties and derives two read-only
 * display strings from them: a code-and-name label, and the value formatted as money or as a
 * percentage depending on the calculation type.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Estilos de Nomenclatura", Justification = "Não pode alterar")]
    public class ClubeBeneficios
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public int CodigoProduto { get; set; }
        public int Vigencia { get; set; }
        public string Renovacao { get; set; }
        public int TempoCarenciaCancelamento { get; set; }
        public int CodigoUsuario { get; set; }
        public DateTime DataCadastro { get; set; }
        public double Valor { get; set; }
        public int TempoCarenciaAlteracao { get; set; }
        public int CodigoHistoricoFinanceiro { get; set; }
        public string CodigoTabelaFinanciamento { get; set; }
        public string Apolice { get; set; }
        public TiposConsig.TipoClubeBeneficios TipoClubeBeneficios { get; set; }
        public TiposConsig.TipoCalculoClubeBeneficios TipoCalculo { get; set; }
        public TiposConsig.TipoBaseCalculoClubeBeneficios TipoBaseCalculo { get; set; }
        public string Ativo { get; set; }
        public string ExibirParaUsuarioExterno { get; set; }

        public string CodigoEDescricao
        {
            get
            {
                // Joins the code and the name with " - ", so Codigo 12 and Nome "Ouro" give "12 -
                // Ouro"; a null Nome leaves just "12 - ".
                return string.Format( "{0} - {1}", Codigo, Nome );
            }
        }

        public string ValorFormatado
        {
            get
            {
                // Only the ValorFixo calculation type is shown as money; every other type shows
                // Valor as a percentage under the current culture, so 2.5 gives "2.5%" or "2,5%".
                if ( TipoCalculo == TiposConsig.TipoCalculoClubeBeneficios.ValorFixo )
                    return "R$" + IXTEREN.Util.Converter.FormataMonetario( Valor );

                return string.Format( "{0}%", Valor );
            }
        }
    }
}
