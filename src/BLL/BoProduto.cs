using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Padrao.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Métodos da camada de Negócio para o módulo de Produtos.
    /// </summary>
    public class BoProduto : IExtrairDadosCSV
    {
        /// <summary>
        /// Método para retornar a lista de produtos.
        /// </summary>
        /// <returns>Uma lista de produtos</returns>
        public Produtos ObterListaProdutos()
        {
            DispatcherProdutos dp = new DispatcherProdutos();
            return dp.ObterListaProdutos();
        }

        /// <summary>
        /// Método para retornar produto
        /// </summary>
        /// <param name="pCodigoProduto">Codigo para pesquisa</param>
        /// <returns>A descrição do produto</returns>
        public string ConsultarDescricaoProduto(int pCodigoProduto)
        {
            DispatcherProdutos dp = new DispatcherProdutos();
            return dp.ConsultarDescricaoProduto(pCodigoProduto);
        }

        /// <summary>
        /// Método para consultar o produto da proposta
        /// </summary>
        /// <param name="pNumeroProposta">Codigo da proposta</param>
        /// <returns>O produto</returns>
        public Produto ConsultarProdutoProposta(int pNumeroProposta)
        {
            DispatcherProdutos dp = new DispatcherProdutos();
            return dp.ConsultarProdutoProposta(pNumeroProposta);
        }

        /// <summary>
        /// Método para consultar produto
        /// </summary>
        /// <param name="pCodigoProduto">Codigo para pesquisa</param>
        /// <returns>O produto</returns>
        public Produto ConsultarProduto(int pCodigoProduto)
        {
            DispatcherProdutos dp = new DispatcherProdutos();
            return dp.ConsultarProduto(pCodigoProduto);
        }

        /// <summary>
        /// Método para inclusão de um produto
        /// </summary>
        /// <param name="pProduto">Produto a ser incluido</param>
        public int IncluirProduto(Produto pProduto)
        {
            DispatcherProdutos dp = new DispatcherProdutos();
            return dp.IncluirProduto(pProduto);
        }

        /// <summary>
        /// Método para alteração de um produto
        /// </summary>
        /// <param name="pProduto">Produto a ser alterado</param>
        public void AlterarProduto(Produto pProduto)
        {
            DispatcherProdutos dp = new DispatcherProdutos();
            dp.AlterarProduto(pProduto);
        }

        /// <summary>
        /// Método para excluir um produto 
        /// </summary>
        /// <param name="pCodProduto">Codigo do produto a excluir</param>
        public void ExcluirProduto(string pCodProduto)
        {
            DispatcherProdutos dp = new DispatcherProdutos();
            dp.ExcluirProduto(pCodProduto);
        }

        /// <summary>
        /// Método para consultar lista de produtos
        /// </summary>
        /// <param name="pCodigoProduto">Codigo do produto</param>
        /// <param name="pNomeProduto">Nome do produto</param>
        /// <param name="pStartRow">Item inicial</param>
        /// <param name="pMaxRows">Quantidade por pagina</param>
        /// <param name="pTipoProduto">TipoProduto</param>
        /// <returns>Retorna uma colecao de objetos produto</returns>
        public Produtos ConsultarProduto_ListaPaginada(int pCodigoProduto, string pNomeProduto, int pTipoProduto, int pCodigoEsteira, int pStartRow, int pMaxRows)
        {
            DispatcherProdutos dsprod = new DispatcherProdutos();
            return dsprod.ConsultarProduto_ListaPaginada(pCodigoProduto, pNomeProduto, pTipoProduto, pCodigoEsteira, pStartRow, pMaxRows);
        }

        /// <summary>
        /// Método para consultar a quantidade do total de produtos de acordo com os parametros informados
        /// </summary>
        /// <param name="pCodigoProduto">Codigo do produto</param>
        /// <param name="pNomeProduto">Nome do produto</param>
        /// <param name="pTipoProduto">Codigo do tipo do produto</param>
        /// <returns>A quantidade do total de produtos de acordo com os parametros informados</returns>
        public int ConsultarProduto_QtdListaPaginada(int pCodigoProduto, string pNomeProduto, int pTipoProduto, int pCodigoEsteira)
        {
            DispatcherProdutos dsprod = new DispatcherProdutos();
            return dsprod.ConsultarProduto_QtdListaPaginada(pCodigoProduto, pNomeProduto, pTipoProduto, pCodigoEsteira);
        }

        /// <summary>
        /// Método para validar os limites de risco de acordo com a idade do cliente e o valor da operação.
        /// </summary>
        /// <param name="pProduto">Produto utilizado na operação</param>
        /// <param name="pValor">Valor da operaçãoa ser validada</param>
        /// <param name="pIdadeCliente">Idade do cliente</param>
        /// <param name="pVlrMaxEncontrado">Valor máximo encontrado nos limites de risco</param>
        /// <returns>Retorna TRUE, quando os limites estão de acordo, ou FALSE caso contrário</returns>
        public bool ValidarRiscoLimiteIdade(Produto pProduto, double pValor, int pIdadeCliente, ref double pVlrMaxEncontrado)
        {
            // Starts as allowed and is turned off by a missing limit table, by no age band
            // matching, or by a value over the band's limit.
            bool pPodeSalvar = true;
            // Reset on every call, so the caller reads 0 whenever no age band matched or the
            // product has no limits.
            pVlrMaxEncontrado = 0;

            // A null product, a null list or an empty list all give false: a product without risk
            // limits never passes.
            if (pProduto != null && pProduto.LimitesRiscoMaximo != null && pProduto.LimitesRiscoMaximo.Count > 0)
            {
                //Procura na lista o registro conforme a IDADE do cliente
                ProdRiscoMaximo vProRisMax = null;
                // The first entry in list order whose IdadeMaxima exceeds the age wins, so the
                // list must be ordered by ascending IdadeMaxima for the tightest band to apply.
                for (int i = 0; i < pProduto.LimitesRiscoMaximo.Count; i++)
                {
                    // Strictly greater: an age equal to IdadeMaxima falls to the next entry. With
                    // bands 60 → 10000 and 75 → 5000, age 59 gets 10000 but age 60 gets 5000.
                    if ( pProduto.LimitesRiscoMaximo[i].IdadeMaxima > pIdadeCliente)
                    {
                        vProRisMax = pProduto.LimitesRiscoMaximo[i];
                        pVlrMaxEncontrado = vProRisMax.ValorMaximoOperacao;
                        break;
                    }
                }
                // An age at or above every IdadeMaxima matches no band and is rejected without
                // reaching the value check.
                if (vProRisMax == null)
                {
                    return false;
                }
                else
                {
                    //O valor do limite é inferior ao valor desta operação
                    if (vProRisMax.ValorMaximoOperacao < Math.Round(pValor, 2))
                        pPodeSalvar = false;
                }
           
            }
            else
            {
                //Não tem limite de risco cadastrado para o produto
                pPodeSalvar = false;
            }

            // Rounding the value to 2 decimals before comparing means 1000.004 against a limit of
            // 1000 passes, while 1000.005 rounds to 1000.01 and fails.
            return pPodeSalvar;
        }

        /// <summary>
        /// Gerar DataSet p/ exportar para o CSV
        /// </summary>
        /// <param name="pLoginUsuario">Login do usuário</param>
        /// <returns>DataSet</returns>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            DispatcherProdutos _dispatcher = new DispatcherProdutos();
            return _dispatcher.GetDataSetToCSV(pLoginUsuario);
        }

        public List<Produto> ObterListaProdutosTipoProduto(TipoProduto pTipoProduto)
        {
            // Loads the full product list on each call and filters it in memory by TipoProduto; an
            // empty list gives an empty result, not null.
            return ObterListaProdutos().Where(p => p.TipoProduto == pTipoProduto).ToList();
        }
    }
}
