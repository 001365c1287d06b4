/*
 * Manages per-user rules that limit daily margin consultations. Rules are checked by the static
 * ValidarRegra before GravarRegra persists them, and Consumir registers one consultation for a
 * login and layout. Storage and counting are done by DispatcherControleConsultaMargem, which each
 * method creates fresh per call. LimiteConsultaMargemException is the warning type that carries
 * the consumed and permitted counts.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Exceptions;
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.BLL
{
    public class LimiteConsultaMargemException : MsgWarningException
    {
        /// <summary>
        /// Both counts are formatted into a fixed message; for example, consumidas 50 and limite 50
        /// give "50 consultas consumidas de 50 permitidas".
        /// </summary>
        public LimiteConsultaMargemException(long consumidas, long limite)
            : base(string.Format("Limite diário de consultas de margem atingido: {0} consultas consumidas de {1} permitidas. Digite uma nova proposta neste layout para ampliar o limite ou aguarde o próximo dia.", consumidas, limite))
        {
        }
    }

    public class BoControleConsultaMargem
    {
        public List<RegraConsultaMargem> ConsultarRegras(int codigoUsuario)
        {
            return new DispatcherControleConsultaMargem().ConsultarRegras(codigoUsuario);
        }

        /// <summary>
        /// Static, so a rule can be checked without an instance. It rejects a null rule, a blank
        /// layout, or one longer than 30 characters. The percentage must be above 0 and at most 100
        /// with no more than two decimals: 12.345 rounds to 12.35 and fails, while 12.5 passes. A
        /// daily allowance of zero is accepted; only negative values fail.
        /// </summary>
        public static void ValidarRegra(RegraConsultaMargem regra)
        {
            if (regra == null || string.IsNullOrWhiteSpace(regra.Layout) || regra.Layout.Length > 30)
            {
                throw new MsgWarningException("Layout de consignação inválido.");
            }
            if (regra.PercentualMinimo <= 0 || regra.PercentualMinimo > 100 || Math.Round(regra.PercentualMinimo, 2) != regra.PercentualMinimo)
            {
                throw new MsgWarningException("Informe um percentual de conversão maior que zero e até 100, com até duas casas decimais.");
            }
            if (regra.FranquiaDiaria < 0)
            {
                throw new MsgWarningException("A franquia diária não pode ser negativa.");
            }
        }

        public void GravarRegra(int codigoUsuario, RegraConsultaMargem regra, string loginResponsavel)
        {
            // The rule is validated before the user, so an invalid rule reports its own message
            // even when the user code or login is also invalid.
            ValidarRegra(regra);
            if (codigoUsuario <= 0 || string.IsNullOrWhiteSpace(loginResponsavel))
            {
                throw new MsgWarningException("Usuário inválido para configurar o controle de consultas.");
            }

            new DispatcherControleConsultaMargem().GravarRegra(codigoUsuario, regra, loginResponsavel);
        }

        /// <summary>
        /// Consome uma unidade do acumulado do usuário para o layout informado.
        /// </summary>
        public void Consumir(string loginUsuario, string layout)
        {
            // Both the login and the layout must be non-blank before anything reaches the
            // dispatcher.
            if (string.IsNullOrWhiteSpace(loginUsuario) || string.IsNullOrWhiteSpace(layout))
            {
                throw new MsgWarningException("Não foi possível identificar o usuário e o layout da consulta de margem.");
            }

            new DispatcherControleConsultaMargem().Consumir(loginUsuario, layout);
        }
    }
}
