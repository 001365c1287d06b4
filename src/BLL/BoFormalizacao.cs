/*
 * Reads formalization settings and saves them as an insert-or-update, delegating each database
 * step to DispatcherFormalizacao.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.BLL
{
    public class BoFormalizacao
    {
        public Formalizacao ConsultarFormalizacao(int pIDFormalizacao)
        {
            DispatcherFormalizacao dbFormalizacao = new DispatcherFormalizacao();
            return dbFormalizacao.ConsultarFormalizacao(pIDFormalizacao);
        }

        public Formalizacoes ConsultarListaFormalizacao()
        {
            DispatcherFormalizacao dbFormalizacao = new DispatcherFormalizacao();
            return dbFormalizacao.ConsultarListaFormalizacao();
        }

        /// <summary>
        /// A positive pIDFormalizacao updates that record and clears its TAGs; zero or a negative
        /// value inserts a record and uses the returned ID. In both cases every TAG in pTAGs is
        /// then added. Example: an input of 7 returns 7, and an input of 0 returns the new ID.
        /// pIDPasta reaches only the insert call.
        /// </summary>
        public int IncluirFormalizacao(int pIDFormalizacao, string pNomeFormalizacao, string pNomeDocumento, string pTipoDocumento, string pIDTemplate, string pIDPasta, bool pSelfie, bool pDocumentoIdentificacao, bool pLiveness, FormalizacaoTAGs pTAGs, string pLoginUsuario)
        {
            DispatcherFormalizacao dbFormalizacao = new DispatcherFormalizacao();
            int idFormalizacao = 0;
            if (pIDFormalizacao > 0)
            {
                idFormalizacao = pIDFormalizacao;
                dbFormalizacao.AlterarFormalizacao(pIDFormalizacao, pNomeFormalizacao, pNomeDocumento, pTipoDocumento, pIDTemplate, pSelfie, pDocumentoIdentificacao, pLiveness, pLoginUsuario);
                // Clearing the TAGs before the loop below makes the stored set equal pTAGs instead
                // of keeping the old keys beside the new ones.
                dbFormalizacao.ExcluirFormalizacaoTAG(pIDFormalizacao, string.Empty);
            }
            else
            {
                idFormalizacao = dbFormalizacao.IncluirFormalizacao(pNomeFormalizacao, pNomeDocumento, pTipoDocumento, pIDTemplate, pIDPasta, pSelfie, pDocumentoIdentificacao, pLiveness, pLoginUsuario);
            }
            foreach (FormalizacaoTAG tag in pTAGs)
            {
                dbFormalizacao.IncluirFormalizacaoTAG(idFormalizacao, tag.Chave);
            }
            return idFormalizacao;
        }
    }
}
