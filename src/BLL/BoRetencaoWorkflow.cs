/*
 * Validates and stores retention proposals that arrive with external codes.
 * ValidarPropostaRetencao checks the mandatory fields and then resolves external codes into
 * internal ones, writing them back onto the proposal. IncluirPropostaRetencao only rejects null
 * and delegates to BoRetencao, so the internal codes are filled only if validation ran first.
 * Cancellation is allowed only while the queue situation is Pendente or InformarSaldo_PV, and it
 * records Expirado. Rule violations surface as MsgErroException with user-facing messages.
 */
using IXTEREN.Consig.DML;
using static IXTEREN.Consig.DML.TiposConsig;
using IXTEREN.Padrao.Exceptions;
using System;

namespace IXTEREN.Consig.BLL
{
    public class BoRetencaoWorkflow
    {
        /// <summary>
        /// Mutates the proposal, setting CodigoCorrespondente, CodigoPromotora, CodigoEmpregador,
        /// CodigoOrgao and finally CodigoLoja from the correspondent code and NumeroContrato.
        /// Checks run in order and the first failure throws, so an error about the agency means
        /// every earlier lookup succeeded.
        /// </summary>
        public void ValidarPropostaRetencao(PropostaRetencao proposta)
        {
            #region Validações Iniciais

            // Valida o Objeto
            if (proposta == null)
            {
                throw new MsgErroException("PropostaRetencao é obrigatório!");
            }

            #region Valida PropostaRetencao

            // Parâmetros mandatórios Proposta
            if (string.IsNullOrWhiteSpace(proposta.NUCTC))
            {
                throw new MsgErroException("NUCTC é obrigatório!");
            }

            if (string.IsNullOrWhiteSpace(proposta.CodigoCorrespondenteExterno))
            {
                throw new MsgErroException("CodigoCorrespondenteExterno é obrigatório!");
            }

            #endregion

            #region Valida DadosOperacao

            // Parâmetros mandatórios Operação
            if (proposta.DadosOperacao == null)
            {
                throw new MsgErroException("DadosOperacao é obrigatório!");
            }

            if (string.IsNullOrWhiteSpace(proposta.DadosOperacao.CodigoEmpregadorExterno))
            {
                throw new MsgErroException("CodigoEmpregadorExterno da Operação é obrigatório!");
            }

            if (string.IsNullOrWhiteSpace(proposta.DadosOperacao.CodigoOrgaoExterno))
            {
                throw new MsgErroException("CodigoOrgaoExterno da Operação é obrigatório!");
            }

            if (string.IsNullOrWhiteSpace(proposta.DadosOperacao.CodigoPromotoraExterno))
            {
                throw new MsgErroException("CodigoPromotoraExterno da Operação é obrigatório!");
            }

            #endregion

            #endregion

            BoRetencao boRetencao = new BoRetencao();
            BoPromotora boPromotora = new BoPromotora();
            BoEmpregador boEmpregador = new BoEmpregador();
            BoOrgao boOrgao = new BoOrgao();

            // Valida CódigoExterno da Promotora
            Promotora promotora = boPromotora.ConsultarPromotora_CodigoExternoRetencao(proposta.CodigoCorrespondenteExterno);

            // A blank Codigo counts as not found. Convert.ToInt32 below throws FormatException if
            // a non-blank code is not numeric.
            if (promotora == null || string.IsNullOrWhiteSpace(promotora.Codigo))
            {
                throw new MsgErroException("Código Externo da Promotora " + proposta.CodigoCorrespondenteExterno + " não localizado!");
            }

            // Armazena o Código interno do Correspondente
            proposta.CodigoCorrespondente = Convert.ToInt32(promotora.Codigo);

            // Valida CódigoExterno da Promotora da Operação
            promotora = boPromotora.ConsultarPromotora_CodigoExternoRetencao(proposta.DadosOperacao.CodigoPromotoraExterno);

            // The operation's promoter is resolved separately and may differ from the
            // correspondent. The variable is reused, so the correspondent's code must already have
            // been copied out above.
            if (promotora == null || string.IsNullOrWhiteSpace(promotora.Codigo))
            {
                throw new MsgErroException("DadosOperacao: Código Externo da Promotora " + proposta.DadosOperacao.CodigoPromotoraExterno + " não localizado!");
            }

            // Armazena o Código interno da Promotora
            proposta.DadosOperacao.CodigoPromotora = Convert.ToInt32(promotora.Codigo);

            // Valida CódigoExterno do Empregador da Operação
            Empregadores colEmpregadores = boEmpregador.ConsultarEmpregador_CodigoExterno(proposta.DadosOperacao.CodigoEmpregadorExterno);

            // Exactly one employer must match: a null or empty result is reported as not found,
            // and two or more are reported as a duplicate configuration rather than one being
            // picked.
            if (colEmpregadores == null || colEmpregadores.Count == 0)
            {
                throw new MsgErroException("DadosOperacao: Código Externo do Empregador " + proposta.DadosOperacao.CodigoEmpregadorExterno + " não localizado!");
            }
            else if (colEmpregadores.Count > 1)
            {
                throw new MsgErroException("DadosOperacao: Código Externo do Empregador " + proposta.DadosOperacao.CodigoEmpregadorExterno + " duplicado no cadastro! Favor rever as parametrizações para seguir com a Operação!");
            }

            // Armazena o Código interno do Empregador
            proposta.DadosOperacao.CodigoEmpregador = Convert.ToInt32(colEmpregadores[0].Codigo);

            // Valida CódigoExterno do Orgão da Operação
            EmpregadorOrgaos colOrgaos = boOrgao.ConsultarOrgao_CodigoExterno(proposta.DadosOperacao.CodigoEmpregador, proposta.DadosOperacao.CodigoOrgaoExterno);

            // The agency lookup is scoped by the internal employer code resolved just above, so it
            // must follow the employer step. The same exactly-one rule applies, and the not-found
            // message shows the internal employer code rather than the external one.
            if (colOrgaos == null || colOrgaos.Count == 0)
            {
                throw new MsgErroException(string.Format("DadosOperacao: Código Externo do Orgao {0} não localizado para o Empregador {1}!", proposta.DadosOperacao.CodigoOrgaoExterno, proposta.DadosOperacao.CodigoEmpregador));
            }
            else if (colOrgaos.Count > 1)
            {
                throw new MsgErroException("DadosOperacao: Código Externo do Orgao " + proposta.DadosOperacao.CodigoOrgaoExterno + " duplicado no cadastro! Favor rever as parametrizações para seguir com a Operação!");
            }

            // Armazena o Código interno do Orgão
            proposta.DadosOperacao.CodigoOrgao = Convert.ToInt32(colOrgaos[0].Codigo);

            // Identifica o Código da Loja a qual a Proposta Original pertencia, com base no Contrato
            proposta.CodigoLoja = boRetencao.ConsultarLojaRetencaoOperacao(proposta.CodigoCorrespondente, proposta.NumeroContrato);
        }

