/*
 * Two data-contract classes model a document-list entry: a key, document and signature URLs, and a
 * nested type object holding an enumerator string.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract()]
    public class QiTechResponseConsultaDividaCompletaDataDocumentList
    {
        [DataMember]
        public string document_key { get; set; }

        [DataMember]
        public string document_url { get; set; }

        [DataMember]
        public string signature_url { get; set; }
        /// <summary>
        /// DataMember sets no Name, so the snake_case property names are the serialized member
        /// names.
        /// </summary>
        [DataMember]
        public QiTechResponseConsultaDividaCompletaDataDocumentType document_type { get; set; }
    }

    [DataContract()]
    public class QiTechResponseConsultaDividaCompletaDataDocumentType
    {
        [DataMember]
        public string enumerator { get; set; }
    }
}
