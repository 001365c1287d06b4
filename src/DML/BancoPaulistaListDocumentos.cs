/*
 * Data-contract shapes for a document list: each entry has a code, a document name and a pending
 * flag, and the response type is simply a list of such entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public sealed class BancoPaulistaListDocumentos
    {
        [DataMember]
        public int codigo { get; set; }

        [DataMember]
        public string documento { get; set; }

        [DataMember]
        public Boolean pendente { get; set; }
    }

    [DataContract]
    public sealed class BancoPaulistaResponseListDocumentos : List<BancoPaulistaListDocumentos>
    {

    }
}
