/*
 * Error body of the J17 FGTS balance call: a top-level message plus a nested data object that
 * carries the error text.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// J17 FGTS balance error.
    /// </summary>
    [DataContract]
    public class J17ResponseSaldoError
    {
        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// Left null when the error body has no data object.
        /// </summary>
        [DataMember]
        public J17ResponseSaldoErrorData data { get; set; }
    }

    [DataContract]
    public class J17ResponseSaldoErrorData
    {
        [DataMember]
        public string error { get; set; }
    }
}
