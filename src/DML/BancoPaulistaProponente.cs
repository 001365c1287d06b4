/*
 * Describes the applicant in a credit request: identity, contact, home address, employer, income,
 * available margin and personal codes. It is nested as Proponente inside
 * BancoPaulistaRequestCreditManager, alongside the operation data.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
    [DataContract]
    public sealed class BancoPaulistaProponente
    {
        [DataMember]
        public string CpfCnpj { get; set; }

        [DataMember]
        public string Nome { get; set; }

        /// <summary>
        /// The dates in this class are strings, unlike the DateTime fields of
        /// BancoPaulistaOperacoes, so whoever fills them sets their text format.
        /// </summary>
        [DataMember]
        public string DataConstituicao { get; set; }

        [DataMember]
        public string TipoPessoa { get; set; }

        [DataMember]
        public string Mae { get; set; }

        /// <summary>
        /// The phone number is split into area code and number, and both parts are kept as text.
        /// </summary>
        [DataMember]
        public string DDDCelular { get; set; }

        [DataMember]
        public string Celular { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Endereco { get; set; }

        [DataMember]
        public string NumeroResidencial { get; set; }

        [DataMember]
        public string ComplementoResidencial { get; set; }

        [DataMember]
        public string CEPResidencial { get; set; }

        [DataMember]
        public string BairroResidencial { get; set; }

        [DataMember]
        public string Cidade { get; set; }

        [DataMember]
        public string Estado { get; set; }

        [DataMember]
        public string CnpjEmpresa { get; set; }

        [DataMember]
        public string NomeEmpresa { get; set; }

        [DataMember]
        public string DataInicioAtividadeEmpregador { get; set; }

        [DataMember]
        public string DataAdmissao { get; set; }

        /// <summary>
        /// CBO, Nacionalidade and EstadoCivil are ints, so an unset value serializes as zero rather
        /// than being left out.
        /// </summary>
        [DataMember]
        public int CBO { get; set; }

        [DataMember]
        public double ValorRenda { get; set; }

        [DataMember]
        public double MargemDisponivel { get; set; }

        /// <summary>
        /// PPE is text rather than a bool, so its accepted values are set by the code that fills
        /// it.
        /// </summary>
        [DataMember]
        public string PPE { get; set; }

        [DataMember]
        public string NumeroBeneficio { get; set; }

        [DataMember]
        public string CNAE { get; set; }

        [DataMember]
        public string Naturalidade { get; set; }

        [DataMember]
        public string TipoEmpregador { get; set; }

        [DataMember]
        public int Nacionalidade { get; set; }

        [DataMember]
        public int EstadoCivil { get; set; }
    }
}
