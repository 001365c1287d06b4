using System;
using System.Data;
using System.Linq;
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Padrao.Tipos;
using ExceptionsPrevisibilidade = IXTEREN.Padrao.Exceptions;

namespace IXTEREN.Consig.BLL
{
    /// <summary>
    /// Business layer for benefits clubs, including the waiting-period checks applied before a
    /// client joins.
    /// </summary>
    public class BoClubeBeneficios
    {
        #region Clubes Beneficios

        public ClubeBeneficios ConsultarClubeBeneficios(int pCodigo)
        {
            DispatcherClubeBeneficios DAL = new DispatcherClubeBeneficios();
            return DAL.ConsultarClubeBeneficios(pCodigo);
        }

        public ClubesBeneficios ConsultarListaClubesBeneficios(int pCodigo, string pNome, int pCodigoProduto, TipoSituacao pStatus, TipoClubeBeneficios ptipoClubeBeneficios = TipoClubeBeneficios.NaoDefinido)
        {
            DispatcherClubeBeneficios DAL = new DispatcherClubeBeneficios();
            return DAL.ConsultarListaClubesBeneficios(pCodigo, pNome, pCodigoProduto, pStatus, ptipoClubeBeneficios);
        }

        public void IncluirClubeBeneficios(ClubeBeneficios pClubeBeneficios)
        {
            DispatcherClubeBeneficios DAL = new DispatcherClubeBeneficios();
            DAL.IncluirClubeBeneficios(pClubeBeneficios);
        }

        public void AlterarClubeBeneficios(ClubeBeneficios pClubeBeneficios)
        {
            DispatcherClubeBeneficios DAL = new DispatcherClubeBeneficios();
            DAL.AlterarClubeBeneficio(pClubeBeneficios);
        }

        public void ValidarOperacaoAdesaoClubeBeneficios(string pCpf, ClubeBeneficios pClubeBeneficios, Boolean pProcessamentoLote)
        {
            // Operations are fetched before the early return below, so the lookup runs even when
            // the check is then skipped.
            Operacoes operacoesCliente = new BoOperacao().ConsultarOperacoesTipoProposta("CPF", pCpf, Convert.ToInt32(TipoProposta.ClubeBeneficios));
            // Outside batch processing, joining a business-type club skips every waiting-period
            // check.
            if (!pProcessamentoLote && pClubeBeneficios.TipoClubeBeneficios == TipoClubeBeneficios.Empresarial)
            {
                return;    
            }

            // A client with no earlier club operation passes without error.
            if (operacoesCliente != null && operacoesCliente.Count > 0)
            {
                //obtem a operação de clube de beneficios mais recente do cliente
                Operacao operacaoCliente = operacoesCliente.OrderByDescending(oper => oper.DataBase).ToList().First();

                //Verifica se ja se passaram os dias de carência para o cancelamento
                if (operacaoCliente.DataBase.AddDays(pClubeBeneficios.TempoCarenciaCancelamento) > DateTime.Today)
                {
                    // The batch message speaks of "one or more beneficiaries", since a batch
                    // covers several people.
                    if (pProcessamentoLote == true)
                    {
                        throw new Exception("Um ou mais beneficiários já estão ativos no Clube Dalsalia!");
                    }
                    else
                    {
                        throw new Exception("Cliente já está ativo no Clube Dalsalia!");
                    }
                }
                //Verifica se ja o total de dias do TempoCarencia
                if (operacaoCliente.DataBase.AddDays(pClubeBeneficios.TempoCarenciaAlteracao) > DateTime.Today)
                {
                    throw new Exception("Cliente não está elegível para o Clube de Benefícios devido à carência para alteração!");
                }
            }
        }

