using IXTEREN.Padrao.Tipos;
using System;
using System.Diagnostics.Contracts;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Dados obtidos para autorização do cliente
    /// </summary>
    [Serializable]
    [SuppressMessage("Style", "IDE1006:Estilos de Nomenclatura", Justification = "Não pode alterar")]
    public class ClienteAutorizacao
    {
        /// <summary>
        /// Names here must keep their current spelling and casing, as the suppression above states;
        /// since the class is Serializable, renaming a property also changes its serialized field.
        /// </summary>
        public int ID { get; set;}
        /// <summary>
        /// CPF do cliente que está autorizando
        /// </summary>
        public string CPF {get; set;}
        public LayoutConsignacao LayoutAutorizacao {get; set;}
        public string NomeCliente {get; set;}
        /// <summary>
        /// DateTime cannot be null, so a birth date never set reads as DateTime.MinValue; the same
        /// holds for the dates below.
        /// </summary>
        public DateTime DataNascimento {get; set;}
        /// <summary>
        /// Email do cliente para comunicar sobre a ATS
        /// </summary>
        public string Email {get; set;}
        /// <summary>
        /// DDD para comunicar sobre a ATS por SMS
        /// </summary>
        public string DDD {get; set;}
        /// <summary>
        /// Número de celular para comunicar sobre a ATS por SMS
        /// </summary>
        public string Celular {get; set;}
        /// <summary>
        /// CPF do representante legal que deu o aceite, caso o CPF e o CPF do representante sejam diferentes quer dizer que foi um não titular que autorizou
        /// </summary>
        public string CPFRepresentanteLegal {get; set;}
        /// <summary>
        /// Token para a refinanciadora saber qual empregado que está autorizando o cliente
        /// </summary>
        public string Token {get; set;}   
        /// <summary>
        /// Data de cadastro da autorização
        /// </summary>
        public DateTime DataCadastro {get; set;}  
        /// <summary>
        /// Data de expiração
        /// </summary>
        public DateTime DataExpiracao {get; set;}

        public string JSONResponse {get;set;}      
    }
}
