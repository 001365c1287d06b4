/*
 * Maps the status block of an FGTS simulation response: a CODIGO string and errors nested two
 * levels deep, so a message is read as ERROS.ERRO[i].MENSAGEM, with each level possibly null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Status block of an FGTS simulation response.
    /// </summary>
    [DataContract]
    public class FuncaoFGTSStatus
    {
        [DataMember]
        public string CODIGO { get; set; }

        [DataMember]
        public FuncaoFGTSStatusErros ERROS { get; set; }
    }

    [DataContract]
    public class FuncaoFGTSStatusErros
    {
        [DataMember]
        public List<FuncaoFGTSStatusErro> ERRO { get; set; }
    }

    [DataContract]
    public class FuncaoFGTSStatusErro
    {
        [DataMember]
        public string MENSAGEM { get; set; }
    }
}