        /// <summary>
        /// Same waiting-period rules as ValidarOperacaoAdesaoClubeBeneficios, but based on the
        /// latest beneficiary record instead of the latest operation.
        /// </summary>
        public void ValidarBeneficiariosAdesaoClubeBeneficios(string pCpf, ClubeBeneficios pClubeBeneficios, Boolean pProcessamentoLote)
        {
            if (!pProcessamentoLote && pClubeBeneficios.TipoClubeBeneficios == TipoClubeBeneficios.Empresarial)
            {
                return;
            }

            // consulta os dados dos beneficiarios do clube
            var dadosClubes = new BoBeneficiariosClube().ConsultarListaBeneficiariosClubePorCpf(pCpf);

            if (dadosClubes != null && dadosClubes.Any())
            {
                // ordena pela data de cadastro mais atualizada (mais recente)
                var beneficiarioClube = dadosClubes.OrderByDescending(_beneficiarioClube => _beneficiarioClube.DataCadastro).ToList()?.First();

                // consultar situação da proposta e validar se a operacao está em algum desses status, 
                // caso positivo pode inserir sem regra de carência para alteração e cancelamento
                // dependendo de quais sejam os status estáticos
                var statusProposta = new BoProposta().ConsultarSituacaoProposta(beneficiarioClube.NumeroProposta, true)?.Last();

                // A rejected or cancelled latest proposal lets the client join again with no
                // waiting period.
                if (statusProposta?.SituacaoProposta == TipoSituacaoProposta.Reprovado 
                    || statusProposta?.SituacaoProposta == TipoSituacaoProposta.Cancelado)
                {
                    return;
                }

                // obtem as informações do clube de benefícios do registro mais novo do bd
                if (beneficiarioClube.CodigoClubeBeneficios != pClubeBeneficios.Codigo)
                {
                    pClubeBeneficios = ConsultarClubeBeneficios(beneficiarioClube.CodigoClubeBeneficios);
                }

                //Verifica se já se passaram os dias de carência para o cancelamento
                if (beneficiarioClube.DataCadastro.AddDays(pClubeBeneficios.TempoCarenciaCancelamento) > DateTime.Today)
                {
                    if (pProcessamentoLote == true)
                    {
                        throw new Exception("Um ou mais beneficiários já estão ativos no Clube Dalsalia!");
                    }

                    throw new Exception("Cliente já está ativo no Clube Dalsalia!");
                }
                //Verifica se ja o total de dias do TempoCarencia
                if (beneficiarioClube.DataCadastro.AddDays(pClubeBeneficios.TempoCarenciaAlteracao) > DateTime.Today)
                {
                    throw new Exception("Cliente não está elegível para o Clube de Benefícios devido à carência para alteração!");
                }
            }
        }

        /// <summary>
        /// Never returns null; with no club operations it returns an empty new Operacao, which the
        /// caller must tell apart by its fields.
        /// </summary>
        public Operacao ClientePossuiOperacaoAdesaoClubeBeneficios(string pCpf)
        {
            BoOperacao boOperacoes = new BoOperacao();
            Operacao operacaoCliente = new Operacao();
            Operacoes operacoesCliente = boOperacoes.ConsultarOperacoesTipoProposta("CPF", pCpf, Convert.ToInt32(TipoProposta.ClubeBeneficios));

            if (operacoesCliente != null && operacoesCliente.Count > 0)
            {
                //obtem a operação de clube de beneficios mais recente do cliente
                operacaoCliente = operacoesCliente.OrderByDescending(oper => oper.DataBase).ToList().First();
            }

            return operacaoCliente;
        }

        /// <summary>
        /// Realiza a integração dos beneficiários do clube no banco de dados do backoffice (ClubeBeneficiosPropostas)
        /// </summary>
        /// <param name="pNumeroProposta">Numero da proposta de operação consignada</param>
        /// <param name="pCodigoUsuario">Código do usuário que faz a chamada</param>
        public DataSet IntegrarBeneficiariosClubeNoBackOffice(int pNumeroProposta, int pCodigoUsuario)
        {
            DispatcherClubeBeneficios dispatcher = new DispatcherClubeBeneficios();
            return dispatcher.IntegrarBeneficiariosClubeNoBackOffice(pNumeroProposta, pCodigoUsuario);
        }

        public void AlterarStatus(int pCodigoClubeBeneficios, TipoSituacao pStatus)
        {
            DispatcherClubeBeneficios DAL = new DispatcherClubeBeneficios();
            DAL.AlterarStatus(pCodigoClubeBeneficios, pStatus);
        }

        /// <summary>
        /// Percentage of a value, capped at 3500. Example: 2 percent of 200000 is 4000, so 3500 is
        /// returned; 2 percent of 100000 returns 2000.
        /// </summary>
        public static double CalculaValorClubePercentual(double porcentagem, double valor)
        {
            double result = porcentagem / 100 * valor;
            if (result > 3500)
            {
                return 3500;
            }
            else
            {
                return result;
            }
        }
        #endregion
    }
}
