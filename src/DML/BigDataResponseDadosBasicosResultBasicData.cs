/*
 * Basic personal data for one match, including tax ID, name, gender, birth details and parents'
 * names. Every field, including the birth date, is a string, so any parsing or format check falls
 * to the code that reads them.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BigDataResponseDadosBasicosResultBasicData
    {
        [DataMember]
        public string TaxIdNumber { get; set; }

        [DataMember]
        public string TaxIdCountry { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Gender { get; set; }

        [DataMember]
        public string BirthDate { get; set; }

        [DataMember]
        public string BirthCountry { get; set; }

        [DataMember]
        public string MotherName { get; set; }

        [DataMember]
        public string FatherName { get; set; }

        [DataMember]
        public string TaxIdStatus { get; set; }
    }
}
