/*
 * Holds one postal-code lookup result as a data contract: each string member is filled from the
 * entry whose lowercase name its DataMember attribute gives, and a member absent from the input
 * stays null.
 */
using System.Runtime.Serialization;

/// <summary>
/// DataContract makes serialization opt-in, so only members marked DataMember are read or written.
/// </summary>
[DataContract]
public class CepResponse
{
    [DataMember(Name = "cep")]
    public string Cep { get; set; }

    [DataMember(Name = "logradouro")]
    public string Logradouro { get; set; }

    [DataMember(Name = "complemento")]
    public string Complemento { get; set; }

    [DataMember(Name = "unidade")]
    public string Unidade { get; set; }

    [DataMember(Name = "bairro")]
    public string Bairro { get; set; }

    [DataMember(Name = "localidade")]
    public string Localidade { get; set; }

    [DataMember(Name = "uf")]
    public string Uf { get; set; }

    [DataMember(Name = "estado")]
    public string Estado { get; set; }

    [DataMember(Name = "regiao")]
    public string Regiao { get; set; }

    [DataMember(Name = "ibge")]
    public string Ibge { get; set; }

    [DataMember(Name = "gia")]
    public string Gia { get; set; }

    [DataMember(Name = "ddd")]
    public string Ddd { get; set; }

    [DataMember(Name = "siafi")]
    public string Siafi { get; set; }
}
