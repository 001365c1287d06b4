using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// TC charge of a J17 FGTS simulation request; Value is in hundredths.
    /// </summary>
    [DataContract]
    public class J17RequestOperationFgtsTC
    {
        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public int Value { get; set; }
    }
}
