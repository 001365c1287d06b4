/*
 * One address of a match, split into street, number, complement, neighborhood, zip code, city,
 * state and country, with a typology label.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public class BigDataResponseEnderecosExtendedAddresses
    {
        [DataMember]
        public string Typology { get; set; }

        [DataMember]
        public string AddressMain { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public string Complement { get; set; }

        [DataMember]
        public string Neighborhood { get; set; }

        [DataMember]
        public string ZipCode { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public string Country { get; set; }

        /// <summary>
        /// Latitude and Longitude are non-nullable doubles, so a value missing from the reply reads
        /// as 0 after deserialization rather than null.
        /// </summary>
        [DataMember]
        public double Latitude { get; set; }

        [DataMember]
        public double Longitude { get; set; }
    }
}
