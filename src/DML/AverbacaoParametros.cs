/*
 * Works out, from a consignment layout and a proposal type, how many authorization codes a
 * proposal has, how many of them are mandatory, and whether it has an averbação code. The
 * constructor stores both inputs and then computes the three values once. Changing
 * LayoutConsignacao or TipoProposta afterwards does not recompute them. Every branch ends in
 * DefinirConfiguracao, which writes the three properties together.
 */
namespace IXTEREN.Consig.DML
{
    public class AverbacaoParametros
    {
        public AverbacaoParametros(IXTEREN.Padrao.Tipos.LayoutConsignacao pLayoutConsignacao, TiposConsig.TipoProposta pTipoProposta)
        {
            LayoutConsignacao = pLayoutConsignacao;
            TipoProposta = pTipoProposta;
            // Must run after both assignments, because the switch and its helpers read
            // LayoutConsignacao and TipoProposta.
            CarregarConfiguracao();
        }
        

        public IXTEREN.Padrao.Tipos.LayoutConsignacao LayoutConsignacao { get; set; }
        public TiposConsig.TipoProposta TipoProposta { get; set; }
        public int QuantidadeCodigosAutorizacao { get; set; }
        public int QuantidadeObrigatoriaCodigosAutorizacao { get; set; }
        public bool PossuiCodigoAverbacao { get; set; }

        private void CarregarConfiguracao()
        {
            // Any layout not listed falls to default, which gives the same result as Outro0 and
            // Outro1: no codes, none mandatory and no averbação code.
            switch (LayoutConsignacao){
                case IXTEREN.Padrao.Tipos.LayoutConsignacao.Exercito:
                case IXTEREN.Padrao.Tipos.LayoutConsignacao.ExercitoVariante:
                    ConfigurarParaExercitoEVariantes();
                    break;

                case IXTEREN.Padrao.Tipos.LayoutConsignacao.Outro0:
                case IXTEREN.Padrao.Tipos.LayoutConsignacao.Outro1:
                    DefinirConfiguracao(0, 0, false);
                    break;

                // Only these two layouts set PossuiCodigoAverbacao to true, with a single code
                // that is also mandatory.
                case IXTEREN.Padrao.Tipos.LayoutConsignacao.BanrisulSint:
                case IXTEREN.Padrao.Tipos.LayoutConsignacao.Siape:
                    DefinirConfiguracao(1, 1, true);
                    break;

                case IXTEREN.Padrao.Tipos.LayoutConsignacao.ExercitoQiTech:
                case IXTEREN.Padrao.Tipos.LayoutConsignacao.ExercitoUY3:
                    ConfigurarParaExercitoQiTechOuUY3();
                    break;

                default:
                    DefinirConfiguracao(0, 0, false);
                    break;
            }
        }

        private void ConfigurarParaExercitoEVariantes()
        {
            // The total is always 4 for these layouts and only the mandatory count varies, from 0
            // to 4. For example, Exercito with Refinanciamento gives 4 codes with 2 mandatory. Any
            // unlisted proposal type gets 0 mandatory.
            int qtdObrigatorios;

            if (TipoProposta == TiposConsig.TipoProposta.Nova ||
                TipoProposta == TiposConsig.TipoProposta.Transfer ||
                TipoProposta == TiposConsig.TipoProposta.Portabilidade)
            {
                qtdObrigatorios = 3;
            }
            else if (TipoProposta == TiposConsig.TipoProposta.Refinanciamento ||
                     TipoProposta == TiposConsig.TipoProposta.Retencao ||
                     TipoProposta == TiposConsig.TipoProposta.RefinPortabilidadePos ||
                     TipoProposta == TiposConsig.TipoProposta.RefinTransferPos ||
                     TipoProposta == TiposConsig.TipoProposta.TransferEspecialPos)
            {
                qtdObrigatorios = 2;
            }
            else if (TipoProposta == TiposConsig.TipoProposta.RefinTransfer ||
                     TipoProposta == TiposConsig.TipoProposta.RefinPortabilidade)
            {
                qtdObrigatorios = 4;
            }
            else
            {
                qtdObrigatorios = 0;
            }

            DefinirConfiguracao(4, qtdObrigatorios, false);
        }

        private void ConfigurarParaExercitoQiTechOuUY3()
        {
            // Transfer, Portabilidade and RefinTransfer get 4 codes with 3 mandatory. Every other
            // type, including Nova, gets 3 codes with 2 mandatory.
            if (TipoProposta == TiposConsig.TipoProposta.Transfer ||
                TipoProposta == TiposConsig.TipoProposta.Portabilidade ||
                TipoProposta == TiposConsig.TipoProposta.RefinTransfer)
            {
                DefinirConfiguracao(4, 3, false);
            }
            else
            {
                DefinirConfiguracao(3, 2, false);
            }
        }

        /// <summary>
        /// All configuration paths end here, so the constructor sets the three properties as one
        /// group.
        /// </summary>
        private void DefinirConfiguracao(int qtd, int obrigatorios, bool possuiAverbacao)
        {
            QuantidadeCodigosAutorizacao = qtd;
            QuantidadeObrigatoriaCodigosAutorizacao = obrigatorios;
            PossuiCodigoAverbacao = possuiAverbacao;
        }
    }
}
