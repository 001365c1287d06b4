/*
 * Questionnaire operations forward to DispatcherQuestionarioAuxBR. Each call creates a fresh
 * dispatcher with no environment name, so nothing is shared between calls.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.BLL
{
    public class BoQuestionarioAuxBR
    {
        /// <summary>
        /// Both inclusion and alteration pass the user login to the dispatcher along with the
        /// questionnaire.
        /// </summary>
        public void IncluirQuestionario(QuestionarioAuxBR pQuestionario, string pLoginUsuario)
        {
            DispatcherQuestionarioAuxBR _DispatcherQuestionarioAuxBR = new DispatcherQuestionarioAuxBR();
            _DispatcherQuestionarioAuxBR.IncluirQuestionario(pQuestionario, pLoginUsuario);
        }
        public void AlterarQuestionario(QuestionarioAuxBR pQuestionario, string pLoginUsuario)
        {
            DispatcherQuestionarioAuxBR _DispatcherQuestionarioAuxBR = new DispatcherQuestionarioAuxBR();
            _DispatcherQuestionarioAuxBR.AlterarQuestionario(pQuestionario, pLoginUsuario);
        }
        public QuestionarioAuxBR ConsultarQuestionario(int pNumeroProposta)
        {
            DispatcherQuestionarioAuxBR _DispatcherQuestionarioAuxBR = new DispatcherQuestionarioAuxBR();
            return _DispatcherQuestionarioAuxBR.ConsultarQuestionario(pNumeroProposta);
        }
    }
}
