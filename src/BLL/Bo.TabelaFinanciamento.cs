/*
 * Business layer for financing-table lookups and maintenance by category, promoter and employer;
 * each call goes to a new DispatcherTabelaFinanciamento. Most methods pass their arguments
 * straight through. The ConsultarTabelasFinanciamentoConsignado overloads form a chain that fills
 * in defaults: no eligibility rules, club code 0 and an empty layout list. The LayoutConsignacao
 * overload turns one layout into a comma-separated list of its related layouts. All paths end in
 * the one overload that calls the dispatcher. Bulk writes delete the promoter/employer rows first
 * and then insert each table, converting the promoter code from string to int.
 */
using System;
using System.Collections.Generic;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.DAL;
using IXTEREN.Util.Tipos;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Consig.BLL
{
    public class BoTabelaFinanciamento
    {
        public TabelasFinanciamento ConsultarTabelasFinanciamento(int pCategoria, string pCodigoPromotora, int pCodigoEmpregador)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            return lDispatcherTabelaFinanciamento.ConsultarTabelasFinanciamento(pCategoria, pCodigoPromotora, pCodigoEmpregador);
        }

        public string ConsultarDescricaoTabela(int pIDTabela)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            return lDispatcherTabelaFinanciamento.ConsultarDescricaoTabela(pIDTabela);
        }

        public TabelasFinanciamento ConsultarTabelasFinanciamento(string pCodigoPromotora, int pCodigoEmpregador, string pUF, int pAno, int pPrazo)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            return lDispatcherTabelaFinanciamento.ConsultarTabelasFinanciamento(pCodigoPromotora, pCodigoEmpregador, pUF, pAno, pPrazo);
        }

        public TabelasFinanciamento ConsultarListaTabelasFinanciamento(int pTipoProposta, string pCodigoPromotora, int pCodigoEmpregador)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            return lDispatcherTabelaFinanciamento.ConsultarListaTabelasFinanciamento(pTipoProposta, pCodigoPromotora, pCodigoEmpregador);
        }

        /// <summary>
        /// Short form of the next overload: the special-link CPF, contract and fund values are sent
        /// as empty strings.
        /// </summary>
        public TabelasFinanciamento ConsultarPrazoTabelasConsignado(int pCategoria, string pCodigoPromotora, int pCodigoEmpregador, string pLayoutsEmpregador)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            return lDispatcherTabelaFinanciamento.ConsultarPrazoTabelasConsignado(pCategoria, pCodigoPromotora, pCodigoEmpregador, pLayoutsEmpregador, string.Empty, string.Empty, string.Empty);
        }

        public TabelasFinanciamento ConsultarPrazoTabelasConsignado(int pCategoria, string pCodigoPromotora, int pCodigoEmpregador, string pLayoutsEmpregador, string pCpfVinculoEspecial, string pContratoVinculoEspecial, string pFundoVinculoEspecial)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            return lDispatcherTabelaFinanciamento.ConsultarPrazoTabelasConsignado(pCategoria, pCodigoPromotora, pCodigoEmpregador, pLayoutsEmpregador, pCpfVinculoEspecial, pContratoVinculoEspecial, pFundoVinculoEspecial);
        }

        /// <summary>
        /// Same lookup as ConsultarPrazoTabelasConsignado, narrowed to one table code.
        /// </summary>
        public TabelasFinanciamento ConsultarPrazoTabelasConsignadoPorTabela(int pCategoria, string pCodigoPromotora, int pCodigoEmpregador, string pCodigoTabela)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            return lDispatcherTabelaFinanciamento.ConsultarPrazoTabelasConsignadoPorTabela(pCategoria, pCodigoPromotora, pCodigoEmpregador, pCodigoTabela);
        }

        /// <summary>
        /// The only Consignado overload that calls the dispatcher; all the others end here.
        /// regrasElegibilidade arrives as null from the seven-argument overload below.
        /// </summary>
        public TabelasFinanciamento ConsultarTabelasFinanciamentoConsignado(string pCodigoPromotora, int pCodigoEmpregador, int pTipoDeProposta, int pPrazo, string pLayout, int pCodigoClubeBeneficios, bool pRetornarSomenteMaiorPrazo,IEnumerable<RegraElegibilidade> regrasElegibilidade)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            return lDispatcherTabelaFinanciamento.ConsultarTabelasFinanciamentoConsignado(pCodigoPromotora, pCodigoEmpregador, pTipoDeProposta, pPrazo, pLayout, pCodigoClubeBeneficios, pRetornarSomenteMaiorPrazo, regrasElegibilidade);
        }

        /// <summary>
        /// The string-layout form without rules; it passes null for regrasElegibilidade.
        /// </summary>
        public TabelasFinanciamento ConsultarTabelasFinanciamentoConsignado(string pCodigoPromotora, int pCodigoEmpregador, int pTipoDeProposta, int pPrazo, string pLayout, int pCodigoClubeBeneficios, bool pRetornarSomenteMaiorPrazo)=>
            ConsultarTabelasFinanciamentoConsignado(pCodigoPromotora, pCodigoEmpregador, pTipoDeProposta, pPrazo, pLayout, pCodigoClubeBeneficios, pRetornarSomenteMaiorPrazo, null);

        /// <summary>
        /// Because pLayout is a LayoutConsignacao, this call resolves to the layout-group overload
        /// below, with club code 0. That overload always asks for the largest prazo only.
        /// </summary>
        public TabelasFinanciamento ConsultarTabelasFinanciamentoConsignadoComElegibilidade(string pCodigoPromotora, int pCodigoEmpregador, int pTipoDeProposta, int pPrazo, LayoutConsignacao pLayout, IEnumerable<RegraElegibilidade> regrasElegibilidade) =>
            ConsultarTabelasFinanciamentoConsignado(pCodigoPromotora, pCodigoEmpregador,
                pTipoDeProposta, pPrazo, pLayout, 0, regrasElegibilidade);

        /// <summary>
        /// Expands one layout into the group it belongs to and queries with the whole group as a
        /// comma-separated list.
        /// </summary>
        public TabelasFinanciamento ConsultarTabelasFinanciamentoConsignado(string pCodigoPromotora, int pCodigoEmpregador, int pTipoDeProposta, int pPrazo, LayoutConsignacao pLayout, int pCodigoClubeBeneficios = 0, IEnumerable<RegraElegibilidade> regrasElegibilidade = null)
        {
            string lstLayout = string.Empty;
            // A layout outside the three groups leaves lstLayout empty; this is the same value the
            // overload without a layout sends.
            switch (pLayout)
            {
                case LayoutConsignacao._38:
                case LayoutConsignacao._152:
                case LayoutConsignacao._154:
                    // For example, _152 (or _38 or _154) becomes the default values of _38, _154
                    // and _152 joined by ", ", in that order.
                    lstLayout = LayoutConsignacao._38.ToDefaultValue() + ", " + LayoutConsignacao._154.ToDefaultValue() + ", " + LayoutConsignacao._152.ToDefaultValue();
                    break;
                
                // _68 and _157 both map to the two-value list of _68 then _157.
                case LayoutConsignacao._68:
                case LayoutConsignacao._157:
                    lstLayout = LayoutConsignacao._68.ToDefaultValue() + ", " + LayoutConsignacao._157.ToDefaultValue();
                    break;
                
                // Any of _133, _158, _159 or _161 maps to all four default values, in the order
                // _133, _158, _159, _161.
                case LayoutConsignacao._133:
                case LayoutConsignacao._158:
                case LayoutConsignacao._159:
                case LayoutConsignacao._161:
                    lstLayout = LayoutConsignacao._133.ToDefaultValue() + ", " + LayoutConsignacao._158.ToDefaultValue()+ ", " + LayoutConsignacao._159.ToDefaultValue()+ ", " + LayoutConsignacao._161.ToDefaultValue();
                    break;
            }

            // The value true is fixed here, so layout-based lookups always request only the
            // largest prazo.
            return ConsultarTabelasFinanciamentoConsignado(pCodigoPromotora, pCodigoEmpregador, pTipoDeProposta, pPrazo, lstLayout, pCodigoClubeBeneficios, true, regrasElegibilidade);
        }

        /// <summary>
        /// No layout filter: this sends an empty layout list through the seven-argument overload,
        /// so the rules are null as well.
        /// </summary>
        public TabelasFinanciamento ConsultarTabelasFinanciamentoConsignado(string pCodigoPromotora, int pCodigoEmpregador, int pTipoDeProposta, int pPrazo, int pCodigoClubeBeneficios, bool pRetornarSomenteMaiorPrazo)
        {
            return ConsultarTabelasFinanciamentoConsignado(pCodigoPromotora, pCodigoEmpregador, pTipoDeProposta, pPrazo, string.Empty, pCodigoClubeBeneficios, pRetornarSomenteMaiorPrazo);
        }

        public TabelasFinanciamento ConsultarCodigoTabelaFinanciamentoConsignado(string pCodigoTabela, string pCodigoPromotora, int pCodigoEmpregador, int pTipoDeProposta, int pPrazo)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            return lDispatcherTabelaFinanciamento.ConsultarCodigoTabelaFinanciamentoConsignado(pCodigoTabela, pCodigoPromotora, pCodigoEmpregador, pTipoDeProposta, pPrazo);
        }

        public TabelaFinanciamento ConsultarTabelaFinanciamento(int pID)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            return lDispatcherTabelaFinanciamento.ConsultarTabelaFinanciamento(pID);
        }

        /// <summary>
        /// Convert.ToInt32 turns a null promoter string into 0. A non-numeric or out-of-range
        /// string throws before the dispatcher is reached.
        /// </summary>
        public void ExcluirTabelaFinanciamento(int pCategoria, string pCodigoPromotora, int pCodigoEmpregador, string pLoginUsuario)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            lDispatcherTabelaFinanciamento.ExcluirTabelaFinanciamento(pCategoria, Convert.ToInt32(pCodigoPromotora), pCodigoEmpregador, pLoginUsuario);
        }

        public void ExcluirTabelaFinanciamentoPorID(int pID, string pLoginUsuario)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            lDispatcherTabelaFinanciamento.ExcluirTabelaFinanciamentoPorID(pID, pLoginUsuario);
        }

        /// <summary>
        /// Replaces all tables for a category, promoter and employer: one delete, then one insert
        /// per item. No DispatcherTransacionalJD is used here, so if an insert throws, the loop
        /// stops and the exception propagates, with the delete and the earlier inserts already
        /// issued. An empty list leaves only the delete.
        /// </summary>
        public void IncluirListaTabelaFinanciamento(int pCategoria, string pCodigoPromotora, int pCodigoEmpregador, string pLoginUsuario, TabelasFinanciamento pListaTabelaFinanciamento)
        {
            this.ExcluirTabelaFinanciamento(pCategoria, pCodigoPromotora, pCodigoEmpregador, pLoginUsuario);

            foreach (TabelaFinanciamento lTabelaFinanciamento in pListaTabelaFinanciamento)
            {
                this.IncluirTabelaFinanciamento(pCategoria, pCodigoPromotora, pCodigoEmpregador, pLoginUsuario, lTabelaFinanciamento);
            }
        }

        /// <summary>
        /// Flattens the TabelaFinanciamento fields into the dispatcher call. The promoter code goes
        /// through Convert.ToInt32, and TipoValorTC goes through TiposConsig.ConverterTipoValor
        /// before the call.
        /// </summary>
        public void IncluirTabelaFinanciamento(int pCategoria, string pCodigoPromotora, int pCodigoEmpregador, string pLoginUsuario, TabelaFinanciamento pTabelaFinanciamento)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            lDispatcherTabelaFinanciamento.IncluirTabelaFinanciamento(pTabelaFinanciamento.CodigoProduto, pTabelaFinanciamento.CodigoProdutoExterno, pCategoria, Convert.ToInt32(pCodigoPromotora), pCodigoEmpregador, pTabelaFinanciamento.CodigoTabela, pTabelaFinanciamento.NomeTabela, pTabelaFinanciamento.Prazo, pTabelaFinanciamento.Coeficiente, pTabelaFinanciamento.Taxa, pTabelaFinanciamento.ValorTC, pTabelaFinanciamento.ValorDespesa, pTabelaFinanciamento.Carencia, pTabelaFinanciamento.PorcentagemComissao, pTabelaFinanciamento.IntegracaoOnline, pTabelaFinanciamento.TipoDeCalculo, pTabelaFinanciamento.TipoFormalizacao, pTabelaFinanciamento.NumeroCessao, pTabelaFinanciamento.CodigoClubeBeneficios, pTabelaFinanciamento.ExibirTabelaSimulacao, pLoginUsuario,pTabelaFinanciamento.ValorMinimoOperacao, TiposConsig.ConverterTipoValor(pTabelaFinanciamento.TipoValorTC));
        }

        /// <summary>
        /// Updates by table ID, not by promoter and employer. The argument order differs from the
        /// insert (code and name come first), so compare positions carefully when editing either
        /// call.
        /// </summary>
        public void AlterarTabelaFinanciamento(int pIdTabela, string pLoginUsuario, TabelaFinanciamento pTabelaFinanciamento)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            lDispatcherTabelaFinanciamento.AlterarTabelaFinanciamento(pIdTabela, pTabelaFinanciamento.CodigoTabela, pTabelaFinanciamento.NomeTabela,
                pTabelaFinanciamento.CodigoProduto, pTabelaFinanciamento.CodigoProdutoExterno, pTabelaFinanciamento.Prazo, pTabelaFinanciamento.Coeficiente, pTabelaFinanciamento.Taxa,
                pTabelaFinanciamento.ValorTC, pTabelaFinanciamento.ValorDespesa, pTabelaFinanciamento.Carencia, pTabelaFinanciamento.PorcentagemComissao,
                pTabelaFinanciamento.IntegracaoOnline, pTabelaFinanciamento.TipoDeCalculo,
                pTabelaFinanciamento.TipoFormalizacao, pTabelaFinanciamento.NumeroCessao, pTabelaFinanciamento.CodigoClubeBeneficios, pTabelaFinanciamento.ExibirTabelaSimulacao, pLoginUsuario, pTabelaFinanciamento.ValorMinimoOperacao, TiposConsig.ConverterTipoValor(pTabelaFinanciamento.TipoValorTC));
        }

        public List<TiposConsig.TipoProposta> ConsultarTabelaFinanciamentoTiposPropostaPorPromotora(int pCodigoPromotora)
        {
            DispatcherTabelaFinanciamento lDispatcherTabelaFinanciamento = new DispatcherTabelaFinanciamento();
            return lDispatcherTabelaFinanciamento.ConsultarTabelaFinanciamentoTiposPropostaPorPromotora(pCodigoPromotora);
        }
    }
}
