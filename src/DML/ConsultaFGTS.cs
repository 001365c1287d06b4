using IXTEREN.Util.Tipos;
using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Summary view of an FGTS balance query, used for listings.
    /// </summary>
    public class ConsultaFGTS
    {
        /// <summary>
        /// Identificador da Consulta.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Usuário responsável pela Consulta.
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Data/Hora da Solicitação.
        /// </summary>
        public DateTime Requisicao { get; set; }

        /// <summary>
        /// Data/Hora da Resposta.
        /// </summary>
        public DateTime Resposta { get; set; }

        /// <summary>
        /// Origem da Requisição origem (PromoWeb, OpUsuario, Proposta, Simulador, Api, Mobile).
        /// </summary>
        public string OrigemConsulta { get; set; }

        /// <summary>
        /// CPF do Colaborador.
        /// </summary>
        public string CPF { get; set; }

        /// <summary>
        /// Chave de Busca da Consulta no formato Json (snapshot).
        /// </summary>
        public string Chave { get; set; }

        /// <summary>
        /// Nome da Promotora que solicitou a Consulta.
        /// </summary>
        public string NomePromotora { get; set; }

        /// <summary>
        /// Número da Proposta (se consulta originada dela).
        /// </summary>
        public int? NumeroProposta { get; set; }

        /// <summary>
        /// Status da Consulta.
        /// </summary>
        public TiposConsig.StatusConsultaMargemQiTech Status { get; set; }

        /// <summary>
        /// Descrição do Status da Consulta.
        /// </summary>
        public string DescricaoStatus => Status.ToDescription();

        /// <summary>
        /// Mensagem de Erro da Consulta.
        /// </summary>
        public string Erro { get; set; }

        /// <summary>
        /// Valor Total do Saldo da Consulta.
        /// </summary>
        public double SaldoTotal { get; set; }
    }
}
