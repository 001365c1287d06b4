/*
 * Serializable result of a margin query: client, registration, employer body, service, benefit and
 * bank account data plus a free-form dictionary of extra fields. Most string members start empty
 * rather than null. XmlSerializer can't handle a Dictionary, so CamposExtras is ignored for XML
 * and exposed instead through CamposExtrasXml, which converts to and from a CampoExtra array on
 * each access. JSON serializers skip that array and work with the dictionary directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class ConsultaMargem
    {
        public ConsultaMargem(){}

        /// <summary>
        /// Sets only ValorMargem; every other member keeps its default.
        /// </summary>
        public ConsultaMargem(double pValorMargem)
        {
            ValorMargem = pValorMargem;
        }

        public int IdConsulta { get; set; }

        public int CodCliente { get; set; }

        public int MatriculaId { get; set; }

        public double ValorMargem { get; set; }

        public string NomeCliente { get; set; } = string.Empty;

        public string CpfCliente { get; set; } = string.Empty;

        public string Matricula { get; set; } = string.Empty;

        public string Vinculo { get; set; } = string.Empty;

        public string DataEncerramentoContrato { get; set; } = string.Empty;

        public string DataAdmissao { get; set; } = string.Empty;

        public int IdOrgao { get; set; }

        public string Orgao { get; set; } = string.Empty;

        public string CnpjOrgao { get; set; } = string.Empty;

        public string CodigoOrgao { get; set; } = string.Empty;

        public int CdServico { get; set; }

        public string DsServico { get; set; } = string.Empty;

        public string DtNascimento { get; set; } = string.Empty;

        public string MatriculaInstituidor { get; set; } = string.Empty;

        public string CodigoEspecieBeneficio { get; set; } = string.Empty;

        public string DescricaoEspecieBeneficio { get; set; } = string.Empty;

        /// <summary>
        /// Nullable, so having no maximum term differs from a term of zero.
        /// </summary>
        public int? PrazoMaximoVinculo { get; set; }

        public string DadosBancariosCodigoBanco { get; set; } = string.Empty;

        public string DadosBancariosNumeroAgencia { get; set; } = string.Empty;

        public string DadosBancariosNumeroConta { get; set; } = string.Empty;

        public string DadosBancariosDigitoConta { get; set; } = string.Empty;

        /// <summary>
        /// Left null by default; CamposExtrasXml then returns null as well.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<string, string> CamposExtras { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [System.Xml.Serialization.XmlArray("CamposExtras")]
        [System.Xml.Serialization.XmlArrayItem("Campo")]
        public CampoExtra[] CamposExtrasXml
        {
            get
            {
                // Each dictionary entry becomes one CampoExtra, so an entry with key a and value 1
                // yields a single Campo with Chave a and Valor 1.
                return CamposExtras?.Select(campo => new CampoExtra { Chave = campo.Key, Valor = campo.Value }).ToArray();
            }
            set
            {
                // Replaces the whole dictionary from the array; a repeated or null Chave makes
                // ToDictionary throw.
                CamposExtras = value?.ToDictionary(campo => campo.Chave, campo => campo.Valor);
            }
        }
    }
}
