using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Record of one margin/balance query: when it was requested and answered, who asked for it,
    /// and what came back. The raw JSON answer and the parsed Resposta are stored side by side and
    /// are not synchronized here.
    /// </summary>
    public class QiTechConsultaMargem
    {
        /// <summary>
        /// Identificador da Consulta.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Data/Hora da Solicitação.
        /// </summary>
        public DateTime DataRequisicao { get; set; }

        /// <summary>
        /// CPF do Colaborador.
        /// </summary>
        public string CPF { get; set; }

        /// <summary>
        /// Chave de Busca da Consulta no formato Json.
        /// </summary>
        public string Balance_Key { get; set; }

        /// <summary>
        /// Origem da Requisição origem (PromoWeb, OpUsuario, Proposta, Simulador, Api).
        /// </summary>
        public string Origem { get; set; }

        /// <summary>
        /// Data/Hora da Resposta.
        /// </summary>
        public DateTime DataResposta { get; set; }

        /// <summary>
        /// Resposta da Consulta (em JSON).
        /// </summary>
        public string JSONResposta { get; set; }

        /// <summary>
        /// Resposta da Consulta.
        /// </summary>
        public QiTechResponseConsultaSaldoFGTS Resposta { get; set; }

        /// <summary>
        /// Número da Proposta (se consulta originada dela).
        /// </summary>
        public int? NumeroProposta { get; set; }

        /// <summary>
        /// Código da Promotora que solicitou a Consulta.
        /// </summary>
        public int CodigoPromotora { get; set; }

        /// <summary>
        /// Nome da Promotora que solicitou a Consulta.
        /// </summary>
        public string NomePromotora { get; set; }

        /// <summary>
        /// ID do Erro gerado no Mapa se falha.
        /// </summary>
        public int IDMapaErro { get; set; }

        /// <summary>
        /// Status da Consulta.
        /// </summary>
        public TiposConsig.StatusConsultaMargemQiTech StatusConsulta { get; set; }

        /// <summary>
        /// Usuário responsável pela Consulta.
        /// </summary>
        public string Login { get; set; }
    }
}
