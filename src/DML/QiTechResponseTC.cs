using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// TC eligibility answer.
    /// </summary>
    [DataContract]
    public class QiTechResponseTC
    {
        [DataMember]
        public bool eligible { get; set; }
    }
}
