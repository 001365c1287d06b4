/*
 * Names a list of PropostaObservacao items, with an empty constructor and one that copies an
 * existing list.
 */
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    public class PropostasObservacao : List<PropostaObservacao>
    {
        public PropostasObservacao() { }

        public PropostasObservacao(List<PropostaObservacao> pList) : base(pList) { }
    }
}
