using NLog;

namespace IXTEREN.Padrao
{
    /// <summary>Records a numbered business error in the log, without interrupting the caller.</summary>
    public static class JDErro
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public static void GerarErro(int pCodigo, string pMensagem)
        {
            _logger.Error("Erro {Codigo}: {Mensagem}", pCodigo, pMensagem);
        }
    }
}
