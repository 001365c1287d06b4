/*
 * Holds one client record with no behaviour: identity, Matricula and Vinculo, dates, a margin
 * value, Orgao details and a service code and description; every property starts at zero or an
 * empty string, never null.
 */
namespace IXTEREN.Consig.DML
{
    public class ConsultaMargemAverbacaoIXTEREN
    {
        public int CodCliente { get; set; } = 0;
        public string NomeCliente { get; set; } = string.Empty;
        public string CpfCliente { get; set; } = string.Empty;
        public string Matricula { get; set; } = string.Empty;
        public string Vinculo { get; set; } = string.Empty;
        /// <summary>
        /// Dates stay plain strings and are never parsed here, so any format the setter supplies is
        /// kept.
        /// </summary>
        public string DataEncerramentoContrato { get; set; } = string.Empty;
        public string DataAdmissao { get; set; } = string.Empty;
        public double ValorMargem { get; set; } = 0;
        public string Orgao { get; set; } = string.Empty;
        public string CnpjOrgao { get; set; } = string.Empty;
        public int IdOrgao { get; set; } = 0;
        public string DsServico { get; set; } = string.Empty;
        public int CdServico { get; set; } = 0;
        public string DtNascimento { get; set; } = string.Empty;

    }
}
