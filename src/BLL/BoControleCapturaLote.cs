using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Globais;
using IXTEREN.Padrao.Tipos;
using System.Collections.Generic;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Representa a business logic layer do processo de controle da captura de lote.
    /// </summary>
    public class BoControleCapturaLote
    {


        /// <summary>
        /// Consultar uma lista de itens de processamento do arquivo no controle.
        /// </summary>
        /// <param name="pIdArquivo">Chave primaria do arquivo.</param>
        public List<ControleCapturaLote> ConsultarControlesPorIdArquivo(int pIdArquivo, int pNumeroLinha = 0)
        {
            DispatcherControleCapturaLote dal = new DispatcherControleCapturaLote();
            return dal.ConsultarControlesPorIdArquivo(pIdArquivo, pNumeroLinha);
        }


        /// <summary>
        /// Inserir um novo controle de captura de lote.
        /// </summary>
        /// <param name="pControle">Itens a serem inseridos em uma lista.</param>
        public void InserirControle(ControleCapturaLote pControle)
        {
            DispatcherControleCapturaLote dal = new DispatcherControleCapturaLote();
            dal.InserirControle(pControle);
        }

        /// <summary>
        /// Atualizar dados do controle de captura de lote
        /// </summary>
        /// <param name="pControle">Itens a serem alterados em uma lista.</param>
        public void AtualizarControle(ControleCapturaLote pControle)
        {
            // Updates the whole control record, unlike AtualizarStatusControle, which changes only
            // the phase fields.
            DispatcherControleCapturaLote dal = new DispatcherControleCapturaLote();
            dal.AtualizarControle(pControle);
        }

        /// <summary>
        /// Atualiza o resultado do processamento dos arquivos de teste para simualar carga de producao
        /// </summary>
        /// <param name="pIdArquivo">Identificação do arquivo de base.</param>
        /// <param name="pNumeroLinha">Número da linha no arquivo.</param>
        /// <param name="pFaseAtual">Fase do processamento.</param>
        /// <param name="pStatusFaseAtual">Status da fase do processamento.</param>
        /// <param name="pNomeFaseAtual">Nome da fase do processamento.</param>
        public void AtualizarStatusControle(int pIdArquivo, int pNumeroLinha, int pFaseAtual, string pStatusFaseAtual, string pNomeFaseAtual)
        {
            DispatcherControleCapturaLote dal = new DispatcherControleCapturaLote();
            dal.AtualizarStatusControle(pIdArquivo, pNumeroLinha, pFaseAtual, pStatusFaseAtual, pNomeFaseAtual);
        }
    }
}
