/*
 * Status grouped by dataset: each property is named after a dataset and holds that dataset's list
 * of code and message entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BigDataResponseStatus
    {
        [DataMember]
        public List<BigDataResponseStatusData> basic_data { get; set; }

        [DataMember]
        public List<BigDataResponseStatusData> addresses_extended { get; set; }
    }
}