        /// <summary>
        /// Field checks and code resolution are not repeated here. A proposal that skipped
        /// ValidarPropostaRetencao is stored with whatever internal codes it already carries.
        /// </summary>
        public Int32 IncluirPropostaRetencao(PropostaRetencao proposta, Int32 codigoUsuario)
        {
            // Valida o Objeto
            if (proposta == null)
            {
                throw new MsgErroException("PropostaRetencao é obrigatório!");
            }

            BoRetencao boRetencao = new BoRetencao();

            // Grava a Proposta de Retenção
            return boRetencao.IncluirPropostaRetencao(proposta, codigoUsuario);
        }

        /// <summary>
        /// Records situation Expirado with the given reason, passing 0 for both the activity number
        /// and the original proposal number.
        /// </summary>
        public void CancelarPropostaRetencao(Int32 numeroPropostaRetencao, Int32 codigoMotivo, String observacao, Int32 codigoUsuario)
        {
            BoRetencao boRetencao = new BoRetencao();

            PropostaRetencaoEsteira dadosEsteiraProposta = boRetencao.ConsultarSituacaoProposta(numeroPropostaRetencao);

            // A missing proposal, or one whose situation is neither Pendente nor InformarSaldo_PV,
            // is rejected before anything is written.
            if (dadosEsteiraProposta == null)
            {
                throw new MsgErroException("Proposta de Retenção não localizada!");
            }
            else if (dadosEsteiraProposta.SituacaoRetencao != TipoSituacaoPropostaRetencao.Pendente && dadosEsteiraProposta.SituacaoRetencao != TipoSituacaoPropostaRetencao.InformarSaldo_PV)
            {
                throw new MsgErroException("Proposta de Retenção já finalizada!");
            }

            // A blank observation is skipped. Otherwise it is stored as non-internal (false)
            // before the queue entry, as a separate call with no shared transaction in this
            // method.
            if (!string.IsNullOrWhiteSpace(observacao))
            {
                // Inclui a Observação na Proposta de Retenção
                boRetencao.IncluirObservacaoProposta(numeroPropostaRetencao, observacao, codigoUsuario, false);
            }

            // Inclui o Workflow da Proposta de Retenção
            boRetencao.IncluirEsteiraPropostaRetencao(numeroPropostaRetencao, TipoSituacaoPropostaRetencao.Expirado, codigoMotivo, codigoUsuario, 0, 0);
        }

        public Promotoras ConsultarPromotorasUsuario(string loginUsuario)
        {
            BoPromotora boPromotora = new BoPromotora();

            // Consulta a lista de Promotoras que o usuário acessa
            return boPromotora.ConsultarPromotora_Usuario(0, loginUsuario, TipoSituacao.Todos);
        }
    }
}
