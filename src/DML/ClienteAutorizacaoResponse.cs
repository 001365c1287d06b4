/*
 * Serializable record of the date and time, IP, session id, latitude, longitude and a geolocation
 * status string, all plain settable properties.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class ClienteAutorizacaoResponse
    {
        public DateTime DateEHora { get; set; }
        public string IP { get; set; }
        public string Session_ID { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string GeolocalizacaoStatus { get; set; }
    }
}
